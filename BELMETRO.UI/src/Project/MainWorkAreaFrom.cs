/*
 * Manages the project-file tree of the main work area: it creates project files from templates,
 * adds sheets and placeholder nodes, deletes files, and loads the selected file into the grid.
 * File creation runs on a worker thread while a modal progress dialog is shown. The worker adds
 * rows to pendingProjectFiles and pendingFileContents and saves them in one transactional call
 * whenever a later step has to read them back. AddFileSheet builds each new file; when the
 * template has no group record yet, AddProjectFile climbs the template tree, creating missing
 * ancestor records and nodes and hanging the branch under the first existing ancestor or the
 * project root. Tree changes from the worker go through Invoke, and a simulated click on
 * ExecuteUpTree_NodeMouseClick then reloads the grid for the selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// Handler for a click on a template node. It checks the template kind and the file limit,
        /// asks for sheet names, then runs AddFileSheet on a worker thread while the progress
        /// dialog blocks this thread until the worker closes it.
        /// </summary>
        private void CallProjectFile(object sender, TreeNodeMouseClickEventArgs e)
        {
            ProjectBll.SetProjectDal(true);
            if (treeTemplateFiles.SelectedNode == null) return;
            // The template tree keeps the template's Guid as a string in each node's Tag, and
            // FileBll.GetModel resolves it to the template record.
            var templateFile = FileBll.GetModel(treeTemplateFiles.SelectedNode.Tag.ToString());
            // Continues only when FileTypeId has both the Info and the Source bit. A template with
            // only Info, or only Source, is ignored without a message.
            if ((templateFile.FileTypeId & (int)FileType.Info) == 0 || (templateFile.FileTypeId & (int) FileType.Source) == 0)
            {
                return;
            }
            // CheckIfNoCountFileAmount returns true only outside enterprise mode once the project
            // already holds 30 or more records, so the user gets a warning and nothing is created.
            if (CheckIfNoCountFileAmount())
            {
                TBMessage.Waring("免费版本最多只能创建30个文件!");
                return;
            }
            // Proposes a default name from the number of files already made from this template
            // under its "_00" group. For example, a count of 2 gives the template name followed by
            // 3.
            var countByName = ProjectBll.GetMaxCountByTemplate(templateFile.Guid + "_00", ProjectUtils.CurrentProject.ProjectGuidId);
            var sheet = new NewSheetFile {sheetName = templateFile.Name + (countByName + 1)};
            // The dialog passes the chosen names and the auto-fill flag into newSheetNames and isAutoFillNewSheets before
            // AddFileSheet reads them.
            sheet.appendSheets += form_sheetFile_appendSheets;
            using (sheet)
                if (sheet.ShowDialog() != DialogResult.OK) return;
            // While files are being added, each expanded node collapses its siblings and the other
            // roots. The handler is detached again at the end of AddFileSheet and in
            // ExecuteUpTree_NodeMouseClick.
            treeProjectFiles.AfterExpand += executeUpTree_AfterExpand;
            if (progressDialog == null) progressDialog = new ProgressDialog();
            progressDialog.Text = "添加文件";
            // AddFileSheet takes an object parameter, so it binds to ParameterizedThreadStart.
            // Start() with no argument passes null, and the method ignores that argument.
            var thread = new Thread(AddFileSheet);
            // Turns off the cross-thread check for all controls. This lets the worker read
            // treeTemplateFiles.SelectedNode and treeProjectFiles directly instead of through
            // Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
            thread.Start();
            // ShowDialog blocks here until AddFileSheet closes the dialog through BeginInvoke, on
            // success or in its catch block.
            progressDialog.ShowDialog();
            // Runs only after the worker has finished. It clears the grid's modified flag so that
            // the grid loaded for the new file is not treated as unsaved edits.
            axCell2.SetModified(0);
        }

        /// <summary>
        /// Returns false in enterprise mode without touching the database. Otherwise it opens the
        /// current project's database and compares the record count with 30: a count of 29 passes,
        /// while 30 or more blocks creation.
        /// </summary>
        private bool CheckIfNoCountFileAmount()
        {
            if (!ProjectUtils.IsEnterpriseInformation())
            {
                ProjectBll.SetProjectDal(true);
                ProjectUtils.ProjectDb(ProjectUtils.CurrentProject.FilePath);
                var recordCount = ProjectBll.GetRecordCount("");
                if (recordCount >= 30) return true;
            }
            return false;
        }

        /// <summary>
        /// Callback raised by the NewSheetFile dialog. It stores the names and the auto-fill choice
        /// in fields, because the worker thread started after the dialog closes has no other way to
        /// receive them.
        /// </summary>
        void form_sheetFile_appendSheets(NewSheetEvenArgs e)
        {
            newSheetNames = e.SheetsName;
            isAutoFillNewSheets = e.IsAutoFill;
        }

        /// <summary>
        /// Copies the basic-info list into the current project. Each item gets the project's Guid
        /// as ProjectFileId, and items whose ParentId is empty also get the current area's name
        /// added in parentheses before everything is saved in one AddList call.
        /// </summary>
        void UpdateProjectBasic()
        {
            var projectBasics = basicInfoBll.GetProjectBasicList("");
            // An empty list returns before AddList is called.
            if (projectBasics.Count == 0) return;
            for (var i = 0; i < projectBasics.Count; i++)
            {
                projectBasics[i].ProjectFileId = ProjectUtils.CurrentProject.ProjectGuidId;
                if (projectBasics[i].ParentId == "")
                    projectBasics[i].Name = projectBasics[i].Name + "(" + ProjectUtils.CurrentArea.Name + "实例)";
            }
            projectBasicInfoBll.AddList(projectBasics);
        }

        /// <summary>
        /// Worker-thread body. For each name in newSheetNames it creates a project file and its
        /// content, then either attaches the file under the template's existing group node or
        /// creates the group and climbs the tree with AddProjectFile. Finally it reloads the grid
        /// and closes the progress dialog.
        /// </summary>
        void AddFileSheet(object buttonObj)
        {
            try
            {
                // Reads the selected template again on this thread. This works because
                // CallForIllegalCrossThreadCalls checks were disabled before the thread started.
                var file = FileBll.GetModel(treeTemplateFiles.SelectedNode.Tag.ToString());
                // The tree's click handler is detached for the whole batch and reattached at the
                // end of the try block or in the catch block, so selections made while nodes are
                // inserted do not each reload the grid.
                treeProjectFiles.NodeMouseClick -= ExecuteUpTree_NodeMouseClick;
                // Starts as an empty content object. It is only read when index > 0, after being
                // replaced by the previous file's stored content.
                var fileContent = new TX_ProjectFileContent();

                // An empty newSheetNames array skips the loop, but the grid reload and the dialog
                // close below still run.
                for (var index = 0; index < newSheetNames.Length; index++)
                {
                    var sheetName = newSheetNames[index];
                    // Looks up the template's group record, keyed by template Guid +
                    // "_00". If it exists, the new file goes last, at max order + 1.
                    var nodesByTemplate = ProjectBll.GetModelByGuidAndProject(file.Guid + "_00", ProjectUtils.CurrentProject.ProjectGuidId);
                    var maxOrder = 0;
                    if (nodesByTemplate != null)
                        maxOrder =
                            ProjectBll.GetMaxOrderByProjectFile(nodesByTemplate.Guid, nodesByTemplate.ProjectId);
                    // For the second and later names, content is copied from the file made in the
                    // previous pass (workingFileNode), not from the template. That file must already be saved,
                    // which the previous pass ensured.
                    if (index > 0 && workingFileNode != null)
                    {
                        var parentNode = workingFileNode.Tag as TX_ProjectFile;
                        if (parentNode != null)
                            fileContent = projectContentBll.GetModel(parentNode.Guid, parentNode.ProjectId);
                    }
                    // Because the Source bit was required on entry, subtracting FileType.Source
                    // here clears exactly that bit before App is set. A template typed Info|Source
                    // becomes Info|App.
                    var projectFile = new TX_ProjectFile
                    {
                        Guid = CreateGUID.GetGUID(),
                        TemplateFileId = file.Guid,
                        Name = sheetName,
                        ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")),
                        IsDeleted = false,
                        FileType = (file.FileTypeId - (int) FileType.Source) | (int) FileType.App,
                        CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        Comment = file.Comment,
                        ParentId = file.Guid + "_00",
                        ProjectId = ProjectUtils.CurrentProject.ProjectGuidId,
                        OrderId = (maxOrder + 1),
                        AppType = (ProjectUtils.IsEnterpriseInformation()) ? 1 : 0,
                        AreaId = ProjectUtils.CurrentProject.AreaId,
                        ModuleId = ProjectUtils.CurrentProject.ModuleId,
                    };
                    // The first file takes the template's content. Later files in the same batch
                    // take the content copied from the file made in the previous pass.
                    var content = new TX_ProjectFileContent
                    {
                        Guid = projectFile.Guid,
                        Content = index > 0 ? fileContent.Content : file.Content,
                        ProjectId = projectFile.ProjectId,
                    };
                    // The rows are only queued here. They reach the database in AddListWithTran,
                    // either in the branch below or inside AddProjectFile.
                    pendingProjectFiles.Add(projectFile);
                    pendingFileContents.Add(content);
                    // Every project node uses its record's Guid as Name.
                    // treeProjectFiles.Nodes.Find relies on this throughout this file to locate
                    // the node of a record.
                    var node = new TreeNode(projectFile.Name)
                    {
                        Tag = projectFile,
                        ImageIndex = 4,
                        Name = projectFile.Guid
                    };
                    // Reset for each file so that AddProjectFile starts a fresh climb and does not
                    // skip attaching the new branch.
                    isAttachedToAncestor = false;
                    ImageSelected(projectFile, node);
                    node.Checked = true;
                    // workingFileNode is the newest node. The next pass copies its content, and AddProjectFile
                    // selects it when it reaches the root.
                    newNodeToSelect = node;
                    workingFileNode = node;
                    // Creates detail rows for the new file from the template's details, under the
                    // current user's Guid.
                    ProjectDetailBll.CreateFileDetailByTemplate(file.Guid, projectFile.Guid, ProjectUtils.CurrentUser.UserGuidId);
                    if (progressDialog != null) progressDialog.UpdateProgress(10);
                    // Group record found: the new node goes under the group's tree node if that
                    // node is in the tree, the queued rows are saved together, and the new node is
                    // selected.
                    if (nodesByTemplate != null)
                    {
                        foundProjectFileNode = null;
                        var findNodes = treeProjectFiles.Nodes.Find(nodesByTemplate.Guid, true);
                        if (findNodes.Length > 0)
                            AddLeafNode(findNodes[0].Nodes, node);
                        // Saving after the node is attached but before ProjectSelect means the
                        // selected file's record and content already exist when selection code
                        // reads them.
                        ProjectBll.AddListWithTran(pendingProjectFiles, pendingFileContents);
                        pendingFileContents.Clear();
                        pendingProjectFiles.Clear();
                        ProjectSelect(newNodeToSelect, true);
                    }
                    else
                    {
                        // The template has no group record yet, so one is made with Guid template
                        // Guid + "_00". form_AddNewSheet looks up the same key. Its ParentId is the
                        // parent template's Guid (a fresh GUID at the root), the Guid AddProjectFile gives its row.
                        var pNode = new TX_ProjectFile
                        {
                            Guid = file.Guid + "_00",
                            TemplateFileId = file.Guid,
                            Name = file.Name,
                            ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")),
                            IsDeleted = false,
                            FileType = file.FileTypeId,
                            CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            Comment = file.Comment,
                            ParentId = treeTemplateFiles.SelectedNode.Parent == null ? CreateGUID.GetGUID() : treeTemplateFiles.SelectedNode.Parent.Name,
                            ProjectId = ProjectUtils.CurrentProject.ProjectGuidId,
                            OrderId = file.OrderId,
                            AppType = (ProjectUtils.IsEnterpriseInformation()) ? 1 : 0,
                            AreaId = ProjectUtils.CurrentProject.AreaId,
                            ModuleId = ProjectUtils.CurrentProject.ModuleId,
                        };
                        var pContent = new TX_ProjectFileContent
                        {
                            Guid = pNode.Guid,
                            Content = file.Content,
                            ProjectId = projectFile.ProjectId,
                        };

                        // Both data objects are set to the project database before the ancestor
                        // climb, which mixes reads and transactional writes.
                        projectContentBll.SetProjectDal(true);
                        ProjectBll.SetProjectDal(true);
                        pendingProjectFiles.Add(pNode);
                        pendingFileContents.Add(pContent);
                        ProjectDetailBll.CreateFileDetailByTemplate(file.Guid, pNode.Guid, ProjectUtils.CurrentUser.UserGuidId);
                        // A tree node for the new group, holding the new file node as its only
                        // child. AddProjectFile then hangs this whole branch in the tree.
                        var pTreeNode = new TreeNode(file.Name) {Tag = pNode, Name = pNode.Guid};
                        ImageSelected(pNode, pTreeNode);
                        isAttachedToAncestor = false;
                        pTreeNode.Nodes.Add(node);
                        // Starts the climb from the selected template node with the group record
                        // as the link. Its ParentId decides the Guid of the next ancestor to
                        // create.
                        AddProjectFile(treeTemplateFiles.SelectedNode, pNode, pTreeNode, true);

                    }
                }

                // Clicks the current selection by code so the grid reloads once for the whole
                // batch. Zero coordinates get past the bounds check in
                // ExecuteUpTree_NodeMouseClick. It runs on the UI thread, while the progress dialog is still up.
                Invoke(new Action(() =>
                {
                    axCell2.SetModified(0);
                    var e = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
                    ExecuteUpTree_NodeMouseClick(this, e);
                    axCell2.Focus();
                    axCell2.MoveToCell(1, 1);
                }));
                // Detaches the collapse-on-expand behaviour that CallProjectFile attached for this
                // batch.
                treeProjectFiles.AfterExpand -= executeUpTree_AfterExpand;
                // The dialog is closed only through BeginInvoke when this runs off its thread. The
                // UpdateProgress(100) and Close calls are queued onto the thread that shows the
                // dialog.
                if (progressDialog != null && progressDialog.InvokeRequired)
                {
                    progressDialog.BeginInvoke(new Action(() =>
                    {
                        progressDialog.UpdateProgress(100);
                        progressDialog.Close();
                    }));
                }
                // Auto-fill is queued on the form's thread with a null argument, so it runs after
                // this worker has reattached the click handler and finished.
                if (isAutoFillNewSheets)
                {
                    BeginInvoke(new ActionPara(AutoFillContent), new object[] { null });
                }
                treeProjectFiles.NodeMouseClick += ExecuteUpTree_NodeMouseClick;
            }
            catch (Exception ex)
            {
                // On any failure, the click handler is restored and the dialog closed so that
                // CallProjectFile returns. Rows still queued are dropped and are not saved later
                // by another batch.
                treeProjectFiles.NodeMouseClick += ExecuteUpTree_NodeMouseClick;
                progressDialog.BeginInvoke(new Action(progressDialog.Close));
                TBMessage.Waring(ex.Message);
                pendingProjectFiles.Clear();
                pendingFileContents.Clear();
            }
        }

        /// <summary>
        /// Walks up the template tree from nd, one level per call. Each template ancestor gets a
        /// project record and a tree node, and linkNode is hung under it. Pending rows in pendingProjectFiles/pendingFileContents
        /// are saved before any record is looked up or updated.
        /// </summary>
        void AddProjectFile(TreeNode nd, TX_ProjectFile linkNode, TreeNode leafNode, bool isAppendBrother)
        {
            // Each level of the recursion selects the project data layer again before its lookups.
            ProjectBll.SetProjectDal(true);
            if (nd.Parent == null)
            {
                // At the root, linkNode is the top record of the new branch. If it is not yet in
                // the database, the queued rows are saved first and it is read back, so the Update
                // below works on a stored row.
                var link = ProjectBll.GetModelByGuidAndProject(linkNode.Guid, linkNode.ProjectId);
                if (link == null)
                {
                    ProjectBll.AddListWithTran(pendingProjectFiles, pendingFileContents);
                    pendingFileContents.Clear();
                    pendingProjectFiles.Clear();
                    link = ProjectBll.GetModelByGuidAndProject(linkNode.Guid, linkNode.ProjectId);
                }
                // isAttachedToAncestor is false until an existing ancestor node has taken the leaf. After that, the
                // calls only climb to the root to restore the selection.
                if (!isAttachedToAncestor)
                {
                    // A branch that reached the root without meeting an existing ancestor is hung
                    // under the project itself: its ParentId becomes the project's Guid and its
                    // node goes under projectRootNode.
                    link.ParentId = ProjectUtils.CurrentProject.ProjectGuidId;
                    ProjectBll.Update(link);
                    leafNode.Tag = link;
                    // The insert position comes from GetNewSiblingOrder. For example, two existing
                    // root children with the same OrderId put the new branch at index 2, limited
                    // to the current child count.
                    AddLeafNode(projectRootNode.Nodes, leafNode, GetNewSiblingOrder(projectRootNode, linkNode.OrderId));
                }
                if (progressDialog != null) progressDialog.UpdateProgress(60);
                // Every completed climb ends here and selects workingFileNode, the newest file
                // node of the batch.
                ProjectSelect(workingFileNode, true);
                return;
            }
            // The parent template node's Tag holds the parent template's Guid. The project record
            // for that level is looked up with this Guid as its key.
            var templateFile = FileBll.GetModel(nd.Parent.Tag.ToString());
            var projectFile = ProjectBll.GetModel(templateFile.Guid, ProjectUtils.CurrentProject.ProjectGuidId);
            // An ancestor record already exists, so the leaf goes under its tree node. From here
            // on isAttachedToAncestor is true and later levels add no more nodes.
            if (projectFile != null && !isAttachedToAncestor && isAppendBrother)
            {
                foundProjectFileNode = null;
                var found = treeProjectFiles.Nodes.Find(projectFile.Guid, true);
                existingAncestorNode = found.Length > 0 ? found[0] : null;
                // If the record exists but has no tree node, nothing is attached at this level.
                // The else branch below is also skipped, because projectFile is not null, and the
                // climb continues with the found record.
                if (existingAncestorNode != null)
                {
                    ProjectBll.AddListWithTran(pendingProjectFiles, pendingFileContents);
                    pendingFileContents.Clear();
                    pendingProjectFiles.Clear();
                    isAttachedToAncestor = true;
                    newNodeToSelect = leafNode;
                    // Re-parents the top of the new branch to the found ancestor and stores the
                    // change before its node is inserted there.
                    linkNode.ParentId = projectFile.Guid;
                    ProjectBll.Update(linkNode);
                    leafNode.Tag = linkNode;
                    AddLeafNode(existingAncestorNode.Nodes, leafNode, GetNewSiblingOrder(existingAncestorNode, linkNode.OrderId));
                }
            }
            else if (projectFile == null)
            {
                // The new ancestor takes linkNode.ParentId (its template's Guid, or a fresh GUID at the
                // root) as its Guid, so the lookup above finds it for the next template of the folder.
                // A child created with ParentId X gets an ancestor whose Guid is X.
                projectFile = new TX_ProjectFile
                {
                    TemplateFileId = templateFile.Guid,
                    Name = templateFile.Name,
                    ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")),
                    IsDeleted = false,
                    AppType = (ProjectUtils.IsEnterpriseInformation()) ? 1 : 0,
                    AreaId = ProjectUtils.CurrentProject.AreaId,
                    ModuleId = ProjectUtils.CurrentProject.ModuleId,
                    FileType = (templateFile.FileTypeId & ~(int) FileType.Source) | (int) FileType.App,
                    CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    Comment = templateFile.Comment,
                    ParentId = nd.Parent.Parent == null ? CreateGUID.GetGUID() : nd.Parent.Parent.Name,
                    ProjectId = ProjectUtils.CurrentProject.ProjectGuidId,
                    OrderId = templateFile.OrderId,
                    Guid = linkNode.ParentId,
                };
                // Detail rows are copied only for ancestor templates with the Info bit. Plain
                // folder-like templates get a record and content but no details.
                if ((templateFile.FileTypeId & (int)FileType.Info) != 0)
                    ProjectDetailBll.CreateFileDetailByTemplate(templateFile.Guid, projectFile.Guid, ProjectUtils.CurrentUser.UserGuidId);
                var content = new TX_ProjectFileContent
                {
                    Guid = projectFile.Guid,
                    Content = templateFile.Content,
                    ProjectId = projectFile.ProjectId,
                };
                if (progressDialog != null) progressDialog.UpdateProgress(40);
                pendingFileContents.Add(content);
                pendingProjectFiles.Add(projectFile);
                // The new ancestor is saved at once, together with anything still queued, because
                // the next level's GetModel must be able to find it.
                ProjectBll.AddListWithTran(pendingProjectFiles, pendingFileContents);
                pendingFileContents.Clear();
                pendingProjectFiles.Clear();
            }

            // After attachment, the recursion passes existingAncestorNode only to keep climbing.
            // At the root, the isAttachedToAncestor check stops any further attachment, and the
            // method just selects the node.
            if (isAttachedToAncestor)
            {
                AddProjectFile(nd.Parent, projectFile, existingAncestorNode, isAppendBrother);
            }
            else
            {
                // With isAppendBrother false and no attachment, the climb stops at this level
                // without reaching the root and without selecting anything.
                if (isAppendBrother)
                {
                    // Wraps the branch built so far in a node for this ancestor. Its position
                    // among that node's children comes from GetNewSiblingOrder, and the wrapped
                    // node becomes the leaf for the next level up.
                    var nodeLeaf = new TreeNode(projectFile.Name) {Tag = projectFile, Name = projectFile.Guid};
                    ImageSelected(projectFile, nodeLeaf);
                    AddLeafNode(nodeLeaf.Nodes, leafNode, GetNewSiblingOrder(nodeLeaf, linkNode.OrderId));
                    AddProjectFile(nd.Parent, projectFile, nodeLeaf, true);
                }
            }
        }

        /// <summary>
        /// Insert index is the number of records under this node's record that share orderId (two
        /// such siblings give index 2), at most the node's child count. Returns 0 when the tag is not
        /// a TX_ProjectFile or nothing matches.
        /// </summary>
        int GetNewSiblingOrder(TreeNode leafNode, int orderId)
        {
            // The node's Tag must be a project record. Nodes without one, such as placeholders,
            // give index 0.
            var nodeTemplate = leafNode.Tag as TX_ProjectFile;
            var siblingNewOrder = 0;
            if (nodeTemplate == null) return siblingNewOrder;
            // The filter counts records under the node's record that have a positive FileType and
            // the same OrderId. Single quotes in the Guids are doubled before they are put in the
            // SQL text.
            var siblingNodesByOrder = ProjectBll.GetModelList("FileType > 0 AND ParentId = '" + (nodeTemplate.Guid ?? "").Replace("'", "''") +
                      "' AND ProjectId = '" + (nodeTemplate.ProjectId ?? "").Replace("'", "''") +
                      "' AND OrderId = " + orderId + "");
            siblingNewOrder = siblingNodesByOrder.Count > 0 ? siblingNodesByOrder.Count : siblingNewOrder;
            return Math.Min(siblingNewOrder, leafNode.Nodes.Count);
        }

        /// <summary>
        /// Adds a node through treeProjectFiles.Invoke when called from the worker thread. Invoke
        /// waits, so the node is in the tree when this returns.
        /// </summary>
        void AddProjectNode(TreeNodeCollection nodes, TreeNode upNode)
        {
            if (treeProjectFiles.InvokeRequired)
            {
                AddTreeNodeHandler insertData = (nodeCollection, node) => nodeCollection.Add(node);
                treeProjectFiles.Invoke(insertData, new object[] {nodes, upNode});
            }
            else
            {
                nodes.Add(upNode);
            }
        }

        /// <summary>
        /// Appends the node and selects it. From the worker thread, both steps are sent to the UI
        /// thread one after the other and wait for completion.
        /// </summary>
        void AddLeafNode(TreeNodeCollection nodes, TreeNode leafNode)
        {
            if (treeProjectFiles.InvokeRequired)
            {
                AddTreeNodeHandler insertData = (nodeCollection, node) => nodeCollection.Add(node);
                treeProjectFiles.Invoke(insertData, new object[] {nodes, leafNode});
                treeProjectFiles.Invoke(new Action(() => { treeProjectFiles.SelectedNode = leafNode; }));
            }
            else
            {
                nodes.Add(leafNode);
                treeProjectFiles.SelectedNode = leafNode;
            }
        }

        /// <summary>
        /// Same as the overload above, but inserts at index. Insert needs index to be between 0 and
        /// the collection's count, which GetNewSiblingOrder's Math.Min keeps for the collections it
        /// measured.
        /// </summary>
        void AddLeafNode(TreeNodeCollection nodes, TreeNode leafNode, int index)
        {
            if (treeProjectFiles.InvokeRequired)
            {
                AddTreeNodeHandler insertData = (nodeCollection, node) => nodeCollection.Insert(index, node);
                treeProjectFiles.Invoke(insertData, new object[] {nodes, leafNode});
                treeProjectFiles.Invoke(new Action(() => { treeProjectFiles.SelectedNode = leafNode; }));
            }
            else
            {
                nodes.Insert(index, leafNode);
                treeProjectFiles.SelectedNode = leafNode;
            }
        }

        /// <summary>
        /// Depth-first search whose result is kept in foundProjectFileNode. Callers must set foundProjectFileNode to null first, or
        /// the previous match comes back without any search. Once foundProjectFileNode is set, every level stops.
        /// Returns null when nothing matches.
        /// </summary>
        TreeNode FindProjectFile(TreeNodeCollection nodes, TX_ProjectFile node)
        {
            // The search itself reads only the tree. Each recursive call also selects the project
            // data layer again.
            ProjectBll.SetProjectDal(true);
            for (var i = 0; i < nodes.Count; i++)
            {
                var item = nodes[i];
                if (item.Tag != null)
                {
                    var file = item.Tag as TX_ProjectFile;
                    if (file != null && file.Guid == node.Guid)
                    {
                        // Matches by the Guid of the record in Tag, not by node Name. Nodes whose
                        // Tag is not a TX_ProjectFile are skipped, but their children are still
                        // searched.
                        foundProjectFileNode = nodes[i];
                        break;
                    }
                }
                if (foundProjectFileNode != null)
                    break;
                FindProjectFile(nodes[i].Nodes, node);
            }
            return foundProjectFileNode;
        }

        /// <summary>
        /// Click handler, also called by code with coordinates (0,0). It saves the grid of the
        /// previous file if it was modified, then shows the clicked file: a sheet, a collection
        /// summary, or an empty grid.
        /// </summary>
        void ExecuteUpTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!e.Node.Bounds.Contains(e.Location) && e.X != 0 && e.Y != 0) return;
            // The basic-info handler is taken off AfterSelect before this handler's own selection
            // work.
            treeProjectFiles.AfterSelect -= tvBasicInfo_NodeMouseClick;
            ProjectBll.SetProjectDal(true);
            projectContentBll.SetProjectDal(true);
            // Opens the current project's database file before any record or content is read.
            ProjectUtils.ProjectDb(ProjectUtils.CurrentProject.FilePath);
            try
            {
                var node = e.Node.Tag as TX_ProjectFile;
                if (node != null)
                {
                    // Stores the node's tree path on the record before it is passed to
                    // SetStatusLabel.
                    node.NodePath = e.Node.FullPath;
                    if (SetStatusLabel != null)
                        SetStatusLabel(node);
                }
                // Unsaved grid edits are written back only when the recorded previous file is
                // still the tree's selected node, matched by its Guid and the node's Name.
                if (axCell2.IsModified() == 1)
                {
                    var preSelectedNode = (ProjectUtils.PreSelectNodeFile) as TX_ProjectFile;
                    if (preSelectedNode != null)
                    {
                        if (treeProjectFiles.SelectedNode != null && preSelectedNode.Guid == treeProjectFiles.SelectedNode.Name)
                        {
                            if (treeProjectFiles.SelectedNode != e.Node ||
                                treeProjectFiles.SelectedNode == e.Node)
                            {
                                UpdateBaseCell(treeProjectFiles.SelectedNode);
                            }
                        }
                    }
                }
                // Any node with the Info or workbook bit loads its sheet, with the example sheet from the
                // template when one exists.
                if (node != null && ((node.FileType & ((int)FileType.Info | (int)AppFileType.WORKBOOK)) != 0 || ((node.FileType & (int)FileType.App) != 0 && (node.FileType & (int)FileType.Source) != 0 && (node.FileType & (int)FileType.Info) != 0)))
                    {
                        // Loads the file's stored sheet and, separately, the template's content
                        // into the example grid, found by the record's TemplateFileId.
                        var content = projectContentBll.GetModel(node.Guid, ProjectUtils.CurrentProject.ProjectGuidId);
                        var exampleByFileType = FileBll.GetModelList("Guid = '" + (node.TemplateFileId ?? "").Replace("'", "''") + "'");
                        if (exampleByFileType.Count > 0)
                            axCellExample.ReadFromBuffer(exampleByFileType[0].Content);
                        if (content?.Content == null)
                        {
                            CreateSheetContent();
                            ProjectUtils.PreSelectTreeNodeFile(node);
                            UpdateBaseCell();
                            if (initialControlStatus != null) initialControlStatus(this, e);
                            // The sheet just stored is what is shown.
                            content = projectContentBll.GetModel(node.Guid, ProjectUtils.CurrentProject.ProjectGuidId);
                        }
                        // The last argument tells ShowWorkArea whether an example template was
                        // found.
                        ShowWorkArea(dockItemProjectSheet, content?.Content, exampleByFileType.Count > 0);
                    }
                    else if (node != null && (node.FileType & (int)FileType.Collection) != 0)
                    {
                        // The shared builder is cleared and refilled, so the label shows only the
                        // clicked collection's name, creation time and description.
                        collectionInfoBuilder.Remove(0, collectionInfoBuilder.Length);
                        collectionInfoBuilder.AppendLine("集合名称:" + node.Name);
                        collectionInfoBuilder.AppendLine();
                        collectionInfoBuilder.AppendLine("创建时间:" + node.CreateDate);
                        collectionInfoBuilder.AppendLine();
                        collectionInfoBuilder.AppendLine("集合描述:" + node.Comment);
                        labelCollectionInfo.Text = collectionInfoBuilder.ToString();
                        ShowWorkArea(dockItemCollection, null, false);
                    }
                    else
                        {
                        // Nodes with no record, or with neither a sheet nor a collection type,
                        // leave an empty grid.
                        axCell2.ResetContent();
                    }
                // The clicked file becomes the previous selection for the next click's save check.
                // The grid is then written back through UpdateBaseCell and the
                // initialControlStatus listeners are notified.
                ProjectUtils.PreSelectTreeNodeFile(node);
                UpdateBaseCell();
                if (initialControlStatus != null) initialControlStatus(this, e);
            }
            catch (Exception ex)
            {
                // Errors during loading are shown as a warning, and the AfterExpand detach below
                // still runs.
                TBMessage.Waring(ex.Message);
            }
            treeProjectFiles.AfterExpand -= executeUpTree_AfterExpand;
        }

        void SuspendControlDrawing(Control control)
        {
            // Sends message 11 to the control's window handle with 0 as the third argument.
            // ResumeControlDrawing sends the same message with 1.
            SendMessage(control.Handle, 11, 0, IntPtr.Zero);
        }

        void ResumeControlDrawing(Control control)
        {
            SendMessage(control.Handle, 11, 1, IntPtr.Zero);
        }

        /// <summary>
        /// Keeps a single open path while it is attached. Expanding a node collapses its siblings,
        /// then walks up to that node's root and collapses every other root.
        /// </summary>
        void executeUpTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            var childNode = e.Node;

            // 折叠兄弟节点
            if (childNode.Parent != null)
            {
                foreach (TreeNode parentNode in childNode.Parent.Nodes)
                    if (childNode != parentNode) parentNode.Collapse();
            }

            // 折叠其他根节点
            while (childNode.Parent != null)
                childNode = childNode.Parent;
            foreach (TreeNode rootNode in treeProjectFiles.Nodes)
                if (childNode != rootNode) rootNode.Collapse();
        }

        /// <summary>
        /// Saves the current grid into its node before raising newProjectEvent.
        /// </summary>
        public void menuItemAddProject_Click(object sender, EventArgs e)
        {
            // The current grid is saved before listeners of newProjectEvent act, so their work
            // starts from stored content.
            if (treeProjectFiles.SelectedNode != null)
                UpdateBaseCell(treeProjectFiles.SelectedNode);
            if (newProjectEvent != null)
                newProjectEvent(this, e);
        }

        /// <summary>
        /// Deletes the selected file after confirmation. Dynamic-union files are also unlinked from
        /// their linked file, and when the parent record's FileType equals 2097152, that parent is
        /// deleted instead of the selected file.
        /// </summary>
        public void menuItemDeleteProject_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectBll.SetProjectDal(true);
                // Root nodes, and an empty selection, cannot be deleted.
                if (treeProjectFiles.SelectedNode == null || treeProjectFiles.SelectedNode.Parent == null)
                    return;
                if (!TBMessage.Confirmtion())
                    return;
                WaitingForm.Show(this, "请稍候...");

                var proFile = treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;
                if (proFile == null) return;
                var projectnodes = treeProjectFiles.SelectedNode.Parent == null
                                       ? treeProjectFiles.Nodes
                                       : treeProjectFiles.SelectedNode.Parent.Nodes;

                // Two lookups decide the path: the record named by the file's LinkGuid, and the
                // record of its parent.
                var linkProjectFile = ProjectBll.GetModelByGuidAndProject(proFile.LinkGuid, proFile.ProjectId);
                var parentProjectFile = ProjectBll.GetModelByGuidAndProject(proFile.ParentId, proFile.ProjectId);
                if (linkProjectFile != null)
                {
                    // A dynamic-union file with a linked record is deleted, the linked record is
                    // updated through UpdateDynamicLink, and the link table in the linked record's
                    // parent node is rebuilt.
                    if ((proFile.FileType & (int) FileType.DynamicUnion) != 0 && linkProjectFile != null)
                    {
                        DeleteProject(projectnodes, proFile);
                        UpdateDynamicLink(linkProjectFile, proFile);
                        var findNode = treeProjectFiles.Nodes.Find(linkProjectFile.ParentId, true);
                        if (findNode.Length > 0)
                            UpdateDynamicLinkOrder(findNode[0], linkProjectFile);
                    }
                    else
                    {
                        // In this case the parent's node is found by Guid and selected first,
                        // because DeleteProject removes the selected node. The removal then
                        // happens in the collection of that node's parent.
                        if (parentProjectFile != null && parentProjectFile.FileType == 2097152)
                        {
                            if (treeProjectFiles.SelectedNode.Parent != null)
                            {
                                var executeUpNodes = treeProjectFiles.Nodes.Find(parentProjectFile.Guid, true);
                                if (executeUpNodes.Length > 0)
                                {
                                    treeProjectFiles.SelectedNode = executeUpNodes[0];
                                    DeleteProject(treeProjectFiles.SelectedNode.Parent.Nodes, parentProjectFile);
                                }
                            }
                        }
                        else 
                            DeleteProject(projectnodes, proFile);
                    }
                }
                else
                {
                    // Same rule as above for files without a linked record: the parent record with
                    // FileType 2097152 is deleted in place of the selected file.
                    if (parentProjectFile != null && parentProjectFile.FileType == 2097152)
                    {
                        if (treeProjectFiles.SelectedNode.Parent != null)
                        {
                            var executeUpNodes = treeProjectFiles.Nodes.Find(parentProjectFile.Guid, true);
                            if (executeUpNodes.Length > 0)
                            {
                                treeProjectFiles.SelectedNode = executeUpNodes[0];
                                DeleteProject(treeProjectFiles.SelectedNode.Parent.Nodes, parentProjectFile);
                            }
                        }
                    }
                    else
                        DeleteProject(projectnodes, proFile);
                   
                }
                // The waiting form is hidden on the normal path and again in the catch block when
                // a step throws.
                WaitingForm.Hide(this);
            }
            catch (Exception ex)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the link table stored in a node's sheet. The table's layout comes from XML
        /// "Att" entries in the note of cell (0,0,0); every row is cleared, and one row is then
        /// written per child node, up to the table's row count, before the sheet is saved back.
        /// </summary>
        void UpdateDynamicLinkOrder(TreeNode currentNode, TX_ProjectFile currentProjectFile)
        {
            var projectFileContent = projectContentBll.GetModel(currentNode.Name, ProjectUtils.CurrentProject.ProjectGuidId);
            if (projectFileContent == null)
                return;
            // One off-screen grid control is reused between calls and is created again only if it
            // is missing or has been disposed.
            if (axCellBuffer == null || axCellBuffer.IsDisposed) axCellBuffer = new AxCELL50Lib.AxCell();
            axCellBuffer.ReadFromBuffer(projectFileContent.Content);
            var commentText = axCellBuffer.GetCellNote(0, 0, 0);
            var xmlAttributes = XmlHelper.GetNodeList(commentText, "Att");
            var attributeDic = new Dictionary<string, string>();
            foreach (XmlNode xmlNode in xmlAttributes)
            {
                // Attributes are keyed by their Name value, and the first entry wins when a name
                // repeats.
                if (xmlNode.Attributes != null && !attributeDic.ContainsKey(xmlNode.Attributes["Name"].Value))
                    attributeDic.Add(xmlNode.Attributes["Name"].Value, xmlNode.Attributes["Value"].Value);
            }
            var cellRow = 0;
            var cellCol = 0;
            var sheetNum = 0;
            string attributeStartRow;
            attributeDic.TryGetValue("StartRow", out attributeStartRow);
            string attributeColumn;
            attributeDic.TryGetValue("ColumnType", out attributeColumn);
            string attributeEndRow;
            attributeDic.TryGetValue("EndRow", out attributeEndRow);
            string attributeCount;
            attributeDic.TryGetValue("Count", out attributeCount);
            string attributeOrder;
            attributeDic.TryGetValue("Order", out attributeOrder);
            string attributeName;
            attributeDic.TryGetValue("Name", out attributeName);
            var startRow = 0;
            var endRow = 0;
            // These two calls set endRow to the row of the StartRow label and startRow to the row
            // of the EndRow label. For example, labels on rows 5 and 9 give rowCount 9 - 5 + 1 =
            // 5, covering rows 5 to 9.
            axCellBuffer.LabelToCellEx(attributeStartRow, ref sheetNum, ref cellCol, ref endRow);
            axCellBuffer.LabelToCellEx(attributeEndRow, ref sheetNum, ref cellCol, ref startRow);
            var rowCount = startRow - endRow + 1;
            // Each row of the range is reset: text cells become empty and the count column gets a
            // formula.
            for (var i = 0; i < rowCount; i++)
            {
                // Each label is resolved again before writing, so cellCol and sheetNum point at
                // that label's column. The row comes from endRow + i.
                axCellBuffer.LabelToCellEx(attributeStartRow, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, ""); //起始行号
                axCellBuffer.LabelToCellEx(attributeColumn, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, ""); //对应栏名
                axCellBuffer.LabelToCellEx(attributeCount, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, "=RowCount*(行数-1)"); //行数公式
                axCellBuffer.LabelToCellEx(attributeOrder, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, ""); //栏序编号
                axCellBuffer.LabelToCellEx(attributeName, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, ""); //栏位含义
            }
            // Children beyond rowCount are not written. With 5 rows and 7 child nodes, only the
            // first 5 appear in the table.
            for (var i = 0; i < currentNode.Nodes.Count; i++)
            {
                if (i >= rowCount)
                {
                    break;
                }
                var vrn = currentNode.Nodes[i].Tag as TX_ProjectFile;
                if (vrn == null)
                    continue;
                // Counts records whose ParentId is the child's LinkGuid and whose FileType passes
                // the bit-mask test, and writes that count into the row.
                var childrenList = ProjectBll.GetModelList("FileType&2097154=2097152 AND ParentId = '" + (vrn.LinkGuid ?? "").Replace("'", "''") + "'");
                axCellBuffer.LabelToCellEx(attributeStartRow, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, (i + 1).ToString());
                axCellBuffer.LabelToCellEx(attributeColumn, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, vrn.Name); //对应栏名
                axCellBuffer.LabelToCellEx(attributeCount, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, childrenList.Count.ToString()); //行数公式
                axCellBuffer.LabelToCellEx(attributeOrder, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, "=RowCount*(行数-1)");
                axCellBuffer.LabelToCellEx(attributeName, ref sheetNum, ref cellCol, ref cellRow);
                axCellBuffer.S(cellCol, endRow + i, sheetNum, currentProjectFile.InsideName);
            }
            // SaveToBuffer fills the object with the sheet's bytes, and the cast back to byte[]
            // replaces the stored content before the update.
            object buffer = null;
            axCellBuffer.SaveToBuffer(ref buffer);
            projectFileContent.Content = buffer as byte[];
            projectContentBll.Update(projectFileContent);
        }

        /// <summary>
        /// Removes the file from the tree and the database: its record, its detail rows, its
        /// content, any file on disk together with its folder, and the records under it by parent.
        /// It then unlinks dynamic-union files below it and reloads the grid for the new selection.
        /// </summary>
        void DeleteProject(TreeNodeCollection projectnodes, TX_ProjectFile proFile)
        {
            ProjectUtils.ProjectDb(ProjectUtils.CurrentProject.FilePath);
            ProjectBll.SetProjectDal(true);
            // Removes treeProjectFiles.SelectedNode, not the node of proFile. Callers must select the matching
            // node first.
            var deletedNode = treeProjectFiles.SelectedNode;
            projectnodes.Remove(treeProjectFiles.SelectedNode);
            ProjectBll.Delete(proFile.Guid, proFile.ProjectId);
            foreach (var detail in ProjectDetailBll.GetModelList("ProjectFileGuid='" + proFile.Guid.Replace("'", "''") + "'"))
                ProjectDetailBll.Delete(detail.Id);
            projectContentBll.Delete(proFile.Guid, proFile.ProjectId);
            // Directory.Delete without the recursive flag removes the file's folder only when it
            // is empty after the file is deleted; otherwise it throws.
            if (File.Exists(proFile.FilePath))
            {
                File.Delete(proFile.FilePath);
                Directory.Delete(Path.GetDirectoryName(proFile.FilePath));
            }
            ProjectBll.DeleteListByParent(proFile.Guid, proFile.ProjectId);
            // The removed node keeps its children, so the records deleted by parent can still be
            // walked for unlinking.
            if (deletedNode != null)
                foreach (TreeNode below in deletedNode.Nodes)
                    UnlinkDeleted(below);
            // The tree picks a new selection after the removal, and a simulated click with zero
            // coordinates loads it into the grid.
            if (treeProjectFiles.SelectedNode == null) return;
            var nodeProject = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
            ExecuteUpTree_NodeMouseClick(this, nodeProject);
        }

        /// <summary>
        /// For each deleted dynamic-union file below a deleted one: its linked file no longer points
        /// at it and the link table of the linked file's parent is refilled.
        /// </summary>
        void UnlinkDeleted(TreeNode node)
        {
            var file = node.Tag as TX_ProjectFile;
            // Only nodes with a record carrying the DynamicUnion bit and a LinkGuid that resolves
            // to a record are unlinked. Other nodes are skipped, but their children are still
            // visited.
            var link = file == null || (file.FileType & (int)FileType.DynamicUnion) == 0 ? null : ProjectBll.GetModelByGuidAndProject(file.LinkGuid, file.ProjectId);
            if (link != null)
            {
                UpdateDynamicLink(link, file);
                var findNode = treeProjectFiles.Nodes.Find(link.ParentId, true);
                if (findNode.Length > 0)
                    UpdateDynamicLinkOrder(findNode[0], link);
            }
            foreach (TreeNode child in node.Nodes)
                UnlinkDeleted(child);
        }

        /// <summary>
        /// Opens the dialog for adding sheets to the previously selected file, after the same
        /// file-limit check and after saving the current grid.
        /// </summary>
        public void menuItemAddProjectFile_Click(object sender, EventArgs e)
        {
            if (CheckIfNoCountFileAmount())
            {
                TBMessage.Waring(" 免费版本最多只能创建30个文件! ");
                return;
            }
            if (treeProjectFiles.SelectedNode != null)
                UpdateBaseCell(treeProjectFiles.SelectedNode);
            // Without a previously selected file the dialog has nothing to work on, so nothing is
            // shown.
            if (ProjectUtils.PreSelectNodeFile == null) return;
            var sheet = new NewSheetFile((ProjectUtils.PreSelectNodeFile as TX_ProjectFile));
            sheet.AddNewSheet += form_AddNewSheet;
            using (sheet) sheet.ShowDialog();
        }

        /// <summary>
        /// Adds one blank sheet file on a worker thread while the progress dialog blocks this
        /// thread. The version string depends on the prepared file's FileTypeId (33 and 17 have
        /// their own), and a sheet-adding delegate bound to the current project and selection is
        /// used.
        /// </summary>
        public void form_AddNewBlankSheet(NewSheetEvenArgs e)
        {
            if (progressDialog == null)
                progressDialog = new ProgressDialog();
            var thread = new Thread(delegate()
            {
                var file = e.PerpareFile;
                var sheetNum = e.SheetIndex;
                // progressDialog is created on this thread before the worker starts and is shown
                // just after Start, so the worker can report progress at once.
                progressDialog.UpdateProgress(0);
                var ver = "2.0.0.3.1.6";
                if (e.PerpareFile.FileTypeId == 33)
                    ver = "1.0.0.3.1.6";
                else if (e.PerpareFile.FileTypeId == 17)
                {
                    ver = "2.0.0.3.1.7";
                }
                var delegateBook = new AddSheetBook()
                {
                    ProjectGuid = ProjectUtils.CurrentProject.ProjectGuidId,
                    BookTemplate = e.PerpareFile,
                    SheetIndex = sheetNum,
                    ProjectBll = ProjectBll,
                    ProjectContentBll = projectContentBll,
                    ProjectDetailBll = ProjectDetailBll,
                    FileType = (FileType)e.PerpareFile.FileTypeId,
                    SheetCount = sheetNum,
                    ProjectFileSelect = ProjectUtils.PreSelectNodeFile as TX_ProjectFile,
                    EventView = treeProjectFiles,
                };
                progressDialog.UpdateProgress(10);
                dAssessmentAddSheet addSheet = delegateBook.Sheet;
                // One blank sheet file under the selected file, keeping its template.
                file.FileTypeId = (int)(AppFileType.WORKBOOK | AppFileType.DOCUMENT);
                file.Content = null;
                CallBackForm callback = new CallBackForm(addSheet);
                // The callback is called directly on the worker thread, with the version, a null
                // second argument, the modified prepared file and the chosen name.
                callback(ver, null, file, e.FileName);
                if (progressDialog != null)
                {
                    progressDialog.BeginInvoke(new Action(() =>
                    {
                        progressDialog.UpdateProgress(100);
                        progressDialog.Close();
                    }));
                }
                // The project tree is refreshed from the worker after the dialog close has been
                // queued.
                ProjectUtils.ProjectFileRefresh(treeProjectFiles);
            });
            thread.Start();
            progressDialog.ShowDialog();
        }

        /// <summary>
        /// Adds sheet files for every name chosen in the dialog. If the selected file is named
        /// "批量导入", it uses the fixed group key built from the constant below and makes one file
        /// from that group record; otherwise it makes one file per name from the template found by
        /// the prepared file's Guid.
        /// </summary>
        public void form_AddNewSheet(NewSheetEvenArgs e)
        {
            if (progressDialog == null)
                progressDialog = new ProgressDialog();
            var thread = new Thread(delegate()
                {
                    var file = e.PerpareFile;
                    var sheetNum = e.SheetIndex;
                    // A count of 0 skips the per-name loop, so the 70/count step is never computed
                    // with zero.
                    var count = e.SheetsName.Length;
                    progressDialog.UpdateProgress(0);
                    var ver = "2.0.0.3.1.6";
                    if (e.PerpareFile.FileTypeId == 33)
                        ver = "1.0.0.3.1.6";
                    else if (e.PerpareFile.FileTypeId == 17)
                    {
                        ver = "2.0.0.3.1.7";
                    }
                    var delegateBook = new AddSheetBook()
                    {
                        ProjectGuid = ProjectUtils.CurrentProject.ProjectGuidId,
                        BookTemplate = e.PerpareFile,
                        SheetIndex = sheetNum,
                        ProjectBll = ProjectBll,
                        ProjectContentBll = projectContentBll,
                        ProjectDetailBll = ProjectDetailBll,
                        FileType = (FileType) e.PerpareFile.FileTypeId,
                        SheetCount = sheetNum,
                        ProjectFileSelect = ProjectUtils.PreSelectNodeFile as TX_ProjectFile,
                        EventView = treeProjectFiles,
                    };
                    progressDialog.UpdateProgress(10);
                    dAssessmentAddSheet addSheet = delegateBook.Sheet;
                    // The group key is the template Guid with "_00" added, the same form
                    // AddFileSheet gives to group records.
                    var templateProject = e.PerpareFile.Guid + "_00";
                    var templateFile = ProjectUtils.PreSelectNodeFile as TX_ProjectFile;
                    if (templateFile != null && templateFile.Name == "批量导入")
                    {
                        // The constant is lowercased before "_00" is appended, and SheetIndex is
                        // reset to 0 for this case.
                        const string temp = "{9531861C-F3CC-4E2B-A758-DC0C1814DAD4}";
                        templateProject = temp.ToLower() + "_00";
                        e.SheetIndex = 0;
                    }
                    var fileTemplate = ProjectBll.GetModel(templateProject, ProjectUtils.CurrentProject.ProjectGuidId);
                    TX_ProjectFileContent content;
                    // When the group record carries that name, it is renamed to the chosen file
                    // name and used as the book template for a single call with version
                    // "1.0.0.3.1.6".
                    if (fileTemplate != null && fileTemplate.Name == "批量导入")
                    {
                        fileTemplate.Name = e.FileName;
                        delegateBook.BookTemplate = fileTemplate;
                        delegateBook.FileType = (FileType)fileTemplate.FileType;
                        content = projectContentBll.GetModel(templateProject, ProjectUtils.CurrentProject.ProjectGuidId);
                        CallBackForm callback = new CallBackForm(addSheet);
                        callback("1.0.0.3.1.6", null, fileTemplate, e.FileName);
                    }
                    else
                    {
                        for (var i = 0; i < count; i++)
                        {
                            // Progress runs from 30 in steps of 70/count, using integer division.
                            // One file per name; a count of 3 gives 30, 53, 76.
                            progressDialog.UpdateProgress(30 + i * (70/count));
                            var param = new AddSheetParam {TemplateId = file.Guid, ProjectName = e.SheetsName[i]};
                            delegateBook.Param = param;
                            delegateBook.SheetIndex = i;
                        // The group record is read again on each pass, because the previous call
                        // may have created or changed it.
                        fileTemplate = ProjectBll.GetModel(templateProject, ProjectUtils.CurrentProject.ProjectGuidId);
                            if (fileTemplate != null && fileTemplate.Name == "批量导入")
                            {
                                fileTemplate.Name = param.ProjectName;
                                delegateBook.BookTemplate = fileTemplate;
                            delegateBook.FileType = (FileType) fileTemplate.FileType;
                            content = projectContentBll.GetModel(templateProject, ProjectUtils.CurrentProject.ProjectGuidId);

                            CallBackForm callback = new CallBackForm(addSheet);
                                callback("1.0.0.3.1.6", null, fileTemplate, param.ProjectName);
                                // A group record named "批量导入" stops the loop after one file, even
                                // when more names were chosen.
                                break;
                            }
                            // The template is looked up by Guid with single quotes doubled. If
                            // none is found, that name is skipped without a message.
                            var listParamFileTemplate =
                                FileBll.GetModelList(
                                    "Guid = '" + (param.TemplateId ?? "").Replace("'", "''") + "'");
                        if (listParamFileTemplate.Count > 0)
                        {
                            var delegateTask = new CallBackForm(addSheet);
                            delegateTask(ver, null, listParamFileTemplate[0], param.ProjectName);

                        }
                    }
                    }
                    if (progressDialog != null)
                    {
                        progressDialog.BeginInvoke(new Action(() =>
                        {
                            progressDialog.UpdateProgress(100);
                            progressDialog.Close();
                        }));
                    }
                    // The tree refresh runs on the worker after the dialog close has been queued.
                    // The refresh also runs when the loop was skipped.
                    ProjectUtils.ProjectFileRefresh(treeProjectFiles);
                });
            thread.Start();
            progressDialog.ShowDialog();
        }

        /// <summary>
        /// Saves the grid, then adds a placeholder beside the selected node, linked to its parent's
        /// record. When a root is selected, the placeholder goes under that root with no link; with
        /// no selection, nothing is added.
        /// </summary>
        public void AddSiblingProject_Click(object sender, EventArgs e)
        {
            ProjectBll.SetProjectDal(true);
            if (treeProjectFiles.SelectedNode != null)
                UpdateBaseCell(treeProjectFiles.SelectedNode);
            if (treeProjectFiles.SelectedNode == null || treeProjectFiles.SelectedNode.Parent == null)
            {
                if (treeProjectFiles.SelectedNode != null)
                    CallProject(treeProjectFiles.SelectedNode.Nodes, null);
                return;
            }
            var projectnodes = treeProjectFiles.SelectedNode.Parent == null
                                   ? treeProjectFiles.Nodes
                                   : treeProjectFiles.SelectedNode.Parent.Nodes;

            // The parent's record is found through the parent node's Name, which holds its Guid.
            var parentProject = treeProjectFiles.SelectedNode.Parent == null
                                    ? null
                                    : ProjectBll.GetModelByGuidAndProject(treeProjectFiles.SelectedNode.Parent.Name, ProjectUtils.CurrentProject.ProjectGuidId);

            CallProject(projectnodes, parentProject);
        }

        /// <summary>
        /// Saves the grid, then adds a placeholder under the selected node, linked to the selected
        /// node's record. The link is null if no stored record matches the node's Name.
        /// </summary>
        public void AddSubClassProject_Click(object sender, EventArgs e)
        {
            ProjectBll.SetProjectDal(true);
            if (treeProjectFiles.SelectedNode != null)
                UpdateBaseCell(treeProjectFiles.SelectedNode);
            if (treeProjectFiles.SelectedNode == null) return;
            var proFile = ProjectBll.GetModelByGuidAndProject(treeProjectFiles.SelectedNode.Name, ProjectUtils.CurrentProject.ProjectGuidId);
            CallProject(treeProjectFiles.SelectedNode.Nodes, proFile);
        }

        /// <summary>
        /// Adds a placeholder node numbered by newProjectFileCounter and starts label editing on it. linkNode is kept
        /// in selectedProjectFile.
        /// </summary>
        void CallProject(TreeNodeCollection projectnodes, TX_ProjectFile linkNode)
        {
            selectedProjectFile = linkNode;
            AppendNode = new TreeNode();
            // The counter only grows during the form's life, so successive placeholders are
            // numbered 1, 2, 3 even if earlier ones were renamed or removed.
            newProjectFileCounter++;
            AppendNode.Text = "新建工程文件" + newProjectFileCounter;
            AppendNode.ImageIndex = 0;
            AppendNode.SelectedImageIndex = 0;
            projectnodes.Add(AppendNode);
            treeProjectFiles.SelectedNode = AppendNode;
            // Label editing is switched on for the tree before BeginEdit, so the user can type the
            // name straight into the new node.
            treeProjectFiles.LabelEdit = true;
            treeProjectFiles.SelectedNode.BeginEdit();
        }
    }
}
