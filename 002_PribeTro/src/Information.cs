/*
 * Shows a two-column list of instrument details, read one step per timer tick, with each value
 * coloured by whether it was obtained. A read starts when the Zalnolix.NotifyInformation event
 * arrives with status 0, or when the 500 ms loop timer sees a new connection while the form is
 * visible. Either way the list is cleared, the step counter reset, Zalnolix.bCursor set, and the
 * 200 ms delay timer started. Each tick runs the next step of GetInstrumentInfo, which queries
 * InstruComm and appends rows at fixed indices. After the last step the rows are checked and a
 * success or partial-failure message is sent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace PribeTro
{
    public class Information : Form
    {
        /// <summary>
        /// Owner-drawn list whose second column holds each value; SetColor and the end check in
        /// t_delay_Tick read SubItems[1] of every row.
        /// </summary>
        private ListViewColor listView1;
        private System.Windows.Forms.Timer t_delay;
        private System.Windows.Forms.Timer t_loop;
        private System.ComponentModel.IContainer components = null;
        [DllImport("user32.dll")]
        public static extern bool SetCursorPos(int X, int Y);
        /// <summary>
        /// One instance serves every step, and some steps show strings filled by earlier ones, so
        /// the steps must run in order.
        /// </summary>
        InstrumentComm InstruComm = new InstrumentComm();
        xmlFunction xmlFun = new xmlFunction();
        String[] strArr = new String[13];
        String sDeviceSerialNo = "";
        String sSysFirmware = "";
        /// <summary>
        /// Filled by GetFirmware in step 1 but shown in step 2.
        /// </summary>
        String sGpsFirmWare = "";
        String sBootFirmware = "";
        String sRadioFirmWare = "";
        String sBatteryA = "";
        String sBatteryB = "";
        String strGSMName = "";
        /// <summary>
        /// Filled in step 6 and shown as the radio row in step 7.
        /// </summary>
        String strRadioName = "";
        String strRadioSN = "";
        String strGnssSN = "";
        String strGlonass = "";
        String strOWILisence = "";
        String strBeiDou = "";
        String strGalileo = "";
        String strGSMFirmware = "";
        String strImeiNumber = "";
        /// <summary>
        /// Filled in step 4 and shown as the 20 Hz option row in step 5.
        /// </summary>
        String strRate = "";
        /// <summary>
        /// Next step for GetInstrumentInfo; it runs from 0 to 9, and reaching 9 ends the read.
        /// </summary>
        int iNum = 0;
        /// <summary>
        /// These two flags make t_loop act once per connect or disconnect change instead of on
        /// every 500 ms tick.
        /// </summary>
        bool bResponseConnect = false;
        bool bResponseDisConnect = false;
        public Information()
        {
            InitializeComponent();
            Zalnolix.NotifyInformation += new FormExchangeDataeventhandler(FormUpdate);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_delay = new System.Windows.Forms.Timer(this.components);
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            this.listView1 = new ListViewColor();
            this.SuspendLayout();
            // 
            // t_delay
            // 
            this.t_delay.Tick += new System.EventHandler(this.t_delay_Tick);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(30, 48);
            this.listView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listView1.Name = "listView1";
            this.listView1.OwnerDraw = true;
            this.listView1.Size = new System.Drawing.Size(468, 356);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
            this.listView1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView1_DrawColumnHeader);
            this.listView1.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView1_DrawSubItem);
            // 
            // Information
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(534, 450);
            this.ControlBox = false;
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Information";
            this.Text = "Information";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Information_FormClosed);
            this.Load += new System.EventHandler(this.Information_Load);
            this.VisibleChanged += new System.EventHandler(this.Information_VisibleChanged);
            this.Resize += new System.EventHandler(this.Information_Resize);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Only status 0 acts, and it restarts the read from step 0 even if one is under way.
        /// </summary>
        private void FormUpdate(object sender, FormExchangeDataeventargs e)
        {
            if (e.iStatus == 0)
            {
                listView1.Items.Clear();
                iNum = 0;
                Zalnolix.bCursor = true;
                SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                // WinForms timers tick on the UI thread, so each step's instrument query runs
                // there; nine ticks at 200 ms pace the read.
                t_delay.Enabled = true;
                t_delay.Interval = 200;
            }
        }
        private void Information_Load(object sender, EventArgs e)
        {
            // The list is sized from the form once, at load.
            listView1.Width = this.Width - 20;
            listView1.Height = this.Height - 20;
            listView1.Left = 10;
            listView1.Top = 10;
            listView1.View = View.Details;
            listView1.Columns.Add(PribeTro.Properties.Resources.ColumnResultType, 200, HorizontalAlignment.Left);
            // The value column takes the remaining width minus 6 more pixels, e.g. a 514-pixel
            // list gives 514 - 206 = 308.
            listView1.Columns.Add(PribeTro.Properties.Resources.ColumnValue, listView1.Width - 206, HorizontalAlignment.Left);
            listView1.HeadColor = System.Drawing.Color.Empty;
            // Connection watching begins only once the form has loaded.
            t_loop.Enabled = true;
            t_loop.Interval = 500;
            
        }

        private void Information_Resize(object sender, EventArgs e)
        {
          
        }
        /// <summary>
        /// A value shorter than two characters, such as "F" or an empty string, is replaced by "No",
        /// marked "F" in its Tag for the end check, and shown red; anything else is green.
        /// </summary>
        private void SetColor(int i)
        {
            if (listView1.Items[i].SubItems[1].Text == null)
                listView1.Items[i].SubItems[1].Text = "No";
            if (listView1.Items[i].SubItems[1].Text.Length < 2)
            {
                listView1.Items[i].SubItems[1].Text = "No";
                listView1.Items[i].SubItems[1].Tag = "F";
            }
            // A value that arrives as the text "No" is also shown red, but its Tag is not set, so
            // the end check does not count it as a failure.
            if (listView1.Items[i].SubItems[1].Text != "No")
                listView1.Items[i].SubItems[1].ForeColor = System.Drawing.Color.Green;
            else
                listView1.Items[i].SubItems[1].ForeColor = System.Drawing.Color.Red;
        }
        /// <summary>
        /// Rows are addressed by absolute index, so the list must be empty at step 0. Steps 0 to 8
        /// add rows 0, 1, 2–3, 4, 5, 6–8, 9, 10–12 and 13.
        /// </summary>
        private void GetInstrumentInfo(int i)
        {
            switch (i)
            {
                case 0:
                    int iRC = InstruComm.INF_GetDeviceSerialNo(ref sDeviceSerialNo);
                    listView1.Items.Add(PribeTro.Properties.Resources.DeviceSN);
                    listView1.Items[0].SubItems.Add(sDeviceSerialNo);
                    SetColor(0);
                    // Only step 0 checks a return code. A failure stops t_delay, so the remaining
                    // steps and the end-of-read summary do not run.
                    if (iRC != 0)
                    {
                        t_delay.Enabled = false;
                        InstruComm.CustomErrNotify(PribeTro.Properties.Resources.msgGetDeviceSerialNoFailed, 1);
                    }
                    break;
                case 1:

                    // Also fills the GPS and boot firmware strings; the GPS one is used in step 2.
                    InstruComm.GetFirmware(ref sSysFirmware, ref sGpsFirmWare, ref sBootFirmware);
                    listView1.Items.Add(PribeTro.Properties.Resources.SysFirmware);
                    listView1.Items[1].SubItems.Add(sSysFirmware);
                    SetColor(1);
                    break;
                case 2:
                    InstruComm.INF_MeasureEngine(ref strGnssSN);
                    listView1.Items.Add(PribeTro.Properties.Resources.GNSSSN);
                    listView1.Items.Add(PribeTro.Properties.Resources.GNSSFirmware);
                    listView1.Items[2].SubItems.Add(strGnssSN);
                    listView1.Items[3].SubItems.Add(sGpsFirmWare);
                    SetColor(2);
                    SetColor(3);
                    break;
                case 3:
                    InstruComm.POS_GetCommuLisence(ref strOWILisence);
                    listView1.Items.Add(PribeTro.Properties.Resources.OWI_Lisence);
                    listView1.Items[4].SubItems.Add(strOWILisence);
                    SetColor(4);
                    break;
                case 4:
                    InstruComm.INF_MeInformation(ref strGlonass,ref strRate);
                    listView1.Items.Add(PribeTro.Properties.Resources.GlonassOption);
                    listView1.Items[5].SubItems.Add(strGlonass);
                    SetColor(5);
                    break;
                case 5:

                    InstruComm.INF_GetBeiDou(ref strBeiDou);
                    InstruComm.INF_GetGalileo(ref strGalileo);
                    listView1.Items.Add(PribeTro.Properties.Resources.BeiDou);
                    listView1.Items.Add(PribeTro.Properties.Resources.Galileo);
                    listView1.Items.Add(PribeTro.Properties.Resources.Option20Hz);
                    listView1.Items[6].SubItems.Add(strBeiDou);
                    listView1.Items[7].SubItems.Add(strGalileo);
                    listView1.Items[8].SubItems.Add(strRate);
                    SetColor(6);
                    SetColor(7); SetColor(8);
                    break;
                case 6:
                    // AssignPort is called before DPM_GetDeviceInfo; both GSM and radio names come
                    // back, but only the GSM name is shown here.
                    InstruComm.AssignPort();
                    InstruComm.DPM_GetDeviceInfo(ref strGSMName, ref strRadioName);
                    listView1.Items.Add(PribeTro.Properties.Resources.GSMType);
                    
                    listView1.Items[9].SubItems.Add(strGSMName);
                    SetColor(9);
                    break;
                case 7:
                    // Rows are added before the query here; since rows are read by index, this
                    // order does not change the result.
                    listView1.Items.Add(PribeTro.Properties.Resources.GSMFirmware);
                    listView1.Items.Add(PribeTro.Properties.Resources.IMEINumber);
                    listView1.Items.Add(PribeTro.Properties.Resources.RadioType);
                    InstruComm.INF_GSMInformation(ref strGSMFirmware, ref strImeiNumber);
                    listView1.Items[10].SubItems.Add(strGSMFirmware);
                    listView1.Items[11].SubItems.Add(strImeiNumber);
                    listView1.Items[12].SubItems.Add(strRadioName);
                    SetColor(10);
                    SetColor(11);
                    SetColor(12);
                    break;
                case 8:
                    // Both battery strings are read, but only sBatteryA gets a row.
                    InstruComm.GetBatteryStatus(ref sBatteryA, ref sBatteryB);
                    listView1.Items.Add(PribeTro.Properties.Resources.BatteryStatus);
                    listView1.Items[13].SubItems.Add(sBatteryA);
                    SetColor(13);
                    break;
            }

        }
        /// <summary>
        /// Appends a line to ErrLog.txt in the working directory. OpenOrCreate followed by a seek
        /// to the end appends; without the seek, the text would overwrite the file from its start.
        /// </summary>
        private void LogErr(String strmsg)
        {
            System.IO.FileStream fs = new System.IO.FileStream("ErrLog.txt",
            System.IO.FileMode.OpenOrCreate,
            System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
            sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
            sw.WriteLine(strmsg);
            sw.Flush();
            sw.Close();
            fs.Close();
        }
        private void t_delay_Tick(object sender, EventArgs e)
        {
            // The step runs before the increment, so the tick after step 8 leaves iNum at 9 and
            // closes the read.
            GetInstrumentInfo(iNum);
            iNum++;
            bool bflag = true;
            if (iNum == 9)
            {
                t_delay.Enabled = false;
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    // SetColor has already turned any one-character value into "No" and left "F"
                    // in its Tag.
                    if ((listView1.Items[i].SubItems[1].Tag as string) == "F")
                    {
                        bflag = false;
                    }
                }
                // Success is reported only when no row was marked "F" by SetColor.
                if (bflag)
                    InstruComm.CustomErrNotify(PribeTro.Properties.Resources.msgGetAllInfo, 0);
                else
                    InstruComm.CustomErrNotify(PribeTro.Properties.Resources.msgSomeInformationFailed, 1);
                // Clears the flag set when the read began.
                Zalnolix.bCursor = false;
                SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
            }
        } 
         
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {

        }

        private void listView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
           
        }

        private void Information_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void t_loop_Tick(object sender, EventArgs e)
        {
            // A connection is acted on only while the form is visible; a disconnect clears the
            // list and stops a read under way even when hidden.
            if (this.Visible)
            {
                // If the connection arrives while the form is hidden, bResponseConnect stays
                // false, so the read starts on the first tick after the form is shown.
                if (Zalnolix.bConnectStatus && !bResponseConnect)
                {
                    listView1.Items.Clear();
                    iNum = 0;
                    bResponseConnect = true;
                    bResponseDisConnect = false;
                    Zalnolix.bCursor = true;
                    SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                    t_delay.Enabled = true;
                    t_delay.Interval = 200;
                }
            }
            // Resetting bResponseConnect lets the next connection start a new read.
            if(!Zalnolix.bConnectStatus && !bResponseDisConnect)
            {
                bResponseDisConnect = true;
                bResponseConnect = false;
                listView1.Items.Clear();
                t_delay.Enabled = false;
            }
        }

        /// <summary>
        /// Cancelling the change and restoring the current width keeps both columns at the widths
        /// set at load.
        /// </summary>
        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
        }

        private void Information_VisibleChanged(object sender, EventArgs e)
        {

        }
    }
}
