using System;
using System.Drawing;
using System.Windows.Forms;
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI;

namespace DataReportHelp
{
    /// <summary>
    /// 报表设计: a sheet file of the current project opened in a sheet control to lay it out, its page
    /// set up, and saved back (TX_ProjectFileContent).
    /// </summary>
    public class PrintSetFrm : Form
    {
        readonly BELMETRO.BLL.TX_ProjectFileContent contentBll = new BELMETRO.BLL.TX_ProjectFileContent();
        readonly ListBox lstFiles = new ListBox { DisplayMember = "Name", Dock = DockStyle.Left, Width = 220 };
        readonly AxCell cell = new AxCell { Dock = DockStyle.Fill };
        readonly Button btnSave = new Button { Text = "保存", Location = new Point(5, 5) };

        public PrintSetFrm()
        {
            Text = "报表设计";
            ShowInTaskbar = false;
            ClientSize = new Size(900, 600);
            Panel bar = new Panel { Dock = DockStyle.Top, Height = 34 };
            Button btnPage = new Button { Text = "页面设置", Location = new Point(85, 5) };
            Button btnClose = new Button { Text = "关闭", Location = new Point(165, 5), DialogResult = DialogResult.Cancel };
            bar.Controls.AddRange(new Control[] { btnSave, btnPage, btnClose });
            btnSave.Click += btnSave_Click;
            btnPage.Click += (s, e) => cell.PrintPageSetup();
            lstFiles.SelectedIndexChanged += lstFiles_SelectedIndexChanged;
            Controls.AddRange(new Control[] { cell, lstFiles, bar });
            CancelButton = btnClose;
            Load += (s, e) =>
            {
                lstFiles.Items.AddRange(new BELMETRO.BLL.TX_ProjectFile().GetModelList(ConstParms.ProjectDwg).ToArray());
                if (lstFiles.Items.Count > 0)
                    lstFiles.SelectedIndex = 0;
            };
        }

        private TX_ProjectFile File => lstFiles.SelectedItem as TX_ProjectFile;

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            TX_ProjectFileContent content = File == null ? null : contentBll.GetModel(File.Guid, File.ProjectId);
            if (content == null)
                cell.ResetContent();
            else
                cell.ReadFromBuffer(content.Content);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (File == null)
                return;
            object buffer = null;
            cell.SaveToBuffer(ref buffer);
            TX_ProjectFileContent content = new TX_ProjectFileContent { Guid = File.Guid, ProjectId = File.ProjectId, Content = (byte[])buffer };
            if (contentBll.GetModel(File.Guid, File.ProjectId) == null)
                contentBll.Add(content);
            else
                contentBll.Update(content);
            TBMessage.Show("保存成功！");
        }
    }
}
