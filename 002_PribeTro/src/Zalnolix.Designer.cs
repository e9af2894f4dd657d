namespace PribeTro
{
    partial class Zalnolix
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zalnolix));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.buttonNMEA = new System.Windows.Forms.Button();
            this.buttonKeyUpload = new PribeTro.MyButton();
            this.button_Settings = new PribeTro.MyButton();
            this.buttonUpdateFirmware = new PribeTro.MyButton();
            this.button_RadioFirmware = new PribeTro.MyButton();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonAntenna = new PribeTro.MyButton();
            this.buttonImData = new PribeTro.MyButton();
            this.button_Information = new PribeTro.MyButton();
            this.listBox_Msg = new System.Windows.Forms.ListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dirTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutAssistantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.t_delay = new System.Windows.Forms.Timer(this.components);
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listBox_Msg);
            this.splitContainer1.Size = new System.Drawing.Size(862, 539);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.splitContainer2.Panel1.Resize += new System.EventHandler(this.splitContainer2_Panel1_Resize);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.splitContainer2.Panel2.Controls.Add(this.buttonNMEA);
            this.splitContainer2.Panel2.Controls.Add(this.buttonKeyUpload);
            this.splitContainer2.Panel2.Controls.Add(this.button_Settings);
            this.splitContainer2.Panel2.Controls.Add(this.buttonUpdateFirmware);
            this.splitContainer2.Panel2.Controls.Add(this.button_RadioFirmware);
            this.splitContainer2.Panel2.Controls.Add(this.buttonExit);
            this.splitContainer2.Panel2.Controls.Add(this.buttonAntenna);
            this.splitContainer2.Panel2.Controls.Add(this.buttonImData);
            this.splitContainer2.Panel2.Controls.Add(this.button_Information);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Size = new System.Drawing.Size(862, 400);
            this.splitContainer2.SplitterDistance = 657;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            // 
            // buttonNMEA
            // 
            this.buttonNMEA.Location = new System.Drawing.Point(13, 190);
            this.buttonNMEA.Name = "buttonNMEA";
            this.buttonNMEA.Size = new System.Drawing.Size(173, 36);
            this.buttonNMEA.TabIndex = 8;
            this.buttonNMEA.Text = "NMEA Settings";
            this.buttonNMEA.UseVisualStyleBackColor = true;
            this.buttonNMEA.Visible = false;
            this.buttonNMEA.Click += new System.EventHandler(this.buttonNMEA_Click);
            // 
            // buttonKeyUpload
            // 
            this.buttonKeyUpload.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonKeyUpload.Location = new System.Drawing.Point(14, 317);
            this.buttonKeyUpload.Name = "buttonKeyUpload";
            this.buttonKeyUpload.Size = new System.Drawing.Size(173, 36);
            this.buttonKeyUpload.TabIndex = 5;
            this.buttonKeyUpload.Text = "Upload Key";
            this.buttonKeyUpload.UseVisualStyleBackColor = true;
            this.buttonKeyUpload.Click += new System.EventHandler(this.buttonKeyUpload_Click);
            // 
            // button_Settings
            // 
            this.button_Settings.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Settings.Location = new System.Drawing.Point(14, 147);
            this.button_Settings.Name = "button_Settings";
            this.button_Settings.Size = new System.Drawing.Size(173, 36);
            this.button_Settings.TabIndex = 1;
            this.button_Settings.Text = "Radio Settings";
            this.button_Settings.UseVisualStyleBackColor = true;
            this.button_Settings.Click += new System.EventHandler(this.button_Settings_Click);
            // 
            // buttonUpdateFirmware
            // 
            this.buttonUpdateFirmware.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpdateFirmware.Location = new System.Drawing.Point(14, 233);
            this.buttonUpdateFirmware.Name = "buttonUpdateFirmware";
            this.buttonUpdateFirmware.Size = new System.Drawing.Size(173, 36);
            this.buttonUpdateFirmware.TabIndex = 3;
            this.buttonUpdateFirmware.Text = "Sensor firmware";
            this.buttonUpdateFirmware.UseVisualStyleBackColor = true;
            this.buttonUpdateFirmware.Click += new System.EventHandler(this.buttonUpdateFirmware_Click);
            // 
            // button_RadioFirmware
            // 
            this.button_RadioFirmware.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_RadioFirmware.Location = new System.Drawing.Point(13, 275);
            this.button_RadioFirmware.Name = "button_RadioFirmware";
            this.button_RadioFirmware.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.button_RadioFirmware.Size = new System.Drawing.Size(174, 36);
            this.button_RadioFirmware.TabIndex = 7;
            this.button_RadioFirmware.Text = "Radio firmware";
            this.button_RadioFirmware.UseVisualStyleBackColor = true;
            this.button_RadioFirmware.Click += new System.EventHandler(this.btnRadioFirmware_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExit.Location = new System.Drawing.Point(13, 360);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(174, 36);
            this.buttonExit.TabIndex = 6;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonAntenna
            // 
            this.buttonAntenna.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAntenna.Location = new System.Drawing.Point(13, 105);
            this.buttonAntenna.Name = "buttonAntenna";
            this.buttonAntenna.Size = new System.Drawing.Size(174, 36);
            this.buttonAntenna.TabIndex = 4;
            this.buttonAntenna.Text = "Antenna Management";
            this.buttonAntenna.UseVisualStyleBackColor = true;
            this.buttonAntenna.Click += new System.EventHandler(this.buttonAntenna_Click);
            // 
            // buttonImData
            // 
            this.buttonImData.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonImData.Location = new System.Drawing.Point(13, 63);
            this.buttonImData.Name = "buttonImData";
            this.buttonImData.Size = new System.Drawing.Size(174, 36);
            this.buttonImData.TabIndex = 2;
            this.buttonImData.Text = "DownLoadData";
            this.buttonImData.UseVisualStyleBackColor = true;
            this.buttonImData.Click += new System.EventHandler(this.buttonImData_Click);
            // 
            // button_Information
            // 
            this.button_Information.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Information.Location = new System.Drawing.Point(13, 21);
            this.button_Information.Name = "button_Information";
            this.button_Information.Size = new System.Drawing.Size(174, 36);
            this.button_Information.TabIndex = 0;
            this.button_Information.Text = "Information";
            this.button_Information.UseVisualStyleBackColor = true;
            this.button_Information.Click += new System.EventHandler(this.button_Information_Click);
            // 
            // listBox_Msg
            // 
            this.listBox_Msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_Msg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_Msg.Font = new System.Drawing.Font("SimSun", 10.5F);
            this.listBox_Msg.FormattingEnabled = true;
            this.listBox_Msg.ItemHeight = 15;
            this.listBox_Msg.Location = new System.Drawing.Point(0, 0);
            this.listBox_Msg.Name = "listBox_Msg";
            this.listBox_Msg.Size = new System.Drawing.Size(858, 131);
            this.listBox_Msg.TabIndex = 0;
            this.listBox_Msg.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_Msg_DrawItem);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(862, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dirTreeToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // dirTreeToolStripMenuItem
            // 
            this.dirTreeToolStripMenuItem.Name = "dirTreeToolStripMenuItem";
            this.dirTreeToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.dirTreeToolStripMenuItem.Text = "DirTree";
            this.dirTreeToolStripMenuItem.Click += new System.EventHandler(this.dirTreeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutAssistantToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutAssistantToolStripMenuItem
            // 
            this.aboutAssistantToolStripMenuItem.Name = "aboutAssistantToolStripMenuItem";
            this.aboutAssistantToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.aboutAssistantToolStripMenuItem.Text = "About Assistant";
            this.aboutAssistantToolStripMenuItem.Click += new System.EventHandler(this.aboutAssistantToolStripMenuItem_Click);
            // 
            // t_delay
            // 
            this.t_delay.Tick += new System.EventHandler(this.t_delay_Tick);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // Zalnolix
            // 
            this.ClientSize = new System.Drawing.Size(862, 563);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Zalnolix";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Zalnolix_FormClosing);
            this.Load += new System.EventHandler(this.Zalnolix_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListBox listBox_Msg;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private MyButton button_Information;
        private MyButton button_Settings;
        private MyButton buttonImData;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dirTreeToolStripMenuItem;
        private MyButton buttonUpdateFirmware;
        private System.Windows.Forms.Timer t_delay;
        private MyButton buttonAntenna;
        private MyButton buttonKeyUpload;
        private System.Windows.Forms.Timer t_loop;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutAssistantToolStripMenuItem;
        private MyButton button_RadioFirmware;
        private System.Windows.Forms.Button buttonNMEA;
    }
}
