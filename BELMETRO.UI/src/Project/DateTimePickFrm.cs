/*
 * Date dialog whose OK raises LocateBasicInfo with the stored position and the chosen date as
 * text, then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 日期选择: OK hands the chosen date (yyyy-MM-dd) to the cell at position (LocateBasicInfo).
    /// </summary>
    public class DateTimePickFrm : Form
    {
        private readonly string position;

        private DateTimePicker picker;

        public event BasicInfoEventHandler LocateBasicInfo;

        public DateTimePickFrm(string position)
        {
            this.position = position;
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (LocateBasicInfo != null)
                LocateBasicInfo(this, new BasicInfoEventArgs(position, picker.Value.ToString("yyyy-MM-dd"), 0));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            picker = new DateTimePicker { Name = "picker", Location = new Point(12, 12), Size = new Size(200, 21), Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd" };
            Button btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(56, 46), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(137, 46), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { picker, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(226, 84);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "日期选择";
        }
    }
}
