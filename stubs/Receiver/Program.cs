// Stand-in for the GNSS receiver (with its UHF radio and GSM modem), written for the tests and
// the start script. Run as `mono Receiver.exe <tty-path> <storage-folder>`: it answers the PC on
// the far end of a pseudo-terminal pair, logs every command it takes on standard output and reads
// control commands (silent, answer, set <key> <value>, state, nmea) from standard input.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace ReceiverStandIn
{
    static class Program
    {
        static readonly Encoding Latin = Encoding.GetEncoding(28591); // one char per byte
        static readonly object logLock = new object(), sendLock = new object();
        static FileStream output;
        static bool silent;
        static DateTime restartUntil = DateTime.MinValue;
        static Timer restartTimer;
        static State state;
        static Gnss gnss;
        static Radio radio;

        // Framing of the byte stream: '$' frames (lines, or ULF frames read by their length) and
        // radio command lines.
        enum Mode { Idle, Frame, Payload, Trailer, AtLine }
        static Mode mode = Mode.Idle;
        static readonly MemoryStream frame = new MemoryStream();
        static readonly StringBuilder atLine = new StringBuilder();
        static int headerLength, payloadLength, left, commas;

        static int Main(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: mono Receiver.exe <tty-path> <storage-folder>"); return 2; }
            state = new State(args[1]);
            gnss = new Gnss(state);
            radio = new Radio(state);
            new Thread(ReadStandardInput) { IsBackground = true }.Start();
            Log("# receiver stand-in: serial " + state.Serial + ", tty " + args[0] + ", storage " + state.Root);
            var buffer = new byte[4096];
            string lastError = null;
            while (true)
            {
                try
                {
                    // Separate streams for reading and writing; bufferSize 1 leaves them unbuffered.
                    using (var input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
                    using (output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                    {
                        Log("# listening on " + args[0]);
                        lastError = null;
                        while (true)
                        {
                            int n = input.Read(buffer, 0, buffer.Length);
                            if (n <= 0) Thread.Sleep(20);
                            for (int i = 0; i < n; i++) Feed(buffer[i]);
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    if (e.Message != lastError) Log("# tty error: " + e.Message + "; retrying every second");
                    lastError = e.Message;
                    Thread.Sleep(1000);
                }
            }
        }

        static void Feed(byte b)
        {
            if (radio.CollectingImage) { radio.ImageByte(b); return; }
            switch (mode)
            {
                case Mode.Idle: // stray CR and LF between frames are skipped
                    if (b == '\r' || b == '\n' || b == 0) return;
                    if (b == '$') StartFrame();
                    else { atLine.Clear(); mode = Mode.AtLine; AtByte(b); }
                    return;
                case Mode.Frame:
                    if (b == '\n') { mode = Mode.Idle; gnss.Line(frame.ToArray()); return; }
                    frame.WriteByte(b);
                    if (b == ',' && ++commas == 8 && Text(frame.GetBuffer(), 0, (int)frame.Length).StartsWith("$PLEIS,ULF,", StringComparison.Ordinal)) BeginUpload();
                    else if (frame.Length > 16384) { Log("# frame too long, dropped"); mode = Mode.Idle; }
                    return;
                case Mode.Payload:
                    frame.WriteByte(b);
                    if (--left == 0) { mode = Mode.Trailer; left = 3; }
                    return;
                case Mode.Trailer: // "*hh"; the CR LF after it is skipped as stray
                    frame.WriteByte(b);
                    if (--left == 0) { mode = Mode.Idle; gnss.Upload(frame.ToArray(), headerLength, payloadLength); }
                    return;
                default:
                    AtByte(b);
                    return;
            }
        }

        static void StartFrame()
        {
            frame.SetLength(0);
            frame.WriteByte((byte)'$');
            commas = 0;
            mode = Mode.Frame;
        }

        /// <summary>The ULF header "$PLEIS,ULF,4,p,n,type,name,len," is complete: read len bytes.</summary>
        static void BeginUpload()
        {
            string header = Text(frame.ToArray(), 0, (int)frame.Length);
            if (!int.TryParse(header.Split(',')[7], out payloadLength) || payloadLength < 0) return; // stays a line
            headerLength = header.Length;
            mode = payloadLength > 0 ? Mode.Payload : Mode.Trailer;
            left = payloadLength > 0 ? payloadLength : 3;
        }

        static void AtByte(byte b)
        {
            if (b == '$') { Log("# radio line \"" + Escape(atLine.ToString()) + "\" cut by a frame"); StartFrame(); return; }
            if (b == '\r' || b == '\n') { mode = Mode.Idle; radio.Line(atLine.ToString()); return; }
            atLine.Append((char)b);
            // "+++" comes with no line end.
            if (atLine.Length >= 3 && atLine.ToString(atLine.Length - 3, 3) == "+++") { mode = Mode.Idle; radio.EnterCommandMode(atLine.ToString()); }
            else if (atLine.Length > 4096) { Log("# radio line too long, dropped"); mode = Mode.Idle; }
        }

        // ---- replies, silence and restarts -------------------------------------------------

        public static bool Answering { get { lock (sendLock) return !silent && DateTime.UtcNow >= restartUntil; } }

        /// <summary>Logs a command taken; false when the receiver is not answering.</summary>
        public static bool Take(string text)
        {
            bool on = Answering;
            Log("RX " + Escape(text) + (on ? "" : "   (not answering)"));
            return on;
        }

        /// <summary>Writes one whole reply with a single Write and Flush; nothing while silent.</summary>
        public static void Send(byte[] data, string logText)
        {
            lock (sendLock)
            {
                if (silent || DateTime.UtcNow < restartUntil) return;
                output.Write(data, 0, data.Length);
                output.Flush();
            }
            Log("TX " + logText);
        }

        public static void Send(string text) { Send(Bytes(text), Escape(text)); }

        /// <summary>Silent for about 10 s, as the receiver is while it restarts.</summary>
        public static void Restart(string why)
        {
            lock (sendLock)
            {
                restartUntil = DateTime.UtcNow.AddSeconds(10);
                if (restartTimer != null) restartTimer.Dispose();
                restartTimer = new Timer(_ => Log("# restart done, answering again"), null, 10000, Timeout.Infinite);
            }
            Log("# restarting after " + why + ": silent for 10 s");
        }

        public static void PowerOff()
        {
            lock (sendLock) silent = true;
            Log("# powered off: silent until \"answer\" on standard input");
        }

        static void ReadStandardInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                string cmd = w[0].ToLowerInvariant(), done = null;
                if (cmd == "silent") { lock (sendLock) silent = true; Log("OK silent: not answering"); }
                else if (cmd == "answer") { lock (sendLock) { silent = false; restartUntil = DateTime.MinValue; } Log("OK answer: answering"); }
                else if (cmd == "state" || cmd == "nmea") lock (state) Log("OK " + state.Describe().Replace("\n", "\nOK "));
                else if (cmd != "set") Log("ERR unknown command \"" + line.Trim() + "\" (silent, answer, set <key> <value>, state, nmea)");
                else
                {
                    if (w.Length >= 3) lock (state) done = state.Set(w[1], string.Join(" ", w, 2, w.Length - 2));
                    Log(done != null ? "OK set " + done : "ERR usage: set <owi|glonass|beidou|galileo|rate20|serial|gnssserial|bata|batb> <value>");
                }
            }
            Log("# standard input closed; still running");
        }

        // ---- text helpers ------------------------------------------------------------------

        public static void Log(string text)
        {
            lock (logLock) { Console.Out.WriteLine(text); Console.Out.Flush(); }
        }

        public static byte[] Bytes(string s) { return Latin.GetBytes(s); }

        public static string Text(byte[] b, int offset, int count) { return Latin.GetString(b, offset, count); }

        /// <summary>Shows control characters as \r, \n, \xNN so a log entry stays on one line.</summary>
        public static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
                if (c == '\r') sb.Append("\\r");
                else if (c == '\n') sb.Append("\\n");
                else if (c < 0x20 || c > 0x7E) sb.AppendFormat("\\x{0:X2}", (int)c);
                else sb.Append(c);
            return sb.ToString();
        }
    }
}
