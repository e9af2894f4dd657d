/*
 * Borderless page that lists the radio's name, firmware and serial number, and can send a firmware
 * image to the radio. A 500 ms timer watches Zalnolix.bConnectStatus. When the page is visible and
 * the link comes up, it starts one read thread; when the link drops, it clears the list and
 * re-arms. Both worker threads write their results into shared fields and queue UpdateForm on the
 * UI thread with BeginInvoke. Zalnolix.bCursor is set before each thread starts, and Upgrade does
 * nothing while it is set.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PribeTro.Properties;

namespace PribeTro
{
    /// <summary>
    /// Radio firmware page. On a connect it reads the radio's name, firmware and serial number on
    /// a worker thread; Upgrade sends the chosen image to the radio the same way.
    /// </summary>
    public class RadioFirmware : Form
    {
        private ListView listView1;
        private TextBox textBoxFilePath;
        private Button buttonSearch;
        private Button buttonUpgrade;
        private System.Windows.Forms.Timer t_loop;
        private System.ComponentModel.IContainer components = null;
        private OpenFileDialog openFileDlg = new OpenFileDialog();
        InstrumentComm InstruComm = new InstrumentComm();
        /// <summary>
        /// These two flags form a latch, so each connect and each disconnect is acted on once
        /// rather than on every tick.
        /// </summary>
        private bool bResponseConnect = false;
        private bool bResponseDisConnect = false;
        private string strName = "";
        private string strFirmware = "";
        private string strSN = "";
        private string strPathName = "";
        private string strMsg = "";
        private int iStatus = 0;
        private delegate void ThreadWork();

        public RadioFirmware()
        {
            InitializeComponent();
        }

        private void RadioFirmware_Load(object sender, EventArgs e)
        {
            listView1.View = View.Details;
            listView1.Columns.Add(Resources.ColumnResultType, 200, HorizontalAlignment.Left);
            // The value column takes the list's width less the 200 px first column and 6 px: 520 -
            // 206 = 314 px.
            listView1.Columns.Add(Resources.ColumnValue, listView1.Width - 206, HorizontalAlignment.Left);
            buttonSearch.Text = Resources.btnSearch;
            buttonUpgrade.Text = Resources.btnUpgrade;
            t_loop.Enabled = true;
            t_loop.Interval = 500;
        }

        private void t_loop_Tick(object sender, EventArgs e)
        {
            // A connect seen while the page is hidden starts its read only once the page is shown.
            if (this.Visible && Zalnolix.bConnectStatus && !bResponseConnect)
            {
                bResponseConnect = true;
                bResponseDisConnect = false;
                Zalnolix.bCursor = true;
                Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                new Thread(new ThreadStart(ReadRadio)).Start();
            }
            // The disconnect branch does not check Visible, so a hidden page still clears its list
            // and re-arms.
            if (!Zalnolix.bConnectStatus && !bResponseDisConnect)
            {
                bResponseDisConnect = true;
                bResponseConnect = false;
                listView1.Items.Clear();
            }
        }

        /// <summary>
        /// Worker thread. The radio sits on the receiver's port 2 (AssignRadioPort); a value the
        /// radio did not give reads "No".
        /// </summary>
        private void ReadRadio()
        {
            InstruComm.ConnectRadio(2);
            InstruComm.EnterCommandMode();
            InstruComm.ATI_GetRadioName(ref strName);
            InstruComm.ATI_GetRadioFirmWare(ref strFirmware);
            InstruComm.ATI_GetRadioSN(ref strSN);
            InstruComm.QuitCommandMode();
            bool bRes = strName != "No" && strFirmware != "No" && strSN != "No";
            strMsg = bRes ? Resources.msgGetAllInfo : Resources.msgSomeInformationFailed;
            iStatus = bRes ? 0 : 1;
            // BeginInvoke returns at once and the thread ends; the list is touched only on the UI
            // thread.
            BeginInvoke(new ThreadWork(UpdateForm));
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            openFileDlg.RestoreDirectory = true;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
                textBoxFilePath.Text = openFileDlg.FileName;
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            // A click while bCursor is set, as during a read or an earlier upgrade, is ignored
            // without a message.
            if (!Zalnolix.bCursor)
            {
                // The path box is read-only and set only by Browse, so it stays empty until a file
                // is chosen; an empty path fails this test and reports msgFileNotFound.
                if (File.Exists(textBoxFilePath.Text))
                {
                    // The path is copied into a field before the thread starts, so the worker
                    // never reads the text box.
                    strPathName = textBoxFilePath.Text;
                    Zalnolix.bCursor = true;
                    Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                    new Thread(new ThreadStart(Upgrade)).Start();
                }
                else
                {
                    InstruComm.CustomErrNotify(Resources.msgFileNotFound, 1);
                }
            }
        }

        /// <summary>
        /// Worker thread. UpgradeRadioFirmware takes about a minute and checks no reply; the
        /// firmware the radio reports afterwards tells the outcome.
        /// </summary>
        private void Upgrade()
        {
            InstruComm.ConnectRadio(2);
            InstruComm.EnterCommandMode();
            InstruComm.UpgradeRadioFirmware(strPathName);
            bool bRes = InstruComm.ATI_GetRadioFirmWare(ref strFirmware);
            // For example, for a chosen file C:\fw\radio.bin the message starts with "radio.bin ",
            // followed by the success text and the firmware read back, or by the failure text.
            strMsg = Path.GetFileName(strPathName) + " " + (bRes ? Resources.msgUpGradeSuccess + " : " + strFirmware : Resources.msgUpGradeFailed);
            iStatus = bRes ? 0 : 1;
            BeginInvoke(new ThreadWork(UpdateForm));
        }

        /// <summary>
        /// UI thread: shows the values held in the fields; the message clears bCursor.
        /// </summary>
        private void UpdateForm()
        {
            // The list is rebuilt after an upgrade too; the name and serial number then still hold
            // the values from the last read.
            listView1.Items.Clear();
            listView1.Items.Add(Resources.RadioType).SubItems.Add(strName);
            listView1.Items.Add(Resources.btnRadioFirmware).SubItems.Add(strFirmware);
            listView1.Items.Add(Resources.RadioSN).SubItems.Add(strSN);
            InstruComm.CustomErrNotify(strMsg, iStatus);
            Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing the page also disposes t_loop.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(23, 22);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(520, 110);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(23, 160);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.ReadOnly = true;
            this.textBoxFilePath.Size = new System.Drawing.Size(420, 21);
            this.textBoxFilePath.TabIndex = 1;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(458, 155);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(85, 30);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Browse";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.Location = new System.Drawing.Point(23, 205);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(95, 33);
            this.buttonUpgrade.TabIndex = 3;
            this.buttonUpgrade.Text = "Upgrade";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // RadioFirmware
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(570, 260);
            this.ControlBox = false;
            this.Controls.Add(this.buttonUpgrade);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxFilePath);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RadioFirmware";
            this.Text = "RadioFirmware";
            this.Load += new System.EventHandler(this.RadioFirmware_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
