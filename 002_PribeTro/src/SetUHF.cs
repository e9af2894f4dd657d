/*
 * Borderless page that reads and writes the radio's channel, protocol, network ID and power. A 500
 * ms timer watches Zalnolix.bConnectStatus. When the page is visible and the link comes up, it
 * starts one read thread; when the link drops, it clears the channel list and re-arms. Apply
 * checks the inputs on the UI thread, copies them into fields and starts a write thread. Both
 * threads leave their results in shared fields and queue UpdateForm with BeginInvoke, which
 * rebuilds the controls from those fields. Zalnolix.bCursor is set before each thread starts, and
 * Apply does nothing while it is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using PribeTro.Properties;

namespace PribeTro
{
    /// <summary>
    /// Radio settings page. On a connect it reads the radio's channel list, channel, protocol,
    /// network ID and power on a worker thread; Apply writes them back the same way.
    /// </summary>
    public class SetUHF : Form
    {
        private Label labelChannel;
        private Label labelProtocol;
        private Label labelID;
        private Label labelPower;
        private ComboBox comboBoxChannel;
        private NumericUpDown numericProtocol;
        private TextBox textBoxID;
        private ComboBox comboBoxPower;
        private Button buttonApply;
        private System.Windows.Forms.Timer t_loop;
        private System.ComponentModel.IContainer components = null;
        InstrumentComm InstruComm = new InstrumentComm();
        /// <summary>
        /// These two flags form a latch, so each connect and each disconnect is handled once rather
        /// than on every tick.
        /// </summary>
        private bool bResponseConnect = false;
        private bool bResponseDisConnect = false;
        /// <summary>
        /// Entry i of this list is row i of comboBoxChannel, because UpdateForm adds the rows in
        /// list order; Apply depends on this when it maps the selection back to a channel number.
        /// </summary>
        private List<struRadioInfo> lRadioInfo = new List<struRadioInfo>();
        private int iChannel = 0;
        private int iProtocol = 0;
        private int iID = 0;
        private string strPower = "";
        private string strMsg = "";
        private int iStatus = 0;
        private delegate void ThreadWork();

        public SetUHF()
        {
            InitializeComponent();
        }

        private void SetUHF_Load(object sender, EventArgs e)
        {
            labelChannel.Text = Resources.labelChannel;
            labelProtocol.Text = Resources.labelProtocol;
            labelID.Text = Resources.labelNetworkID;
            labelPower.Text = Resources.labelPower;
            buttonApply.Text = Resources.btnApply;
            t_loop.Enabled = true;
            t_loop.Interval = 500;
        }

        private void t_loop_Tick(object sender, EventArgs e)
        {
            if (this.Visible && Zalnolix.bConnectStatus && !bResponseConnect)
            {
                bResponseConnect = true;
                bResponseDisConnect = false;
                Zalnolix.bCursor = true;
                Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                new Thread(new ThreadStart(ReadRadio)).Start();
            }
            if (!Zalnolix.bConnectStatus && !bResponseDisConnect)
            {
                bResponseDisConnect = true;
                bResponseConnect = false;
                // Only the displayed rows are cleared. After a disconnect, Apply sees no selection
                // and asks for an item.
                comboBoxChannel.Items.Clear();
            }
        }

        /// <summary>
        /// Worker thread. The radio sits on the receiver's port 2 (AssignRadioPort). Every step
        /// runs, "&amp;" not "&amp;&amp;", and any failed one makes the read fail.
        /// </summary>
        private void ReadRadio()
        {
            // The list is emptied before ATP_GetFreqList fills it by reference.
            lRadioInfo.Clear();
            bool bRes = (InstruComm.ConnectRadio(2) == 0) & InstruComm.EnterCommandMode()
                & InstruComm.ATP_GetFreqList(ref lRadioInfo) & InstruComm.ATS_GetRXChannel(ref iChannel)
                & InstruComm.ATS_GetProtocol(ref iProtocol) & InstruComm.ATS_GetID(ref iID)
                & InstruComm.ATS_GetPower(ref strPower) & InstruComm.QuitCommandMode();
            strMsg = bRes ? Resources.msgGetAllInfo : Resources.msgSomeInformationFailed;
            iStatus = bRes ? 0 : 1;
            BeginInvoke(new ThreadWork(UpdateForm));
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (!Zalnolix.bCursor)
            {
                // On failure TryParse sets iID to 0. Each input check runs before bCursor is set,
                // so a rejected Apply leaves the page free to try again.
                if (!int.TryParse(textBoxID.Text, out iID))
                {
                    InstruComm.CustomErrNotify(Resources.msgIllegalValue, 1);
                    return;
                }
                if (comboBoxChannel.SelectedIndex < 0)
                {
                    InstruComm.CustomErrNotify(Resources.msgSelectAnItem, 1);
                    return;
                }
                // The selected row's index picks the matching list entry, and that entry's Number
                // text is parsed into the channel to write.
                iChannel = int.Parse(lRadioInfo[comboBoxChannel.SelectedIndex].Number);
                iProtocol = (int)numericProtocol.Value;
                // With no power selected, Text is empty, and the empty string is what gets sent.
                strPower = comboBoxPower.Text;
                Zalnolix.bCursor = true;
                Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                new Thread(new ThreadStart(WriteRadio)).Start();
            }
        }

        /// <summary>
        /// Worker thread. The set commands' replies are not examined; only entering command
        /// mode tells success from failure.
        /// </summary>
        private void WriteRadio()
        {
            bool bRes = InstruComm.EnterCommandMode();
            InstruComm.ATS_SetRXChannel(iChannel);
            InstruComm.ATS_SetTXChannel(iChannel);
            InstruComm.ATS_SetProtocol(iProtocol);
            InstruComm.ATS_SetID(iID);
            InstruComm.ATS_SetPower(strPower);
            // The save comes after all the set commands and before command mode is left.
            InstruComm.AT_Save();
            InstruComm.QuitCommandMode();
            strMsg = bRes ? Resources.msgSetRadioSuccess : Resources.msgSetRadioFailed;
            iStatus = bRes ? 0 : 1;
            BeginInvoke(new ThreadWork(UpdateForm));
        }

        /// <summary>
        /// UI thread: shows the settings held in the fields; the message clears bCursor.
        /// </summary>
        private void UpdateForm()
        {
            // The channel list is rebuilt after a write too, from the same entries the last read
            // left.
            comboBoxChannel.Items.Clear();
            for (int i = 0; i < lRadioInfo.Count; i++)
            {
                // For example, Number "3", Frequency "410.125" and BandWidth "25" show as "3
                // 410.125 MHz    25 KHz".
                comboBoxChannel.Items.Add(lRadioInfo[i].Number + "    " + lRadioInfo[i].Frequency + " MHz    " + lRadioInfo[i].BandWidth + " KHz");
                // Numbers are compared as text with iChannel, so a Number such as "07" never
                // matches 7 and leaves no row selected.
                if (lRadioInfo[i].Number == iChannel.ToString())
                    comboBoxChannel.SelectedIndex = i;
            }
            // The control allows 0 to 9; a protocol outside that range makes NumericUpDown throw
            // an ArgumentOutOfRangeException.
            numericProtocol.Value = iProtocol;
            textBoxID.Text = iID.ToString();
            // IndexOf gives -1 for any power other than "0.5" or "1.0", which leaves the box with
            // no selection.
            comboBoxPower.SelectedIndex = comboBoxPower.Items.IndexOf(strPower);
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
            this.labelChannel = new System.Windows.Forms.Label();
            this.labelProtocol = new System.Windows.Forms.Label();
            this.labelID = new System.Windows.Forms.Label();
            this.labelPower = new System.Windows.Forms.Label();
            this.comboBoxChannel = new System.Windows.Forms.ComboBox();
            this.numericProtocol = new System.Windows.Forms.NumericUpDown();
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.comboBoxPower = new System.Windows.Forms.ComboBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericProtocol)).BeginInit();
            this.SuspendLayout();
            // 
            // labelChannel
            // 
            this.labelChannel.AutoSize = true;
            this.labelChannel.Location = new System.Drawing.Point(41, 36);
            this.labelChannel.Name = "labelChannel";
            this.labelChannel.Text = "Channel";
            // 
            // labelProtocol
            // 
            this.labelProtocol.AutoSize = true;
            this.labelProtocol.Location = new System.Drawing.Point(41, 83);
            this.labelProtocol.Name = "labelProtocol";
            this.labelProtocol.Text = "Protocol";
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(41, 130);
            this.labelID.Name = "labelID";
            this.labelID.Text = "Network ID";
            // 
            // labelPower
            // 
            this.labelPower.AutoSize = true;
            this.labelPower.Location = new System.Drawing.Point(41, 177);
            this.labelPower.Name = "labelPower";
            this.labelPower.Text = "Power (W)";
            // 
            // comboBoxChannel
            // 
            this.comboBoxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChannel.Location = new System.Drawing.Point(200, 33);
            this.comboBoxChannel.Name = "comboBoxChannel";
            this.comboBoxChannel.Size = new System.Drawing.Size(280, 23);
            this.comboBoxChannel.TabIndex = 1;
            // 
            // numericProtocol
            // 
            this.numericProtocol.Location = new System.Drawing.Point(200, 80);
            this.numericProtocol.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericProtocol.Name = "numericProtocol";
            this.numericProtocol.Size = new System.Drawing.Size(80, 21);
            this.numericProtocol.TabIndex = 2;
            // 
            // textBoxID
            // 
            this.textBoxID.Location = new System.Drawing.Point(200, 127);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new System.Drawing.Size(120, 21);
            this.textBoxID.TabIndex = 3;
            // 
            // comboBoxPower
            // 
            this.comboBoxPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPower.Items.AddRange(new object[] { "0.5", "1.0" });
            this.comboBoxPower.Location = new System.Drawing.Point(200, 174);
            this.comboBoxPower.Name = "comboBoxPower";
            this.comboBoxPower.Size = new System.Drawing.Size(80, 23);
            this.comboBoxPower.TabIndex = 4;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(43, 225);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 42);
            this.buttonApply.TabIndex = 5;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // SetUHF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(570, 300);
            this.ControlBox = false;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.comboBoxPower);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.numericProtocol);
            this.Controls.Add(this.comboBoxChannel);
            this.Controls.Add(this.labelPower);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.labelProtocol);
            this.Controls.Add(this.labelChannel);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SetUHF";
            this.Text = "SetUHF";
            this.Load += new System.EventHandler(this.SetUHF_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericProtocol)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
