using System.Drawing;
using System.Windows.Forms;
using Framework.Controls;
namespace PribeTro
{
    partial class ImportData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportData));
            this.textBoxSavePath = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.labelProgress = new System.Windows.Forms.Label();
            this.t_down = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewDir = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveAsMDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsRinexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            this.t_Probar = new System.Windows.Forms.Timer(this.components);
            this.labelFilePath = new System.Windows.Forms.Label();
            this.labelSavePath = new System.Windows.Forms.Label();
            this.comboBoxFilePath = new System.Windows.Forms.ComboBox();
            this.DownprogressBar = new Framework.Controls.XpProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSavePath
            // 
            this.textBoxSavePath.Location = new System.Drawing.Point(338, 61);
            this.textBoxSavePath.Name = "textBoxSavePath";
            this.textBoxSavePath.ReadOnly = true;
            this.textBoxSavePath.Size = new System.Drawing.Size(334, 20);
            this.textBoxSavePath.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(11, 39);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(277, 159);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(13, 355);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(51, 13);
            this.labelProgress.TabIndex = 7;
            this.labelProgress.Text = "Progress:";
            // 
            // t_down
            // 
            this.t_down.Tick += new System.EventHandler(this.t_down_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(15, 106);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            this.splitContainer1.Panel1.Resize += new System.EventHandler(this.splitContainer1_Panel1_Resize);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeViewDir);
            this.splitContainer1.Panel2.SizeChanged += new System.EventHandler(this.splitContainer1_Panel2_SizeChanged);
            this.splitContainer1.Panel2.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.splitContainer1.Size = new System.Drawing.Size(657, 224);
            this.splitContainer1.SplitterDistance = 321;
            this.splitContainer1.TabIndex = 9;
            // 
            // treeViewDir
            // 
            this.treeViewDir.ImageIndex = 0;
            this.treeViewDir.ImageList = this.imageList1;
            this.treeViewDir.Location = new System.Drawing.Point(12, 39);
            this.treeViewDir.Name = "treeViewDir";
            this.treeViewDir.SelectedImageIndex = 0;
            this.treeViewDir.Size = new System.Drawing.Size(267, 159);
            this.treeViewDir.TabIndex = 0;
            this.treeViewDir.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDir_AfterExpand);
            this.treeViewDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDir_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "XP Drive Network.ico");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsMDBToolStripMenuItem,
            this.saveAsRinexToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(144, 92);
            // 
            // saveAsMDBToolStripMenuItem
            // 
            this.saveAsMDBToolStripMenuItem.Name = "saveAsMDBToolStripMenuItem";
            this.saveAsMDBToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.saveAsMDBToolStripMenuItem.Text = "Save as MDB";
            this.saveAsMDBToolStripMenuItem.Click += new System.EventHandler(this.saveAsMDBToolStripMenuItem_Click);
            // 
            // saveAsRinexToolStripMenuItem
            // 
            this.saveAsRinexToolStripMenuItem.Name = "saveAsRinexToolStripMenuItem";
            this.saveAsRinexToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.saveAsRinexToolStripMenuItem.Text = "Save as Rinex";
            this.saveAsRinexToolStripMenuItem.Click += new System.EventHandler(this.saveAsRinexToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // t_Probar
            // 
            this.t_Probar.Tick += new System.EventHandler(this.t_Probar_Tick);
            // 
            // labelFilePath
            // 
            this.labelFilePath.AutoSize = true;
            this.labelFilePath.Location = new System.Drawing.Point(13, 30);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new System.Drawing.Size(50, 13);
            this.labelFilePath.TabIndex = 10;
            this.labelFilePath.Text = "File path:";
            // 
            // labelSavePath
            // 
            this.labelSavePath.AutoSize = true;
            this.labelSavePath.Location = new System.Drawing.Point(338, 30);
            this.labelSavePath.Name = "labelSavePath";
            this.labelSavePath.Size = new System.Drawing.Size(59, 13);
            this.labelSavePath.TabIndex = 11;
            this.labelSavePath.Text = "Save path:";
            // 
            // comboBoxFilePath
            // 
            this.comboBoxFilePath.FormattingEnabled = true;
            this.comboBoxFilePath.Location = new System.Drawing.Point(16, 61);
            this.comboBoxFilePath.Name = "comboBoxFilePath";
            this.comboBoxFilePath.Size = new System.Drawing.Size(304, 21);
            this.comboBoxFilePath.TabIndex = 12;
            this.comboBoxFilePath.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilePath_SelectedIndexChanged);
            // 
            // DownprogressBar
            // 
            this.DownprogressBar.ColorBackGround = System.Drawing.Color.White;
            this.DownprogressBar.ColorBarBorder = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(240)))), ((int)(((byte)(170)))));
            this.DownprogressBar.ColorBarCenter = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(150)))), ((int)(((byte)(10)))));
            this.DownprogressBar.ColorText = System.Drawing.Color.Blue;
            this.DownprogressBar.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownprogressBar.ForeColor = System.Drawing.Color.GhostWhite;
            this.DownprogressBar.Location = new System.Drawing.Point(12, 383);
            this.DownprogressBar.Name = "DownprogressBar";
            this.DownprogressBar.Position = 0;
            this.DownprogressBar.PositionMax = 100;
            this.DownprogressBar.PositionMin = 0;
            this.DownprogressBar.Size = new System.Drawing.Size(662, 23);
            this.DownprogressBar.TabIndex = 6;
            this.DownprogressBar.Text = "0%";
            // 
            // ImportData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(715, 418);
            this.ControlBox = false;
            this.Controls.Add(this.comboBoxFilePath);
            this.Controls.Add(this.DownprogressBar);
            this.Controls.Add(this.labelSavePath);
            this.Controls.Add(this.labelFilePath);
            this.Controls.Add(this.textBoxSavePath);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.labelProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImportData";
            this.Text = "ImportData";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportData_FormClosed);
            this.Load += new System.EventHandler(this.ImportData_Load);
            this.Resize += new System.EventHandler(this.ImportData_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox textBoxSavePath;
        private Framework.Controls.XpProgressBar DownprogressBar;
        private Label labelProgress;
        private ListView listView1;
        private Timer t_down;
        private SplitContainer splitContainer1;
        private TreeView treeViewDir;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem saveAsMDBToolStripMenuItem;
        private ToolStripMenuItem saveAsRinexToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private System.IO.FileStream fsMyfile;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private Timer t_loop;
        private Timer t_Probar;
        private Label labelFilePath;
        private Label labelSavePath;
        private ComboBox comboBoxFilePath;
        private System.Threading.Thread thread;
    }
}
