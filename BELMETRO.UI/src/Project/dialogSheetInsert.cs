/*
 * Offers three sources and a count of 1 to 100; the path picked through the browse button is kept
 * in m_strFileName for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作表插入/追加: how many sheets and what they hold (blank, copies of the current sheet, or the
    /// sheets of a chosen file, m_strFileName). OK waits for a file when "from file" is chosen.
    /// </summary>
    public class dialogSheetInsert : Form
    {
        public RadioButton radioButtonBlank;

        public RadioButton radioButtonCurrent;

        public RadioButton radioButtonFile;

        public NumericUpDown numericUpDown1;

        public string m_strFileName = string.Empty;

        private Button btnBrowse;

        private Button btnOk;

        private Label lblFile;

        public dialogSheetInsert()
        {
            InitializeComponent();
        }

        private void Choice_Changed(object sender, EventArgs e)
        {
            // OK is disabled only while "from file" is chosen and no file has been picked; before
            // any choice is made it stays enabled.
            btnBrowse.Enabled = radioButtonFile.Checked;
            btnOk.Enabled = !radioButtonFile.Checked || m_strFileName.Length > 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "表格文件 (*.cel)|*.cel|所有文件 (*.*)|*.*" })
            {
                // Cancelling the file dialog keeps any earlier file and its label.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                m_strFileName = dialog.FileName;
                lblFile.Text = m_strFileName;
                // Rerun so OK turns on now that a file is known.
                Choice_Changed(sender, e);
            }
        }

        private void InitializeComponent()
        {
            GroupBox group = new GroupBox { Text = "插入", Location = new Point(12, 8), Size = new Size(180, 100) };
            radioButtonBlank = new RadioButton { Text = "空白表", Location = new Point(12, 20), AutoSize = true };
            radioButtonCurrent = new RadioButton { Text = "复制当前表", Location = new Point(12, 44), AutoSize = true };
            radioButtonFile = new RadioButton { Text = "从文件", Location = new Point(12, 68), AutoSize = true };
            foreach (RadioButton radio in new[] { radioButtonBlank, radioButtonCurrent, radioButtonFile })
                radio.CheckedChanged += Choice_Changed;
            group.Controls.AddRange(new Control[] { radioButtonBlank, radioButtonCurrent, radioButtonFile });
            Label lblCount = new Label { Text = "数量", Location = new Point(14, 120), Size = new Size(40, 16) };
            numericUpDown1 = new NumericUpDown { Location = new Point(60, 116), Size = new Size(60, 21), Minimum = 1, Maximum = 100, Value = 1 };
            lblFile = new Label { Location = new Point(14, 146), Size = new Size(270, 32) };
            btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(206, 14), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(206, 46), Size = new Size(75, 25) };
            btnBrowse = new Button { Text = "浏览...", Location = new Point(206, 80), Size = new Size(75, 25), Enabled = false };
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[] { group, lblCount, numericUpDown1, lblFile, btnOk, btnCancel, btnBrowse });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(294, 186);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工作表插入";
        }
    }
}
