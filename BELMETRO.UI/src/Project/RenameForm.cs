/*
 * Takes a trimmed, non-empty name and passes it, with the file given to the constructor, to
 * whichever of RenameSheet and CopyProjectSheet has subscribers; the form itself saves nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 重命名 / 复制项目: asks for a new name for the file (or, with CopyProjectSheet, for the copy of
    /// the project) and hands it to the caller, which saves it. OK waits for a name.
    /// </summary>
    public class RenameForm : Form
    {
        private readonly TX_ProjectFile projectFile;

        private TextBox txtName;

        private Button btnOk;

        public event NewSheetHandler RenameSheet;

        public event NewSheetHandler CopyProjectSheet;

        public RenameForm(TX_ProjectFile projectFile)
        {
            this.projectFile = projectFile;
            InitializeComponent();
            txtName.Text = projectFile == null ? string.Empty : projectFile.Name;
        }

        private void RenameForm_Load(object sender, EventArgs e)
        {
            // Subscribers must be attached before the form is shown, because the title is chosen
            // only once, on Load.
            if (CopyProjectSheet != null)
                Text = "复制项目";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // When the file is null the constructor sets an already empty text, TextChanged does
            // not fire and OK stays enabled, so this check is what stops a blank name.
            if (name.Length == 0)
                return;
            NewSheetEvenArgs args = new NewSheetEvenArgs(new[] { name }, projectFile, true, false);
            if (RenameSheet != null)
                RenameSheet(args);
            if (CopyProjectSheet != null)
                CopyProjectSheet(args);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label label = new Label { Text = "新名称", Location = new Point(12, 16), Size = new Size(52, 16) };
            txtName = new TextBox { Name = "txtName", Location = new Point(68, 12), Size = new Size(220, 21) };
            btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(132, 46), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            txtName.TextChanged += (sender, e) => btnOk.Enabled = txtName.Text.Trim().Length > 0;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(213, 46), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label, txtName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(302, 84);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "重命名";
            Load += RenameForm_Load;
        }
    }
}
