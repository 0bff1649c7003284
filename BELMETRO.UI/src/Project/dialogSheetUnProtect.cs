/*
 * One masked box for the password; the form checks nothing and only returns OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 撤销工作表保护: the password; the caller tries it on the sheet.
    /// </summary>
    public class dialogSheetUnProtect : Form
    {
        public TextBox textBox1;

        public dialogSheetUnProtect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label label = new Label { Text = "密码", Location = new Point(12, 16), Size = new Size(64, 16) };
            textBox1 = new TextBox { Location = new Point(80, 12), Size = new Size(156, 21), PasswordChar = '*' };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(80, 46), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(161, 46), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label, textBox1, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(250, 84);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "撤销工作表保护";
        }
    }
}
