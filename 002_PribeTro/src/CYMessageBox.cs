/*
 * Shows a small, topmost, centred box with a caption, a line of text, an OK button and an icon,
 * and returns at once instead of waiting for the user. A single static form and the bshow flag
 * record whether a box is up. Show builds and shows a new form; CloseForm disposes it and resets
 * the flag, whether the OK button or other code calls it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PribeTro
{
    /// <summary>
    /// Small message box that Zalnolix's timer shows while the program is busy. Show does not
    /// block, so the timer tick returns; bshow tells whether the box is up.
    /// </summary>
    public class CYMessageBox : Form
    {
        public static bool bshow = false;
        private static CYMessageBox frmMsg;
        public enum CYButtons { OK }
        public enum CYIcon { Information }
        private PictureBox pictureBoxIcon;
        private Label labelText;
        private Button buttonOK;

        private CYMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zalnolix passes false for bModal; the box is always shown without blocking.
        /// </summary>
        public static void Show(string text, string caption, CYButtons buttons, CYIcon icon, bool bModal)
        {
            // Each call builds a fresh form and points frmMsg at it, so CloseForm reaches only the
            // most recent box.
            frmMsg = new CYMessageBox();
            frmMsg.Text = caption;
            frmMsg.labelText.Text = text;
            // The caption is the enum member's name, so CYButtons.OK shows "OK".
            frmMsg.buttonOK.Text = buttons.ToString();
            frmMsg.pictureBoxIcon.Image = SystemIcons.Information.ToBitmap();
            frmMsg.Show();
            bshow = true;
        }

        public static void CloseForm()
        {
            // The null check lets CloseForm run when no box is up; it then only resets bshow.
            if (frmMsg != null)
                frmMsg.Dispose();
            // Clearing the reference keeps a second CloseForm call from disposing the same form
            // again.
            frmMsg = null;
            bshow = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void InitializeComponent()
        {
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(20, 20);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelText.Location = new System.Drawing.Point(70, 28);
            this.labelText.Name = "labelText";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(95, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 26);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // CYMessageBox
            // 
            this.ClientSize = new System.Drawing.Size(264, 110);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonOK);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CYMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
