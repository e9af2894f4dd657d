/*
 * Lets the user view the receiver's antenna list, choose the base antenna and see its L1 and L2
 * vertical offsets. It also adds or deletes antennas and switches between automatic and manual
 * detection. A 300 ms timer watches Zalnolix.bConnectStatus: on connect it reloads the list
 * through Updatelist and displays the entry tagged "(Remote)", and on disconnect it clears the
 * list. strAnt carries the selected name, without its tag, to the Apply and Delete handlers.
 * strRemoteAnt holds the receiver's current remote antenna, which several handlers send back, and
 * a successful Apply also stores the name as BaseAntenna in Parameters.xml.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace PribeTro
{
    public class AntennaManage : MyForm
    {
        private Label labelAntName;
        private Label L1VerticalCenter;
        private Label L2VerticalCenter;
        private ComboBox comboBoxAntName;         
        private TextBox textBoxOffsetPhaseVL1;
        private TextBox textBoxOffsetPhaseVL2;
        private Button buttonApply;
        private Button buttonNew;
        private Button buttonCancle;
        private System.Windows.Forms.Timer t_loop;
        private CheckBox checkBoxAuto;
        private Button buttonDelete;
        private InstrumentComm InstruComm = new InstrumentComm();
        private xmlFunction xmlFun = new xmlFunction();
        /// <summary>
        /// Edge flags, so that each connect or disconnect transition is handled once rather than on
        /// every tick.
        /// </summary>
        private bool bResponseConnect = false;
        private bool bResponseDisConnect = false;

        /// <summary>
        /// Selected antenna name without the "(Remote)" tag, used by Apply and Delete.
        /// </summary>
        private string strAnt = "";
        /// <summary>
        /// Remote antenna as last reported by the receiver or set by Apply; empty means none is
        /// known.
        /// </summary>
        private string strRemoteAnt = "";
        private ToolTip TP_Id = new ToolTip { ShowAlways = true };
        private System.ComponentModel.IContainer components = null;

        public AntennaManage()
        {
            InitializeComponent();
            // The event is static, so notifications from any InstrumentComm instance reach this
            // form.
            InstrumentComm.FormExchangeData += new FormExchangeDataeventhandler(FormUpdate);            
        }
        private void FormUpdate(object sender, FormExchangeDataeventargs e)
        {
            // Only a successful status carrying "Antenna successfully added" refreshes the list,
            // and only while the page is visible; the remote antenna is sent again before the
            // reload.
            if ((e.iStatus == 0) && this.Visible)
            {
                if (e.sInfo.Contains("Antenna successfully added"))
                {
                    if (strRemoteAnt != "") InstruComm.AMG_SetRemoteAnt(strRemoteAnt, 1);
                    Updatelist();
                }
            }
        }

        private void AntennaManage_Load(object sender, EventArgs e)
        {
            labelAntName.Text = Properties.Resources.labelBaseAntennaName;
            L1VerticalCenter.Text = Properties.Resources.labelL1VCenterOffset;
            L2VerticalCenter.Text = Properties.Resources.labelL2VCenterOffset;            
            buttonApply.Text = Properties.Resources.btnApply; 
            buttonNew.Text = Properties.Resources.btnNew;
            buttonCancle.Text = Properties.Resources.btnCancel;
            buttonDelete.Text = Properties.Resources.btnDelete;
            checkBoxAuto.Text = Properties.Resources.checkboxAutoDetectAnt;
            // Kept in xmlFun so that Apply can write BaseAntenna back.
            xmlFun.LoadFile("Parameters.xml");      
            t_loop.Enabled = true;
            t_loop.Interval = 300;    
        }
        private void Updatelist()
        {
            int iMode = 0;
            comboBoxAntName.Items.Clear();
            String[] strAnts = InstruComm.INF_GetAntList();
            // Both values come back by ref, and strRemoteAnt is overwritten here.
            InstruComm.AMG_GetAutoOrManually(ref iMode, ref strRemoteAnt);
            // Auto mode (0) is accepted even without a remote name; in manual mode an empty name
            // means the query failed.
            if (strRemoteAnt != "" || iMode == 0)
            {
                if (iMode == 0) 
                {
                    // Changing Checked raises checkBoxAuto_CheckedChanged, which sends the mode
                    // back; the list is already empty here, so an unchecked box sends no manual
                    // antenna.
                    checkBoxAuto.Checked = true;
                }
                else
                {
                    checkBoxAuto.Checked = false;
                }
                // Clears the busy flag and puts the cursor where it already is, so MyForm's
                // WndProc can show the normal cursor again.
                Zalnolix.bCursor = false;
                Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
            }
            else
            {
                InstruComm.CustomErrNotify("Get antenna status failed", 1);
                Zalnolix.bCursor = false;
                Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
            }            
            
            for (int i=0; i<strAnts.Length; i++)
            { 
                // The remote antenna is tagged, e.g. "ANT1" becomes "ANT1(Remote)".
                if (strAnts[i] == strRemoteAnt)
                {
                    comboBoxAntName.Items.Add(strAnts[i] + "(Remote)");
                }
                else comboBoxAntName.Items.Add(strAnts[i]);
            }
        }
        private void t_loop_Tick(object sender, EventArgs e)
        {
            // A transition that happens while the page is hidden is handled on the first tick
            // after it is shown, since the flags stay unchanged.
            if (this.Visible)
            {
                if (Zalnolix.bConnectStatus && !bResponseConnect)
                {
                    // Busy cursor while the list is read; Updatelist clears it again.
                    Zalnolix.bCursor = true;
                    Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                    bResponseConnect = true;
                    bResponseDisConnect = false;
                    Updatelist();
                    for (int i = 0; i < comboBoxAntName.Items.Count; i++)
                    {
                        string strName = comboBoxAntName.Items[i].ToString();
                        // The first tagged entry is the one displayed.
                        if (strName.Contains("Remote"))
                        {
                            DisplayAntenna(strName);
                            break;
                        }                        
                    }
                }
                if (!Zalnolix.bConnectStatus && !bResponseDisConnect)
                {
                    comboBoxAntName.Items.Clear();
                    comboBoxAntName.Text = "";
                    bResponseConnect = false;
                    bResponseDisConnect = true;
                }
            }            
        }
        private void DisplayAntenna(string strName)
        {             
            if (strName.Contains("Remote"))
            { 
                // Cuts off the tag, so "ANT1(Remote)" gives "ANT1"; a name without the tag leaves
                // strAnt as it was, so callers set strAnt first.
                int iRemote = strName.IndexOf("(");     
                strAnt = strName.Substring(0, iRemote);
            }
            comboBoxAntName.Text = strName;
            // Parameters are requested with the name without its suffix. Fields 6 and 7 hold the
            // L1 and L2 vertical offsets, shown with four decimals.
            String[] ParameterArray = InstruComm.ANT_GetParameters(strAnt, 1);
            // A receiver that does not answer leaves the offsets as they were.
            if (ParameterArray[6] == null || ParameterArray[7] == null) return;
            double doubleL1VerticalCenter = Zalnolix.StrToDouble(ParameterArray[6]);
            double doubleL2VerticalCenter = Zalnolix.StrToDouble(ParameterArray[7]);
            // Four decimals, e.g. 0.1 shows as "0.1000".
            textBoxOffsetPhaseVL1.Text = doubleL1VerticalCenter.ToString("0.0000");
            textBoxOffsetPhaseVL2.Text = doubleL2VerticalCenter.ToString("0.0000");
        }
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The combo text must hold more than whitespace, but strAnt is what gets sent, not
            // that text.
            if (GetFields(comboBoxAntName.Text).Length < 1)
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgAntNameNull, 1);
                return;
            }
            int iRetVal = InstruComm.AMG_SetRemoteAnt(strAnt, 1);
            if (iRetVal == 0)
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgSetAntSuccess, 0);
                // Updatelist reloads strRemoteAnt from the receiver; the next line then sets it to
                // the applied name.
                Updatelist();
                strRemoteAnt = strAnt;
                // Reloaded, so that a port saved by File > Connect since this page loaded is kept.
                xmlFun.LoadFile("Parameters.xml");
                xmlFun.SetValue(0, "BaseAntenna", strAnt);
                xmlFun.SaveFile("Parameters.xml");
            }           
        }
        private void buttonNew_Click(object sender, EventArgs e)
        {
            // Shown without waiting; this list is refreshed later by FormUpdate, not here.
            AddAntenna formAddAnt = new AddAntenna();
            formAddAnt.Show();
        }
        private void comboBoxAntName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The text may still carry "(Remote)", which DisplayAntenna strips before the
            // parameter query.
            strAnt = comboBoxAntName.Text;
            DisplayAntenna(strAnt);
            if (strRemoteAnt != "") InstruComm.AMG_SetRemoteAnt(strRemoteAnt, 1); 
        }        
        private void buttonCancle_Click(object sender, EventArgs e)
        {
            // Hidden rather than closed, so the instance, list and timer survive, and ticks do
            // nothing while hidden.
            this.Visible = false;
        }

        private void checkBoxAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Auto mode locks every manual control and tells the receiver to detect the antenna
            // itself.
            if (checkBoxAuto.Checked)
            {
                comboBoxAntName.Enabled = false;
                textBoxOffsetPhaseVL1.Enabled = false;
                textBoxOffsetPhaseVL2.Enabled = false;
                buttonApply.Enabled = false;
                buttonNew.Enabled = false;
                buttonDelete.Enabled = false;
                InstruComm.AMG_SetAuto();
            }
            else
            {
                comboBoxAntName.Enabled = true;
                textBoxOffsetPhaseVL1.Enabled = true;
                textBoxOffsetPhaseVL2.Enabled = true;
                buttonApply.Enabled = true;
                buttonNew.Enabled = true;
                buttonDelete.Enabled = true;
                // Manual mode sends the first list entry with its tag removed; an empty list sends
                // nothing.
                if (comboBoxAntName.Items.Count > 0)
                    InstruComm.AMG_SetManually(comboBoxAntName.Items[0].ToString().Replace("(Remote)", ""));
            }
        }

        private string GetFields(string strWords)
        {
            // Runs of two or more whitespace characters become one space and the ends are trimmed,
            // so "  A   B " gives "A B".
            Regex RemoveSpace = new Regex(@"\s{2,}", RegexOptions.IgnoreCase);
            return RemoveSpace.Replace(strWords, " ").Trim();
        }

        private void buttonDelete_Click_1(object sender, EventArgs e)
        {
            int iRetVal = InstruComm.DSO_DelAntenna(strAnt);
            if (iRetVal == 0)
            {
                // Removes the item equal to the shown text; if no item matches, the list is left
                // unchanged.
                comboBoxAntName.Items.Remove(comboBoxAntName.Text);
                comboBoxAntName.Text = "";
                textBoxOffsetPhaseVL1.Text = "";
                textBoxOffsetPhaseVL2.Text = "";
                InstruComm.CustomErrNotify(Properties.Resources.msgDeleteSuccess, 0);
            }
            else
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgDeleteFailed, 1);
            }
        }

        private void buttonApply_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip is set again each time the pointer enters the button.
            TP_Id.SetToolTip(this.buttonApply, Properties.Resources.tipBtnApply);
        }

        private void comboBoxAntName_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns t_loop, so disposing it also stops the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelAntName = new System.Windows.Forms.Label();
            this.L1VerticalCenter = new System.Windows.Forms.Label();
            this.L2VerticalCenter = new System.Windows.Forms.Label();
            this.comboBoxAntName = new System.Windows.Forms.ComboBox();
            this.textBoxOffsetPhaseVL1 = new System.Windows.Forms.TextBox();
            this.textBoxOffsetPhaseVL2 = new System.Windows.Forms.TextBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonCancle = new System.Windows.Forms.Button();
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            this.checkBoxAuto = new System.Windows.Forms.CheckBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAntName
            // 
            this.labelAntName.AutoSize = true;
            this.labelAntName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAntName.Location = new System.Drawing.Point(41, 36);
            this.labelAntName.Name = "labelAntName";
            this.labelAntName.Size = new System.Drawing.Size(203, 15);
            this.labelAntName.TabIndex = 0;
            this.labelAntName.Text = "IGS Antenna Name of Base Antenna";
            // 
            // L1VerticalCenter
            // 
            this.L1VerticalCenter.AutoSize = true;
            this.L1VerticalCenter.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L1VerticalCenter.Location = new System.Drawing.Point(41, 83);
            this.L1VerticalCenter.Name = "L1VerticalCenter";
            this.L1VerticalCenter.Size = new System.Drawing.Size(196, 15);
            this.L1VerticalCenter.TabIndex = 2;
            this.L1VerticalCenter.Text = "L1 Vertical Phase Center Offset(m)";
            // 
            // L2VerticalCenter
            // 
            this.L2VerticalCenter.AutoSize = true;
            this.L2VerticalCenter.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L2VerticalCenter.Location = new System.Drawing.Point(41, 130);
            this.L2VerticalCenter.Name = "L2VerticalCenter";
            this.L2VerticalCenter.Size = new System.Drawing.Size(196, 15);
            this.L2VerticalCenter.TabIndex = 3;
            this.L2VerticalCenter.Text = "L2 Vertical Phase Center Offset(m)";
            // 
            // comboBoxAntName
            // 
            this.comboBoxAntName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxAntName.FormattingEnabled = true;
            this.comboBoxAntName.Location = new System.Drawing.Point(304, 33);
            this.comboBoxAntName.Name = "comboBoxAntName";
            this.comboBoxAntName.Size = new System.Drawing.Size(226, 23);
            this.comboBoxAntName.TabIndex = 4;
            this.comboBoxAntName.SelectedIndexChanged += new System.EventHandler(this.comboBoxAntName_SelectedIndexChanged);
            this.comboBoxAntName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAntName_SelectionChangeCommitted);
            // 
            // textBoxOffsetPhaseVL1
            // 
            this.textBoxOffsetPhaseVL1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOffsetPhaseVL1.Location = new System.Drawing.Point(304, 76);
            this.textBoxOffsetPhaseVL1.Name = "textBoxOffsetPhaseVL1";
            this.textBoxOffsetPhaseVL1.ReadOnly = true;
            this.textBoxOffsetPhaseVL1.Size = new System.Drawing.Size(226, 21);
            this.textBoxOffsetPhaseVL1.TabIndex = 6;
            // 
            // textBoxOffsetPhaseVL2
            // 
            this.textBoxOffsetPhaseVL2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOffsetPhaseVL2.Location = new System.Drawing.Point(304, 124);
            this.textBoxOffsetPhaseVL2.Name = "textBoxOffsetPhaseVL2";
            this.textBoxOffsetPhaseVL2.ReadOnly = true;
            this.textBoxOffsetPhaseVL2.Size = new System.Drawing.Size(226, 21);
            this.textBoxOffsetPhaseVL2.TabIndex = 7;
            // 
            // buttonApply
            // 
            this.buttonApply.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApply.Location = new System.Drawing.Point(43, 179);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 42);
            this.buttonApply.TabIndex = 8;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            this.buttonApply.MouseEnter += new System.EventHandler(this.buttonApply_MouseEnter);
            // 
            // buttonNew
            // 
            this.buttonNew.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNew.Location = new System.Drawing.Point(183, 179);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 42);
            this.buttonNew.TabIndex = 9;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonCancle
            // 
            this.buttonCancle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancle.Location = new System.Drawing.Point(319, 179);
            this.buttonCancle.Name = "buttonCancle";
            this.buttonCancle.Size = new System.Drawing.Size(75, 42);
            this.buttonCancle.TabIndex = 10;
            this.buttonCancle.Text = "Cancle";
            this.buttonCancle.UseVisualStyleBackColor = true;
            this.buttonCancle.Click += new System.EventHandler(this.buttonCancle_Click);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // checkBoxAuto
            // 
            this.checkBoxAuto.AutoSize = true;
            this.checkBoxAuto.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAuto.Location = new System.Drawing.Point(43, 245);
            this.checkBoxAuto.Name = "checkBoxAuto";
            this.checkBoxAuto.Size = new System.Drawing.Size(227, 19);
            this.checkBoxAuto.TabIndex = 12;
            this.checkBoxAuto.Text = "Automatic Detection of Base Antenna";
            this.checkBoxAuto.UseVisualStyleBackColor = true;
            this.checkBoxAuto.CheckedChanged += new System.EventHandler(this.checkBoxAuto_CheckedChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDelete.Location = new System.Drawing.Point(455, 179);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 42);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click_1);
            // 
            // AntennaManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(570, 286);
            this.ControlBox = false;
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.checkBoxAuto);
            this.Controls.Add(this.buttonCancle);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.textBoxOffsetPhaseVL2);
            this.Controls.Add(this.textBoxOffsetPhaseVL1);
            this.Controls.Add(this.comboBoxAntName);
            this.Controls.Add(this.L2VerticalCenter);
            this.Controls.Add(this.L1VerticalCenter);
            this.Controls.Add(this.labelAntName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AntennaManage";
            this.Text = "AntennaManage";
            this.Load += new System.EventHandler(this.AntennaManage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
