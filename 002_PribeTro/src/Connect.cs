/*
 * Dialog that fills a port box with the names SerialPort.GetPortNames finds and with the port and
 * baud rate saved in Parameters.xml. Connect closes the current link and opens the chosen one.
 * Only on success does it write both values back to the file and close. On failure it reports the
 * return code and stays open.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace PribeTro
{
    /// <summary>
    /// File > Connect: picks or types a port and a baud rate, opens the port and saves both in
    /// Parameters.xml; OpenPortNotify then restarts the main window's polling.
    /// </summary>
    public class Connect : Form
    {
        private Label labelPort;
        private Label labelBaud;
        private ComboBox comboBoxPort;
        private ComboBox comboBoxBaud;
        private Button buttonConnect;
        private Button buttonCancel;
        private InstrumentComm InstruComm = new InstrumentComm();
        private xmlFunction xmlFun = new xmlFunction();

        public Connect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelPort = new System.Windows.Forms.Label();
            this.labelBaud = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.comboBoxBaud = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelPort.Location = new System.Drawing.Point(12, 18);
            this.labelPort.Size = new System.Drawing.Size(80, 20);
            this.labelBaud.Location = new System.Drawing.Point(12, 53);
            this.labelBaud.Size = new System.Drawing.Size(80, 20);
            // DropDown, not DropDownList: a port name typed by hand (a pty link) is taken as well.
            this.comboBoxPort.Location = new System.Drawing.Point(98, 15);
            this.comboBoxPort.Size = new System.Drawing.Size(170, 20);
            this.comboBoxBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaud.Items.AddRange(new object[] { "4800", "9600", "19200", "38400", "57600", "115200" });
            this.comboBoxBaud.Location = new System.Drawing.Point(98, 50);
            this.comboBoxBaud.Size = new System.Drawing.Size(170, 20);
            this.buttonConnect.Location = new System.Drawing.Point(98, 90);
            this.buttonConnect.Size = new System.Drawing.Size(80, 28);
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(188, 90);
            this.buttonCancel.Size = new System.Drawing.Size(80, 28);
            this.AcceptButton = this.buttonConnect;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 132);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.labelBaud);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.comboBoxBaud);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Connect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Connect_Load);
            this.ResumeLayout(false);
        }

        private void Connect_Load(object sender, EventArgs e)
        {
            this.Text = Properties.Resources.menuConnect;
            labelPort.Text = Properties.Resources.labelPort;
            labelBaud.Text = Properties.Resources.labelBaudRate;
            buttonConnect.Text = Properties.Resources.menuConnect;
            buttonCancel.Text = Properties.Resources.btnCancel;

            // Only ports present now are listed, but a saved name that is missing still appears as
            // text, because the port box accepts typed text.
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            xmlFun.LoadFile("Parameters.xml");
            comboBoxPort.Text = xmlFun.GetValue(0, "SerialCom");
            // SelectedItem matches only one of the six listed rates; any other saved value leaves
            // no rate selected.
            comboBoxBaud.SelectedItem = xmlFun.GetValue(0, "SerialBaud");
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            string strPort = comboBoxPort.Text;
            string strBaud = comboBoxBaud.Text;

            // Close runs before every Init, whether or not a port was open.
            InstruComm.Close();
            // With no rate selected the text is empty and int.Parse throws a FormatException.
            int iRC = InstruComm.Init(strPort, int.Parse(strBaud));
            if (iRC == struRC_Type.RC_SUCCESS)
            {
                xmlFun.SetValue(0, "SerialCom", strPort);
                xmlFun.SetValue(0, "SerialBaud", strBaud);
                xmlFun.SaveFile("Parameters.xml");
                InstruComm.CustomNotify("", 0);
                Close();
            }
            else
                InstruComm.ErrNotify(iRC);
        }
    }
}
