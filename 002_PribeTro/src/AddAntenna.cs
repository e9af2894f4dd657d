/*
 * Collects a new antenna's name and its L1 and L2 vertical phase center offsets, then sends them
 * to the receiver through InstrumentComm in a single ANT_AddAnt call. TextNumEdit limits the two
 * offset boxes to numeric keystrokes. The Add handler checks the name, reports the result and
 * closes the form on success and on failure alike.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace PribeTro
{
    public class TextNumEdit : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base handler runs first, so KeyPress subscribers see the key before the comma is
            // rewritten or the key is dropped.
            base.OnKeyPress(e);

            // Typing "," yields ".", so the offsets always use a dot as decimal separator.
            if (e.KeyChar == ',')
                e.KeyChar = '.';

            // Digits, the dot and backspace (8) pass; anything else, such as "a" or "-", is
            // swallowed.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '.' && e.KeyChar != 8)
                e.Handled = true;
        }
    }
    public class AddAntenna : System.Windows.Forms.Form
    {
        private Label labelAntName;
        private Label labelL1;
        private Label labelL2;
        private TextBox textboxAntName;
        private TextNumEdit textboxL1VerticalCenter;
        private TextNumEdit textboxL2VerticalCenter;
        private Button buttonAdd;        
        private InstrumentComm InstruComm = new InstrumentComm();
        private System.ComponentModel.IContainer components = null;

        public AddAntenna()
        {
            InitializeComponent();
            textboxL1VerticalCenter.Text = "0.0000";
            textboxL2VerticalCenter.Text = "0.0000";
        }
        private string GetFields(string strWords)
        {
            Regex RemoveSpace = new Regex(@"\s{2,}", RegexOptions.IgnoreCase);
            return RemoveSpace.Replace(strWords, " ").Trim();
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The collapsed name is only checked, not sent: "   " becomes "" and is rejected,
            // while "A  B" is sent with both spaces.
            if (GetFields(textboxAntName.Text).Length < 1)
            {
                InstruComm.CustomErrNotify(Properties.Resources.msgAntNameNull, 1);
                return;
            }
            // Only the name and the two offset texts come from the form; the other fields are
            // fixed at "" and "0".
            int iRetVal = InstruComm.ANT_AddAnt(textboxAntName.Text, "",
                "0", "0",
                textboxL1VerticalCenter.Text, textboxL2VerticalCenter.Text,
                "0", "0", "0", "0");
            // A return of 0 counts as success; any other value counts as failure.
            if (iRetVal == 0)
                InstruComm.CustomErrNotify(Properties.Resources.msgAddAntSuccess, 0);
            else
                InstruComm.CustomErrNotify(Properties.Resources.msgAddAntFailed, 1);

            this.Close();
        }

        private void AddAntenna_Load(object sender, EventArgs e)
        {
            this.Text = Properties.Resources.FormAddAnt;
            labelAntName.Text = Properties.Resources.labelBaseAntennaName;
            labelL1.Text = Properties.Resources.labelL1VCenterOffset;
            labelL2.Text = Properties.Resources.labelL2VCenterOffset;          
            buttonAdd.Text = Properties.Resources.btnAdd;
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
            this.labelAntName = new System.Windows.Forms.Label();
            this.labelL1 = new System.Windows.Forms.Label();
            this.labelL2 = new System.Windows.Forms.Label();
            this.textboxAntName = new System.Windows.Forms.TextBox();
            this.textboxL1VerticalCenter = new TextNumEdit();
            this.textboxL2VerticalCenter = new TextNumEdit();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAntName
            // 
            this.labelAntName.AutoSize = true;
            this.labelAntName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAntName.Location = new System.Drawing.Point(14, 40);
            this.labelAntName.Name = "labelAntName";
            this.labelAntName.Size = new System.Drawing.Size(205, 15);
            this.labelAntName.TabIndex = 0;
            this.labelAntName.Text = "IGS Antenna Name of Base Antenna";
            // 
            // labelL1
            // 
            this.labelL1.AutoSize = true;
            this.labelL1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelL1.Location = new System.Drawing.Point(14, 104);
            this.labelL1.Name = "labelL1";
            this.labelL1.Size = new System.Drawing.Size(197, 15);
            this.labelL1.TabIndex = 1;
            this.labelL1.Text = "L1 Vertical Phase Center Offset(m)";
            // 
            // labelL2
            // 
            this.labelL2.AutoSize = true;
            this.labelL2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelL2.Location = new System.Drawing.Point(14, 175);
            this.labelL2.Name = "labelL2";
            this.labelL2.Size = new System.Drawing.Size(197, 15);
            this.labelL2.TabIndex = 2;
            this.labelL2.Text = "L2 Vertical Phase Center Offset(m)";
            // 
            // textboxAntName
            // 
            this.textboxAntName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxAntName.Location = new System.Drawing.Point(268, 35);
            this.textboxAntName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textboxAntName.Name = "textboxAntName";
            this.textboxAntName.Size = new System.Drawing.Size(154, 21);
            this.textboxAntName.TabIndex = 3;
            // 
            // textboxL1VerticalCenter
            // 
            this.textboxL1VerticalCenter.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxL1VerticalCenter.Location = new System.Drawing.Point(268, 102);
            this.textboxL1VerticalCenter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textboxL1VerticalCenter.Name = "textboxL1VerticalCenter";
            this.textboxL1VerticalCenter.Size = new System.Drawing.Size(154, 21);
            this.textboxL1VerticalCenter.TabIndex = 4;
            // 
            // textboxL2VerticalCenter
            // 
            this.textboxL2VerticalCenter.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxL2VerticalCenter.Location = new System.Drawing.Point(268, 174);
            this.textboxL2VerticalCenter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textboxL2VerticalCenter.Name = "textboxL2VerticalCenter";
            this.textboxL2VerticalCenter.Size = new System.Drawing.Size(154, 21);
            this.textboxL2VerticalCenter.TabIndex = 5;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAdd.Location = new System.Drawing.Point(163, 233);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(114, 42);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // AddAntenna
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 309);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.textboxL2VerticalCenter);
            this.Controls.Add(this.textboxL1VerticalCenter);
            this.Controls.Add(this.textboxAntName);
            this.Controls.Add(this.labelL2);
            this.Controls.Add(this.labelL1);
            this.Controls.Add(this.labelAntName);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "AddAntenna";
            this.Text = "AddAntenna";
            this.Load += new System.EventHandler(this.AddAntenna_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
