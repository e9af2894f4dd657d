namespace PribeTro
{
    partial class Uploadkey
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
            this.groupBoxKeyFile = new System.Windows.Forms.GroupBox();
            this.buttonUpload = new MyButton();
            this.buttonSearch = new MyButton();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.groupBoxInputKey = new System.Windows.Forms.GroupBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBoxKeyFile.SuspendLayout();
            this.groupBoxInputKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxKeyFile
            // 
            this.groupBoxKeyFile.Controls.Add(this.buttonUpload);
            this.groupBoxKeyFile.Controls.Add(this.buttonSearch);
            this.groupBoxKeyFile.Controls.Add(this.textBoxFilePath);
            this.groupBoxKeyFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxKeyFile.Location = new System.Drawing.Point(33, 34);
            this.groupBoxKeyFile.Name = "groupBoxKeyFile";
            this.groupBoxKeyFile.Size = new System.Drawing.Size(579, 70);
            this.groupBoxKeyFile.TabIndex = 0;
            this.groupBoxKeyFile.TabStop = false;
            this.groupBoxKeyFile.Text = "Key File";
            // 
            // buttonUpload
            // 
            this.buttonUpload.Location = new System.Drawing.Point(488, 22);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(75, 36);
            this.buttonUpload.TabIndex = 2;
            this.buttonUpload.Text = "Upload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            this.buttonUpload.MouseEnter += new System.EventHandler(this.buttonUpload_MouseEnter);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(401, 22);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 36);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Browse";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(6, 28);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.ReadOnly = true;
            this.textBoxFilePath.Size = new System.Drawing.Size(379, 21);
            this.textBoxFilePath.TabIndex = 0;
            // 
            // groupBoxInputKey
            // 
            this.groupBoxInputKey.Controls.Add(this.buttonSend);
            this.groupBoxInputKey.Controls.Add(this.textBoxKey);
            this.groupBoxInputKey.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxInputKey.Location = new System.Drawing.Point(33, 120);
            this.groupBoxInputKey.Name = "groupBoxInputKey";
            this.groupBoxInputKey.Size = new System.Drawing.Size(472, 76);
            this.groupBoxInputKey.TabIndex = 1;
            this.groupBoxInputKey.TabStop = false;
            this.groupBoxInputKey.Text = "Input Key";
            this.groupBoxInputKey.Visible = false;
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(292, 20);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 35);
            this.buttonSend.TabIndex = 1;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(6, 27);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(264, 21);
            this.textBoxKey.TabIndex = 0;
            // 
            // listBox1
            // 
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox1.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 15;
            this.listBox1.Location = new System.Drawing.Point(33, 220);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(579, 214);
            this.listBox1.TabIndex = 2;
            this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            // 
            // Uploadkey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(624, 445);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.groupBoxInputKey);
            this.Controls.Add(this.groupBoxKeyFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Uploadkey";
            this.Text = "Uploadkey";
            this.Load += new System.EventHandler(this.Uploadkey_Load);
            this.groupBoxKeyFile.ResumeLayout(false);
            this.groupBoxKeyFile.PerformLayout();
            this.groupBoxInputKey.ResumeLayout(false);
            this.groupBoxInputKey.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxKeyFile;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private MyButton buttonUpload;
        private MyButton buttonSearch;
        private System.Windows.Forms.GroupBox groupBoxInputKey;
        private System.Windows.Forms.TextBox textBoxKey;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.ListBox listBox1;
    }
}
