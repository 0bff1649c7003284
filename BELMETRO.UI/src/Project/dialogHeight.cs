/*
 * A small modal form that shows one height in either of two units. The constructor stores both
 * values before building the controls. Choosing combo index 1 fills textBox1 with the pixel value,
 * and any other index fills it with the mm value. After ShowDialog, callers read the public
 * textBox1 and comboBox1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    public class dialogHeight : Form
    {
        private readonly Container components;

        private readonly int heightMm;

        private readonly int heightPixel;

        private Button btnOk;

        private Button btnCancel;

        public ComboBox comboBox1;

        private Label lblValue;

        private Label lblUnit;

        public TextBox textBox1;

        public dialogHeight(int pixel, int mm)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.heightMm = mm;
            this.heightPixel = pixel;
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For example, with dialogHeight(120, 32), selecting index 1 shows "120" and index 0 shows
        /// "32". The box stays empty until a selection is made.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedIndex == 1)
            {
                this.textBox1.Text = this.heightPixel.ToString();
                return;
            }
            this.textBox1.Text = this.heightMm.ToString();
        }

        /// <summary>
        /// Closing needs no code here, because btnOk's DialogResult is OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The controls are built only when k.dl.esn(2076) returns false. Otherwise every control
        /// field stays null.
        /// </summary>
        private void InitializeComponent()
        {
            if (!k.dl.esn(2076))
            {
                this.lblValue = new Label();
                this.lblUnit = new Label();
                this.btnOk = new Button();
                this.btnCancel = new Button();
                this.textBox1 = new TextBox();
                this.comboBox1 = new ComboBox();
                base.SuspendLayout();
                this.lblValue.Location = new Point(16, 16);
                this.lblValue.Name = k.dl.esp(26688);
                this.lblValue.Size = new Size(32, 16);
                this.lblValue.TabIndex = 0;
                this.lblValue.Text = k.dl.esp(26692);
                this.lblUnit.Location = new Point(16, 48);
                this.lblUnit.Name = k.dl.esp(26696);
                this.lblUnit.Size = new Size(32, 23);
                this.lblUnit.TabIndex = 1;
                this.lblUnit.Text = k.dl.esp(26700);
                this.btnOk.DialogResult = DialogResult.OK;
                this.btnOk.Location = new Point(176, 8);
                this.btnOk.Name = k.dl.esp(26704);
                this.btnOk.Size = new Size(72, 23);
                this.btnOk.TabIndex = 2;
                this.btnOk.Text = k.dl.esp(26708);
                this.btnOk.Click += new EventHandler(this.btnOk_Click);
                this.btnCancel.DialogResult = DialogResult.Cancel;
                this.btnCancel.Location = new Point(176, 40);
                this.btnCancel.Name = k.dl.esp(26712);
                this.btnCancel.Size = new Size(72, 23);
                this.btnCancel.TabIndex = 3;
                this.btnCancel.Text = k.dl.esp(26716);
                this.textBox1.Location = new Point(64, 16);
                this.textBox1.Name = k.dl.esp(26720);
                this.textBox1.Size = new Size(88, 21);
                this.textBox1.TabIndex = 4;
                this.textBox1.Text = "";
                this.comboBox1.Items.AddRange(new object[]
                {
                    k.dl.esp(26724),
                    k.dl.esp(26728)
                });
                this.comboBox1.Location = new Point(64, 48);
                this.comboBox1.Name = k.dl.esp(26732);
                this.comboBox1.Size = new Size(88, 20);
                this.comboBox1.TabIndex = 5;
                this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                base.AutoScaleBaseSize = new Size(6, 14);
                base.ClientSize = new Size(258, 82);
                base.ControlBox = false;
                base.Controls.Add(this.comboBox1);
                base.Controls.Add(this.textBox1);
                base.Controls.Add(this.btnCancel);
                base.Controls.Add(this.btnOk);
                base.Controls.Add(this.lblUnit);
                base.Controls.Add(this.lblValue);
                base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                base.Name = k.dl.esp(26736);
                base.StartPosition = FormStartPosition.CenterParent;
                this.Text = k.dl.esp(26740);
                base.ResumeLayout(false);
            }
        }
    }

}
