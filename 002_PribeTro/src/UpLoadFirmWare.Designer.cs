namespace PribeTro
{
    partial class UpLoadFirmWare
    {
        private System.ComponentModel.IContainer components = null;
        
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
            this.buttonUpGrade = new MyButton();
            this.t_loop = new System.Windows.Forms.Timer(this.components);
            this.listBoxMsg = new System.Windows.Forms.ListBox();
            this.labelDir = new System.Windows.Forms.Label();
            this.groupBoxUpgradeFile = new System.Windows.Forms.GroupBox();
            this.groupBoxUpgradeFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonUpGrade
            // 
            this.buttonUpGrade.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpGrade.Location = new System.Drawing.Point(23, 386);
            this.buttonUpGrade.Name = "buttonUpGrade";
            this.buttonUpGrade.Size = new System.Drawing.Size(95, 33);
            this.buttonUpGrade.TabIndex = 1;
            this.buttonUpGrade.Text = "Upgrade";
            this.buttonUpGrade.UseVisualStyleBackColor = true;
            
            this.buttonUpGrade.Click += new System.EventHandler(this.buttonUpGrade_Click);
            this.buttonUpGrade.MouseEnter += new System.EventHandler(buttonUpGrade_MouseEnter);
            // 
            // t_loop
            // 
            this.t_loop.Tick += new System.EventHandler(this.t_loop_Tick);
            // 
            // listBoxMsg
            // 
            this.listBoxMsg.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxMsg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxMsg.FormattingEnabled = true;
            this.listBoxMsg.ItemHeight = 16;
            this.listBoxMsg.Location = new System.Drawing.Point(16, 56);
            this.listBoxMsg.Name = "listBoxMsg";
            this.listBoxMsg.Size = new System.Drawing.Size(590, 260);
            this.listBoxMsg.TabIndex = 2;
            this.listBoxMsg.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxMsg_DrawItem);
            this.listBoxMsg.SelectedIndexChanged += new System.EventHandler(this.listBoxMsg_SelectedIndexChanged_1);
            // 
            // labelDir
            // 
            this.labelDir.AutoSize = true;
            this.labelDir.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDir.Location = new System.Drawing.Point(13, 27);
            this.labelDir.Name = "labelDir";
            this.labelDir.Size = new System.Drawing.Size(41, 15);
            this.labelDir.TabIndex = 3;
            this.labelDir.Text = "label1";
            // 
            // groupBoxUpgradeFile
            // 
            this.groupBoxUpgradeFile.Controls.Add(this.listBoxMsg);
            this.groupBoxUpgradeFile.Controls.Add(this.labelDir);
            this.groupBoxUpgradeFile.Location = new System.Drawing.Point(23, 22);
            this.groupBoxUpgradeFile.Name = "groupBoxUpgradeFile";
            this.groupBoxUpgradeFile.Size = new System.Drawing.Size(632, 342);
            this.groupBoxUpgradeFile.TabIndex = 4;
            this.groupBoxUpgradeFile.TabStop = false;
            this.groupBoxUpgradeFile.Text = "FW File";
            // 
            // UpLoadFirmWare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(716, 447);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxUpgradeFile);
            this.Controls.Add(this.buttonUpGrade);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "UpLoadFirmWare";
            this.Text = "UpLoadFirmWare";
           
            this.Load += new System.EventHandler(this.UpLoadFirmWare_Load);
            this.Resize += new System.EventHandler(this.UpLoadFirmWare_Resize);
            this.groupBoxUpgradeFile.ResumeLayout(false);
            this.groupBoxUpgradeFile.PerformLayout();
            this.ResumeLayout(false);

        }



    }
}
