/*
 * Talks to an instrument and the radio behind it over one static SerialPort, shared by every
 * InstrumentComm, which Init configures and opens and Close shuts. Most commands are text
 * sentences of the form $body*XX, where XX is the XOR value CheckSum builds or is written out in
 * fixed strings. ReadComData awaits each reply: it polls the port, accepts a line only if
 * ValidCheck likes its shape, and splits it into a caller-sized string array with ParseStr. A
 * second group writes AT text straight to the radio and reads whatever has arrived after a fixed
 * sleep. Calls block on Thread.Sleep and report through ref parameters, fallback codes such as 100
 * or 1000, or the static events.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PribeTro
{
	/// 
	/// Summary description for InstrumentComm.
	/// 
    public class InstrumentComm
    {
        /// <summary>
        /// Drive numbers sent to the receiver: internal memory, system memory and the SD card.
        /// </summary>
        public enum emDriverType { eDT_Internal = 0, eDT_XYZMem = 2, eDT_SD = 4 }

        /// <summary>
        /// Message colours of the panels' lists.
        /// </summary>
        public enum emMSGColor { Green, Red }

        /// <summary>
        /// Raised by CustomErrNotify and both ErrNotify overloads; being static, every instance
        /// raises it to the same subscribers.
        /// </summary>
        public static event FormExchangeDataeventhandler FormExchangeData;

        /// <summary>
        /// Raised only by CustomNotify.
        /// </summary>
        public static event FormExchangeDataeventhandler OpenPortNotify;

        /// <summary>
        /// Static, so every InstrumentComm instance shares this one port; Init sets it up and opens
        /// it, and Close shuts it.
        /// </summary>
        private static SerialPort serialPort = new SerialPort();

        /// 
        ///   : InstrumentComm.Init(PortName int;BaudRate int)
        ///  
        ///    @PortName     Name of the port which is to be open
        ///    @Baudrate    Baudrate
        ///
        public int Init(string PortName, int BaudRate)
        {
            // Starts as success and is replaced only when a step throws; the exception type alone
            // picks the code.
            int iRC = struRC_Type.RC_SUCCESS;

            try
            {
                // The settings must be in place before Open; if the port is already open from an
                // earlier Init, setting PortName throws InvalidOperationException, which maps to
                // RC_PortInvalidOperation below.
                serialPort.PortName = PortName;
                serialPort.BaudRate = BaudRate;
                serialPort.WriteTimeout = 2000;
                //3G communication take more than 2 seconds, so the default value 2000ms is not enough
                serialPort.ReadTimeout = 8000;
                // Fixed 8 data bits, no parity, one stop bit and no flow control; only the name
                // and the baud rate come from the caller.
                serialPort.Handshake = Handshake.None;
                serialPort.Parity = Parity.None;
                serialPort.StopBits = StopBits.One;
                serialPort.DataBits = 8;
                serialPort.RtsEnable = false;
                // Each exception type that Open or the setters above raise is mapped to its own
                // code below; any other type propagates to the caller.
                serialPort.Open();
            }
            catch (ArgumentException)
            {
                iRC = struRC_Type.RC_PortInitialFailed;
            }
            catch (UnauthorizedAccessException)
            {
                iRC = struRC_Type.RC_ACESSPORTFAILED;
            }
            catch (System.InvalidOperationException)
            {
                iRC = struRC_Type.RC_PortInvalidOperation;
            }
            catch (System.IO.IOException)
            {
                iRC = struRC_Type.RC_PortIOException;
            }

            // Zalnolix.bSerialValid is the flag the guarded WriteLine checks; Close clears it
            // again.
            if (iRC == struRC_Type.RC_SUCCESS) Zalnolix.bSerialValid = true;
            return iRC;
        }


        /// 
        ///   : InstrumentComm.intParse(ByVal strData As String)
        ///  
        ///    @strData     String needs to be converted
        ///    Return value  One digit decimal data
        ///
        private int intParse(string strData)
        {
            // Text that is not a number yields the sentinel -30000; null or out-of-range text
            // still throws, because only FormatException is caught.
            int iRes = 0;
            try
            {
                iRes = int.Parse(strData);
            }
            catch (System.FormatException)
            {
                iRes = -30000;
            }

            return iRes;
        }


        /// 
        ///   : InstrumentComm.ValidCheck(ByVal strRes As String)
        ///  
        ///    @   Built response string
        ///    Return value  Indicates if the received string is valid
        ///
        private bool ValidCheck(string strRes)
        {
            // Accepts a line by shape alone: it must start with $PLEIR, its first two commas must
            // be four apart so the second field is three characters (in $PLEIR,INF, they sit at 6
            // and 10), and '*' must be fourth from the end, fitting *XX plus the '\r' that
            // ReadLine keeps since it strips only '\n'.
            int iLen = strRes.Length;
            int iLocationA = strRes.IndexOf(",");
            int iLocationB = strRes.IndexOf(",", iLocationA + 1);
            // Tested first, so a line with fewer than two commas is rejected before the substring
            // tests.
            if (iLocationA < 0 || iLocationB < 0) return false;
            if (strRes.Substring(0, 6) != "$PLEIR") return false;
            // Only the position of the asterisk is tested; the two hex digits after it are not
            // compared with CheckSum.
            if (strRes.Substring(iLen - 4, 1) != "*") return false;
            if ((iLocationB - iLocationA) != 4) return false;

            return true;
        }

        /// 
        ///   : InstrumentComm.WriteLine(ByVal strComand As String)
        ///  
        ///    @strComand  Writes command to the serial port
        ///    Return value    Indicates if writing is successful
        ///
        private bool WriteLine(string strComand)
        {
            // Used where the port may not be ready, as in INF_ConnectOrNot and PWR_TurnoffDevice:
            // without a successful Init, or after Close, it returns false without touching the
            // port, and any exception during the write also becomes false.
            if (Zalnolix.bSerialValid)
            {
                try
                {
                    // Stale input is dropped so the next read sees only the answer to this
                    // command.
                    serialPort.DiscardInBuffer();
                    serialPort.WriteLine(strComand);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the command as given, with no logging; exceptions such as a write timeout reach
        /// the caller.
        /// </summary>
        private void WriteAndLog(string strComand)
        {
            serialPort.WriteLine(strComand);
        }

        /// <summary>
        /// Returns one line without its '\n', blocking for up to the 8000 ms ReadTimeout.
        /// </summary>
        private string ReadAndLog()
        {
            string strRes = serialPort.ReadLine();

            return strRes;
        }
        /// <summary>
        /// Waits for one reply and splits it into strRes. It polls every 300 ms and reads a line
        /// once more than 10 bytes are waiting. A ReadLine timeout returns false and leaves strRes
        /// untouched. A line failing ValidCheck writes NOF, 100, 100 into the first three slots and
        /// returns false, so strRes needs at least three elements and callers reading slot 2 then
        /// see 100. On success iLen receives ParseStr's field count.
        /// </summary>
        private bool ReadComData(ref int iLen, ref string[] strRes)
        {
            string strComOp = "";
            // The bound of 100 is never reached because of the i > 40 exit below.
            for (int i = 0; i < 100; i++)
            {
                System.Threading.Thread.Sleep(300);
                if (serialPort.BytesToRead > 10)
                {
                    try
                    {
                        strComOp = ReadAndLog();
                    }
                    catch (TimeoutException)
                    {
                        return false;
                    }

                    break;
                }
                // Tested after the poll, so i = 41 still gets its read; a silent port fails after
                // 42 polls, about 12.6 s.
                if (i > 40) return false;
            }

            if (ValidCheck(strComOp)) iLen = ParseStr(strComOp, ref strRes);
            else
            {
                strRes[0] = "NOF";
                strRes[1] = "100";
                strRes[2] = "100";
                return false;
            }


            return true;
        }

        /// <summary>
        /// Reports SerialPort.IsOpen, not the Zalnolix.bSerialValid flag that WriteLine checks.
        /// </summary>
        public bool OpenStatus()
        {
            return serialPort.IsOpen;

        }

        /// <summary>
        /// Appends one line to the named file and creates the file if needed; OpenOrCreate keeps
        /// the old content and the seek to the end puts the new line after it.
        /// </summary>
        private void LogErr(string strmsg, string strName)
        {

            System.IO.FileStream objLog = new System.IO.FileStream(strName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
            System.IO.StreamWriter objStr = new System.IO.StreamWriter(objLog);

            objStr.BaseStream.Seek(0, System.IO.SeekOrigin.End);
            objStr.WriteLine(strmsg);

            // Closing the writer also closes the underlying stream, so the final Close on objLog
            // finds it already closed.
            objStr.Flush();
            objStr.Close();
            objLog.Close();
        }

        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.ParseStr(ByVal Str As String, Optional ByRef StrRes As Collection)
        ///  
        ///    @Str     String which is to be parsed
        ///    @StrRes  String array which content the parsed result
        ///    Return value Length of the parsed result
        ///  
        public int ParseStr(string Str, ref string[] StrRes)
        {
            // Splits a reply at its commas and returns how many fields it wrote. The text before
            // the first comma, the $PLEIR tag, is skipped, so StrRes[0] is the message type, and
            // the last field ends at the final '*'. For $PLEIR,INF,0,ABC*2F the commas sit at 6,
            // 10 and 12, giving INF, 0 and ABC and a result of 3.
            int iLen = 0;

            // Loc holds comma positions: 32 slots for lines under 100 characters, else 128; a
            // short line with 32 or more commas runs past Loc, and the IndexOutOfRangeException is
            // caught below.
            if (Str.Length < 100) iLen = 32;
            else iLen = 128;

            int[] Loc;
            Loc = new int[iLen];


            int k = 0, kTemp, iLastComma, i;
            kTemp = Str.IndexOf(",", 0); Loc[0] = kTemp;


            for (i = 1; i < 128; i++)
            {
                try
                {
                    // If the reply has more fields than StrRes holds, the loop leaves here with k
                    // still 0: a 3-slot array and a 5-field reply gets its first three fields but
                    // a count of 0.
                    if (StrRes.Length < i)
                    {
                        break;
                    }
                    kTemp = Str.IndexOf(",", Loc[i - 1] + 1);
                    Loc[i] = kTemp;
                    // IndexOf returns -1 when no comma is left, which sends the last field to the
                    // else branch.
                    if (kTemp > 0)
                    {
                        StrRes[i - 1] = Str.Substring(Loc[i - 1] + 1, Loc[i] - Loc[i - 1] - 1);
                    }
                    else
                    {
                        k = i;
                        // The last field stops at the last '*', leaving out the checksum and line
                        // end; with no '*' the length goes negative and Substring throws
                        // ArgumentOutOfRangeException.
                        iLastComma = Str.LastIndexOf("*");
                        StrRes[i - 1] = Str.Substring(Loc[i - 1] + 1, iLastComma - Loc[i - 1] - 1);

                        break;
                    }

                }
                catch (System.IndexOutOfRangeException)
                {
                    // Either out-of-range case logs the whole line to ErrLog.txt and returns what
                    // k holds, which is 0 unless the failure came while cutting the last field.
                    LogErr(Str, "ErrLog.txt");
                    break;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    LogErr(Str, "ErrLog.txt");
                    break;
                }

            }


            return k;

        }


        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.INF_GetDeviceSerialNo(ByRef sSerialNo As String)
        ///  
        public int INF_GetDeviceSerialNo(ref string sSerialNo)
        {
            // The serial number is the third field (strInfo[2]); a failed read puts the word
            // Failed in the output and returns RC_NODATA. The port is written directly, not
            // through the guarded WriteLine, so a closed port throws here.
            string[] strInfo = new string[5];
            int nLength = 0;
            serialPort.DiscardInBuffer();
            // Fixed sentences are written out whole, checksum included, rather than built with
            // CheckSum.
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,1*2F\r\n");

            if (ReadComData(ref nLength, ref strInfo))
            {
                sSerialNo = strInfo[2];
                return struRC_Type.RC_SUCCESS;
            }
            else
            {
                sSerialNo = "Failed";
                return struRC_Type.RC_NODATA;
            }
        }

        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.INF_ConnectOrNot() 
        ///  
        ///    Return value  Return value,Ture: Connected;False:Failed
        ///  
        public bool INF_ConnectOrNot()
        {
            // Probes for the instrument with the same INF query as INF_GetDeviceSerialNo and sets
            // Zalnolix flags for the caller. Every branch either breaks or clears bContinue, so
            // the loop body runs once.
            string strRec = "";
            bool bContinue = true;
            bool bConnected = false;

            try
            {
                while (bContinue)
                {
                    if (WriteLine("$PLEIQ,INF,0,200,0,1*2F\r\n"))
                    {
                        // A fixed 500 ms wait; more than 10 waiting bytes count as an answer.
                        System.Threading.Thread.Sleep(500);
                        if (serialPort.BytesToRead > 10)
                        {
                            strRec = serialPort.ReadLine();
                            // A line carrying the INF reply tag means connected and clears
                            // Zalnolix.bCursor.
                            if (strRec.Contains("$PLEIR,INF"))
                            {
                                Zalnolix.bCursor = false;
                                bConnected = true;
                                break;
                            }
                            // Other text is drained and sets Zalnolix.bReboot to true; silence
                            // instead sets it to false, and both return not connected.
                            serialPort.ReadExisting();
                            Zalnolix.bReboot = true;
                            bConnected = false;
                            break;
                        }
                        else
                        {
                            Zalnolix.bReboot = false;
                            bConnected = false;
                            bContinue = false;
                        }
                    }
                    else
                    {
                        bConnected = false;
                        bContinue = false;
                    }

                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only these four exception types become false; the guarded WriteLine already
                // turns its own failures into false.
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }

            return bConnected;
        }

        /// <summary>
        /// Field 6 (strInfo[5]): 1 gives Yes, 0 gives No, and any other value or a failed read
        /// gives an empty string.
        /// </summary>
        public string INF_GlonassOption()
        {
            int iLen = 0;
            string strRes = "";
            string[] strInfo = new string[6];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,2,12*1F\r\n");
            if (ReadComData(ref iLen, ref strInfo))
            {
                if (strInfo[5] == "1") strRes = "Yes";
                if (strInfo[5] == "0") strRes = "No";
            }
            else strRes = "";

            return strRes;
        }


        /// <summary>
        /// Sends the query once, then makes up to six read attempts, each after a 2 s sleep and
        /// each itself waiting up to about 12.6 s in ReadComData, so a silent device blocks for
        /// roughly 88 s. Success returns 0 with strInfo[5] as the value; otherwise 100 and No.
        /// </summary>
        public int INF_MeasureEngine(ref string strSerialNo)
        {
            int iLen = 0;
            int iRC = 100;
            string[] strInfo = new string[8];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,20*1C\r\n");

            for (int i = 0; i < 6; i++)
            {
                System.Threading.Thread.Sleep(2000);
                if (ReadComData(ref iLen, ref strInfo))
                {
                    strSerialNo = strInfo[5];
                    iRC = 0;
                    break;
                }
                // Set after each failed attempt, so the caller sees No unless a read succeeds.
                strSerialNo = "No";
            }
            return iRC;
        }
        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.PWR_TurnoffDevice() 
        ///  
        public void PWR_TurnoffDevice()
        {
            // Goes through the guarded WriteLine and reads no reply, so it returns at once and
            // reports nothing.
            WriteLine("$PLEIS,PWR,0,200,0*24\r\n");
        }

        /// <summary>
        /// Same query as INF_MeasureEngine, but reads field 7 (strInfo[6]); each attempt waits 8 s
        /// first, so six failures take about 6 × (8 + 12.6) ≈ 124 s.
        /// </summary>
        public void INF_MeInformation(ref string strGlonass, ref string strRate)
        {
            int iLen = 0;
            string[] strInfo = new string[10];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,20*1C\r\n");

            for (int i = 0; i < 6; i++)
            {
                System.Threading.Thread.Sleep(8000);
                if (ReadComData(ref iLen, ref strInfo))
                {
                    try
                    {
                        string strMeFW = strInfo[6].Substring(0, 1);
                        
                        // A first character of D, C, F or T gives Yes; a value starting with C
                        // gives Yes, one starting with A gives No.
                        if (strMeFW == "D" || strMeFW == "C" || strMeFW == "F" || strMeFW == "T")
                        {
                            strGlonass = "Yes";
                        }
                        else strGlonass = "No";

                        // The last three characters give the rate: 110 is 1Hz, 550 is 5Hz, TT0 is
                        // 20Hz; any other ending leaves strRate as it was.
                        string strOption = strInfo[6].Substring(strInfo[6].Length - 3, 3);
                        if (strOption == "110") strRate = "1Hz"; 
                        if (strOption == "550") strRate = "5Hz"; 
                        if (strOption == "TT0") strRate = "20Hz";
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // An empty or too-short field makes Substring throw, and both outputs then
                        // become No.
                        strGlonass = "No";
                        strRate = "No";
                    }

                    return;
                }
                // Only the rate is reset after a failed attempt; strGlonass keeps the caller's
                // value if every attempt fails.
                strRate = "No";

            }
        }

        public void INF_GSMInformation(ref string strFirmware, ref string strIMEINumber)
        {
            // Ten attempts, each after a 1 s sleep; firmware and IMEI are fields 9 and 10
            // (strInfo[8] and strInfo[9]), and both become No after each failed attempt.
            int iLen = 0;
            string[] strInfo = new string[10];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,21*1D\r\n");

            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(1000);
                if (ReadComData(ref iLen, ref strInfo))
                {
                    strFirmware = strInfo[8];
                    strIMEINumber = strInfo[9];
                    return;
                }
                strFirmware = "No";
                strIMEINumber = "No";
            }

        }

        public string AMG_GetAttachedAnt()
        {
            // Returns strInfo[2] whatever ReadComData reports: an invalid reply leaves the text
            // 100 there and a timeout leaves null.
            int iLen = 0;
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,AMG,0,200,0*38\r\n");
            ReadComData(ref iLen, ref strInfo);
            return strInfo[2];
        }




        public int POS_GetCommuLisence(ref string strRes)
        {

            // Asks for a status, waits 3 s and reads it; a result field (strInfo[2]) of 0 means
            // Yes, and the 100 left by an invalid reply gives No with 100 returned. A second POS
            // sentence follows, and its reply line is read and dropped so it is not left for the
            // next command; that ReadLine can wait the full 8 s ReadTimeout.
            int iLen = 0;
            int iRC = 0;
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,POS,0,4,0*39\r\n");
            System.Threading.Thread.Sleep(3000);
            ReadComData(ref iLen, ref strInfo);
            iRC = int.Parse(strInfo[2]);
            if (iRC == 0) strRes = "Yes";
            else strRes = "No";

            serialPort.WriteLine("$PLEIQ,POS,0,0,0*3D\r\n");
            System.Threading.Thread.Sleep(3000);

            serialPort.ReadLine();
            return iRC;
        }

        public bool INF_GetGalileo(ref string strRes)
        {
            // Field 6 (strInfo[5]) read as a number, 1 meaning Yes. iLen below 6 returns false
            // with No; since ParseStr reports 0 for a reply with more fields than the six slots,
            // such a reply lands there too. A non-numeric field gives No but still returns true.
            int iLen = 0;
            int iRC = 0;
            string[] strInfo = new string[6];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,19*16\r\n");
            if (ReadComData(ref iLen, ref strInfo))
            {
                if (iLen < 6)
                {
                    strRes = "No";
                    return false;
                }

                try
                {
                    iRC = int.Parse(strInfo[5]);
                    if (iRC == 1) strRes = "Yes";
                    else strRes = "No";
                }
                catch (FormatException)
                {
                    strRes = "No";
                }

            }
            else
            {
                strRes = "No";
                return false;
            }
            return true;

        }

        public bool INF_GetBeiDou(ref string strRes)
        {
            // Same handling as INF_GetGalileo with a different query: false only for a failed read
            // or a reply whose field count is not 6 or more within six slots, true otherwise even
            // when the answer is No.
            int iLen = 0;
            int iRC = 0;
            string[] strInfo = new string[6];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,0,22*1E\r\n");
            if (ReadComData(ref iLen, ref strInfo))
            {
                if (iLen < 6)
                {
                    strRes = "No";
                    return false;
                }

                try
                {
                    iRC = int.Parse(strInfo[5]);
                    if (iRC == 1) strRes = "Yes";
                    else strRes = "No";
                }
                catch (FormatException)
                {
                    strRes = "No";
                }
            }
            else
            {
                strRes = "No";
                return false;
            }
            return true;
        }

        public int DYN_GetCurrMode(ref string strMode)
        {
            // Field 2 (strInfo[1]) is the mode, 1 Static and 2 Dynamic, and that number is
            // returned, so INT_SetStaticMode and INT_SetDynamicMode compare it with 1 and 2. A
            // failed read returns 100 and leaves strMode unchanged.
            int iLen = 0, iRC = 100;
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,DYN,0,200*3C\r\n");
            if (ReadComData(ref iLen, ref strInfo))
            {
                if (strInfo[1] == "1") strMode = "Static";
                if (strInfo[1] == "2") strMode = "Dynamic";

                iRC = int.Parse(strInfo[1]);
            }
            return iRC;
        }

        public void DIR_GetFileName(ref string[] strName, ref int iLength, ref string[] strlen, string strDir, int iStorageType)
        {
            // Starts a listing with flag 0 and nothing read yet; GetFileName fills the arrays and
            // sets iLength to the total. Its bool result is dropped, so a failed first read leaves
            // iLength as passed in.
            int iLenReaded = 0;
            GetFileName(ref strName, ref iLength, ref strlen, strDir, iStorageType, 0, ref iLenReaded);
            return;
        }

        private bool GetFileName(ref string[] strName, ref int iLength, ref string[] strlen, string strDir, int iStorageType, int iflag, ref int iLenReaded)
        {
            // Requests one batch of a directory listing and appends it to the caller's arrays from
            // index iLenReaded. The reply holds a more-to-come flag in strInfo[1], the batch count
            // in strInfo[2], and five fields per entry from strInfo[4], the first being the name
            // and the second the length. Example: a first batch of 3 fills slots 0 to 2 from
            // strInfo[4], [9] and [14]; a second of 2 fills slots 3 and 4, and iLength ends at 5.
            bool bRec = false;
            string TempDirPath = "";
            string ComOp = "";
            string str = "";
            string[] strInfo = new string[256];
            int iLen = 0;

            // Backslashes become forward slashes, so \LOG\A is sent as /LOG/A before the /|.|
            // suffix is added.
            TempDirPath = strDir.Replace("\\", "/");

            // iStorageType and iflag go in as plain numbers; iflag is 0 for the first batch and 1
            // for each later one.
            ComOp = "PLEIQ,DIR,0,200," + iStorageType + ",200," + iflag + "," + TempDirPath + "/|.|";

            string strCheck;
            strCheck = CheckSum(ComOp);


            // CheckSum covers everything between the '$' and the '*'.
            str = "$" + ComOp + "*" + strCheck + "\r\n";


            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            bRec = ReadComData(ref iLen, ref strInfo);
            if (bRec)
            {
                // A running total: the entries of earlier batches plus this batch's count.
                iLength = iLenReaded + int.Parse(strInfo[2]);
                if (iLength > 0)
                {
                    // Entry n of this batch sits at 4 + 5n; the caller's arrays must hold the full
                    // total or the write throws IndexOutOfRangeException.
                    for (int i = iLenReaded; i < iLength; i++)
                    {
                        strName[i] = strInfo[5 * (i - iLenReaded) + 4];
                        strlen[i] = strInfo[5 * (i - iLenReaded) + 5];
                    }
                }
                iLenReaded = iLength;
                // A flag of 0 asks for the next batch; the recursion ends on a nonzero flag or a
                // failed read.
                if (int.Parse(strInfo[1]) == 0)
                {
                    GetFileName(ref strName, ref iLength, ref strlen, strDir, iStorageType, 1, ref iLenReaded);
                }


            }

            return bRec;
        }

        public void DPM_GetDeviceInfo(ref string strGSM, ref string strRadio)
        {
            // Field 4 (strInfo[3]) holds the device count, and each device takes three fields,
            // with its name at 5 + 3k and its port at 6 + 3k. Outputs are in the order GSM, radio;
            // a failed read or a non-numeric count sets both to No, and a device on no matching
            // port leaves them unchanged.
            int iErrorCode = 0;
            string[] strInfo = new string[20];
            serialPort.DiscardInBuffer();
            WriteAndLog("$PLEIQ,DPM,0,200,200,200,0*2A\r\n");

            if (ReadComData(ref iErrorCode, ref strInfo))
            {
                try
                {
                    // i takes the count once; k walks the devices, so a count of 2 reads indices 5
                    // and 6, then 8 and 9.
                    for (int i = int.Parse(strInfo[3]), k = 0; k < i; k++)
                    {
                        GetDevicename(strInfo, k, ref strGSM, ref strRadio);
                    }
                }
                catch (FormatException)
                {
                    strGSM = "No";
                    strRadio = "No";
                }
            }
            else
            {
                strGSM = "No";
                strRadio = "No";
            }
        }
        private void GetDevicename(string[] strArr, int iNum, ref string strGSM, ref string strRadio)
        {
            // Port 1 fills strRadio, ports 2 and 20 fill strGSM, and any other port changes
            // neither. The name loses its first character, so a field xABC yields ABC; an empty
            // name makes Substring throw, and both outputs become No.
            try
            {
                int iPort = int.Parse(strArr[iNum * 3 + 6]);
                if (iPort == 1) strRadio = strArr[iNum * 3 + 5].Substring(1, strArr[iNum * 3 + 5].Length - 1);
                if (iPort == 2 || iPort == 20) strGSM = strArr[iNum * 3 + 5].Substring(1, strArr[iNum * 3 + 5].Length - 1);
            }
            catch (ArgumentOutOfRangeException)
            {
                strRadio = "No";
                strGSM = "No";
            }
        }

        public void DPM_SetGSMConfig()
        {
            // Looks up the device names and assigns one to port 3 with a computed checksum. The
            // local strRadio is passed as the first out parameter, which DPM_GetDeviceInfo fills
            // with the GSM name, so the sentence carries the GSM device. The reply is read but not
            // checked.
            int iRC = 0;
            string strRadio = "";
            string strGSM = "";
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            DPM_GetDeviceInfo(ref strRadio, ref strGSM);
            strTemp = "PLEIS,DPM,102," + strRadio + ",3";
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }

        public void DPM_SetRadioConfig()
        {
            // Radio counterpart: the radio name goes into a port-2 assignment. After a failed
            // lookup the name is the text No; if no device sits on port 1 it stays empty.
            int iRC = 0;
            string strRadio = "";
            string strGSM = "";
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];

            DPM_GetDeviceInfo(ref strGSM, ref strRadio);

            strTemp = "PLEIS,DPM,102," + strRadio + ",2";
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);

        }

        public void GetFirmware(ref string SysFirmware, ref string GPSBoardFirmware, ref string BootloaderFirmware)
        {
            // Each version joins two fields with the later one first: strInfo[7] = 3 and
            // strInfo[6] = 12 give 3.12. Fields 7/6, 10/9 and 13/12 feed the three outputs in
            // order, and a failed read sets all three to No.
            int iErrorcode = 0;
            string[] strInfo = new string[14];

            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,2,5*29\r\n");
            if (ReadComData(ref iErrorcode, ref strInfo))
            {
                SysFirmware = strInfo[7] + "." + strInfo[6];
                GPSBoardFirmware = strInfo[10] + "." + strInfo[9];
                BootloaderFirmware = strInfo[13] + "." + strInfo[12];
            }
            else
            {
                SysFirmware = "No";
                GPSBoardFirmware = "No";
                BootloaderFirmware = "No";
            }
        }


        public void ATI_GetRadioName(ref string strName)
        {
            // Plain AT query to the radio, not a checksummed sentence. After 300 ms, more than 9
            // waiting bytes count as an answer and exactly three lines are read; the second is the
            // value with its last character removed. Each ReadLine can block up to 8 s if fewer
            // lines arrive.
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("ATI1\r\n");
            System.Threading.Thread.Sleep(300);
            if (serialPort.BytesToRead > 9)
            {
                for (int i = 0; i < 3; i++) strInfo[i] = serialPort.ReadLine();
                strName = strInfo[1].Substring(0, strInfo[1].Length - 1);
            }
            else
            {
                strName = "No";
            }
        }

        public bool ATI_GetRadioFirmWare(ref string strName)
        {
            // Same exchange as ATI_GetRadioName, but it also returns whether an answer arrived.
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("ATI3\r\n");
            System.Threading.Thread.Sleep(300);
            if (serialPort.BytesToRead > 9)
            {
                for (int i = 0; i < 3; i++) strInfo[i] = serialPort.ReadLine();
                strName = strInfo[1].Substring(0, strInfo[1].Length - 1);
                return true;
            }
            else
            {
                strName = "No";
                return false;
            }
        }

        public void ATI_GetRadioSN(ref string strName)
        {
            // Same exchange again, with no result beyond No on silence.
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("ATI7\r\n");
            System.Threading.Thread.Sleep(300);
            if (serialPort.BytesToRead > 9)
            {
                for (int i = 0; i < 3; i++) strInfo[i] = serialPort.ReadLine();
                strName = strInfo[1].Substring(0, strInfo[1].Length - 1);
            }
            else
            {
                strName = "No";
            }
        }


        public bool CodeVerify()
        {
            // Writes a fixed string to the radio up to four times (i from 0 to 3), 500 ms apart,
            // until the reply holds the Enter Channel Number prompt; the result is whether the
            // last reply held it.
            string strTemp = "";
            bool bContinue = true;
            int i = 0;
            do
            {
                serialPort.DiscardInBuffer();
                serialPort.Write("ATP0=\rdeal%er");
                System.Threading.Thread.Sleep(500);
                strTemp = serialPort.ReadExisting();
                if (strTemp.Contains("Enter Channel Number"))
                {
                    bContinue = false;
                }
                if (i == 3) bContinue = false;
                i++;

            } while (bContinue);
            return strTemp.Contains("Enter Channel Number");
        }

        public bool ATP_SetRadioChannel()
        {
            // Walks the radio's channel prompts for 16 entries read from RadioConfig.xml. Each
            // entry answers four prompts in turn (number, frequency, bandwidth, direction); after
            // each write it waits 200 ms and checks that the next expected prompt arrived, and a
            // missing prompt stops the loop with false. The first write assumes the radio is at
            // the channel-number prompt. The file needs at least 16 nodes, since Item returns null
            // past the end.
            byte[] esc = new byte[1];
            esc[0] = 0x1b;
            string strTemp = "";
            bool bRes = true;
            xmlFunction objXML = new xmlFunction();
            objXML.LoadFile("RadioConfig.xml");
            double dFreq = 0;

            for (int k = 0; k < 16; k++)
            {
                System.Xml.XmlNode eleT = objXML.Nodelist.Item(k);

                serialPort.Write(eleT["Number"].InnerText + "\r");
                System.Threading.Thread.Sleep(200);
                strTemp = serialPort.ReadExisting();
                if (!strTemp.Contains("Enter Frequency"))
                {
                    bRes = false;
                    break;
                }
                // An empty Frequency is sent as 0.
                if (eleT["Frequency"].InnerText == "") dFreq = 0;
                else
                {
                    dFreq = Zalnolix.StrToDouble(eleT["Frequency"].InnerText);
                }

                int iFreq;
                // Scaled by one million and truncated: 450.125 becomes 450125000.
                iFreq = (int)(dFreq * 1000 * 1000);
                serialPort.Write(iFreq.ToString() + "\r");
                System.Threading.Thread.Sleep(200);
                strTemp = serialPort.ReadExisting();
                if (!strTemp.Contains("Enter Bandwidth"))
                {
                    bRes = false;
                    break;
                }
                int iIndex = 1;
                iIndex = GetBandWidthIndex(eleT["Bandwidth"].InnerText);
                serialPort.Write(iIndex.ToString() + "\r");
                System.Threading.Thread.Sleep(200);
                strTemp = serialPort.ReadExisting();
                if (!strTemp.Contains("Enter Channel Direction"))
                {
                    bRes = false;
                    break;
                }
                serialPort.Write(eleT["Direction"].InnerText + "\r");
                System.Threading.Thread.Sleep(200);
                strTemp = serialPort.ReadExisting();
                // After the direction the radio must be back at the channel-number prompt, ready
                // for the next entry.
                if (!strTemp.Contains("Enter Channel Number"))
                {
                    bRes = false;
                    break;
                }
            }

            // A single 0x1b byte is sent even after a failed step, closing the dialogue, and the
            // radio must answer OK.
            serialPort.Write(esc, 0, 1);
            System.Threading.Thread.Sleep(200);
            strTemp = serialPort.ReadExisting();
            if (!strTemp.Contains("OK"))
            {
                bRes = false;
            }

            return bRes;
        }
        private int GetBandWidthIndex(string strValue)
        {
            // 12.5 gives 1 and 25 gives 2; any other text falls back to 1.
            int iRes = 1;
            if (strValue == "12.5") iRes = 1;
            if (strValue == "25") iRes = 2;
            return iRes;
        }
        public void AssignPort()
        {
            // Assigns a GSM module to port 3 by name, trying a second name when the first reply's
            // result field (strRes[2]) is nonzero, then assigns the radio through AssignRadioPort.
            // A failed first read skips the second try but not the radio step.
            int iRC = 0;
            string[] strRes = new string[5];
            serialPort.DiscardInBuffer();

            //              First Check it
            WriteAndLog("$PLEIS,DPM,102,Cinterion BGS2,3*11\r\n");
            if (ReadComData(ref iRC, ref strRes))
            {
                if (int.Parse(strRes[2]) != 0)
                {
                    WriteAndLog("$PLEIS,DPM,102,Cinterion PHS8,3*06\r\n");
                    ReadComData(ref iRC, ref strRes);
                }

            }
            AssignRadioPort();
        }

        public void AssignRadioPort()
        {
            int iRC = 0;
            string[] strRes = new string[5];
            // Fixed assignment of the radio module to port 2; the reply is read and ignored.
            WriteAndLog("$PLEIS,DPM,102,Microhard nL400,2*68\r\n");
            ReadComData(ref iRC, ref strRes);
        }

        public void GetBatteryStatus(ref string sBatteryA, ref string sBatteryB)
        {
            // Fields 3 and 4 hold each battery's level in tens of percent: appending 0% turns 7
            // into 70% and 10 into 100%. -1 and 11 map to the two texts; any other value, or a
            // failed read, leaves the caller's string unchanged.
            int iRC = 0;
            string[] strRes = new string[8];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,BAT,0,200*38\r\n");
            if (ReadComData(ref iRC, ref strRes))
            {
                int iA;
                int iB;
                iA = int.Parse(strRes[2]);
                iB = int.Parse(strRes[3]);
                if (iA >= 0 && iA <= 10) sBatteryA = strRes[2] + "0%";
                if (iA == -1) sBatteryA = "Battery Not connected";
                if (iA == 11) sBatteryA = "Voltage to High";

                if (iB >= 0 && iB <= 10) sBatteryB = strRes[3] + "0%";
                if (iB == -1) sBatteryB = "Battery Not connected";
                if (iB == 11) sBatteryB = "Voltage to High";
            }
        }

        public void INT_SetStaticMode()
        {
            // Sends the static-mode sentence only when DYN_GetCurrMode does not return 1, so a
            // failed mode query (100) also sends it.
            string strMode = "";
            if (DYN_GetCurrMode(ref strMode) != 1)
            {
                int iRC = 0;
                string[] strRes = new string[3];
                serialPort.DiscardInBuffer();
                serialPort.WriteLine("$PLEIS,INT,1*21\r\n");
                ReadComData(ref iRC, ref strRes);
            }
        }

        public void POB_Begin()
        {
            // Sends a fixed POB sentence; POB_StartPoint builds the same body with CheckSum.
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,POB*32\r\n");
            ReadComData(ref iRC, ref strRes);


        }

        public void DCF_GetPortInfo(string strName, ref int Baudrate, ref int Parity, ref int Databits, ref int Stopbit)
        {
            // Queries the named port: strRes[4] is a baud index turned into a rate by GetBaudrate,
            // and strRes[5] to [7] are parity, data bits and stop bits as plain numbers. A failed
            // read returns early and leaves all four ref values as passed.
            int iRC = 0;
            string strTemp;
            string strCheck;
            string str;
            string[] strRes = new string[9];


            strTemp = "PLEIQ,DCF,0,200," + strName;

            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);


            if (!ReadComData(ref iRC, ref strRes)) return;
            Baudrate = GetBaudrate(int.Parse(strRes[4]));
            Parity = int.Parse(strRes[5]);
            Databits = int.Parse(strRes[6]);
            Stopbit = int.Parse(strRes[7]);
        }


        private int GetBaudrate(int index)
        {
            // Indices 4 to 10 map to 2400 through 115200; any other index gives 0. GetBaudIndex
            // goes the other way for PRT_SetBaudRate.
            int iBaudrate = 0;
            switch (index)
            {
                case 4:
                    iBaudrate = 2400;
                    break;
                case 5:
                    iBaudrate = 4800;
                    break;
                case 6:
                    iBaudrate = 9600;
                    break;
                case 7:
                    iBaudrate = 19200;
                    break;
                case 8:
                    iBaudrate = 38400;
                    break;
                case 9:
                    iBaudrate = 57600;
                    break;
                case 10:
                    iBaudrate = 115200;
                    break;
            }
            return iBaudrate;
        }



        public void INT_SetDynamicMode()
        {
            // Mirror of INT_SetStaticMode: the dynamic-mode sentence is sent unless the current
            // mode is 2.
            int iRC = 0;
            string strMode = "";
            if (DYN_GetCurrMode(ref strMode) != 2)
            {
                string[] strRes = new string[3];
                serialPort.DiscardInBuffer();
                serialPort.WriteLine("$PLEIS,INT,0*20\r\n");
                ReadComData(ref iRC, ref strRes);
            }
        }

        public void SetPosition(string sLongtitude, string sLatitude, string sHeight)
        {
            // The three values go into a fixed RTK sentence as text, unchecked and unconverted, so
            // they must already be in the form the receiver expects.
            int iRC = 0;
            string str;
            string strCheck;
            string strTemp;
            string[] strRes = new string[3];
            // The ,1 in each placeholder is a minimum width of one: non-empty text is unchanged,
            // but an empty value becomes a single space.
            strTemp = string.Format("PLEIS,RTK,0,1,3,9,1,,0,0,0,{0,1},{1,1},{2,1},3,0,1,0,0,0,10,15,4,0",sLongtitude, sLatitude, sHeight);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck;
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str + "\r\n");
            ReadComData(ref iRC, ref strRes);
        }

        public void SetBaseMode()
        {
            // Fixed CNF sentence whose reply is read but not checked; SetRoverMode sends the other
            // mode.
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,CNF,Base*3D\r\n");
            ReadComData(ref iRC, ref strRes);
        }


        public void PWR_Reboot()
        {
            // Waits for a reply with ReadComData before returning, unlike PWR_TurnoffDevice.
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,PWR,4*22\r\n");
            ReadComData(ref iRC, ref strRes);
        }


        public string PUR_FreqStatus20Hz()
        {
            // Field 2 equal to 150 means Yes; 150 is what GetFreqIndex gives for 20Hz. A failed
            // read gives No.
            int iRC = 0;
            string strRes;
            string[] strInfo = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,PUR,0,200*38\r\n");
            if (ReadComData(ref iRC, ref strInfo))
            {
                if (int.Parse(strInfo[1]) != 150) strRes = "No";
                else strRes = "Yes";
            }
            else strRes = "No";
            return strRes;
        }


        public void PUR_UpdateRate(string strFreq)
        {
            int iRC = 0;
            string str;
            string strCheck;
            string strTemp;
            string[] strRes = new string[3];
            // The rate name goes through GetFreqIndex, so an unknown name sends 0.
            strTemp = string.Format("PLEIS,PUR,{0,1}",GetFreqIndex(strFreq));
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }



        public int PRT_SetBaudRate(string strBaud)
        {
            // The baud text becomes an index through GetBaudIndex, and an unlisted rate sends 0.
            // Returns the result code from strRes[2], or 100 when no valid reply came.
            int iIndex = GetBaudIndex(strBaud);
            int iRC = 0;
            string str;
            string strCheck;
            string strTemp;
            string[] strRes = new string[3];

            strTemp = string.Format("PLEIS,PRT,1,{0,1},0,8,1,0", iIndex);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }


        public void PPR_SetPointName(string strName)
        {
            int iRC = 0;
            string str;
            string strCheck;
            string strTemp;
            string[] strRes = new string[3];
            // The name is inserted as text after the fixed fields; the reply is read but not
            // checked.
            strTemp = string.Format("PLEIS,PPR,1,{0,1}",strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }

        public void PPR_DisablePPReference()
        {
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            // Fixed sentence; the reply is read and ignored.
            serialPort.WriteLine("$PLEIS,PPR,0*21\r\n");
            ReadComData(ref iRC, ref strRes);

        }


        public void SetRoverMode()
        {
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            // Fixed CNF sentence, the counterpart of SetBaseMode.
            serialPort.WriteLine("$PLEIS,CNF,Rover*54\r\n");
            ReadComData(ref iRC, ref strRes);
        }


        public void SetDiffType(string sDiffType)
        {
            int iRC = 0;
            string strDiffXML = "";
            // Only RTCM3 and CMR pick a sentence; any other value leaves the string empty, so
            // WriteLine sends just the line ending and ReadComData still waits for a reply.
            if (sDiffType == "RTCM3") strDiffXML = "$PLEIS,RTK,1,1,3,13,1,,0,0,4,1,0*3B\r\n";
            if (sDiffType == "CMR") strDiffXML = "$PLEIS,RTK,1,1,3,12,1,,0,0,4,1,0*3A\r\n";
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strDiffXML);

            ReadComData(ref iRC, ref strRes);
        }


        private string CheckSum(string Str)
        {
            // XORs every character of the body (the text between '$' and '*') and formats the
            // result as two upper-case hex digits. For AB, 0x41 ^ 0x42 = 0x03, padded to 03. An
            // empty string throws IndexOutOfRangeException at Str[0].
            char r;
            r = Str[0];

            for (int i = 1; i < Str.Length; i++) r = (char)(r ^ Str[i]);

            string res = Convert.ToString((int)r, 16);
            // Convert.ToString gives no leading zero, so a single digit is padded to keep the
            // checksum two characters long.
            if (res.Length == 1) res = "0" + res;

            return res.ToUpper();
        }

        private string CheckSum(byte[] byArr)
        {
            // Same XOR over a byte array, for bodies that carry binary data, as in ULF_UploadFile.
            char r;
            r = (char)byArr[0];

            for (int i = 1; i < byArr.Length; i++) r = (char)(r ^ byArr[i]);

            string res = Convert.ToString((int)r, 16);
            if (res.Length == 1) res = "0" + res;

            return res.ToUpper();
        }

        public void CUT_SetElevationMask(string degree)
        {
            int iRC = 0;
            string str;
            string strCheck;
            string strTemp;
            string[] strRes = new string[3];
            // The degree text is sent as given; the reply is read but not checked.
            strTemp = "PLEIS,CUT," + degree;
            strCheck = CheckSum(strTemp);

            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }
		
        public int DEL_DeletFile(string strName)
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            // Returns the result code from strRes[2], or 100 without a valid reply; the leading
            // numbers are fixed.
            strTemp = string.Format("PLEIS,DEL,4,200,0,{0,1}",strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;

        }
        public void LOG_RawData(string strFreq, string strTimeLen, string strName)
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            // The interval name becomes an index through GetFreqIndex (1Hz gives 4, 30s gives 14);
            // duration and file name go in as text.
            strTemp = string.Format("PLEIS,LOG,{0,1},0,0,0,{1,1},{2,1},0,0.0,0",GetFreqIndex(strFreq), strTimeLen, strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);

        }

        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.POB_StartPoint() 
        ///  
        public void POB_StartPoint()
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            strTemp = "PLEIS,POB";
            // Same body as POB_Begin, with the checksum computed rather than written out.
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }

        /// 
        /// ***************************************************************
        ///  
        ///   : InstrumentComm.POE_StopPoint()
        ///  
        ///   sName  Name of the point
        public void POE_StopPoint(string sName)
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            // The point name is followed by the fixed fields 1.00 and 0.
            strTemp = "PLEIS,POE," + sName + ",1.00,0";
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }


        public void AHT_SetHeight(string strHeigh)
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            // The height text sits between fixed fields; the reply is read but not checked.
            strTemp = string.Format("PLEIS,AHT,0,{0,1},0",strHeigh);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);

        }

        //Commen Fuction To set NMEA
        //StrType        GGA GSV GSA "GLL GNS RMC VTG ZDA AND GE1 G9A
        //iValue        0 -- OFF;1--Port1;2--Port2;3--Port3
        public void SetNMEA(string strType, int strValue)
        {
            int iRC = 0;
            string str;
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];
            // Type and port number go into a PLEIQ sentence; StopNMEA sends the same form with 0
            // through SendCommand.
            strTemp = string.Format("PLEIQ,{0,1},1,{1,1}",strType, strValue);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }

        public void SendCommand(string strTemp)
        {
            // Takes a body without '$' or '*', adds both around it with the checksum, sends it and
            // waits for one reply, which is discarded.
            int iRC = 0;
            string str;
            string strCheck;
            string[] strRes = new string[3];
            strCheck = CheckSum(strTemp);

            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            ReadComData(ref iRC, ref strRes);
        }

        private void StopNMEA()
        {
            // Eight sentences in turn, each waiting for its own reply, so a silent receiver holds
            // this for about 8 × 12.6 s.
            SendCommand("PLEIQ,GGA,1,0");
            SendCommand("PLEIQ,GSV,1,0");
            SendCommand("PLEIQ,GSA,1,0");
            SendCommand("PLEIQ,GLL,1,0");
            SendCommand("PLEIQ,GNS,1,0");
            SendCommand("PLEIQ,RMC,1,0");
            SendCommand("PLEIQ,VTG,1,0");
            SendCommand("PLEIQ,ZDA,1,0");
        }

        public int DLF_GetFileContent(string strDir, int iNum, ref int iPackNum, ref int iCurNum, ref int length, ref int Datalen, ref byte[] byData)
        {
            // Fetches packet iNum of a file, reading raw bytes only once enough are waiting: more
            // than 1800 for a packet before the last (iNum < iPackNum), more than 10 for the last.
            // It polls three times, 200 ms apart, and returns 100 on silence. A complete frame
            // fills iPackNum, iCurNum and Datalen and returns 0, with length set to the bytes
            // read. If iNum is above the caller's iPackNum, neither test can pass.
            int iStatus = 100;
            int iLoop = 0;
            bool bFlag = false;
            string str;
            string strTemp;
            string strCheck;
            strTemp = "PLEIQ,DLF,0,200,4,200," + strDir + ",1800," + iNum;
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            string[] strRes = new string[7];
            int[] iLoc = new int[2];


            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            while (true)
            {
                System.Threading.Thread.Sleep(200);

                //  Get the file size
                length = serialPort.BytesToRead;
                if (iNum < iPackNum && length > 1800) bFlag = true;
                if (iNum == iPackNum && length > 10) bFlag = true;

                if (bFlag)
                {
                    // byData must hold at least length bytes, or Read throws.
                    serialPort.Read(byData, 0, length);
                    System.Text.ASCIIEncoding objAscii = new System.Text.ASCIIEncoding();
                    // GetString decodes the whole buffer, so bytes from an earlier, longer packet
                    // may follow the new data; the searches below are bounded by length to skip
                    // them.
                    string sTemp = objAscii.GetString(byData);


                    int iPos = sTemp.LastIndexOf("*", length - 1);
                    int iPos2 = sTemp.LastIndexOf("\r\n", length - 1);
                    // A complete frame ends with '*', two checksum characters and \r\n, so the
                    // last '*' sits three places before the last \r\n, as with '*' at 500 and \r
                    // at 503.
                    if (iPos2 - iPos == 3)
                    {
                        // strRes has seven slots, so ParseStr takes only the leading header fields
                        // and stops before the data; its count is not used.
                        ParseStr(sTemp, ref strRes);
                        // Fields 2, 3 and 6 give total packets, current packet and data length.
                        iPackNum = int.Parse(strRes[1]);
                        iCurNum = int.Parse(strRes[2]);
                        Datalen = int.Parse(strRes[5]);
                        iStatus = 0;
                        break;
                    }
                    iStatus = 100;
                    break;
                }
                iLoop++;
                if (iLoop == 3)
                {
                    iStatus = 100;
                    break;
                }
            }
            return iStatus;

        }

        public int ConnectRadio(int iPort)
        {
            // Sends three set-up sentences for the port in order (DCT, DPM 106, PFW), each
            // followed by up to 20, 20 and 50 ReadComData attempts. The first valid reply ends a
            // wait; a nonzero result code returns at once and skips the later steps. A step with
            // no valid reply is passed over, and the result is the last code read, or 0 if none.
            int iRC = 0;

            int iErrorcode = 0;
            string str = "";
            string strTemp;
            string strCheck;
            string[] strRes = new string[3];

            strTemp = string.Format("PLEIS,DCT,{0,1},RS232,0",iPort);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            for (int i = 0; i < 20; i++)
            {
                if (ReadComData(ref iErrorcode, ref strRes))
                {
                    iRC = int.Parse(strRes[2]);
                    if (iRC != 0) return iRC;
                    break;

                }
            }

            strTemp = string.Format("PLEIS,DPM,106,RS232,{0,1}",iPort);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            for (int i = 0; i < 20; i++)
            {
                if (ReadComData(ref iErrorcode, ref strRes))
                {
                    iRC = int.Parse(strRes[2]);
                    if (iRC != 0) return iRC;
                    break;

                }
            }
            strTemp = string.Format("PLEIS,PFW,{0,1},2,10",iPort);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            for (int i = 0; i < 50; i++)
            {
                if (ReadComData(ref iErrorcode, ref strRes))
                {
                    iRC = int.Parse(strRes[2]);
                    if (iRC != 0) return iRC;
                    break;
                }
            }
            return iRC;
        }

        public void UpgradeRadioFirmware(string strPath)
        {
            // Sends a firmware image to the radio through AT&U commands: U0, U1, the image, U2 to
            // commit and U3 to reboot, logging each reply to UploadLog.txt, which each call
            // recreates. Each step waits 2 s and the last 50 s, so the call blocks for about a
            // minute plus transfer time. The whole image is read into memory first.
            System.IO.FileStream objFile, objLog;
            string strRes = "";

            objLog = new System.IO.FileStream("UploadLog.txt", System.IO.FileMode.Create);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(objLog);

            objFile = new System.IO.FileStream(strPath, System.IO.FileMode.Open);
            byte[] arrOut;
            arrOut = new byte[objFile.Length];
            objFile.Read(arrOut, 0, arrOut.Length);

            serialPort.DiscardOutBuffer();
            //&U0  Non Encrypted;&U1  Encrypted
            serialPort.Write("AT&U0\r");
            System.Threading.Thread.Sleep(2000);
            strRes = serialPort.ReadExisting();
            sw.WriteLine(strRes);

            serialPort.DiscardInBuffer();
            //Send Command to tell radio, we are going to send the data
            serialPort.DiscardOutBuffer();
            serialPort.Write("AT&U1\r");

            System.Threading.Thread.Sleep(2000);
            strRes = serialPort.ReadExisting();
            sw.WriteLine(strRes);


            //Send Data to radio
            serialPort.DiscardInBuffer();
            serialPort.DiscardOutBuffer();
            int ilen = 0;
            // Chunk size: a 250000-byte image goes out as 100000, 100000 and 50000; exactly 200000
            // ends after two full chunks, because a chunk no larger than the step ends the loop.
            int iStep = 100000;

            bool bContinue = true;
            int iLen2 = 0;

            do
            {//send the data one by one as the max size is 100k

                iLen2 = arrOut.Length - iStep * ilen;
                if (iLen2 > iStep)
                {
                    iLen2 = iStep;
                }
                else
                {
                    bContinue = false;
                }
                // Each chunk is written from offset iStep × ilen; a write that cannot finish
                // within WriteTimeout (2000 ms) throws TimeoutException.
                serialPort.Write(arrOut, iStep * ilen, iLen2);
                ilen++;
            }
            while (bContinue);



            //Wait here for a few seconds
            System.Threading.Thread.Sleep(2000);
            // Nothing need come after the image, and Mono's ReadExisting throws after ReadTimeout
            // when nothing is waiting, where .NET returns "".
            strRes = serialPort.BytesToRead > 0 ? serialPort.ReadExisting() : "";
            sw.WriteLine(strRes);

            //Commit the data (send it to flash pile)
            serialPort.DiscardInBuffer();
            serialPort.DiscardOutBuffer();
            serialPort.Write("AT&U2\r");

            System.Threading.Thread.Sleep(2000);
            strRes = serialPort.ReadExisting();
            sw.WriteLine(strRes);


            serialPort.DiscardInBuffer();
            serialPort.DiscardOutBuffer();
            //Command the radio to reboot and process the new firmware
            serialPort.Write("AT&U3\r");

            // Long wait for the radio to restart before its last reply is read.
            System.Threading.Thread.Sleep(50000);
            strRes = serialPort.ReadExisting();
            sw.WriteLine(strRes);

            serialPort.DiscardInBuffer();
            objFile.Close();
            sw.Close();
            objLog.Close();
        }


        public bool EnterCommandMode()
        {
            // Writes three bytes of 0x2b and waits 2 s for OK, up to three times; the first OK
            // returns true, and three silent tries (about 6 s) return false.
            string strTemp;
            bool bContinue = true;
            bool bRes = false;
            int i = 0;
            byte[] cmd = new byte[3];

            for (int j = 0; j < 3; j++)
            {
                cmd[j] = 0x2b;
            }
            do
            {
                serialPort.Write(cmd, 0, 3);
                System.Threading.Thread.Sleep(2000);
                strTemp = serialPort.ReadExisting();
                if (strTemp.Contains("OK"))
                {
                    bRes = true;
                    break;
                }

                i++;
                if (i == 3)
                {
                    bRes = false;
                    bContinue = false;
                }

            } while (bContinue);




            return bRes;
        }

        public bool QuitCommandMode()
        {
            // Sends ATA and checks once a second for up to 5 s; the first time more than 5 bytes
            // are waiting decides the result by whether they contain OK.
            string strTemp;


            serialPort.Write("ATA\r\n");


            for (int i = 0; i < 5; i++)
            {
                System.Threading.Thread.Sleep(1000);
                if (serialPort.BytesToRead > 5)
                {
                    strTemp = serialPort.ReadExisting();
                    if (strTemp.Contains("OK"))
                    {
                        return true;
                    }
                    return false;
                }


            }
            return false;

        }

        public bool ATS_GetRXChannel(ref int Channel)
        {
            // The value runs from three characters after the '?' of the echoed query up to '--':
            // with '?' at 6 and '--' at 11, characters 9 and 10 are parsed. A reply without OK
            // returns false and leaves Channel unchanged.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS132?\r\n");

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();
            if (strTemp.Contains("OK"))
            {
                int iLocationA = strTemp.IndexOf("?");
                int iLocationB = strTemp.IndexOf("--");
                Channel = int.Parse(strTemp.Substring(iLocationA + 3, iLocationB - iLocationA - 3));

                return true;
            }
            else return false;


        }

        public bool ATS_GetProtocol(ref int iProtocol)
        {

            // Only the single character three after '?' is read, so a value of 12 would come back
            // as 1.
            string strTemp;
            string strTemp2;
            strTemp2 = string.Format("ATS186?\r\n");

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();
            if (strTemp.Contains("OK"))
            {
                int iLocationA = strTemp.IndexOf("?");
                iProtocol = int.Parse(strTemp.Substring(iLocationA + 3, 1));

                return true;
            }
            else return false;
        }

        public bool ATS_GetID(ref int iID)
        {
            // The value runs from three after '?' to the next '\r'; without OK, false and iID
            // unchanged.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS105?\r\n");

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();
            if (strTemp.Contains("OK"))
            {

                int iLocationA = strTemp.IndexOf("?");
                int iLocationB = strTemp.IndexOf("\r", iLocationA + 3);
                iID = int.Parse(strTemp.Substring(iLocationA + 3, iLocationB - iLocationA - 3));

                return true;
            }
            else return false;
        }


        public bool ATP_GetFreqList(ref List<struRadioInfo> struInfo)
        {
            // After 1 s more than 180 waiting bytes are required; then up to 23 lines are read
            // until one contains OK, which alone makes the result true. A line with '.' is a
            // channel: its first two characters give the number (05 becomes 5), ten characters
            // from three before the '.' give the frequency, and the text from seven after the '.'
            // up to KHz gives the bandwidth; lines without KHz are skipped.
            struRadioInfo temp;
            temp = new struRadioInfo();
            string strFreq = "";
            string strTemp = "";
            bool bRes = false;

            strTemp = string.Format("ATP0?\r\n");
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp);
            System.Threading.Thread.Sleep(1000);
            if (serialPort.BytesToRead > 180)
            {
                for (int i = 0; i < 23; i++)
                {
                    strFreq = serialPort.ReadLine();
                    
                    if (strFreq.Contains("OK"))
                    {
                        bRes = true;
                        break;
                    }
                    if (strFreq.Contains("."))
                    {
                        temp.Number = (int.Parse(strFreq.Substring(0, 2))).ToString();
                        int iLook = strFreq.IndexOf(".");
                        int iLook2 = strFreq.IndexOf("KHz");
                        if (iLook2 > 0)
                        {
                            temp.Frequency = strFreq.Substring(iLook - 3, 10);
                            temp.BandWidth = strFreq.Substring(iLook + 7, iLook2 - iLook - 7);
                            struInfo.Add(temp);
                        }
                    }
                }
                
            }

            return bRes;
        }

        public void STP_StopStream()
        {
            // After 500 ms one line is read and dropped; ReadLine blocks up to 8 s if none comes.
            string strTemp;

            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,STP,0,0*38\r\n");
            System.Threading.Thread.Sleep(500);

            strTemp = serialPort.ReadLine();

        }

        public void ATS_SetRXChannel(int Channel)
        {
            // Sets register 132, read back by ATS_GetRXChannel; after 500 ms the reply is read and
            // dropped without an OK check.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS132={0,1}\r\n",Channel);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            //read the response
            strTemp = serialPort.ReadExisting();
        }

        public void ATS_SetID(int iID)
        {


            // Sets register 105, read back by ATS_GetID; the reply is read and dropped.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS105={0,1}\r\n",iID);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            //read the response
            strTemp = serialPort.ReadExisting();

        }


        public void ATS_SetTXChannel(int Channel)
        {


            // Sets register 131; the reply is read and dropped unchecked.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS131={0,1}\r\n",Channel);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();

        }

        public void AT_Save()
        {
            // Sends AT&W; the reply is read and dropped after 500 ms.
            string strTemp;


            serialPort.DiscardInBuffer();
            serialPort.WriteLine("AT&W\r\n");


            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();


        }

        public void ATS_SetPower(string strPower)
        {
            // 0.5 becomes 27 and 1.0 becomes 30 in register 108, the pair ATS_GetPower maps back;
            // any other text sends 0.
            int iPowerIndex = 0;
            if (strPower == "0.5") iPowerIndex = 27;
            if (strPower == "1.0") iPowerIndex = 30;

            string strTemp;
            string strTemp2;
            strTemp2 = string.Format("ATS108={0,1}\r\n",iPowerIndex);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(500);
            strTemp = serialPort.ReadExisting();


        }

        public bool ATS_GetPower(ref string strPower)
        {


            // The number runs from three after '?' to two before OK: with '?' at 7 and OK at 14,
            // characters 10 and 11 are parsed. Values other than 27 and 30 leave strPower
            // unchanged but still return true.
            string strTemp;
            bool bRes = false;



            serialPort.DiscardInBuffer();
            serialPort.WriteLine("ATS108?\r\n");

            System.Threading.Thread.Sleep(300);
            strTemp = serialPort.ReadExisting();
            if (strTemp.Contains("OK"))
            {
                int iLocationA = strTemp.IndexOf("?");
                int iLocationB = strTemp.IndexOf("OK");
                int iTemp = int.Parse(strTemp.Substring(iLocationA + 3, iLocationB - iLocationA - 5));
                if (iTemp == 27) strPower = "0.5";
                if (iTemp == 30) strPower = "1.0";
                bRes = true;
            }
            return bRes;


        }

        public void ATS_SetBaudRate(int Index)
        {
            // Register 103 takes the index as given; the reply is dropped after 200 ms.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS103={0,1}\r\n",Index);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(200);
            strTemp = serialPort.ReadExisting();

        }

        public void ATS_SetOccupiedBandWidth(int Index)
        {

            // Register 125 takes the index as given; the reply is dropped after 200 ms.
            string strTemp;
            string strTemp2;

            strTemp2 = string.Format("ATS125={0,1}\r\n",Index);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);
            System.Threading.Thread.Sleep(200);
            strTemp = serialPort.ReadExisting();

        }

        public void ATS_SetProtocol(int Index)
        {
            // Register 186, read back by ATS_GetProtocol; the reply is dropped after 200 ms.
            string strTemp;
            string strTemp2;

            strTemp2 =string.Format("ATS186={0,1}\r\n",Index);

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp2);

            System.Threading.Thread.Sleep(200);
            strTemp = serialPort.ReadExisting();

        }

        public int DSO_DelAntenna(string strName)
        {
            // Returns the result code from strRes[2], or 100 without a valid reply, like the
            // antenna setters below.
            int iRC = 0;
            string strTemp, str, strCheck;
            strTemp = string.Format("PLEIS,DSO,5,{0,1}",strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            string[] strRes = new string[3];
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }

        /// <summary>
        /// Antenna names sit at fields 5, 7, 9 and so on. An 11-field reply gives (11 - 5) / 2 = 3
        /// names; no valid reply gives none.
        /// </summary>
        public string[] INF_GetAntList()
        {
            int iRC = 0;
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,INF,0,200,2,3*2F\r\n");
            string[] strRes = new string[256];
            ReadComData(ref iRC, ref strRes);

            // iRC here receives ParseStr's field count, not a result code.
            int iNum = Math.Max((iRC - 5) / 2, 0);
            string[] strAnt = new string[iNum];

            for (int i = 0; i < iNum; i++)
            {
                strAnt[i] = strRes[5 + 2 * i];
            }

            return strAnt;
        }

        public void AMG_GetAutoOrManually(ref int iStatus, ref string strAnt)
        {
            // strRes[2] of 0 means status 0; any other value, including the 100 left by an invalid
            // reply, gives 1. The antenna name comes from strRes[3] only if that slot was filled.
            int iRC = 0;
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIQ,AMG,0,200,1*39\r\n");
            string[] strRes = new string[4];
            ReadComData(ref iRC, ref strRes);
            if (strRes[2] == "0") iStatus = 0;
            else
            {
                iStatus = 1;
                if (strRes[3] != null) strAnt = strRes[3];
            }
        }

        public int AMG_SetAuto()
        {
            // Fixed sentence; result code from strRes[2], or 100.
            int iRC = 0;
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,AMG,1,0*25\r\n");
            string[] strRes = new string[3];
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }

        public int AMG_SetManually(string strName)
        {
            int iRC = 0;
            string strTemp, str, strCheck;
            // With type 1 this body equals the one AMG_SetRemoteAnt builds for type 1.
            strTemp = string.Format("PLEIS,AMG,1,1,{0,1}",strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            string[] strRes = new string[3];
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }

        public int AMG_SetRemoteAnt(string strName, int iType)
        {
            int iRC = 0;
            string strTemp, str, strCheck;
            // iType goes before the name; result code or 100.
            strTemp = string.Format("PLEIS,AMG,1,{0,1},{1,1}",iType, strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            string[] strRes = new string[3];
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }
        public int AMG_SetAttachedAnt(string strName)
        {

            string strTemp, str;
            int iRC = 0;
            // Uses 0 where the other AMG setters use 1; result code or 100.
            strTemp = string.Format("PLEIS,AMG,0,{0,1}",strName);
            string strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            string[] strRes = new string[3];
            if (ReadComData(ref iRC, ref strRes)) return int.Parse(strRes[2]);
            else return 100;
        }



        public string[] ANT_GetParameters(string strName, int iType)
        {
            int iRC = 0;
            // For type 1 the named antenna is first selected through AMG_SetRemoteAnt, whose
            // result is ignored; the ANT query then goes out and the raw 12-slot array is
            // returned, holding NOF, 100, 100 after an invalid reply and only nulls after a
            // timeout.
            if (iType == 1) AMG_SetRemoteAnt(strName, 1);

            string strTemp, str;
            strTemp = string.Format("PLEIQ,ANT,0,200,{0,1}",iType);
            string strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            string[] strArr = new string[12];
            ReadComData(ref iRC, ref strArr);

            return strArr;
        }
        public string ANT_GetAttachAnt(int iType)
        {
            // Same query with no name selected first; returns only strArr[2].
            int iRC = 0;
            string strTemp, str;
            strTemp = string.Format("PLEIQ,ANT,0,200,{0,1}",iType);
            string strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            string[] strArr = new string[12];
            ReadComData(ref iRC, ref strArr);

            return strArr[2];
        }

        public int ANT_AddAnt(string strName, string strSN, string strLV, string strLH, string strL1V, string strL2V, string strL1E, string strL1N, string strL2E, string strL2N)
        {


            string strTemp, str;
            // Ten values follow the fixed fields as text, in parameter order; result code or 100.
            strTemp = string.Format("PLEIS,ANT,1,{0,1},{1,1},{2,1},{3,1},{4,1},{5,1},{6,1},{7,1},{8,1},{9,1}",strName, strSN, strLV, strLH, strL1V, strL2V, strL1E, strL1N, strL2E, strL2N);
            string strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);

            string[] strArr = new string[3];
            int iRC = 0;
            if (ReadComData(ref iRC, ref strArr)) return int.Parse(strArr[2]);
            else return 100;
        }

        public int LOD_LoadFile(string strName, int iType)
        {
            // The poll interval depends on the type (1000 ms for 1, 60 ms for 3, 10 ms otherwise),
            // for up to 360 attempts, each of which can also wait about 12.6 s in ReadComData. iRC
            // doubles as ReadComData's length output, so the result code replaces it on success
            // and it stays 1000 if no valid reply comes.
            int iRC = 1000;
            int iSleep = 10;
            if (iType == 1) iSleep = 1000;
            if (iType == 3) iSleep = 60;
            string str, strTemp, strCheck;
            strTemp = string.Format("PLEIS,LOD,4,{0,1},{1,1}",iType,strName);
            strCheck = CheckSum(strTemp);
            str = "$" + strTemp + "*" + strCheck + "\r\n";
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(str);
            string[] strArr = new string[3];
            for (int i = 0; i < 360; i++)
            {
                System.Threading.Thread.Sleep(iSleep);
                if (ReadComData(ref iRC, ref strArr))
                {
                    iRC = int.Parse(strArr[2]);
                    break;
                }
            }

            return iRC;

        }

        public int ULF_UploadKeyCode(string strName, string strData)
        {
            int iRC = 1000, ierror = 0;

            string[] strRes = new string[3];

            string strTemp, strCheck;
            // The whole text goes in one sentence after its length: data ABC gives name,3,ABC.
            // Result code or 1000.
            strTemp = string.Format("PLEIS,ULF,4,1,1,120,{0,1},{1,1},{2,1}",strName, strData.Length, strData);
            strCheck = CheckSum(strTemp);
            string strState = "$" + strTemp + "*" + strCheck + "\r\n";

            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strState);
            if (ReadComData(ref ierror, ref strRes))
            {
                iRC = int.Parse(strRes[2]);
            }

            return iRC;

        }

        public int ULF_UploadFile(int iPackNum, int iNum, string strName, int iLen, byte[] byData)
        {
            // Sends one packet of a file as a binary frame; the text header ends with a comma and
            // is followed directly by iLen bytes of byData, which must hold at least that many.
            int iRC = 1000;
            int iFile = 200;
            // A name containing .key gets 120 even if it also contains .fw, since that test runs
            // last; other names get 200.
            if (strName.Contains(".fw")) iFile = 118;
            if (strName.Contains(".key")) iFile = 120;

            string[] strRes = new string[3];
            string strTemp;
            strTemp = string.Format("PLEIS,ULF,4,{0,1},{1,1},{2,1},{3,1},{4,1},",iPackNum, iNum, iFile, strName, iLen);

            // byTemp2 is header plus data for the checksum; byTemp adds one byte in front and five
            // after, hence the +6.
            byte[] byTemp = new byte[strTemp.Length + iLen + 6];
            byte[] byTemp2 = new byte[strTemp.Length + iLen];
            for (int i = 0; i < strTemp.Length + iLen; i++)
            {
                if (i < strTemp.Length)
                {
                    byTemp2[i] = (byte)strTemp[i];
                    byTemp[i + 1] = (byte)strTemp[i];
                }
                else
                {
                    byTemp2[i] = byData[i - strTemp.Length];
                    byTemp[i + 1] = byData[i - strTemp.Length];
                }
            }
            string strCheck = CheckSum(byTemp2);
            // ASCII '$' first, then '*', the two checksum characters and CR LF; with a 30-byte
            // header and 100 data bytes the '*' sits at 131 and CR LF at 134 and 135.
            byTemp[0] = 0x24;
            byTemp[strTemp.Length + iLen + 1] = 0x2a;
            byTemp[strTemp.Length + iLen + 2] = (byte)strCheck[0];
            byTemp[strTemp.Length + iLen + 3] = (byte)strCheck[1];
            byTemp[strTemp.Length + iLen + 4] = 0x0d;
            byTemp[strTemp.Length + iLen + 5] = 0x0a;

            bool bContinue = true;


            int iLoop = 0;
            // Up to four sends (iLoop 0 to 3), each followed by twelve 60 ms polls; only a reply
            // carrying the ULF acknowledgment ends it, and other text is discarded.
            do
            {
                serialPort.DiscardInBuffer();
                serialPort.Write(byTemp, 0, strTemp.Length + iLen + 6);
                for (int i = 0; i < 12; i++)
                {
                    System.Threading.Thread.Sleep(60);
                    if (serialPort.BytesToRead > 20)
                    {
                        strRes[0] = serialPort.ReadExisting();

                        if (strRes[0].Contains("$PLEIR,ACK,ULF"))
                        {
                            int iLocationA = strRes[0].IndexOf("ULF");
                            int iLocationB = strRes[0].IndexOf("*", iLocationA);
                            // The code lies between 'ULF,' and the next '*': in ACK,ULF,0*3A it is
                            // 0.
                            string strTemp2 = strRes[0].Substring(iLocationA + 4, iLocationB - iLocationA - 4);
                            iRC = int.Parse(strTemp2);
                            bContinue = false;
                            break;
                        }
                    }
                }

                if (iLoop == 3) bContinue = false;
                iLoop++;
            } while (bContinue);

            // 1000 when no acknowledgment arrived.
            return iRC;


        }

        public int FMT_SetSysMem()
        {
            // iRC is both ReadComData's length output and the result: the code replaces it on
            // success, and it stays 100 otherwise.
            int iRC = 100;


            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,FMT,2*2E\r\n");

            if (ReadComData(ref iRC, ref strRes))
                iRC = int.Parse(strRes[2]);

            return iRC;
        }

        public int FMT_SetInternalMem()
        {
            // Same as FMT_SetSysMem with 0 in place of 2.
            int iRC = 100;


            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine("$PLEIS,FMT,0*2C\r\n");
            if (ReadComData(ref iRC, ref strRes)) iRC = int.Parse(strRes[2]);

            return iRC;
        }

        public void CFG_SetSatelliteSys(enu_SatelliteSys obj)
        {
            // Three enum values pick a fixed sentence; any other leaves it empty, so only the line
            // ending is sent before the reply wait.
            string strTemp = "";
            switch (obj)
            {
                case enu_SatelliteSys.GLONASS:
                    strTemp = "$PLEIS,CFG,0,200,64,0*1D\r\n";
                    break;
                case enu_SatelliteSys.GALILEOWITHOUTALTBOC:
                    strTemp = "$PLEIS,CFG,0,200,64,1*1C\r\n";
                    break;
                case enu_SatelliteSys.GALILEOALTBOC:
                    strTemp = "$PLEIS,CFG,0,200,64,2*1F\r\n";
                    break;
            }
            int iRC = 0;
            string[] strRes = new string[3];
            serialPort.DiscardInBuffer();
            serialPort.WriteLine(strTemp);
            ReadComData(ref iRC, ref strRes);
        }

        public void Close()
        {
            // Clearing the flag makes the guarded WriteLine refuse writes until Init succeeds
            // again.
            serialPort.Close();
            Zalnolix.bSerialValid = false;
        }

        /// 
        ///   : InstrumentComm.CustomNotify(ByVal ErrMsg As String, ByVal Status As Integer)
        ///  
        ///    @ErrMsg  message
        ///    @Status  indicate if the ErrMsg is successfully get or not
        ///
        public void CustomNotify(string ErrMsg, int Status)
        {
            // Raises OpenPortNotify; with no handler attached the event is null and the call
            // throws NullReferenceException.
            FormExchangeDataeventargs arg;
            arg = new FormExchangeDataeventargs(ErrMsg, Status);
            OpenPortNotify(this, arg);
        }

        /// 
        ///   : InstrumentComm.CustomErrNotify(ByVal ErrMsg As String, ByVal Status As Integer)
        ///  
        ///    @ErrMsg  message
        ///    @Status  indicate if the ErrMsg is successfully get or not
        ///
        public void CustomErrNotify(string ErrMsg, int Status)
        {
            // Raises FormExchangeData with the caller's status, where ErrNotify always passes 1.
            FormExchangeDataeventargs arg;
            arg = new FormExchangeDataeventargs(ErrMsg, Status);
            FormExchangeData(this, arg);
        }

        /// 
        ///   : InstrumentComm.ErrNotify(ByVal strDefined As String, ByVal iRC As Integer)
        ///  
        ///    @strDefined  operation name
        ///    @iRC        return code
        ///
        public void ErrNotify(string strDefined, int iRC)
        {
            // The message is the operation name, a space and the GetReturnMsg text.
            string strErr = GetReturnMsg(iRC);
            FormExchangeDataeventargs arg;
            arg = new FormExchangeDataeventargs(strDefined + " " + strErr, 1);
            FormExchangeData(this, arg);
        }

        /// 
        ///   : InstrumentComm.ErrNotify(ByVal iRC As Integer)
        ///  
        ///    @iRC        return code
        ///
        public void ErrNotify(int iRC)
        {
            // Same as above without the operation prefix.
            string strErr = GetReturnMsg(iRC);
            FormExchangeDataeventargs arg;
            arg = new FormExchangeDataeventargs(strErr, 1);
            FormExchangeData(this, arg);

        }

        /// 
        ///   : InstrumentComm.GetBaudIndex(ByVal strBaud As String)
        ///  
        ///    @strBaud    baudrate
        ///    Return value return index of the baudrate
        ///
        private int GetBaudIndex(string strBaud)
        {
            // Reverse of GetBaudrate for 4800 to 115200; any other text, 2400 included, gives 0.
            int iIndex = 0;
            if (strBaud == "115200") iIndex = 10;
            if (strBaud == "57600") iIndex = 9;
            if (strBaud == "38400") iIndex = 8;
            if (strBaud == "19200") iIndex = 7;
            if (strBaud == "9600") iIndex = 6;
            if (strBaud == "4800") iIndex = 5;
            return iIndex;
        }

        /// 
        ///   : GetFreqIndex(ByVal sFreq As String)
        ///  
        ///    @sFreq      name of frequency
        ///    Return value index of the frequency
        ///
        private int GetFreqIndex(string sFreq)
        {
            // Maps a rate or interval name to its index: faster rates get smaller numbers (10Hz is
            // 1, 1Hz is 4, then 2s is 5 up to ihour at 26), 20Hz is the separate value 150, and No
            // or any unknown text gives 0. Names must match exactly, case included.
            int iIndex = 0;
            if (sFreq == "ihour") iIndex = 26;
            if (sFreq == "30min") iIndex = 25;
            if (sFreq == "20min") iIndex = 24;
            if (sFreq == "15min") iIndex = 23;
            if (sFreq == "12min") iIndex = 22;
            if (sFreq == "10min") iIndex = 21;
            if (sFreq == "6min") iIndex = 20;
            if (sFreq == "5min") iIndex = 19;
            if (sFreq == "4min") iIndex = 18;
            if (sFreq == "3min") iIndex = 17;
            if (sFreq == "2min") iIndex = 16;
            if (sFreq == "1min") iIndex = 15;
            if (sFreq == "30s") iIndex = 14;
            if (sFreq == "20s") iIndex = 13;
            if (sFreq == "15s") iIndex = 12;
            if (sFreq == "12s") iIndex = 11;
            if (sFreq == "10s") iIndex = 10;
            if (sFreq == "6s") iIndex = 9;
            if (sFreq == "5s") iIndex = 8;
            if (sFreq == "4s") iIndex = 7;
            if (sFreq == "3s") iIndex = 6;
            if (sFreq == "2s") iIndex = 5;
            if (sFreq == "1Hz") iIndex = 4;
            if (sFreq == "2Hz") iIndex = 3;
            if (sFreq == "5Hz") iIndex = 2;
            if (sFreq == "10Hz") iIndex = 1;
            if (sFreq == "20Hz") iIndex = 150;
            if (sFreq == "No") iIndex = 0;
            return iIndex;

        }
        /// 
        ///   : InstrumentComm.GetReturnMsg(ByVal RC As Integer)
        ///  
        ///    @RC         return code
        ///    Return value    return code in the form of string
        ///
        public string GetReturnMsg(int RC)
        {
            // 0 to 12 are device result codes mapped to resource texts; the struRC_Type cases are
            // local port codes and must differ from 0 to 12, or the switch would not compile.
            // RC_PortInvalidOperation and any unknown code give an empty string.
            string strErr = "";

            switch (RC)
            {
                case 0:
                    strErr = Properties.Resources.msgMsgAccept;
                    break;
                case 1:
                    strErr = Properties.Resources.msgBadChecksum;
                    break;
                case 2:
                    strErr = Properties.Resources.msgIllegalValue;
                    break;
                case 3:
                    strErr = Properties.Resources.msgUnrecognisedID;
                    break;
                case 4:
                    strErr =Properties.Resources.msgDataNotAvailable;
                    break;
                case 5:
                    strErr = Properties.Resources.msgInvalidOperation;
                    break;
                case 6:
                    strErr = Properties.Resources.msgPortNotAvailForRemote;
                    break;
                case 7:
                    strErr = Properties.Resources.msgInvalidlicense;
                    break;
                case 8:
                    strErr = Properties.Resources.msgUnknownInternalError;
                    break;
                case 9:
                    strErr = Properties.Resources.msgFileAccessError;
                    break;
                case 10:
                    strErr = Properties.Resources.msgNotEnoughSpace;
                    break;
                case 11:
                    strErr = Properties.Resources.msgTimeOut;
                    break;
                case 12:
                    strErr = Properties.Resources.msgMsgNotAllowed;
                    break;
                case struRC_Type.RC_ACESSPORTFAILED:
                    strErr = Properties.Resources.msgAcessPortFailed;
                    break;
                case struRC_Type.RC_PortInitialFailed:
                    strErr = Properties.Resources.msgPortInitialFailed;
                    break;
                case struRC_Type.RC_PortIOException:
                    strErr = Properties.Resources.msgPortNotFind;
                    break;
                case struRC_Type.RC_PortInvalidOperation:
                    break;
            }
            return strErr;
        }
    }
    
}
