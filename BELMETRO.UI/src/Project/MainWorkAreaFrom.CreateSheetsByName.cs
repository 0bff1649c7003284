/*
 * Creates new sheet files in the project tree from a list of names, for administrators only. The
 * menu handler takes the selected node's TX_ProjectFile as a template and shows a name dialog.
 * Each batch of names the dialog raises goes to Create_SheetNameFrom. For each name, that method
 * saves a new file with the template's content under the template's parent, adds and selects a
 * tree node, opens the file, and replays a left click on the node. The progress dialog is advanced
 * per sheet, and auto-fill can be queued after the loop.
 */
using System;
using System.Windows.Forms;

using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using BELMETRO.Model;
using BELMETRO.Common;




namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : System.Windows.Forms.Form
    {        

        public void Create_SheetNameFrom(object sender, NewSheetEvenArgs e)
        {
            if (Session.Context.CurrentUser.IsAdmin)//只有管理员可以新建表单
            {
                // The parent is captured once, before the loop moves the selection to each new
                // node, so every new sheet goes under this same parent.
                TreeNode parentTN = treeProjectFiles.SelectedNode.Parent;

                //遍历新建所有表单
                foreach (string sheetname in e.SheetsName)
                {
                    // Progress runs 10, 20, 70, 100 for each name, so it restarts with every
                    // sheet.
                    if (progressDialog != null)
                        progressDialog.UpdateProgress(10);

                    //为表结合输入校验特殊处理
                    ProjectBll.SetProjectDal(true);

                    //再次判断指定节点是否为空 
                    if (treeProjectFiles.SelectedNode == null) return;
                    // Returning here leaves the whole method, which also skips the remaining
                    // names, the progress close and the auto-fill.
                    if (treeProjectFiles.SelectedNode.Parent == null) return; //控制是否允许添加根表单

                    // Queried again for each name, so a sheet saved in the previous pass can count
                    // toward the maximum.
                    int maxorder = ProjectBll.GetMaxOrderByProjectFile(e.ProjectFile.ParentId,
                        e.ProjectFile.ProjectId);

                    TX_ProjectFile proFile = new TX_ProjectFile();
                    proFile.Name = sheetname;   //表名
                    // If bit 128 is set, it is removed and FileType.Integrity is ORed in; for
                    // example, 129 becomes 1 | Integrity. Otherwise the template's type is kept as
                    // is.
                    proFile.FileType = (e.ProjectFile.FileType & 128) != 0 ? (e.ProjectFile.FileType - 128) | (int)FileType.Integrity : e.ProjectFile.FileType;
                    // Formatting to a string and parsing it back drops the fractional seconds from
                    // the timestamp.
                    proFile.CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss"));
                    proFile.ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss"));
                    // This new Guid is the shared key for the file row, its content row and the
                    // tree node's Name.
                    proFile.Guid = System.Guid.NewGuid().ToString();
                    proFile.ProjectId = e.ProjectFile.ProjectId;
                    proFile.ParentId = e.ProjectFile.ParentId;
                    proFile.TemplateFileId = e.ProjectFile.TemplateFileId;
                    proFile.OrderId = maxorder + 1;
                    proFile.Comment = "";

                    proFile.FileSize = e.ProjectFile.FileSize;
                    proFile.AppType = Session.Context.IsSaasMode() ? (int)ProjectFileAppType.Partition : (int)ProjectFileAppType.Unit;
                    proFile.AreaId = Session.Context.CurrentUser.CurrentAppProject.AreaId;
                    proFile.ModuleId = Session.Context.CurrentUser.CurrentAppProject.ModuleId;

                    TX_ProjectFileContent proFileCont = projectContentBll.GetModel(e.ProjectFile.Guid,
                        e.ProjectFile.ProjectId);

                    // The content is copied from the template file's content, keyed to the new
                    // file's Guid.
                    TX_ProjectFileContent proFileContEx = new TX_ProjectFileContent()
                    {
                        Guid = proFile.Guid,
                        Content = proFileCont.Content,//公式内容复制到下一层模块
                        ProjectId = proFile.ProjectId
                    };

                    if (progressDialog != null)
                        progressDialog.UpdateProgress(20);

                    // Saves the file and its content together, and passes the template Guid.
                    ProjectBll.AddWithTran(proFile, proFileContEx, e.ProjectFile.Guid);

                    if (progressDialog != null)
                        progressDialog.UpdateProgress(70);

                    TreeNode newNode = new TreeNode(proFile.Name);
                    newNode.ImageIndex = (int)(TreeImageNodeIndex.Vol_Book_Closed);
                    newNode.SelectedImageIndex = (int)(TreeImageNodeIndex.Vol_Book_Closed);
                    newNode.Name = proFile.Guid;
                    newNode.Tag = proFile;
                    TreeNode treeNode = newNode;
                    //项目管理中添加表单
                    AddProjectNode(parentTN.Nodes, treeNode);
                    // Selecting the new node makes it the selection for the next iteration's check
                    // at the top of the loop.
                    treeProjectFiles.SelectedNode = treeNode;

                    //记录此次操作 
                    axCell2.SetModified(0);

                    currTreeNode = treeNode;
                    OpenProjectFile(proFile, true);

                    if (progressDialog != null)
                        progressDialog.UpdateProgress(100);

                    // Builds a synthetic left click at (0,0) with zero clicks, so the normal click
                    // handling runs for the new node.
                    TreeNodeMouseClickEventArgs e_ex = new TreeNodeMouseClickEventArgs(treeNode, MouseButtons.Left, 0, 0, 0);
                    ExecuteUpTree_NodeMouseClick(this, e_ex);
                }

                // The dialog is closed here only when it needs a cross-thread invoke, and the
                // close is queued rather than run immediately.
                if ((this.progressDialog != null) && this.progressDialog.InvokeRequired)
                    this.progressDialog.BeginInvoke(((System.Action)(() => this.progressDialog.Close())));

                // AutoFillContent is queued on the form's thread with a null argument, after all
                // sheets exist.
                if (e.IsAutoFill)
                    this.BeginInvoke(new ActionPara(this.AutoFillContent), new Object[] { null });


            }
        }
        /// <summary>按名称新建表单: siblings of the selected file, one per name, with its content.</summary>
        private void menuItemCreateSheetsByName_Click(object sender, EventArgs e)
        {
            // Does nothing when no node is selected or its Tag is not a project file; the matched
            // file becomes the template for every new sheet.
            if (!(treeProjectFiles.SelectedNode?.Tag is TX_ProjectFile file))
                return;
            NewSheetFile form = new NewSheetFile { sheetName = "" };
            form.appendSheets += args => Create_SheetNameFrom(this, new NewSheetEvenArgs(args.SheetsName, file, false, args.IsAutoFill));
            // The form is disposed once the modal dialog closes; appendSheets can fire while the
            // dialog is open.
            using (form) form.ShowDialog();
        }
        private delegate void TreeViewCancelHandler(object p0, TreeViewCancelEventArgs p1);
        private delegate void AddTreeNodeHandler(TreeNodeCollection p0, TreeNode p1);
    }
}
