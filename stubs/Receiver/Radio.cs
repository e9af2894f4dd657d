// Stand-in for the GNSS receiver (with its UHF radio and GSM modem), written for the tests and
// the start script. This file is the UHF radio behind the receiver: it takes AT command lines
// (no '$' framing), echoes each line and answers the way the PC client's parsers read it.
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ReceiverStandIn
{
    class Radio
    {
        readonly State s;
        readonly MemoryStream image = new MemoryStream();
        byte[] loadedImage;

        /// <summary>True between AT&amp;U1 and the "AT&amp;U2\r" that ends the firmware image.</summary>
        public bool CollectingImage;

        public Radio(State state) { s = state; }

        /// <summary>"+++" with no line end.</summary>
        public void EnterCommandMode(string text)
        {
            if (Program.Take(text)) Program.Send("OK\r\n");
        }

        public void Line(string line)
        {
            if (!Program.Take(line)) return;
            lock (s) Command(line.Trim());
        }

        void Command(string cmd)
        {
            string u = cmd.ToUpperInvariant();
            Match m;
            if (u == "AT" || u == "ATA" || u == "AT&W" || u == "AT&U0" || u == "AT&U2") Ok(cmd, null);
            else if (u == "ATI1") Ok(cmd, s.RadioName);
            else if (u == "ATI3") Ok(cmd, s.RadioFirmware);
            else if (u == "ATI7") Ok(cmd, s.RadioSerial);
            else if (u == "AT&U1") { Ok(cmd, null); image.SetLength(0); CollectingImage = true; }
            else if (u == "AT&U3")
            {
                if (loadedImage != null) // the image's first line becomes the firmware version
                {
                    string text = Program.Text(loadedImage, 0, loadedImage.Length);
                    string first = (text.IndexOf('\n') < 0 ? text : text.Substring(0, text.IndexOf('\n'))).Trim('\r', '\n');
                    if (first.Length > 0) s.RadioFirmware = first;
                    Program.Log("# radio firmware is now \"" + Program.Escape(s.RadioFirmware) + "\"");
                    loadedImage = null;
                }
                Ok(cmd, null);
            }
            else if (u == "ATP0?") Program.Send(ChannelList(cmd));
            else if ((m = Regex.Match(u, @"^ATS(\d{1,6})\?$")).Success)
            {
                int reg = int.Parse(m.Groups[1].Value), value;
                if (!s.Registers.TryGetValue(reg, out value)) { Error(cmd); return; }
                string text = value.ToString();
                if (reg == 131 || reg == 132) // the client reads the channel up to "--"
                    text += " --" + (value >= 1 && value <= 16 ? " " + State.Mhz(s.Channels[value - 1].Mhz) + " MHz" : "");
                Ok(cmd, text);
            }
            else if ((m = Regex.Match(u, @"^ATS(\d{1,6})=(\d{1,9})$")).Success)
            {
                s.Registers[int.Parse(m.Groups[1].Value)] = int.Parse(m.Groups[2].Value);
                Ok(cmd, null);
            }
            else Error(cmd);
        }

        /// <summary>
        /// Echo, 16 lines "NN FFF.FFFFFFBWKHz D", then OK. The client takes the number from the first
        /// two characters, the frequency as the 10 characters from 3 before the '.', and the
        /// bandwidth from 7 after the '.' up to "KHz", so the bandwidth follows the frequency's
        /// sixth decimal directly: "01 450.12500012.5KHz 0".
        /// </summary>
        string ChannelList(string echo)
        {
            var sb = new StringBuilder(echo + "\r\n");
            foreach (var c in s.Channels)
                sb.AppendFormat("{0:00} {1}{2}KHz {3}\r\n", c.Number, State.Mhz(c.Mhz), c.Bandwidth, c.Direction);
            return sb.Append("OK\r\n").ToString();
        }

        /// <summary>Bytes after AT&amp;U1 up to "AT&amp;U2\r" are the firmware image.</summary>
        public void ImageByte(byte b)
        {
            image.WriteByte(b);
            if (image.Length < 6 || Program.Text(image.GetBuffer(), (int)image.Length - 6, 6) != "AT&U2\r") return;
            image.SetLength(image.Length - 6);
            CollectingImage = false;
            loadedImage = image.ToArray();
            if (Program.Take("<radio image, " + loadedImage.Length + " bytes>AT&U2")) Ok("AT&U2", null);
        }

        static void Ok(string echo, string value) { Program.Send(echo + "\r\n" + (value != null ? value + "\r\n" : "") + "OK\r\n"); }

        static void Error(string echo) { Program.Send(echo + "\r\nERROR\r\n"); }
    }
}
