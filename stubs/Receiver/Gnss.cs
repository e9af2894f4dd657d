// Stand-in for the GNSS receiver (with its UHF radio and GSM modem), written for the tests and
// the start script. This file answers the '$PLEIQ' queries and '$PLEIS' set commands with
// '$PLEIR' replies shaped the way the PC client's parsers read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ReceiverStandIn
{
    /// <summary>
    /// Reads each '$' line, checks its XOR checksum, and routes PLEIQ queries and PLEIS settings by
    /// their three-letter command to handlers that read and change the shared State while holding
    /// its lock. Replies go out as $PLEIR lines with their own checksum: a bad checksum gives ACK
    /// code 1, an exception inside a handler gives ACK 8, and unknown commands mostly give ACK 3.
    /// DIR keeps the rest of a listing in a field between calls and sends it in pages of 20. DLF
    /// reads the whole file and returns one raw-byte packet of it. Upload takes ULF frames that the
    /// caller has cut by their length, and it remembers the last path, packet number and prior
    /// length so that a resent packet overwrites its first copy. A drive-0 format or a firmware
    /// load starts a 10-second silence, and PWR,0 stops all replies.
    /// </summary>
    class Gnss
    {
        const int PageEntries = 20; // 4 + 5 * 20 fields stays under the client's 128
        static readonly string[] NmeaSentences = { "GGA", "GSV", "GSA", "GLL", "GNS", "RMC", "VTG", "ZDA", "GE1", "G9A" };
        static readonly string[] AcceptedSets = { "DCT", "PFW", "STP" };

        readonly State s;
        List<FileSystemInfo> listing = new List<FileSystemInfo>(); // DIR entries still to send
        string lastUpload; int lastPacket; long lengthBeforePacket;

        public Gnss(State state) { s = state; }

        /// <summary>A '$' line up to (not including) its '\n'.</summary>
        public void Line(byte[] raw)
        {
            string line = Program.Text(raw, 0, raw.Length).TrimEnd('\r');
            if (!Program.Take(line)) return;
            int star = line.LastIndexOf('*');
            string body = line.Substring(1, (star > 0 ? star : line.Length) - 1);
            string[] f = body.Split(',');
            string cmd = f.Length > 1 ? f[1] : "";
            if ((f[0] != "PLEIS" && f[0] != "PLEIQ") || cmd.Length != 3) return;
            if (star < 0 || line.Length != star + 3 || !Same(line.Substring(star + 1), CheckSum(Program.Bytes(body), 0, body.Length)))
            {
                Ack(cmd, 1);
                return;
            }
            try { lock (s) Handle(f[0] == "PLEIQ", f.Skip(1).ToArray()); } // [0] is the command word, as the PC numbers fields
            catch (Exception e) { Program.Log("# " + e.GetType().Name + ": " + e.Message); Ack(cmd, 8); }
        }

        void Handle(bool query, string[] a)
        {
            string cmd = a[0];
            if (NmeaSentences.Contains(cmd)) { Nmea(a); return; }
            switch (cmd)
            {
                case "INF": Inf(a); break;
                case "POS": Reply("POS", Arg(a, 2), s.Owi == "0" ? "0" : "1"); break;
                case "BAT": Reply("BAT", "0", s.BatteryA, s.BatteryB); break;
                case "DPM": Dpm(a); break;
                case "AMG": if (query) AmgQuery(a); else AmgSet(a); break;
                case "ANT": if (query) AntQuery(a); else AntAdd(a); break;
                case "DSO": AntDelete(a); break;
                case "DIR": Dir(a); break;
                case "DLF": Download(a); break;
                case "DEL": Delete(a); break;
                case "FMT": Format(a); break;
                case "LOD": Load(a); break;
                case "ULF": Ack("ULF", 2); break; // one that could not be framed by its length
                case "PWR":
                    if (Arg(a, 1) == "0") { Program.PowerOff(); break; } // power off: no reply
                    Ack(cmd, 3);
                    break;
                default: Ack(cmd, !query && AcceptedSets.Contains(cmd) ? 0 : 3); break;
            }
        }

        void Inf(string[] a)
        {
            switch (Arg(a, 3) + "," + Arg(a, 4))
            {
                case "0,1": Reply("INF", "1", s.Serial); break;
                case "2,5": // versions as [7].[6] system, [10].[9] GNSS board, [13].[12] boot loader
                    string[] sys = Version(s.SysVersion), gnss = Version(s.GnssVersion), boot = Version(s.BootVersion);
                    Reply("INF", "5", "3", "1", "0", "0", sys[1], sys[0], "2", gnss[1], gnss[0], "3", boot[1], boot[0]);
                    break;
                case "0,20": Reply("INF", "20", "0", "0", "0", s.GnssSerial, s.EngineCode); break;
                case "0,21": Reply("INF", "21", "BGS2", "0", "0", "0", "0", "0", s.ModemFirmware, s.Imei); break;
                case "0,22": Reply("INF", "22", "0", "0", "0", s.Beidou == "1" ? "1" : "0"); break;
                case "0,19": Reply("INF", "19", "0", "0", "0", s.Galileo == "1" ? "1" : "0"); break;
                case "2,3": // 5 + 2n fields: names at [5], [7], ... each followed by its serial
                    var f = new List<string> { "INF", "2", "3", s.Antennas.Count.ToString(), "0" };
                    foreach (var ant in s.Antennas) { f.Add(ant.Name); f.Add(ant.Serial); }
                    Reply(Fit(f, 4));
                    break;
                default: Ack("INF", 3); break;
            }
        }

        static string[] Version(string v) { return (v.Contains(".") ? v : v + ".0").Split(new[] { '.' }, 2); }

        void Nmea(string[] a)
        {
            int port = Int(Arg(a, 2));
            if (Arg(a, 1) != "1" || port < 0 || port > 3) { Ack(a[0], 2); return; }
            s.Nmea[a[0]] = port;
            Program.Log("# NMEA " + a[0] + " on port " + port + " (0 = off)");
            Ack(a[0], 0);
        }

        void Dpm(string[] a)
        {
            switch (Arg(a, 1))
            {
                case "102": // assign one of its devices to a port
                    int i = Array.IndexOf(s.Devices, Arg(a, 2)), port = Int(Arg(a, 3));
                    if (i < 0 || port < 1) { Ack("DPM", 2); return; }
                    s.DevicePorts[i] = port;
                    Ack("DPM", 0);
                    break;
                case "106": Ack("DPM", 0); break;
                case "0": // device k: [3k+4] number, [3k+5] ' ' + name, [3k+6] port less one
                    var f = new List<string> { "DPM", "0", "0", "0" };
                    for (int k = 0; k < s.Devices.Length; k++)
                        if (s.DevicePorts[k] > 0) f.AddRange(new[] { (k + 1).ToString(), " " + s.Devices[k], (s.DevicePorts[k] - 1).ToString() });
                    f[3] = ((f.Count - 4) / 3).ToString();
                    Reply(f.ToArray());
                    break;
                default: Ack("DPM", 2); break;
            }
        }

        // ---- antennas -------------------------------------------------------------------------

        void AmgQuery(string[] a)
        {
            if (Arg(a, 3) == "1") Reply("AMG", "1", s.ManualAntenna ? "1" : "0", s.AntennaInUse);
            else Reply("AMG", "0", s.AntennaInUse);
        }

        void AmgSet(string[] a)
        {
            // AMG,1,0 automatic; AMG,1,1,<name> manual with that antenna; AMG,0,<name> attached antenna
            string mode = Arg(a, 1), name = Arg(a, 2);
            if (mode == "1" && name == "0") { s.ManualAntenna = false; Ack("AMG", 0); return; }
            if (mode == "1" && name == "1") name = Arg(a, 3);
            else if (mode != "0") { Ack("AMG", 2); return; }
            if (s.FindAntenna(name) == null) { Ack("AMG", 2); return; } // "X(Remote)" is unknown too
            if (mode == "1") s.ManualAntenna = true;
            s.AntennaInUse = name;
            Ack("AMG", 0);
        }

        void AntQuery(string[] a)
        {
            var ant = s.FindAntenna(s.AntennaInUse) ?? new Antenna("", "", "0", "0", "0", "0", "0", "0", "0", "0");
            Reply(new[] { "ANT", Arg(a, 3), ant.Name, ant.Serial }.Concat(ant.Values).ToArray());
        }

        void AntAdd(string[] a)
        {
            double v;
            bool ok = a.Length == 12 && a[1] == "1" && a[2].Trim().Length > 0 && s.FindAntenna(a[2]) == null &&
                      a.Skip(4).All(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out v));
            if (ok) s.Antennas.Add(new Antenna(a[2], a[3], a.Skip(4).ToArray()));
            Ack("ANT", ok ? 0 : 2);
        }

        void AntDelete(string[] a)
        {
            var ant = Arg(a, 1) == "5" ? s.FindAntenna(Arg(a, 2)) : null;
            if (ant == null) { Ack("DSO", 2); return; }
            s.Antennas.Remove(ant);
            if (s.AntennaInUse == ant.Name) s.AntennaInUse = s.Antennas.Count > 0 ? s.Antennas[0].Name : "";
            Ack("DSO", 0);
        }

        // ---- files ------------------------------------------------------------------------------

        void Dir(string[] a)
        {
            // DIR,0,200,<drive>,200,<0 first page / 1 next>,<dir>/|.|
            string path = string.Join(",", a.Skip(6));
            if (path.EndsWith("|.|", StringComparison.Ordinal)) path = path.Substring(0, path.Length - 3);
            if (Arg(a, 5) != "1") listing = s.List(Int(Arg(a, 3)), path);
            var page = listing.Take(PageEntries).ToList();
            listing = listing.Skip(page.Count).ToList();
            var f = new List<string> { "DIR", listing.Count > 0 ? "0" : "1", page.Count.ToString(), (page.Count + listing.Count).ToString() };
            foreach (var e in page)
            {
                var file = e as FileInfo;
                f.AddRange(new[] { e.Name, file != null ? file.Length.ToString() : "0", file != null ? "0" : "1",
                    e.LastWriteTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), e.LastWriteTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture) });
            }
            Reply(Fit(f, 3));
        }

        void Download(string[] a)
        {
            // DLF,0,200,<drive>,200,<path>,<packet size>,<n>
            string path = s.Resolve(Int(Arg(a, 3)), Arg(a, 5));
            if (path == null || !File.Exists(path)) { Ack("DLF", 9); return; }
            byte[] data = File.ReadAllBytes(path);
            int size = Int(Arg(a, 6)), n = Int(Arg(a, 7));
            if (size <= 0) size = 1800;
            int packets = Math.Max(1, (data.Length + size - 1) / size);
            if (n < 1 || n > packets) { Ack("DLF", 2); return; }
            int offset = (n - 1) * size, count = Math.Min(size, data.Length - offset);
            string header = string.Format("PLEIR,DLF,{0},{1},{2},{3},{4},", packets, n, data.Length, offset, count);
            var reply = new byte[1 + header.Length + count + 5];
            reply[0] = (byte)'$';
            Program.Bytes(header).CopyTo(reply, 1);
            Array.Copy(data, offset, reply, 1 + header.Length, count);
            string trailer = "*" + CheckSum(reply, 1, header.Length + count) + "\r\n";
            Program.Bytes(trailer).CopyTo(reply, 1 + header.Length + count);
            Program.Send(reply, "$" + header + "<" + count + " bytes>" + Program.Escape(trailer));
        }

        void Delete(string[] a)
        {
            string path = s.Resolve(Int(Arg(a, 1)), Arg(a, 4)); // DEL,<drive>,200,0,<path>
            if (path == null || !File.Exists(path)) { Ack("DEL", 9); return; }
            File.Delete(path);
            Ack("DEL", 0);
        }

        void Format(string[] a)
        {
            string drive = Arg(a, 1);
            if (drive != "0" && drive != "2") { Ack("FMT", 2); return; }
            s.EmptyDrive(Int(drive));
            Ack("FMT", 0);
            if (drive == "0") Program.Restart("FMT,0");
        }

        void Load(string[] a)
        {
            // LOD,<drive>,<type 1 firmware from System/, 3 key from the root>,<name>
            string type = Arg(a, 2), name = Arg(a, 3);
            string path = s.Resolve(Int(Arg(a, 1)), type == "1" ? "System/" + name : name);
            if (path == null || name.Length == 0 || !File.Exists(path)) { Ack("LOD", 9); return; }
            if (type == "3")
            {
                Program.Log("# key " + name + " refused: invalid licence"); // the licence check stays in force
                Ack("LOD", 7);
                return;
            }
            Ack("LOD", 0);
            if (type == "1") Program.Restart("firmware load of " + name);
        }

        /// <summary>
        /// One ULF frame: "$PLEIS,ULF,<drive>,<packets>,<n>,<type>,<name>,<len>," + len bytes +
        /// "*hh". Packet 1 creates the file in the drive's root, later packets append to it.
        /// </summary>
        public void Upload(byte[] fr, int headerLength, int length)
        {
            string header = Program.Text(fr, 0, headerLength), trailer = Program.Text(fr, headerLength + length, 3);
            if (!Program.Take(header + "<" + length + " bytes>" + trailer)) return;
            if (trailer[0] != '*' || !Same(trailer.Substring(1), CheckSum(fr, 1, headerLength + length - 1))) { Ack("ULF", 1); return; }
            string[] f = header.Split(',');
            int packets = Int(f[3]), n = Int(f[4]);
            string name = f[6].Replace('\\', '/').Split('/').Last();
            lock (s)
            {
                string dir = s.DriveDir(Int(f[2]));
                if (dir == null || name.Length == 0 || n < 1 || n > packets) { Ack("ULF", 2); return; }
                string path = Path.Combine(dir, name);
                try
                {
                    bool again = n > 1 && path == lastUpload && n == lastPacket; // resent: replaces its first copy
                    using (var file = new FileStream(path, n == 1 ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        if (again) file.SetLength(lengthBeforePacket);
                        lengthBeforePacket = file.Length;
                        file.Seek(0, SeekOrigin.End);
                        file.Write(fr, headerLength, length);
                    }
                    lastUpload = path; lastPacket = n;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { Ack("ULF", 9); return; }
            }
            Ack("ULF", 0);
        }

        // ---- replies ----------------------------------------------------------------------------

        static void Ack(string cmd, int rc) { Reply("ACK", cmd, rc.ToString()); }

        static void Reply(params string[] fields)
        {
            string body = "PLEIR," + string.Join(",", fields);
            Program.Send("$" + body + "*" + CheckSum(Program.Bytes(body), 0, body.Length) + "\r\n");
        }

        /// <summary>
        /// The client's ParseStr has only 32 comma slots for a line shorter than 100 characters, so
        /// a line with more than 31 commas is padded (with spaces in field i) to 100 characters.
        /// </summary>
        static string[] Fit(List<string> f, int i)
        {
            int length = "$PLEIR,".Length + string.Join(",", f).Length + 4; // "*hh\r" as ReadLine leaves it
            if (f.Count > 31 && length < 100) f[i] = f[i].PadRight(f[i].Length + 100 - length);
            return f.ToArray();
        }

        static string CheckSum(byte[] b, int offset, int count) { return b.Skip(offset).Take(count).Aggregate(0, (x, c) => x ^ c).ToString("X2"); }

        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        static string Arg(string[] a, int i) { return i < a.Length ? a[i] : ""; }

        static int Int(string s) { int v; return int.TryParse(s, out v) ? v : -1; }
    }
}
