/*
 * Lists the .tbproj files in the recycle folder by reading each one's project details, and lets
 * the user move the selected file back to myProjectFile or delete it. Restoring fires closeProject
 * before replacing an existing file and resetDropItem after the move, and both actions relist the
 * folder afterwards. Listing points the shared DbHelperSQLite.ProjectDb at each file in turn and
 * then restores it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>
    /// 回收站: the projects ManagerProjectForm deleted (myProjectFile\Recycle); restore one to the
    /// project list or delete it for good.
    /// </summary>
    public class RecoverProjectForm : StandardForm
    {
        readonly ListView lvItem = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(10, 10), Size = new Size(420, 250) };
        readonly Button btnRestore = new Button { Text = "还原(&R)", Location = new Point(440, 10), Width = 90 };
        readonly Button btnDelete = new Button { Text = "彻底删除(&D)", Location = new Point(440, 45), Width = 90 };

        public event ProjectEventHandler closeProject;

        public event ProjectEventHandler resetDropItem;

        /// <summary>
        /// Computed again on each use from the startup path.
        /// </summary>
        public static string RecycleFolder => FileHelper.startupPath + @"\myProjectFile\Recycle";

        public RecoverProjectForm()
        {
            Text = "回收站";
            ClientSize = new Size(540, 270);
            lvItem.Columns.Add("工程名称", 200);
            lvItem.Columns.Add("创建日期", 200);
            Button btnClose = new Button { Text = "关闭", Location = new Point(440, 235), Width = 90, DialogResult = DialogResult.Cancel };
            btnRestore.Click += btnRestore_Click;
            btnDelete.Click += btnDelete_Click;
            Controls.AddRange(new Control[] { lvItem, btnRestore, btnDelete, btnClose });
            CancelButton = btnClose;
            Load += (s, e) => BindList();
        }

        private void BindList()
        {
            lvItem.Items.Clear();
            // Creating the folder first keeps GetFiles from throwing before anything has been
            // deleted; it does nothing if the folder already exists.
            Directory.CreateDirectory(RecycleFolder);
            // ProjectDb is shared, so its current value is saved here and put back in the finally
            // block even if reading a file throws.
            string db = DbHelperSQLite.ProjectDb;
            try
            {
                foreach (string path in Directory.GetFiles(RecycleFolder, "*.tbproj"))
                {
                    // Files that fail the check or hold no detail rows are skipped, so the list
                    // can show fewer entries than the folder holds.
                    if (!DbHelperSQLite.ProjectDbIsCorrect(path))
                        continue;
                    DbHelperSQLite.ProjectDb = path;
                    List<TX_ProjectDetail> details = new BELMETRO.BLL.TX_ProjectDetail().GetModelList("");
                    if (details.Count == 0)
                        continue;
                    // Only the first detail row is used; its FilePath is set to the recycled file
                    // so restore and delete know which file to act on.
                    details[0].FilePath = path;
                    ListViewItem item = new ListViewItem(details[0].ProjectName) { Tag = details[0] };
                    item.SubItems.Add(details[0].CreateDate.ToString());
                    lvItem.Items.Add(item);
                }
            }
            finally
            {
                DbHelperSQLite.ProjectDb = db;
            }
            // Selecting the first row after each rebind gives restore and delete a target without
            // a click.
            if (lvItem.Items.Count > 0)
                lvItem.Items[0].Selected = true;
        }

        private TX_ProjectDetail Selected => lvItem.SelectedItems.Count > 0 ? lvItem.SelectedItems[0].Tag as TX_ProjectDetail : null;

        private void btnRestore_Click(object sender, EventArgs e)
        {
            TX_ProjectDetail detail = Selected;
            if (detail == null)
                return;
            // The restored file keeps its name and goes directly into myProjectFile.
            string target = FileHelper.startupPath + @"\myProjectFile\" + Path.GetFileName(detail.FilePath);
            if (File.Exists(target))
            {
                if (!TBMessage.Confirmtion("工程列表中已有同名工程文件，是否覆盖？"))
                    return;
                // closeProject and ClearPool run before the delete, and the delete comes before
                // File.Move, which fails when the target already exists.
                closeProject?.Invoke(this, e);
                DbHelperSQLite.ClearPool();
                File.Delete(target);
            }
            File.Move(detail.FilePath, target);
            resetDropItem?.Invoke(this, e);
            BindList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            TX_ProjectDetail detail = Selected;
            if (detail == null || !TBMessage.Confirmtion("彻底删除后不能还原，确定删除工程“" + detail.ProjectName + "”？"))
                return;
            DbHelperSQLite.ClearPool();
            File.Delete(detail.FilePath);
            BindList();
        }
    }
}
