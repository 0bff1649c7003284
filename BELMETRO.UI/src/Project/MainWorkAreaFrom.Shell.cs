using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.Model;
using DevComponents.Editors;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作区: opening the current project (file tree, template tree, basic info), writing the sheet back, and
    /// the helpers the other parts call.
    /// </summary>
    public partial class MainWorkAreaFrom : Form
    {
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr parent);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out Point point);

        /// <summary>A cell of a sheet (Picture bindings, collected cells).</summary>
        public class FileCell
        {
            public int Col { get; set; }
            public int Row { get; set; }
            public int Sheet { get; set; }

            /// <summary>By column, then row.</summary>
            public class CreateColComparer : IComparer<FileCell>
            {
                public int Compare(FileCell x, FileCell y) => x.Col != y.Col ? x.Col.CompareTo(y.Col) : x.Row.CompareTo(y.Row);
            }
        }

        private sealed partial class ImportPackageScope
        {
            public MainWorkAreaFrom ownerForm;
            public string path;
            public TX_ProjectFile currentFile;
        }

        private sealed partial class AutoFillCellScope
        {
            internal sealed partial class ExpressionLetterScope
            {
                public bool KeyIsLetter1(InputAutoFillParam.AutoFillParams b) => b.Key == letter.ToString();
                public bool KeyIsLetter2(InputAutoFillParam.AutoFillParams b) => b.Key == letter.ToString();
                public bool KeyIsLetter3(InputAutoFillParam.AutoFillParams b) => b.Key == letter.ToString();
            }
        }

        /// <summary>表格已修改</summary>
        public bool IsModified
        {
            get => axCell2.IsModified() == 1;
            set => axCell2.SetModified(value ? 1 : 0);
        }

        private void MainWorkAreaFrom_Load(object sender, EventArgs e)
        {
            UserInfor.CurrentUserInfor.currentMainWorkArea = this;
            InitZoomFont();
            LoadDockLayout();
            // Nothing is shown yet: the combos' settings on the blank grid are no edit of a file.
            ProjectUtils.PreSelectTreeNodeFile(null);
            axCell2.SetModified(0);
            TX_ProjectDetail project = ProjectUtils.CurrentProject;
            if (project == null)
                return;
            LoadProjectTree();
            try
            {
                treeTemplateFiles.Nodes.Clear();
                LoadTemplateTree(FileBll.GetModelList(""), treeTemplateFiles.Nodes, "");
            }
            catch (Exception)
            {
                // No template database is set: the template tree stays empty.
            }
            RefreshBasicInfos(projectBasicInfoBll.GetModelList(""), null, null);
            foreach (TX_ProjectDetail other in UserInfor.CurrentUserInfor.currentProjectList)
            {
                if (other.ProjectGuidId != project.ProjectGuidId)
                    comboOtherProject.Items.Add(new ComboItem { Text = other.ProjectName, Tag = other });
            }
            if (PathHelper.CustomTemplatePath != null)
                myTemplateCombox.Items.Add(new ComboItem { Text = PathHelper.CustomTemplatePath.Name, Tag = PathHelper.CustomTemplatePath });
            TX_MainInfo setting = CommonMethod.CurrentProjectSetting;
            if (setting != null && setting.IsAutoBackup && setting.AutoBackupTime > 0)
            {
                timerAutoBackup.Interval = setting.AutoBackupTime * 60000;
                timerAutoBackup.Start();
            }
            UpdateProjectMenuItems();
        }

        /// <summary>
        /// Loads the current project's file tree from its database, the root expanded; the file selected before
        /// (found by its Guid) is selected again, else the root.
        /// </summary>
        public void LoadProjectTree()
        {
            TX_ProjectDetail project = ProjectUtils.CurrentProject;
            ProjectUtils.ProjectDb(project.FilePath);
            ProjectBll.SetProjectDal(true);
            projectContentBll.SetProjectDal(true);
            string selected = treeProjectFiles.SelectedNode?.Name;
            treeProjectFiles.Nodes.Clear();
            LoadTree(ProjectBll.GetModelList("ProjectId = '" + project.ProjectGuidId.Replace("'", "''") + "'"), null, "", true);
            projectRootNode = treeProjectFiles.Nodes.Count > 0 ? treeProjectFiles.Nodes[0] : null;
            if (projectRootNode != null)
            {
                projectRootNode.Expand();
                TreeNode[] kept = string.IsNullOrEmpty(selected) ? new TreeNode[0] : treeProjectFiles.Nodes.Find(selected, true);
                treeProjectFiles.SelectedNode = kept.Length > 0 ? kept[0] : projectRootNode;
            }
        }

        /// <summary>
        /// Before another file is selected, the edits of the shown one are written back (where a click
        /// selects the node before NodeMouseClick runs, ExecuteUpTree_NodeMouseClick no longer sees the old node).
        /// </summary>
        private void treeProjectFiles_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            UpdateBaseCell();
        }

        /// <summary>A modified sheet is stored on closing (the tree still holds its node here, not after closing).</summary>
        private void MainWorkAreaFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            CheckAndSave();
        }

        /// <summary>
        /// Adds the files whose ParentId is parentId under tn (the tree's roots when null), in OrderId order;
        /// with create, their children too.
        /// </summary>
        private void LoadTree(List<TX_ProjectFile> modelList, TreeNode tn, string parentId, bool create)
        {
            List<TX_ProjectFile> items = modelList.FindAll(p => !p.IsDeleted && (p.ParentId ?? "") == (parentId ?? ""));
            items.Sort(new TX_ProjectFile.CreateOrderComparer());
            foreach (TX_ProjectFile item in items)
            {
                TreeNode node = new TreeNode(item.Name) { Name = item.Guid, Tag = item };
                ImageSelected(item, node);
                AddProjectNode(tn == null ? treeProjectFiles.Nodes : tn.Nodes, node);
                if (create && item.Guid != item.ParentId)
                    LoadTree(modelList, node, item.Guid, true);
            }
        }

        private void LoadTemplateTree(List<TX_TemplateFile> templates, TreeNodeCollection nodes, string parentId)
        {
            foreach (TX_TemplateFile item in templates.Where(t => !t.IsDeleted && (t.ParentId ?? "") == parentId).OrderBy(t => t.OrderId))
            {
                TreeNode node = nodes.Add(item.Guid, item.Name);
                node.Tag = item.Guid;
                LoadTemplateTree(templates, node.Nodes, item.Guid);
            }
        }

        /// <summary>The node's icon by the file's type (imageListFileIcons: 0 目录, 1 表格, 2 文档, 3 合集/专业节点, 5 其他).</summary>
        private void ImageSelected(TX_ProjectFile file, TreeNode node)
        {
            int index = 5;
            if ((file.FileType & ((int)FileType.Collection | (int)FileType.专业节点)) != 0)
                index = (int)TreeImageNodeIndex.Vol_Book_Closed;
            else if ((file.FileType & ((int)AppFileType.WORKBOOK | (int)FileType.Info)) != 0)
                index = 1;
            else if ((file.FileType & (int)AppFileType.DOCUMENT) != 0 || !string.IsNullOrEmpty(file.Extensions))
                index = 2;
            else if ((file.FileType & ((int)AppFileType.FOLDER | (int)AppFileType.PROJECT)) != 0)
                index = 0;
            if (string.IsNullOrEmpty(node.ImageKey))
                node.ImageIndex = node.SelectedImageIndex = index;
            node.ToolTipText = file.Comment;
        }

        /// <summary>Inserts the node among its siblings by OrderId.</summary>
        private void AddNodeSort(TreeNodeCollection nodes, TreeNode node)
        {
            int order = (node.Tag as TX_ProjectFile)?.OrderId ?? 0;
            int index = 0;
            while (index < nodes.Count && ((nodes[index].Tag as TX_ProjectFile)?.OrderId ?? 0) <= order)
                index++;
            nodes.Insert(index, node);
        }

        /// <summary>Writes a modified sheet back to the file shown in it.</summary>
        private void UpdateBaseCell()
        {
            SaveSheetTo(ProjectUtils.PreSelectNodeFile as TX_ProjectFile);
        }

        private void UpdateBaseCell(TreeNode node)
        {
            TX_ProjectFile shown = ProjectUtils.PreSelectNodeFile as TX_ProjectFile;
            if (node?.Tag is TX_ProjectFile file && shown != null && file.Guid == shown.Guid)
                SaveSheetTo(shown);
        }

        private void SaveSheetTo(TX_ProjectFile file)
        {
            if (file == null || axCell2.IsModified() != 1)
                return;
            projectContentBll.SetProjectDal(true);
            object buffer = null;
            axCell2.SaveToBuffer(ref buffer);
            TX_ProjectFileContent content = projectContentBll.GetModel(file.Guid, file.ProjectId);
            if (content == null)
                projectContentBll.Add(new TX_ProjectFileContent { Guid = file.Guid, ProjectId = file.ProjectId, Content = buffer as byte[] });
            else
            {
                content.Content = buffer as byte[];
                projectContentBll.Update(content);
            }
            axCell2.SetModified(0);
        }

        /// <summary>A blank sheet for a file without content; marked modified so that it is stored.</summary>
        private void CreateSheetContent()
        {
            axCell2.ResetContent();
            axCell2.SetModified(1);
        }

        private void ProjectSelect(TreeNode node, bool ensureVisible)
        {
            if (node == null)
                return;
            MethodInvoker select = () =>
            {
                treeProjectFiles.SelectedNode = node;
                if (ensureVisible)
                    node.EnsureVisible();
            };
            if (treeProjectFiles.InvokeRequired)
                treeProjectFiles.Invoke(select);
            else
                select();
        }

        /// <summary>The linked file no longer points at the deleted one.</summary>
        private void UpdateDynamicLink(TX_ProjectFile linkFile, TX_ProjectFile deleted)
        {
            if (linkFile.LinkGuid != deleted.Guid)
                return;
            linkFile.LinkGuid = string.Empty;
            ProjectBll.Update(linkFile);
        }

        /// <summary>A file imported from Excel is written back to its Excel copy on save.</summary>
        private void ExportExcelMark()
        {
            TX_ProjectFile file = treeProjectFiles.SelectedNode?.Tag as TX_ProjectFile;
            if (file != null && string.Equals(file.Extensions, ".xls", StringComparison.OrdinalIgnoreCase) && File.Exists(file.FilePath))
                axCell2.ExportExcelFile(file.FilePath);
        }

        /// <summary>Writes the file's stored basic-info values into its sheet.</summary>
        private void FillBaseDataToCell(AxCell cell, TX_ProjectFile file)
        {
            foreach (TX_CellPosition position in ProjectDetailBll.GetCellPositionList(file.Guid, file.ProjectId))
            {
                if (string.IsNullOrEmpty(position.Position) || position.Content == null)
                    continue;
                int sheet = cell.GetCurSheet(), col = 0, row = 0;
                string[] parts = position.Position.Split('\x01', '|');
                if (parts.Length == 3 && int.TryParse(parts[0], out int s) && int.TryParse(parts[1], out int c) && int.TryParse(parts[2], out int r))
                {
                    sheet = s;
                    col = c;
                    row = r;
                }
                else if (position.Position.Contains("|"))
                    cell.LabelToCellEx(position.Position, ref sheet, ref col, ref row);
                else
                    cell.LabelToCell(position.Position, ref col, ref row);
                cell.S(col, row, sheet, position.Content);
            }
        }

        /// <summary>Fills the file of the node and of its children from the other files' stored values.</summary>
        private void ThirdRecursiveFillData4OtherFiles(TreeNode node, bool setSource)
        {
            if (node == null)
                return;
            if (node.Tag is TX_ProjectFile file)
                UpdateProjectContent(file, setSource);
            foreach (TreeNode child in node.Nodes)
                ThirdRecursiveFillData4OtherFiles(child, setSource);
        }

        /// <summary>The basic-info list (treeBasicInfo), as a tree by ParentId; "(无)" first. The given items are refreshed, the other stored ones stay listed.</summary>
        private void RefreshBasicInfos(List<TX_ProjectBasicInfo> infos, object parent, object selected)
        {
            HashSet<string> given = new HashSet<string>(infos.Select(i => i.Guid));
            infos = infos.Concat(projectBasicInfoBll.GetModelList("").Where(i => !given.Contains(i.Guid))).ToList();
            treeBasicInfo.SelectedIndexChanged -= comboEdit_SelectedIndexChanged;
            ((TreeView)treeBasicInfo).Nodes.Clear();
            treeBasicInfo.Nodes.Add(nodeBasicInfoNone);
            HashSet<string> guids = new HashSet<string>(infos.Select(i => i.Guid));
            AddBasicInfoNodes(infos, treeBasicInfo.Nodes, i => string.IsNullOrEmpty(i.ParentId) || !guids.Contains(i.ParentId));
            treeBasicInfo.SelectedIndexChanged += comboEdit_SelectedIndexChanged;
        }

        private void AddBasicInfoNodes(List<TX_ProjectBasicInfo> infos, DevComponents.AdvTree.NodeCollection nodes, Func<TX_ProjectBasicInfo, bool> take)
        {
            foreach (TX_ProjectBasicInfo info in infos.Where(take).Where(i => !i.IsDeleted).OrderBy(i => i.OrderId))
            {
                DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node { Text = info.Name, Name = info.Guid, Tag = info };
                nodes.Add(node);
                AddBasicInfoNodes(infos, node.Nodes, i => i.ParentId == info.Guid);
            }
        }

        /// <summary>Binds the basic-info item picked in treeBasicInfo to the current cell ("(无)" unbinds it).</summary>
        private void comboEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(ProjectUtils.PreSelectNodeFile is TX_ProjectFile))
                return;
            TX_ProjectBasicInfo info = treeBasicInfo.SelectedNode?.Tag as TX_ProjectBasicInfo;
            UpdatePosit(this, new Event.UpdateBasicInfoEventArgs(info, info == null ? string.Empty : info.Name));
        }

        private void getAllData(TreeNode node)
        {
            if (node.Tag is TX_ProjectFile file)
                ProjectUtils.PreSelectTreeNodeFile(file);
        }

        /// <summary>Nothing to paste, import or add into: no file is selected in the project tree.</summary>
        private bool NoProjectFileSelected()
        {
            return !(treeProjectFiles.SelectedNode?.Tag is TX_ProjectFile);
        }

        /// <summary>Enables the project-tree menu items for the selected node.</summary>
        private void UpdateProjectMenuItems()
        {
            bool file = !NoProjectFileSelected() && treeProjectFiles.SelectedNode.Parent != null;
            menuItemMoveUp.Enabled = CanUpProjectNode();
            menuItemMoveDown.Enabled = CanDownProjectNode();
            menuItemCopyFile.Enabled = menuItemCut.Enabled = menuItemDeleteProject.Enabled = menuItemBatchprint.Enabled = file;
            menuItemPaste.Enabled = !NoProjectFileSelected() && CurrentState.GetClipboardNode() != null;
        }

        /// <summary>Double click: a stored document (not a sheet) opens in its own program.</summary>
        private void OpenStoredDocument(TreeNode node)
        {
            if (node.Tag is TX_ProjectFile file && (file.FileType & (int)AppFileType.WORKBOOK) == 0 && File.Exists(file.FilePath))
                TBMessage.StartTargetFile(file.FilePath);
        }

        /// <summary>The selected node has a sibling above it.</summary>
        public bool CanUpProjectNode()
        {
            return treeProjectFiles.SelectedNode?.Parent != null && treeProjectFiles.SelectedNode.PrevNode != null;
        }

        /// <summary>The selected node has a sibling below it.</summary>
        public bool CanDownProjectNode()
        {
            return treeProjectFiles.SelectedNode?.Parent != null && treeProjectFiles.SelectedNode.NextNode != null;
        }

        public void ResgisteWebNavigae()
        {
            webBrowserDownload.Navigating -= wBrower_Navigating;
            webBrowserDownload.Navigating += wBrower_Navigating;
        }

        public void RemovedWebNavigae()
        {
            webBrowserDownload.Navigating -= wBrower_Navigating;
        }

        /// <summary>Two kinds of table are checked in the other project's tree.</summary>
        private bool CheckTableType()
        {
            List<int> types = new List<int>();
            CheckedTypes(treeOtherProjectFiles.Nodes, types);
            return types.Distinct().Count() > 1;
        }

        private static void CheckedTypes(TreeNodeCollection nodes, List<int> types)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is TX_ProjectFile file)
                    types.Add(file.FileType & ((int)AppFileType.WORKBOOK | (int)AppFileType.FOLDER));
                CheckedTypes(node.Nodes, types);
            }
        }

        private void ClearSheetListInfo()
        {
            axCell1.ResetContent();
        }

        private void ResetImportedFileFlag()
        {
            CommonMethod.SelectedProject = null;
        }

        private void ClearFindList()
        {
            treeFindResults.Nodes.Clear();
        }

        private void ShowHideIndexBar()
        {
            barFind.Visible = true;
        }

        /// <summary>The file linked to a renamed file takes its name.</summary>
        private void UpdateOrInsert(TX_ProjectFile linkFile, TX_ProjectFile file)
        {
            linkFile.Name = file.Name + file.InsideName;
            ProjectBll.Update(linkFile);
            TreeNode[] nodes = treeProjectFiles.Nodes.Find(linkFile.Guid, true);
            if (nodes.Length > 0)
                nodes[0].Text = linkFile.Name;
        }

        /// <summary>Recreates the custom template from the current project.</summary>
        private void AddSelfTemplateFile(string customTemplatePath, string name, string templatePath)
        {
            new TemplateSaveScope { owner = this, rootTemplate = new TX_TemplateFile { Name = name } }.SaveAsTemplate();
        }

        private void LoadYuanDataValue()
        {
            RefreshBasicInfos(projectBasicInfoBll.GetModelList(""), null, null);
        }

        private void ProjectMouseRClick()
        {
            bool project = ProjectUtils.PreSelectNodeFile is TX_ProjectFile;
            foreach (ToolStripItem item in contextMenuCell.Items)
                item.Enabled = project;
        }

        private void TempalteMouseRClick()
        {
            if (MainModel.ProjectFileSelect is TX_TemplateFile)
                contextMenuCell.Enabled = false;
            else
                contextMenuCell.Enabled = true;
        }

        /// <summary>Shows the clicked template in the template grid.</summary>
        private void DesignTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TX_TemplateFile template = e.Node?.Tag == null ? null : FileBll.GetModel(e.Node.Tag.ToString());
            if (template == null)
                return;
            MainModel.ProjectFileSelect = template;
            ShowWorkArea(dockItemTemplateSheet, template.Content, false);
        }

        /// <summary>A downloaded project package: its files are imported under the selected file.</summary>
        private void OpenFileFromWebPath(TX_ProjectFile currentFile, string path)
        {
            new ImportPackageScope { ownerForm = this, path = path, currentFile = currentFile }.ImportFromFile();
        }

        /// <summary>Selects the file's node and shows its sheet.</summary>
        private void OpenProjectFile(TX_ProjectFile file, bool show)
        {
            TreeNode[] nodes = treeProjectFiles.Nodes.Find(file.Guid, true);
            if (nodes.Length == 0)
                return;
            treeProjectFiles.SelectedNode = nodes[0];
            if (show)
                ExecuteUpTree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(nodes[0], MouseButtons.Left, 0, 0, 0));
        }

        /// <summary>Reloads the children of the node the sheets were added to.</summary>
        private void QucikAddAfter(TreeNode node)
        {
            if (!(node?.Tag is TX_ProjectFile file))
                return;
            node.Nodes.Clear();
            LoadTree(ProjectBll.GetModelList(""), node, file.Guid, true);
            node.Expand();
        }

        private void SetButtonDataWhenUpdateData()
        {
            btnSaveAutoFill.Enabled = btnCancelAutoFill.Enabled = isEdit;
            btnDeleteAutoFill.Enabled = !string.IsNullOrEmpty(autoFillCell) || !isEdit;
        }

        private void Frm1_Layout(object sender, EventArgs e)
        {
            PerformLayout();
        }

        private void isLoaded()
        {
            axCell2.CalculateAll();
        }

        /// <summary>No sub-project is selected to download into.</summary>
        private bool selectnullJuti()
        {
            return treeProjectFiles.SelectedNode == null || treeProjectFiles.SelectedNode.Parent == null;
        }

        /// <summary>Reloads the template tree (from any thread).</summary>
        private void ReloadTemplateTree()
        {
            MethodInvoker reload = () =>
            {
                treeTemplateFiles.Nodes.Clear();
                LoadTemplateTree(FileBll.GetModelList(""), treeTemplateFiles.Nodes, "");
            };
            if (treeTemplateFiles.InvokeRequired)
                treeTemplateFiles.Invoke(reload);
            else
                reload();
        }

        /// <summary>Copies the file into the folder and gives the copy's path (null when it is missing).</summary>
        private static string G1G2(string path, string folder)
        {
            if (!File.Exists(path))
                return null;
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, Path.GetFileName(path));
            File.Copy(path, copy, true);
            return copy;
        }

        /// <summary>Batch export (Ctrl+R): the sheet files of the selected node and below, each into an Excel file in the folder ExportDirFrm gives.</summary>
        public void BatchExportFileClick(object sender, EventArgs e)
        {
            TX_ProjectFile selected = GetSelectedFile();
            ExportDirFrm form = new ExportDirFrm();
            form.DataReportHandler += args =>
            {
                List<TX_ProjectFile> sheets = new List<TX_ProjectFile>();
                if ((selected.FileType & 0x800) != 0)
                    sheets.Add(selected);
                GetBatchAllFileRecursive(sheets, selected);
                try
                {
                    foreach (TX_ProjectFile file in sheets)
                    {
                        TX_ProjectFileContent content = projectContentBll.GetModel(file.Guid, file.ProjectId);
                        if (content == null)
                            continue;
                        using (AxCell cell = new AxCell())
                        {
                            cell.ReadFromBuffer(content.Content);
                            cell.ExportExcelFile(Path.Combine(args.SavePath, file.Name + ".xls"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    TBMessage.Waring(ex.Message);
                }
            };
            using (form) form.ShowDialog();
        }

        /// <summary>图签: the text InsertSheetFootForm gives, in a new row at the foot of the current sheet.</summary>
        public void toolBarButtonSheetFoot_Click(object sender, EventArgs e)
        {
            InsertSheetFootForm form = new InsertSheetFootForm();
            form.insertSheetFoot += args =>
            {
                int sheet = axCell2.GetCurSheet(), rows = axCell2.GetRows(sheet);
                axCell2.InsertRow(rows, 1, sheet);
                axCell2.S(1, rows, sheet, args.SheetsName[0]);
            };
            using (form) form.ShowDialog();
        }
    }
}
