/*
 * Two masked boxes for a password and its repetition; the form does not compare them, so the
 * caller must check they match.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作表保护: a password and its repetition; the caller compares textBox1 with textBox2.
    /// </summary>
    public class dialogSheetProtect : Form
    {
        public TextBox textBox1;

        public TextBox textBox2;

        public dialogSheetProtect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label label1 = new Label { Text = "密码", Location = new Point(12, 16), Size = new Size(64, 16) };
            Label label2 = new Label { Text = "确认密码", Location = new Point(12, 46), Size = new Size(64, 16) };
            textBox1 = new TextBox { Location = new Point(80, 12), Size = new Size(156, 21), PasswordChar = '*' };
            textBox2 = new TextBox { Location = new Point(80, 42), Size = new Size(156, 21), PasswordChar = '*' };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(80, 76), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(161, 76), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label1, label2, textBox1, textBox2, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(250, 114);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工作表保护";
        }
    }
}
