/*
 * Dialog that edits the content of one basic-info record. OK writes the text and the current time
 * back into that record and saves it through the business layer. It then raises LocateBasicInfo
 * with the file detail's position and index and the new text. Cancel saves nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 内容设置: edits the text of the basic-info item a cell is linked to; OK saves it and hands it
    /// to the cell (LocateBasicInfo at the link's position).
    /// </summary>
    public class ContentSetFrm : Form
    {
        private readonly TX_ProjectBasicInfo basicInfo;

        private readonly TX_ProjectFileDetail fileDetail;

        private RichTextBox rtbContent;

        public event BasicInfoEventHandler LocateBasicInfo;

        public ContentSetFrm(TX_ProjectBasicInfo basicInfo, TX_ProjectFileDetail fileDetail)
        {
            this.basicInfo = basicInfo;
            this.fileDetail = fileDetail;
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            basicInfo.Content = rtbContent.Text;
            basicInfo.ModifyDate = DateTime.Now;
            // The save happens before the event is raised, so handlers see content that is already
            // stored.
            new BELMETRO.BLL.TX_ProjectBasicInfo().Update(basicInfo);
            if (LocateBasicInfo != null)
                LocateBasicInfo(this, new BasicInfoEventArgs(fileDetail.Position, basicInfo.Content, fileDetail.Index));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label label = new Label { Text = basicInfo.Name, Location = new Point(12, 10), Size = new Size(320, 16) };
            rtbContent = new RichTextBox { Name = "rtbContent", Text = basicInfo.Content, Location = new Point(12, 30), Size = new Size(320, 150) };
            Button btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(176, 190), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(257, 190), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { label, rtbContent, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(344, 226);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "内容设置";
        }
    }
}
