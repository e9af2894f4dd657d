namespace PribeTro
{
    partial class DirTree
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
            this.treeViewDir = new System.Windows.Forms.TreeView();
            this.radioButtonSensorInternal = new System.Windows.Forms.RadioButton();
            this.radioButtonMemory = new System.Windows.Forms.RadioButton();
            this.radioButtonmicroSDCard = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // treeViewDir
            // 
            this.treeViewDir.Location = new System.Drawing.Point(152, 12);
            this.treeViewDir.Name = "treeViewDir";
            this.treeViewDir.Size = new System.Drawing.Size(291, 381);
            this.treeViewDir.TabIndex = 0;
            // 
            // radioButtonSensorInternal
            // 
            this.radioButtonSensorInternal.AutoSize = true;
            this.radioButtonSensorInternal.Location = new System.Drawing.Point(13, 50);
            this.radioButtonSensorInternal.Name = "radioButtonSensorInternal";
            this.radioButtonSensorInternal.Size = new System.Drawing.Size(113, 16);
            this.radioButtonSensorInternal.TabIndex = 1;
            this.radioButtonSensorInternal.TabStop = true;
            this.radioButtonSensorInternal.Text = "Sensor Internal";
            this.radioButtonSensorInternal.UseVisualStyleBackColor = true;
            this.radioButtonSensorInternal.CheckedChanged += new System.EventHandler(this.radioButtonSensorInternal_CheckedChanged);
            // 
            // radioButtonMemory
            // 
            this.radioButtonMemory.AutoSize = true;
            this.radioButtonMemory.Location = new System.Drawing.Point(13, 145);
            this.radioButtonMemory.Name = "radioButtonMemory";
            this.radioButtonMemory.Size = new System.Drawing.Size(101, 16);
            this.radioButtonMemory.TabIndex = 2;
            this.radioButtonMemory.TabStop = true;
            this.radioButtonMemory.Text = "System Memory";
            this.radioButtonMemory.UseVisualStyleBackColor = true;
            this.radioButtonMemory.CheckedChanged += new System.EventHandler(this.radioButtonMemory_CheckedChanged);
            // 
            // radioButtonmicroSDCard
            // 
            this.radioButtonmicroSDCard.AutoSize = true;
            this.radioButtonmicroSDCard.Location = new System.Drawing.Point(13, 241);
            this.radioButtonmicroSDCard.Name = "radioButtonmicroSDCard";
            this.radioButtonmicroSDCard.Size = new System.Drawing.Size(65, 16);
            this.radioButtonmicroSDCard.TabIndex = 3;
            this.radioButtonmicroSDCard.TabStop = true;
            this.radioButtonmicroSDCard.Text = "SD Card";
            this.radioButtonmicroSDCard.UseVisualStyleBackColor = true;
            this.radioButtonmicroSDCard.CheckedChanged += new System.EventHandler(this.radioButtonmicroSDCard_CheckedChanged);
            // 
            // DirTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 405);
            this.Controls.Add(this.radioButtonmicroSDCard);
            this.Controls.Add(this.radioButtonMemory);
            this.Controls.Add(this.radioButtonSensorInternal);
            this.Controls.Add(this.treeViewDir);
            this.Name = "DirTree";
            this.Text = "DirTree";
            this.Load += new System.EventHandler(this.DirTree_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView treeViewDir;
        private System.Windows.Forms.RadioButton radioButtonSensorInternal;
        private System.Windows.Forms.RadioButton radioButtonMemory;
        private System.Windows.Forms.RadioButton radioButtonmicroSDCard;
    }
}
