/*
 * Offers four paste choices and two options, none checked at the start; the caller reads the
 * public controls after OK, while the format button stays private to the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 选择性粘贴: what to paste (all, formulas, text, formats) and how; the caller reads the controls
    /// after OK.
    /// </summary>
    public class dialogPaste : Form
    {
        public RadioButton radioButtonAll;

        public RadioButton radioButtonFormula;

        public RadioButton radioButtonText;

        private RadioButton radioButtonFormat;

        public CheckBox checkBoxJumpBlank;

        public CheckBox checkBoxSameSize;

        public dialogPaste()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GroupBox group = new GroupBox { Text = "粘贴", Location = new Point(12, 8), Size = new Size(160, 124) };
            radioButtonAll = new RadioButton { Text = "全部", Location = new Point(12, 20), AutoSize = true };
            radioButtonFormula = new RadioButton { Text = "公式", Location = new Point(12, 44), AutoSize = true };
            radioButtonText = new RadioButton { Text = "文本", Location = new Point(12, 68), AutoSize = true };
            radioButtonFormat = new RadioButton { Text = "格式", Location = new Point(12, 92), AutoSize = true };
            group.Controls.AddRange(new Control[] { radioButtonAll, radioButtonFormula, radioButtonText, radioButtonFormat });
            checkBoxJumpBlank = new CheckBox { Text = "跳过空单元", Location = new Point(24, 140), AutoSize = true };
            checkBoxSameSize = new CheckBox { Text = "保持原大小", Location = new Point(24, 164), AutoSize = true };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(186, 14), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(186, 46), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { group, checkBoxJumpBlank, checkBoxSameSize, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(274, 196);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "选择性粘贴";
        }
    }
}
