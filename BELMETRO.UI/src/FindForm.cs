/*
 * Searches the file index for project and template files whose name contains the typed text and
 * hands the matches to the work area through the findResult event. Find is the accept button and
 * Cancel the cancel button. A successful search raises the event and then closes the dialog with
 * OK; empty input or no match shows a message and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>
    /// 查找: the project and template files whose name holds the text, from the file index
    /// (TX_FileIndex); the results go to the work area (findResult).
    /// </summary>
    public class FindForm : StandardForm
    {
        readonly TextBox txtName = new TextBox { Location = new Point(80, 15), Width = 220 };
        readonly CheckBox chkProject = new CheckBox { Text = "工程文件", Checked = true, Location = new Point(80, 50), AutoSize = true };
        readonly CheckBox chkTemplate = new CheckBox { Text = "模板文件", Checked = true, Location = new Point(180, 50), AutoSize = true };
        readonly Button btnFind = new Button { Text = "查找", Location = new Point(140, 90) };

        /// <summary>
        /// Raised at most once per successful search, before the dialog closes; with no subscriber
        /// the results are dropped.
        /// </summary>
        public event FindResultHandler findResult;

        public FindForm()
        {
            Text = "查找";
            ClientSize = new Size(320, 130);
            Button btnCancel = new Button { Text = "取消", Location = new Point(225, 90), DialogResult = DialogResult.Cancel };
            btnFind.Click += btnFind_Click;
            Controls.AddRange(new Control[] { new Label { Text = "文件名称", Location = new Point(15, 18), AutoSize = true }, txtName, chkProject, chkTemplate, btnFind, btnCancel });
            AcceptButton = btnFind;
            CancelButton = btnCancel;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // Leading and trailing spaces are ignored, so input of only spaces counts as empty.
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                TBMessage.Waring("请输入要查找的文件名称！");
                return;
            }
            BELMETRO.BLL.TX_FileIndex index = new BELMETRO.BLL.TX_FileIndex();
            // An ordinal, case-sensitive substring test: "abc" matches "xabcx" but not "ABC".
            // Index entries with a null name never match.
            Predicate<TX_FileIndex> match = f => f.FileName != null && f.FileName.Contains(name);
            // Each kind is queried only when its box is ticked; an unticked kind gets an empty
            // list, so the event never carries null.
            List<TX_FileIndex> projects = chkProject.Checked ? index.GetModelList("IsTemplate=0").FindAll(match) : new List<TX_FileIndex>();
            List<TX_FileIndex> templates = chkTemplate.Checked ? index.GetModelList("IsTemplate=1").FindAll(match) : new List<TX_FileIndex>();
            // This also covers both boxes unticked, which always gives zero matches.
            if (projects.Count + templates.Count == 0)
            {
                TBMessage.Show("没有找到名称含“" + name + "”的文件。");
                return;
            }
            findResult?.Invoke(new FindResultEvenArgs(projects, templates));
            // Setting DialogResult on the modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
