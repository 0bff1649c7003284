/*
 * Splits a list item's content into separate values for editing, and lets the user pick which
 * value the cell shows. The constructor fills the list from basicInfo.Content and preselects
 * fileDetail.Index when it is in range. Add, change and remove edit only the list box until OK. OK
 * rejoins the values with CommonMethod.DISPART, passes the item and the link to their BLL Update
 * calls, then raises LocateBasicInfo with the cell position, the chosen value and its index.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 列表内容设置: a list item keeps several values in its content (joined by CommonMethod.DISPART)
    /// and the cell's link keeps which one the cell shows (Index). The values can be added, changed
    /// and removed; OK saves both and hands the chosen value to the cell (LocateBasicInfo).
    /// </summary>
    public class MultiContentSetFrm : Form
    {
        private readonly TX_ProjectBasicInfo basicInfo;

        private readonly TX_ProjectFileDetail fileDetail;

        private ListBox lstValues;

        private TextBox txtValue;

        private Button btnOk;

        public event BasicInfoEventHandler LocateBasicInfo;

        public MultiContentSetFrm(TX_ProjectBasicInfo basicInfo, TX_ProjectFileDetail fileDetail)
        {
            this.basicInfo = basicInfo;
            this.fileDetail = fileDetail;
            InitializeComponent();
            // Null content gives an empty list, and RemoveEmptyEntries drops empty values, so two
            // separators in a row yield no blank item.
            lstValues.Items.AddRange((basicInfo.Content ?? string.Empty).Split(new[] { CommonMethod.DISPART }, StringSplitOptions.RemoveEmptyEntries));
            // An out-of-range stored index leaves nothing selected, which keeps OK disabled until
            // the user picks a value.
            if (fileDetail.Index >= 0 && fileDetail.Index < lstValues.Items.Count)
                lstValues.SelectedIndex = fileDetail.Index;
            btnOk.Enabled = lstValues.SelectedIndex >= 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtValue.Text.Trim().Length > 0)
                lstValues.SelectedIndex = lstValues.Items.Add(txtValue.Text.Trim());
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            if (lstValues.SelectedIndex >= 0 && txtValue.Text.Trim().Length > 0)
                lstValues.Items[lstValues.SelectedIndex] = txtValue.Text.Trim();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstValues.SelectedIndex >= 0)
                lstValues.Items.RemoveAt(lstValues.SelectedIndex);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int index = lstValues.SelectedIndex;
            // With nothing selected there is no value to hand to the cell, so nothing is saved.
            if (index < 0)
                return;
            basicInfo.Content = string.Join(CommonMethod.DISPART, lstValues.Items.Cast<string>());
            basicInfo.ModifyDate = DateTime.Now;
            new BELMETRO.BLL.TX_ProjectBasicInfo().Update(basicInfo);
            fileDetail.Index = index;
            new BELMETRO.BLL.TX_ProjectFileDetail().Update(fileDetail);
            if (LocateBasicInfo != null)
                LocateBasicInfo(this, new BasicInfoEventArgs(fileDetail.Position, (string)lstValues.Items[index], index));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label label = new Label { Text = basicInfo.Name, Location = new Point(12, 10), Size = new Size(320, 16) };
            lstValues = new ListBox { Name = "lstValues", Location = new Point(12, 30), Size = new Size(230, 150) };
            txtValue = new TextBox { Name = "txtValue", Location = new Point(12, 188), Size = new Size(230, 21) };
            lstValues.SelectedIndexChanged += (sender, e) =>
            {
                btnOk.Enabled = lstValues.SelectedIndex >= 0;
                if (lstValues.SelectedIndex >= 0)
                    txtValue.Text = (string)lstValues.SelectedItem;
            };
            Button btnAdd = new Button { Name = "btnAdd", Text = "添加", Location = new Point(252, 30), Size = new Size(80, 25) };
            Button btnChange = new Button { Name = "btnChange", Text = "修改", Location = new Point(252, 62), Size = new Size(80, 25) };
            Button btnRemove = new Button { Name = "btnRemove", Text = "删除", Location = new Point(252, 94), Size = new Size(80, 25) };
            btnAdd.Click += btnAdd_Click;
            btnChange.Click += btnChange_Click;
            btnRemove.Click += btnRemove_Click;
            btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(176, 222), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(257, 222), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label, lstValues, txtValue, btnAdd, btnChange, btnRemove, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(344, 258);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "列表内容设置";
        }
    }
}
