/*
 * Keeps the range of 1 to 1000 in order by moving the other box: raising the first to 5 while the
 * second reads 3 lifts the second to 5.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作表删除: the first and last sheet to delete, counted from 1; the last never falls below the
    /// first.
    /// </summary>
    public class dialogSheetDelete : Form
    {
        public NumericUpDown numericUpDown1;

        public NumericUpDown numericUpDown2;

        public dialogSheetDelete()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label label1 = new Label { Text = "从第", Location = new Point(12, 16), Size = new Size(40, 16) };
            Label label2 = new Label { Text = "到第", Location = new Point(12, 46), Size = new Size(40, 16) };
            numericUpDown1 = new NumericUpDown { Location = new Point(56, 12), Size = new Size(70, 21), Minimum = 1, Maximum = 1000 };
            numericUpDown2 = new NumericUpDown { Location = new Point(56, 42), Size = new Size(70, 21), Minimum = 1, Maximum = 1000 };
            numericUpDown1.ValueChanged += (sender, e) => { if (numericUpDown2.Value < numericUpDown1.Value) numericUpDown2.Value = numericUpDown1.Value; };
            numericUpDown2.ValueChanged += (sender, e) => { if (numericUpDown2.Value < numericUpDown1.Value) numericUpDown1.Value = numericUpDown2.Value; };
            Label label3 = new Label { Text = "张表", Location = new Point(130, 16), Size = new Size(40, 16) };
            Label label4 = new Label { Text = "张表", Location = new Point(130, 46), Size = new Size(40, 16) };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(180, 10), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(180, 40), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label1, label2, numericUpDown1, numericUpDown2, label3, label4, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(268, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工作表删除";
        }
    }
}
