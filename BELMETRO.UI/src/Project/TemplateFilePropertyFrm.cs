/*
 * Shows six read-only fields of the current sheet model, or of an empty TX_TemplateFile when that
 * model is not a template; size uses the content length when content is loaded.
 */
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 模板属性: shows the template the caller selected (PathHelper.CurrentTemplateFile); the template
    /// database is read-only here.
    /// </summary>
    public class TemplateFilePropertyFrm : Form
    {
        public TemplateFilePropertyFrm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            TX_TemplateFile file = UserInfor.CurrentUserInfor.currentSheetModel as TX_TemplateFile ?? new TX_TemplateFile();
            string[,] rows =
            {
                { "名称", file.Name },
                { "说明", file.Comment },
                { "类型", file.FileTypeId.ToString() },
                { "大小", (file.Content == null ? file.FileSize : file.Content.Length).ToString() },
                { "创建时间", file.CreateDate.ToString("yyyy-MM-dd HH:mm:ss") },
                { "修改时间", file.ModifyDate.ToString("yyyy-MM-dd HH:mm:ss") }
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                Controls.Add(new Label { Text = rows[i, 0], Location = new Point(12, 14 + i * 26), Size = new Size(64, 16) });
                Controls.Add(new TextBox { Text = rows[i, 1], ReadOnly = true, Location = new Point(80, 10 + i * 26), Size = new Size(220, 21) });
            }
            Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel, Location = new Point(225, 168), Size = new Size(75, 25) };
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(314, 204);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "模板属性";
        }
    }
}
