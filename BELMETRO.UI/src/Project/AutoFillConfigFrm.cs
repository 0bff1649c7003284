using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 智能填写设置: which cells the fill covers, the image that marks a value out of range and the
    /// share of values within range; OK hands the setting to the work area (LoadAutoFillConfig).
    /// </summary>
    public class AutoFillConfigFrm : StandardForm
    {
        public enum SelectType
        {
            AllCells,
            CurrentCells
        }

        public class AutoFillCfg
        {
            public SelectType SelectType { get; set; }

            public string ImagePath { get; set; }

            /// <summary>合格率 (%)</summary>
            public double PercentValue { get; set; }
        }

        readonly RadioButton rdoAll = new RadioButton { Text = "全部单元格", Checked = true, Location = new Point(20, 15), AutoSize = true };
        readonly RadioButton rdoCurrent = new RadioButton { Text = "当前选中单元格", Location = new Point(140, 15), AutoSize = true };
        readonly TextBox txtImage = new TextBox { Location = new Point(90, 50), Width = 190 };
        readonly NumericUpDown numPercent = new NumericUpDown { Location = new Point(90, 85), Width = 80, Maximum = 100, Value = 90 };
        readonly Button btnOk = new Button { Text = "确定", Location = new Point(130, 125) };

        public event AutoFillEventHandler LoadAutoFillConfig;

        public AutoFillConfigFrm()
        {
            Text = "智能填写设置";
            ClientSize = new Size(330, 165);
            Button btnImage = new Button { Text = "...", Location = new Point(285, 49), Width = 30 };
            Button btnCancel = new Button { Text = "取消", Location = new Point(220, 125), DialogResult = DialogResult.Cancel };
            btnImage.Click += btnImage_Click;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { rdoAll, rdoCurrent, new Label { Text = "超差标记", Location = new Point(20, 53), AutoSize = true }, txtImage, btnImage,
                new Label { Text = "合格率(%)", Location = new Point(20, 88), AutoSize = true }, numPercent, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "图片(*.bmp;*.png;*.jpg;*.gif)|*.bmp;*.png;*.jpg;*.gif" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtImage.Text = dlg.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            AutoFillCfg cfg = new AutoFillCfg
            {
                SelectType = rdoCurrent.Checked ? SelectType.CurrentCells : SelectType.AllCells,
                ImagePath = txtImage.Text.Trim(),
                PercentValue = (double)numPercent.Value
            };
            DialogResult = DialogResult.OK;
            LoadAutoFillConfig?.Invoke(this, new AutoFillEventArgs(cfg));
        }
    }
}
