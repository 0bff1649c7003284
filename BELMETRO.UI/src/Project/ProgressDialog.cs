using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 进度: shown modally while a worker thread runs. The worker reports through UpdateProgress (from
    /// any thread) and closes it through BeginInvoke; the quick add writes l1, progressTest and
    /// WarningTitle1 itself and then enables btn_OK and btn_Cancel.
    /// </summary>
    public class ProgressDialog : Form
    {
        public Label l1;

        public ProgressBar progressTest;

        public TextBox WarningTitle1;

        public Button btn_OK;

        public Button btn_Cancel;

        public ProgressDialog()
        {
            InitializeComponent();
            // Workers may call BeginInvoke before ShowDialog has made the window.
            CreateHandle();
        }

        public void UpdateProgress(int value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => UpdateProgress(value)));
                return;
            }
            // Some callers step past 100 (35 plus a node count).
            progressTest.Value = Math.Max(0, Math.Min(100, value));
        }

        /// <summary>The dialog is reused: each showing starts empty.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                progressTest.Value = 0;
                WarningTitle1.Clear();
                btn_OK.Enabled = btn_Cancel.Enabled = false;
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>Closing the dialog destroys its window; the next worker needs it again.</summary>
        public new DialogResult ShowDialog()
        {
            DialogResult result = base.ShowDialog();
            if (!IsDisposed && !IsHandleCreated)
                CreateHandle();
            return result;
        }

        private void InitializeComponent()
        {
            l1 = new Label { Location = new Point(12, 12), Size = new Size(376, 20), Text = "正在处理，请稍候..." };
            progressTest = new ProgressBar { Location = new Point(12, 36), Size = new Size(376, 22), Minimum = 0, Maximum = 100 };
            WarningTitle1 = new TextBox { Location = new Point(12, 66), Size = new Size(376, 90), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            btn_OK = new Button { Location = new Point(232, 166), Size = new Size(75, 25), Text = "确定", DialogResult = DialogResult.OK, Enabled = false };
            btn_Cancel = new Button { Location = new Point(313, 166), Size = new Size(75, 25), Text = "取消", DialogResult = DialogResult.Cancel, Enabled = false };
            Controls.AddRange(new Control[] { l1, progressTest, WarningTitle1, btn_OK, btn_Cancel });
            ClientSize = new Size(400, 203);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "进度";
        }
    }
}
