/*
 * Sends a key file, or a typed key, to the instrument through InstrumentComm and logs each result
 * in a coloured list. Browse stores the chosen .key path, and Upload starts a worker thread that
 * reads the device and measure-engine serial numbers, then queues UpdateForm on the UI thread with
 * BeginInvoke. UpdateForm checks the file name and contents against those serials, opens the file,
 * and UploadFile sends it in packets before asking the device to load it. AddListbox stores a
 * colour and font per message in lmsgInfo, which listBox1_DrawItem reads by item index, so the two
 * lists must grow together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;



namespace PribeTro
{
    public partial class Uploadkey : Form
    {
        private System.Drawing.Font font_msg;
        private FileStream fsfile;
        OpenFileDialog openFileDlg = new OpenFileDialog();

        string strFileName = "";
        string strPathName = "";
        InstrumentComm InstruComm = new InstrumentComm();

        /// <summary>
        /// Each Read fills from offset 0 up to iSize bytes, so iSize must not exceed this buffer's
        /// length.
        /// </summary>
        byte[] byData = new byte[1800];
        Int32 iSize = 1800;
        Int32 iPackLen = 0;
        Int32 iPackage = 0;

        System.Drawing.Color TextColor= new System.Drawing.Color();

        /// <summary>
        /// Entry n holds the colour and font for listBox1 item n, and only AddListbox adds to it.
        /// </summary>
        public List<stru_msgInfo> lmsgInfo = new List<stru_msgInfo>();
        stru_msgInfo objmsgInfo = new stru_msgInfo();
        ToolTip tip = new ToolTip();

        string strDeviceSerialNo = ""; 
        string strGnssSN = ""; 
        Boolean bGetDeviceSN = true;
        Boolean bGetGnssSN = true;

        public Uploadkey()
        {
            InitializeComponent();
         
        }

        private delegate void ThreadWork();
        /// <summary>
        /// Writes the typed text, prefixed with "Key:", to the device under a fixed name, then
        /// loads it with LOD_LoadFile in mode 3. Only the load result is logged: green on zero, red
        /// with the GetReturnMsg text otherwise.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
           string strFilename = "L_0000.key";
            InstruComm.ULF_UploadKeyCode(strFilename, "Key:" + textBoxKey.Text);

            Int32 iErr = InstruComm.LOD_LoadFile(strFilename, 3);
            if (iErr == 0)
                AddListbox(Properties.Resources.msgUpGradeSuccess,(Int32)InstrumentComm.emMSGColor.Green);
            else
            {

                AddListbox(Properties.Resources.msgUpGradeFailed + " :" + InstruComm.GetReturnMsg(iErr), (Int32)InstrumentComm.emMSGColor.Red);
            }


        }

        /// <summary>
        /// Runs on the thread started by buttonUpload_Click and touches no controls; all form work
        /// is queued to the UI thread.
        /// </summary>
        private void CheckFile()
        {
            if (InstruComm.INF_GetDeviceSerialNo(ref strDeviceSerialNo) != 0)
            {
                bGetDeviceSN = false;
            }
            if (InstruComm.INF_MeasureEngine(ref strGnssSN) != 0)
            {
                bGetGnssSN = false;

            }
            ThreadWork MyWork = new ThreadWork(UpdateForm);
            this.BeginInvoke(MyWork);

        }

        private void UpdateForm()
        {
            Int32 iLen;
            // Keeps the text after the last directory separator, for example "C:\keys\L_123.key"
            // becomes "L_123.key" ("/home/keys/L_123.key" under Mono on Linux). With no separator,
            // the whole path is kept.
            iLen = strPathName.LastIndexOf(Path.DirectorySeparatorChar);
            strFileName = strPathName.Substring(iLen + 1, strPathName.Length - iLen - 1);
            if (!bGetDeviceSN)
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgGetDeviceSerialNoFailed, (Int32)Zalnolix.emMSGType.Error);
                return;
            }
            if (!bGetGnssSN)
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgGetMeSerialNoFailed, (Int32)Zalnolix.emMSGType.Error);
                return;
            }
            
            FileStream fscheck = new FileStream(strPathName, FileMode.Open,FileAccess.Read);
            StreamReader sr = new StreamReader(fscheck);
            string strCheckBuf = sr.ReadToEnd();
            sr.Close();

            fscheck.Close();
            // Rejects the file unless its name contains "L_" followed by the device serial.
            if (!strFileName.Contains("L_" + strDeviceSerialNo))
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgKeyFileError, (Int32)Zalnolix.emMSGType.Error);
                return;
            }
            // A file whose text contains "AuthCode" must also contain the measure-engine serial;
            // other files pass on the name check alone.
            if (strCheckBuf.Contains("AuthCode"))
            {
                if (!strCheckBuf.Contains(strGnssSN))
                {
                    InstruComm.CustomErrNotify(Properties.Resources.msgKeyFileError, (Int32)Zalnolix.emMSGType.Error);
                    return;
                }
            }


            fsfile = new FileStream(strPathName, FileMode.Open);

            UploadFile();
        }
        /// <summary>
        /// The packet count is the length divided by iSize, rounded up, and every packet but the
        /// last is full. A 4000-byte file with iSize 1800 gives 3 packets of 1800, 1800 and 400
        /// bytes, while a 3600-byte file gives 2 full packets.
        /// </summary>
        private void UploadFile()
        {
            Int32 iCount = 1;

            if ((fsfile.Length % iSize) == 0)
                iPackage = (Int32)fsfile.Length / iSize;
            else
                iPackage = (Int32)fsfile.Length / iSize + 1;
            while (iCount <= iPackage)
            {

                if (iCount * iSize > fsfile.Length)
                    iPackLen = (int)fsfile.Length - (iCount - 1) * iSize;
                else
                    iPackLen = iSize;

                fsfile.Read(byData, 0, iPackLen);
                // Each call carries the total packet count and this packet's 1-based number. The
                // first nonzero result closes the file, logs the error and returns without
                // loading.
                Int32 iErr = InstruComm.ULF_UploadFile(iPackage, iCount, strFileName, iPackLen, byData);
                if (iErr != 0)
                {
                    fsfile.Close();
                    AddListbox(strFileName + " " + Properties.Resources.msgUploadFailed + " :" + InstruComm.GetReturnMsg(iErr), (Int32)InstrumentComm.emMSGColor.Red);
                    return;
                }
                if (iCount == iPackage)
                    AddListbox(strFileName + " " + Properties.Resources.msgUploadSuccess, (Int32)InstrumentComm.emMSGColor.Green);
                iCount++;
            }
            fsfile.Close();

            // Reached once the loop completes without an upload error; for an empty file iPackage
            // is 0, so the loop is skipped and the load is still requested.
            Int32 iError = InstruComm.LOD_LoadFile(strFileName, 3);
            if (iError == 0)
                AddListbox(strFileName + " " + Properties.Resources.msgUpGradeSuccess, (Int32)InstrumentComm.emMSGColor.Green);
            else
            {

                AddListbox(strFileName + " " + Properties.Resources.msgUploadFailed + " :" + InstruComm.GetReturnMsg(iError), (Int32)InstrumentComm.emMSGColor.Red);
            }
        }

        /// <summary>
        /// Zalnolix.bCursor acts as a busy flag. A new upload starts only while it is clear, and
        /// AddListbox clears it.
        /// </summary>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            if (File.Exists(textBoxFilePath.Text))
            {
                if (!Zalnolix.bCursor)
                {
                    Zalnolix.bCursor = true;
                    Thread UploadThread = new Thread(new ThreadStart(CheckFile));
                    UploadThread.Start();
                }
            }
            else
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgFileNotFound, (Int32)Zalnolix.emMSGType.Error);
            }


        }

        private void Uploadkey_Load(object sender, EventArgs e)
        {
            groupBoxKeyFile.Text = Properties.Resources.groupboxKeyfile;
            groupBoxInputKey.Text = Properties.Resources.groupboxKey;
            buttonSearch.Text = Properties.Resources.btnSearch;
            buttonUpload.Text = Properties.Resources.btnUpload;
            buttonSend.Text = Properties.Resources.btnSend;

        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Filter = "key files (*.key)|*.key";
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                strPathName = openFileDlg.FileName;
                textBoxFilePath.Text = strPathName;

            }

        }

        /// <summary>
        /// Index picks green regular or red bold Arial, and any other value reuses the previous
        /// colour and font. msgIndex is read before the item is added, so it equals the new item's
        /// index, and selecting that last item scrolls it into view.
        /// </summary>
        private void AddListbox(String str, Int32 index)
        {
            switch (index)
            {
                case (Int32)InstrumentComm.emMSGColor.Green:
                    TextColor = System.Drawing.Color.Green;
                    font_msg = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Regular);
                    break;
                case (Int32)InstrumentComm.emMSGColor.Red:
                    TextColor = System.Drawing.Color.Red;
                    font_msg = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold);
                    break;
                default:
                    break;
            }
            objmsgInfo.msgIndex = listBox1.Items.Count;
            objmsgInfo.msgColor = TextColor;
            objmsgInfo.msgFont = font_msg;
            lmsgInfo.Add(objmsgInfo);                         
            listBox1.Items.Add(str);
            listBox1.SelectedIndex = listBox1.Items.Count - 1;
            Zalnolix.bCursor = false;
        }

        /// <summary>
        /// The list is owner-drawn, so each item is painted with the colour and font stored at its
        /// index in lmsgInfo; the early return handles the index of -1 that an empty list reports.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            string text = ((ListBox)sender).Items[e.Index].ToString();
            SolidBrush sb = new SolidBrush(lmsgInfo[e.Index].msgColor);
            e.Graphics.DrawString(text, lmsgInfo[e.Index].msgFont, sb, e.Bounds);
            sb.Dispose();
        }

        /// <summary>
        /// Reassigns the tooltip text on every pointer entry; ShowAlways lets it appear even while
        /// the form is inactive.
        /// </summary>
        private void buttonUpload_MouseEnter(object sender, EventArgs e)
        {
            tip.ShowAlways = true;
            tip.SetToolTip(this.buttonUpload, Properties.Resources.msgCardInserted);

        }
    }
}
