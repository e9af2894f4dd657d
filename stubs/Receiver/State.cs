// Stand-in for the GNSS receiver (with its UHF radio and GSM modem), written for the tests and
// the start script. This file holds everything the receiver knows: its options, antennas, ports,
// radio settings, and its drives, which are folders of the storage folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ReceiverStandIn
{
    class Antenna
    {
        public string Name, Serial;
        public string[] Values; // LV, LH, L1V, L2V, L1E, L1N, L2E, L2N as sent by ANT_AddAnt

        public Antenna(string name, string serial, params string[] values) { Name = name; Serial = serial; Values = values; }
    }

    class Channel
    {
        public int Number;
        public double Mhz;
        public string Bandwidth, Direction; // "12.5" or "25" KHz; direction as entered
    }

    /// <summary>The receiver's whole state. Callers lock on it while they read or change it.</summary>
    class State
    {
        public readonly string Root;

        // Purchased options answer absent until "set <key> <value>" on standard input.
        public string Owi = "1", Glonass = "0", Beidou = "0", Galileo = "0", Rate20 = "0";
        public string Serial = "123456", GnssSerial = "GN987654";
        public string SysVersion = "3.12", GnssVersion = "5.20", BootVersion = "1.05";
        public string ModemFirmware = "02.000", Imei = "356938035643809";
        public string BatteryA = "8", BatteryB = "-1";

        public readonly List<Antenna> Antennas = new List<Antenna>
        {
            new Antenna("LEIAX1202GG", "1202001", "0", "0", "0.0642", "0.0614", "0", "0", "0", "0"),
            new Antenna("TRM55971.00", "5597101", "0", "0", "0.0667", "0.0577", "0", "0", "0", "0"),
        };
        public bool ManualAntenna = true;
        public string AntennaInUse = "LEIAX1202GG";

        // Devices the receiver has; a port of 0 means DPM,102 has not assigned it yet.
        public readonly string[] Devices = { "Cinterion BGS2", "Microhard nL400" };
        public readonly int[] DevicePorts = new int[2];
        public readonly SortedDictionary<string, int> Nmea = new SortedDictionary<string, int>();

        // UHF radio
        public string RadioName = "nL400", RadioFirmware = "v1.3.0 build 1045", RadioSerial = "NL4012345";
        public readonly SortedDictionary<int, int> Registers = new SortedDictionary<int, int>
        {
            { 103, 7 }, { 105, 1234 }, { 108, 30 }, { 125, 1 }, { 131, 1 }, { 132, 1 }, { 186, 1 },
        };
        public readonly Channel[] Channels = new Channel[16];

        public State(string root)
        {
            Root = Path.GetFullPath(root);
            for (int i = 0; i < 16; i++)
                Channels[i] = new Channel { Number = i + 1, Mhz = 450.125 + 0.25 * i, Bandwidth = i < 8 ? "12.5" : "25", Direction = "0" };
            CreateSamples();
        }

        /// <summary>Engine code: first character D means GLONASS, the last three give the rate.</summary>
        public string EngineCode { get { return (Glonass == "1" ? "D" : "A") + "40" + (Rate20 == "1" ? "TT0" : "110"); } }

        public Antenna FindAntenna(string name) { return Antennas.FirstOrDefault(a => a.Name == name); }

        /// <summary>Answers a "set key value" from standard input; null for an unknown key.</summary>
        public string Set(string key, string value)
        {
            switch (key.ToLowerInvariant())
            {
                case "owi": Owi = value; break;
                case "glonass": Glonass = value; break;
                case "beidou": Beidou = value; break;
                case "galileo": Galileo = value; break;
                case "rate20": Rate20 = value; break;
                case "serial": Serial = value; break;
                case "gnssserial": GnssSerial = value; break;
                case "bata": BatteryA = value; break;
                case "batb": BatteryB = value; break;
                default: return null;
            }
            return key + " = " + value;
        }

        public string Describe()
        {
            return string.Format("options owi={0} glonass={1} beidou={2} galileo={3} rate20={4} engine={5}\n", Owi, Glonass, Beidou, Galileo, Rate20, EngineCode) +
                string.Format("serial={0} gnssserial={1} battery A={2} B={3}\n", Serial, GnssSerial, BatteryA, BatteryB) +
                "antennas (" + (ManualAntenna ? "manual" : "automatic") + ", in use " + AntennaInUse + "): " +
                string.Join("; ", Antennas.Select(a => a.Name + " " + a.Serial + " " + string.Join(" ", a.Values))) + "\n" +
                "devices " + string.Join("; ", Devices.Select((d, i) => d + " port " + DevicePorts[i])) + "\n" +
                "nmea " + string.Join(" ", Nmea.Select(p => p.Key + "=" + p.Value)) + "\n" +
                "radio " + string.Join(" ", Registers.Select(p => "S" + p.Key + "=" + p.Value)) + " firmware " + RadioFirmware;
        }

        // ---- drives -------------------------------------------------------------------------

        public string DriveDir(int drive) { return drive == 0 || drive == 2 || drive == 4 ? Path.Combine(Root, drive.ToString()) : null; }

        /// <summary>
        /// Maps a receiver path to a local one: backslashes stand for slashes, runs of slashes are
        /// one, an empty path is the drive's root. Null for an unknown drive or a ".." step.
        /// </summary>
        public string Resolve(int drive, string path)
        {
            string dir = DriveDir(drive);
            if (dir == null) return null;
            foreach (string part in (path ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == "..") return null;
                if (part != ".") dir = Path.Combine(dir, part);
            }
            return dir;
        }

        /// <summary>Folders first, then files, each by name; empty for a file or a missing folder.</summary>
        public List<FileSystemInfo> List(int drive, string path)
        {
            string dir = Resolve(drive, path);
            var list = new List<FileSystemInfo>();
            if (dir == null || !Directory.Exists(dir)) return list;
            var info = new DirectoryInfo(dir);
            list.AddRange(info.GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal));
            list.AddRange(info.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal));
            return list;
        }

        public void EmptyDrive(int drive)
        {
            var dir = new DirectoryInfo(DriveDir(drive));
            foreach (var d in dir.GetDirectories()) d.Delete(true);
            foreach (var f in dir.GetFiles()) f.Delete();
        }

        void CreateSamples()
        {
            Sample("0/Jobs/DEFAULT.JOB", 240, 1);
            Sample("0/SETTINGS.CFG", 120, 2);
            Sample("2/Log/SYSTEM.LOG", 300, 3);
            Sample("2/ANTENNA.DAT", 96, 4);
            Sample("4/DBX/_Owi_LogSession/20240517_0800.mdb", 4000, 5); // 3 packets: 1800, 1800, 400
            Sample("4/DBX/_Owi_LogSession/20240517_1200.mdb", 1000, 6); // 1 packet
            Sample("4/DBX/_Owi_LogSession/20240518_0930.mdb", 3600, 7); // 2 full packets
            Sample("4/data/gps/rinex/SITE1380.24O", 2500, 8);
            Sample("4/System/SENSOR_1.FW", 2048, 9);
            Sample("4/System/SENSOR_2.FW", 1536, 10);
            Sample("4/System/README.TXT", 200, 11);
        }

        /// <summary>
        /// Writes a file of generated bytes unless it exists. Every byte value occurs, and commas,
        /// '*', '$', CR and LF are planted at regular steps.
        /// </summary>
        void Sample(string rel, int size, int seed)
        {
            string path = Path.Combine(Root, rel.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (File.Exists(path)) return;
            var data = new byte[size];
            for (int i = 0; i < size; i++)
            {
                data[i] = (byte)((i * 31 + seed * 7) & 0xFF);
                if (i % 50 == 7) data[i] = (byte)',';
                if (i % 77 == 13) data[i] = (byte)'*';
                if (i % 97 == 21) data[i] = (byte)'\n';
                if (i % 131 == 40) data[i] = (byte)'\r';
                if (i % 173 == 60) data[i] = (byte)'$';
            }
            File.WriteAllBytes(path, data);
        }

        public static string Mhz(double mhz) { return mhz.ToString("000.000000", CultureInfo.InvariantCulture); }
    }
}
