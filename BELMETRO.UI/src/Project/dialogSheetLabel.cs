/*
 * OK starts disabled and follows the text, so a caller filling textBox1 enables it, while spaces
 * alone keep it off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作表名: the caller fills textBox1 with the sheet's label and reads it back after OK; OK waits
    /// for a name.
    /// </summary>
    public class dialogSheetLabel : Form
    {
        private Button btnOk;

        public TextBox textBox1;

        public dialogSheetLabel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label label = new Label { Text = "工作表名", Location = new Point(12, 16), Size = new Size(60, 16) };
            textBox1 = new TextBox { Location = new Point(76, 12), Size = new Size(160, 21) };
            btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(80, 46), Size = new Size(75, 25), Enabled = false };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(161, 46), Size = new Size(75, 25) };
            textBox1.TextChanged += (sender, e) => btnOk.Enabled = textBox1.Text.Trim().Length > 0;
            Controls.AddRange(new Control[] { label, textBox1, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(250, 84);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工作表名设置";
        }
    }
}
