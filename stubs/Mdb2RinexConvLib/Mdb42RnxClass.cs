// Stand-in for Mdb2RinexConvLib, the interop library of the RINEX converter (a COM server that
// is not available here). Convert writes, for each added source, a RINEX observation file whose
// header carries what was set and the source's name. It holds no observations: the source
// format is not decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mdb2RinexConvLib
{
    public enum FileNameCreationType
    {
        NotChanged = 0,
    }

    public class Mdb42RnxClass
    {
        private readonly List<string> sources = new List<string>();

        public int TargetFileTypes { get; set; }
        public int SatSystemTypes { get; set; }
        public int ObservationTypes { get; set; }
        public int Decimation { get; set; }
        public bool ForceKinematic { get; set; }
        public string AgencyName { get; set; }
        public string Observer { get; set; }
        public string RunBy { get; set; }
        public string ProgramVersion { get; set; }
        public string AntennaName { get; set; }
        public string ReceiverName { get; set; }
        public string AntennaSerialNumber { get; set; }
        public FileNameCreationType FileNameCreation { get; set; }

        public void AddSourceFile(string fileName)
        {
            sources.Add(fileName);
        }

        public void Convert(string targetFolder)
        {
            DateTime now = DateTime.UtcNow;
            foreach (string source in sources)
            {
                // NotChanged keeps the source's name; only the RINEX observation extension is set.
                string name = Path.GetFileNameWithoutExtension(source.Replace('\\', '/')) + "." + now.ToString("yy") + "o";
                StringBuilder header = new StringBuilder();
                HeaderLine(header, "     2.11           OBSERVATION DATA    M (MIXED)", "RINEX VERSION / TYPE");
                HeaderLine(header, Columns("Mdb2RinexConv " + ProgramVersion, RunBy, now.ToString("yyyyMMdd HHmmss") + " UTC"), "PGM / RUN BY / DATE");
                HeaderLine(header, "Source: " + Path.GetFileName(source.Replace('\\', '/')), "COMMENT");
                HeaderLine(header, Path.GetFileNameWithoutExtension(source.Replace('\\', '/')), "MARKER NAME");
                HeaderLine(header, Columns(Observer, AgencyName, ""), "OBSERVER / AGENCY");
                HeaderLine(header, Columns("", ReceiverName, ""), "REC # / TYPE / VERS");
                HeaderLine(header, Columns(AntennaSerialNumber, AntennaName, ""), "ANT # / TYPE");
                HeaderLine(header, "", "END OF HEADER");
                File.WriteAllText(Path.Combine(targetFolder.Replace('\\', '/'), name), header.ToString());
            }
        }

        private static string Columns(string a, string b, string c)
        {
            return Cut(a, 20).PadRight(20) + Cut(b, 20).PadRight(20) + Cut(c, 20);
        }

        private static void HeaderLine(StringBuilder header, string text, string label)
        {
            header.Append(Cut(text, 60).PadRight(60)).Append(label).Append('\n');
        }

        private static string Cut(string text, int length)
        {
            text = text ?? "";
            return text.Length > length ? text.Substring(0, length) : text;
        }
    }
}
