/*
 * Both controls are public: the caller may relabel label1 and sets and reads richTextBox1; the
 * buttons only set the dialog result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 单元格批注 (or, titled by the caller, 单元格提示): the caller fills richTextBox1 and reads it back
    /// after OK.
    /// </summary>
    public class dialogNote : Form
    {
        public Label label1;

        public RichTextBox richTextBox1;

        public dialogNote()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            label1 = new Label { Text = "单元格批注", Location = new Point(12, 10), Size = new Size(200, 16) };
            richTextBox1 = new RichTextBox { Location = new Point(12, 30), Size = new Size(290, 130) };
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(146, 170), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(227, 170), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label1, richTextBox1, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(314, 206);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "单元格批注";
        }
    }
}
