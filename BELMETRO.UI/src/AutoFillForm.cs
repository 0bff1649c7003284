using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using global::AutoFillForm;

namespace BELMETRO.UI
{
    /// <summary>
    /// 自动填值: fills the selected cells with random values between a lower and an upper bound; the
    /// given share of them pass, the others carry the chosen mark image. The values go to the work
    /// area (AutoFillCell).
    /// </summary>
    public class AutoFillForm : StandardForm
    {
        /// <summary>
        /// Kept by reference, so filling writes into the caller's RandomCell objects.
        /// </summary>
        readonly List<RandomCell> cells;
        readonly Random random = new Random();
        readonly NumericUpDown numMin = new NumericUpDown { Location = new Point(90, 15), Width = 90, DecimalPlaces = 2, Minimum = -100000, Maximum = 100000 };
        readonly NumericUpDown numMax = new NumericUpDown { Location = new Point(90, 45), Width = 90, DecimalPlaces = 2, Minimum = -100000, Maximum = 100000, Value = 10 };
        readonly NumericUpDown numDecimals = new NumericUpDown { Location = new Point(90, 75), Width = 90, Maximum = 6 };
        /// <summary>
        /// Percentage from 0 to 100. The default of 100 makes every cell pass.
        /// </summary>
        readonly NumericUpDown numPass = new NumericUpDown { Location = new Point(90, 105), Width = 90, Maximum = 100, Value = 100 };
        readonly TextBox txtImage = new TextBox { Location = new Point(90, 135), Width = 170 };
        readonly Button btnOk = new Button { Text = "填值", Location = new Point(110, 175) };

        public event RandomCellEventHandler AutoFillCell;

        /// <summary>
        /// cells must not be null, since Count is read for the title.
        /// </summary>
        public AutoFillForm(List<RandomCell> cells)
        {
            this.cells = cells;
            Text = "自动填值（" + cells.Count + "个单元格）";
            ClientSize = new Size(300, 215);
            Button btnImage = new Button { Text = "...", Location = new Point(265, 134), Width = 25 };
            Button btnCancel = new Button { Text = "取消", Location = new Point(200, 175), DialogResult = DialogResult.Cancel };
            btnImage.Click += (s, e) =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "图片(*.bmp;*.png;*.jpg;*.gif)|*.bmp;*.png;*.jpg;*.gif" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtImage.Text = dlg.FileName;
                }
            };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Text = "下限", Location = new Point(15, 18), AutoSize = true }, numMin,
                new Label { Text = "上限", Location = new Point(15, 48), AutoSize = true }, numMax,
                new Label { Text = "小数位数", Location = new Point(15, 78), AutoSize = true }, numDecimals,
                new Label { Text = "合格率(%)", Location = new Point(15, 108), AutoSize = true }, numPass,
                new Label { Text = "不合格标记", Location = new Point(15, 138), AutoSize = true }, txtImage, btnImage, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Equal bounds are allowed and give every cell the same value.
            if (numMin.Value > numMax.Value)
            {
                TBMessage.Waring("下限不能大于上限！");
                return;
            }
            int decimals = (int)numDecimals.Value;
            // Math.Round on a decimal rounds halves to even. For example, 5 cells at 50% give 2.5,
            // which rounds to 2 passing, so 3 fail.
            int failing = cells.Count - (int)Math.Round(cells.Count * numPass.Value / 100);
            for (int i = 0; i < cells.Count; i++)
            {
                // NextDouble is below 1, so the raw value lies in [min, max). Rounding can still
                // reach max; for example, 9.7 with 0 decimals gives 10.
                double value = (double)numMin.Value + random.NextDouble() * (double)(numMax.Value - numMin.Value);
                // "F" pads trailing zeros, so 3 with 2 decimals gives "3.00". The decimal
                // separator follows the current culture.
                cells[i].CellValue = Math.Round(value, decimals).ToString("F" + decimals);
                // Each cell fails with the chance that leaves exactly `failing` cells failed.
                cells[i].IsPass = random.Next(cells.Count - i) >= failing;
                // After each fail, failing counts the fails still owed to the cells left. Once it
                // equals the cells left, every remaining cell fails; at 0, none does.
                if (!cells[i].IsPass)
                    failing--;
                // A failing cell takes the trimmed path as typed. A passing cell gets null, which
                // clears any earlier mark.
                cells[i].Image = cells[i].IsPass ? null : txtImage.Text.Trim();
            }
            // Handlers run before DialogResult is set; with no subscriber, the values exist only
            // in the cells list.
            AutoFillCell?.Invoke(this, new RandomCellEventArgs(cells));
            DialogResult = DialogResult.OK;
        }
    }
}
