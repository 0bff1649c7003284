/*
 * Shows the current sheet's file fields read-only and lets only its comment be edited. OK raises
 * UpdateSheet with the name and comment, the file, and whether the comment changed; the handler
 * does the saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 属性: shows the selected project file and lets its comment be changed; UpdateSheet hands the
    /// file, its name and the comment (SheetsName[1]) to the caller, which saves them.
    /// </summary>
    public class FilePropertyForm : Form
    {
        private readonly TX_ProjectFile projectFile;

        private TextBox txtComment;

        public event NewSheetHandler UpdateSheet;

        public FilePropertyForm()
        {
            // This is null when the current sheet model is not a TX_ProjectFile. The form then
            // shows blank fields, disables the comment box, and OK only closes.
            projectFile = UserInfor.CurrentUserInfor.currentSheetModel as TX_ProjectFile;
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (projectFile != null && UpdateSheet != null)
            {
                string comment = txtComment.Text;
                // The change flag treats a null stored comment as empty. A null comment and an
                // empty box give false; typing any text gives true.
                UpdateSheet(new NewSheetEvenArgs(new[] { projectFile.Name, comment }, projectFile, comment != (projectFile.Comment ?? string.Empty), false));
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            TX_ProjectFile file = projectFile ?? new TX_ProjectFile();
            string[,] rows =
            {
                { "名称", file.Name },
                { "类型", file.FileType.ToString() },
                { "大小", file.FileSize.ToString() },
                { "创建时间", file.CreateDate.ToString("yyyy-MM-dd HH:mm:ss") },
                { "修改时间", file.ModifyDate.ToString("yyyy-MM-dd HH:mm:ss") }
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                Controls.Add(new Label { Text = rows[i, 0], Location = new Point(12, 14 + i * 26), Size = new Size(64, 16) });
                Controls.Add(new TextBox { Text = rows[i, 1], ReadOnly = true, Location = new Point(80, 10 + i * 26), Size = new Size(220, 21) });
            }
            Controls.Add(new Label { Text = "备注", Location = new Point(12, 144), Size = new Size(64, 16) });
            txtComment = new TextBox { Name = "txtComment", Text = file.Comment, Location = new Point(80, 140), Size = new Size(220, 60), Multiline = true, Enabled = projectFile != null };
            Button btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(144, 210), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(225, 210), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { txtComment, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(314, 246);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "文件属性";
        }
    }
}
