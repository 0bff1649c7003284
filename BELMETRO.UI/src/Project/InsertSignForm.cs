/*
 * Collects a signature image path, a user name and a password. The caller reads them through the
 * three getters after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 插入签名: the signature image, and the user name and password the signature is named with;
    /// the caller reads them after OK.
    /// </summary>
    public class InsertSignForm : Form
    {
        private TextBox txtFile;

        private TextBox txtUser;

        private TextBox txtPassword;

        public InsertSignForm()
        {
            InitializeComponent();
        }

        public string SelectFile()
        {
            // Trimmed, so spaces typed or pasted around the path are dropped.
            return txtFile.Text.Trim();
        }

        public string UserName()
        {
            return txtUser.Text.Trim();
        }

        /// <summary>
        /// Unlike the other two getters, this returns the text as typed, including any leading or
        /// trailing spaces.
        /// </summary>
        public string Password()
        {
            return txtPassword.Text;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "图片文件 (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif|所有文件 (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// 确定 closes the dialog with OK through its DialogResult, with no check of the fields, so
        /// the caller must handle empty values.
        /// </summary>
        private void InitializeComponent()
        {
            Label lblFile = new Label { Text = "签名图片", Location = new Point(12, 16), Size = new Size(64, 16) };
            txtFile = new TextBox { Location = new Point(80, 12), Size = new Size(200, 21) };
            Button btnBrowse = new Button { Text = "浏览...", Location = new Point(286, 10), Size = new Size(64, 25) };
            btnBrowse.Click += btnBrowse_Click;
            Label lblUser = new Label { Text = "用户名", Location = new Point(12, 46), Size = new Size(64, 16) };
            txtUser = new TextBox { Location = new Point(80, 42), Size = new Size(200, 21) };
            Label lblPassword = new Label { Text = "密码", Location = new Point(12, 76), Size = new Size(64, 16) };
            txtPassword = new TextBox { Location = new Point(80, 72), Size = new Size(200, 21), PasswordChar = '*' };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(194, 106), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(275, 106), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, lblUser, txtUser, lblPassword, txtPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(362, 144);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "插入签名";
        }
    }
}
