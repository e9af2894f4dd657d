/*
 * Settings page with one row per NMEA sentence. Each row is a label and a port list that starts at
 * Off. Apply sends each sentence with its chosen port index, then shows one message.
 */
using System;
using System.Windows.Forms;

namespace PribeTro
{
    /// <summary>
    /// NMEA settings page: one row per sentence with the port it is sent on (Off, Port1..Port3,
    /// SetNMEA's 0..3); Apply sends every row.
    /// </summary>
    public class NMEASet : Form
    {
        /// <summary>
        /// Row i's label, its combo box and the sentence sent for it all come from this index, so
        /// changing the order changes only the layout.
        /// </summary>
        private static readonly string[] strSentence = { "GGA", "GSV", "GSA", "GLL", "GNS", "RMC", "VTG", "ZDA" };
        private ComboBox[] comboBoxPort = new ComboBox[strSentence.Length];
        private Button buttonApply;
        private InstrumentComm InstruComm = new InstrumentComm();

        public NMEASet()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            for (int i = 0; i < strSentence.Length; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(30, 33 + 35 * i);
                label.Size = new System.Drawing.Size(60, 20);
                label.Text = strSentence[i];
                this.comboBoxPort[i] = new ComboBox();
                this.comboBoxPort[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBoxPort[i].Items.AddRange(new object[] { "Off", "Port1", "Port2", "Port3" });
                this.comboBoxPort[i].SelectedIndex = 0;
                this.comboBoxPort[i].Location = new System.Drawing.Point(100, 30 + 35 * i);
                this.comboBoxPort[i].Name = "comboBox" + strSentence[i];
                this.comboBoxPort[i].Size = new System.Drawing.Size(120, 20);
                this.Controls.Add(label);
                this.Controls.Add(this.comboBoxPort[i]);
            }
            this.buttonApply.Location = new System.Drawing.Point(100, 45 + 35 * strSentence.Length);
            this.buttonApply.Size = new System.Drawing.Size(120, 30);
            this.buttonApply.Text = Properties.Resources.btnApply;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(534, 450);
            this.ControlBox = false;
            this.Controls.Add(this.buttonApply);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NMEASet";
            this.Text = "NMEASet";
            this.ResumeLayout(false);
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < strSentence.Length; i++)
                InstruComm.SetNMEA(strSentence[i], comboBoxPort[i].SelectedIndex);
            // The message comes after all eight calls; their return values are not read.
            InstruComm.CustomErrNotify(Properties.Resources.msgSetNMEASuccess, 0);
        }
    }
}
