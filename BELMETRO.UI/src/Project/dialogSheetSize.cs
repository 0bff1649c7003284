/*
 * A modal form for a sheet size. Callers read a row count of 0 to 65535 and a column count of 0 to
 * 255 from the public NumericUpDown fields after ShowDialog, and OK or Cancel sets the dialog
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    public class dialogSheetSize : Form
    {
        private readonly Container components;

        private Button btnOk;

        private Button btnCancel;

        private Label lblRow;

        private Label lblCol;

        private Label lblHint1;

        private Label lblHint2;

        public NumericUpDown numericUpDownCol;

        public NumericUpDown numericUpDownRow;

        public dialogSheetSize()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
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

        private void lblHint1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The controls are built only when k.dl.esn(2072) returns true. Otherwise every control
        /// field stays null.
        /// </summary>
        private void InitializeComponent()
        {
            if (k.dl.esn(2072))
            {
                this.numericUpDownCol = new NumericUpDown();
                this.lblRow = new Label();
                this.lblCol = new Label();
                this.lblHint1 = new Label();
                this.lblHint2 = new Label();
                this.btnOk = new Button();
                this.btnCancel = new Button();
                this.numericUpDownRow = new NumericUpDown();
                this.numericUpDownCol.BeginInit();
                this.numericUpDownRow.BeginInit();
                base.SuspendLayout();
                this.numericUpDownCol.Location = new Point(48, 32);
                this.numericUpDownCol.Maximum = new decimal(new int[]
                {
                    255,
                    0,
                    0,
                    0
                });
                this.numericUpDownCol.Name = k.dl.esp(26624);
                this.numericUpDownCol.Size = new Size(88, 21);
                this.numericUpDownCol.TabIndex = 3;
                this.lblRow.Location = new Point(8, 8);
                this.lblRow.Name = k.dl.esp(26628);
                this.lblRow.Size = new Size(32, 16);
                this.lblRow.TabIndex = 4;
                this.lblRow.Text = k.dl.esp(26632);
                this.lblCol.Location = new Point(8, 32);
                this.lblCol.Name = k.dl.esp(26636);
                this.lblCol.Size = new Size(32, 16);
                this.lblCol.TabIndex = 5;
                this.lblCol.Text = k.dl.esp(26640);
                this.lblHint1.Location = new Point(8, 64);
                this.lblHint1.Name = k.dl.esp(26644);
                this.lblHint1.Size = new Size(144, 16);
                this.lblHint1.TabIndex = 6;
                this.lblHint1.Text = k.dl.esp(26648);
                this.lblHint1.Click += new EventHandler(this.lblHint1_Click);
                this.lblHint2.Location = new Point(8, 80);
                this.lblHint2.Name = k.dl.esp(26652);
                this.lblHint2.Size = new Size(112, 16);
                this.lblHint2.TabIndex = 7;
                this.lblHint2.Text = k.dl.esp(26656);
                this.btnOk.DialogResult = DialogResult.OK;
                this.btnOk.Location = new Point(144, 8);
                this.btnOk.Name = k.dl.esp(26660);
                this.btnOk.Size = new Size(56, 24);
                this.btnOk.TabIndex = 8;
                this.btnOk.Text = k.dl.esp(26664);
                this.btnCancel.DialogResult = DialogResult.Cancel;
                this.btnCancel.Location = new Point(144, 40);
                this.btnCancel.Name = k.dl.esp(26668);
                this.btnCancel.Size = new Size(56, 24);
                this.btnCancel.TabIndex = 9;
                this.btnCancel.Text = k.dl.esp(26672);
                this.numericUpDownRow.Location = new Point(48, 8);
                this.numericUpDownRow.Maximum = new decimal(new int[]
                {
                    65535,
                    0,
                    0,
                    0
                });
                this.numericUpDownRow.Name = k.dl.esp(26676);
                this.numericUpDownRow.Size = new Size(88, 21);
                this.numericUpDownRow.TabIndex = 10;
                base.AutoScaleBaseSize = new Size(6, 14);
                base.ClientSize = new Size(210, 98);
                base.ControlBox = false;
                base.Controls.Add(this.numericUpDownRow);
                base.Controls.Add(this.btnCancel);
                base.Controls.Add(this.btnOk);
                base.Controls.Add(this.lblHint2);
                base.Controls.Add(this.lblHint1);
                base.Controls.Add(this.lblCol);
                base.Controls.Add(this.lblRow);
                base.Controls.Add(this.numericUpDownCol);
                base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                base.Name = k.dl.esp(26680);
                base.StartPosition = FormStartPosition.CenterParent;
                this.Text = k.dl.esp(26684);
                this.numericUpDownCol.EndInit();
                this.numericUpDownRow.EndInit();
                base.ResumeLayout(false);
            }
        }
    }
}
