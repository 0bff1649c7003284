/*
 * Adds files under a project-tree node, exports a node's subtree to a serialized .dir file and
 * imports one back under the selected node, moves tree nodes by drag and drop, and handles a
 * filename search, a copy menu and cell alignment buttons. The selected node of treeProjectFiles
 * is the shared anchor: AddChild and the import attach new nodes beneath it, and the drag handlers
 * change it as the mouse moves. Export and import walk parent/child links by Guid recursively. Bit
 * 2048 of FileType decides whether a node's content and detail rows travel with it. The drag
 * handlers and the scroll timer share the draggedProjectNode and lastDragOverNode fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 主页面
    /// </summary>
    public partial class MainWorkAreaFrom : Form
    {
        #region  加载子页面

        /// <summary>
        /// 在tabstrip中添加子页面
        /// </summary>
        /// <param name="name">加入项的名字(在Tabstrip的Tab上显示的文字)</param>
        /// <param name="frm">要加入的子窗体</param>
        /// <param name="saveChild">是否需要保存</param>
        private void AddChild(string name, object frm, bool saveChild)
        {

            #region 解决切换文件保存问题
            // Called before the selected node is processed and before any ProjectBll query or
            // insert below.
            ProjectBll.SetProjectDal(true);             //解决添加或修改 时无效的问题
             
            if (treeProjectFiles.SelectedNode != null)
            {
                // Runs while SelectedNode is still the node that the new child is attached under
                // at the end of the method.
                UpdateBaseCell(treeProjectFiles.SelectedNode);
            }


            // Nothing is added unless the current tag is a TX_ProjectFile; that record becomes the
            // parent and gives the new row its ParentId and ProjectId.
            if (CurrentState.GetTag() == null) return;

            TX_ProjectFile pf = CurrentState.GetTag() as TX_ProjectFile;
             if (pf == null) return;

            // The new Guid is reused as the content row's Guid and the tree node's Name, and for
            // copied files as the storage folder name, which ties them together.
            TX_ProjectFile newModel = new TX_ProjectFile()                                                //新建结构表对象
            {
                Guid = CreateGUID.GetGUID(),                              //为新结构节点产生一个唯一随机id                
                CreateDate = DateTime.Now,                         //创建时间设为当前时间
                ModifyDate = DateTime.Now,                         //修改时间设为当前时间
                ParentId = pf.Guid,                   //将父级id变为原节点的id
                ProjectId = pf.ProjectId,                           //项目ID与原节点一致
                IsDeleted = false,
                AppType = (CurrentState.cuw()) ? 1 : 0, //清单报标
                AreaId = CurrentState.GetCurrentProject().AreaId,
                ModuleId = CurrentState.GetCurrentProject().ModuleId

            };

            //新建文件内容表
            TX_ProjectFileContent newContentmodel = new TX_ProjectFileContent
            {
                Guid = newModel.Guid,
                ProjectId = newModel.ProjectId
            };

            // Filled by SaveToBuffer through ref; if it is not a byte array, the cast yields null
            // and the content row is saved without bytes.
            object _obj = null;

            //创建一个树节点
            TreeNode _tn = new TreeNode();
            try
            {
                #region 加载新的Cell文件页面


                // With saveChild false, the offscreen cell's content is stored as a new cell file
                // named by name; with true, name is a path to an existing file on disk that is
                // copied into the project.
                if (saveChild == false)     //加载Cell文件
                {
                    //设置树节点的属性
                    _tn.Text = name;                                      //节点名字为进入的值
                    _tn.Name = newModel.Guid;                 //节点名为结构表id
                    _tn.Tag = newModel;         //将结构存到节点的Tag中  以便日后调用

                    axCellOffscreen.SaveToBuffer(ref _obj);//保存文件


                    newModel.Name = name;                                     //新节点名称
                    newContentmodel.Content = _obj as byte[];               //文件内容
                    // 2065 has bit 2048 set (2048 + 17), so export and import carry this node's
                    // content and detail rows; the 4113 used for copied files (4096 + 17) lacks
                    // that bit.
                    newModel.FileType = 2065;//私有文件类型
                    // isMove refuses to drop a node with ImageIndex 0 onto a node with this
                    // ImageIndex 4, so these cell-file nodes can't take such nodes as children.
                    _tn.ImageIndex = 4;
                    _tn.SelectedImageIndex = 4;
                }
                    #endregion

                #region 加载已经存在Cell文件页面
                else
                {
                    //截取出文件的后缀
                    string extName =
                        name.Substring(name.LastIndexOf(".", StringComparison.Ordinal),
                                       name.Length - name.LastIndexOf(".", StringComparison.Ordinal));
                    //获取图标
                    if (!string.IsNullOrEmpty(extName))
                    {
                        // extName keeps the dot: C:\docs\plan.xls gives .xls. A name with no dot
                        // makes LastIndexOf return -1 and Substring throw, and the catch below
                        // reports it with nothing added.
                        Icon icon;
                        Icon iconBig;
                        string desc;
                        ImageHelper.GetExtsIconAndDescription(extName, out icon, out iconBig, out desc);
                        // The extension is the image key, so the big icon is added once per
                        // extension and later nodes of the same type reuse it through ImageKey.
                        if (!imageListFileIcons.Images.ContainsKey(extName))
                        {
                            imageListFileIcons.Images.Add(extName, iconBig);
                        }
                    }

                    //添加树节点
                    _tn.Text = Path.GetFileName(name);
                    _tn.Name = newModel.Guid;
                    _tn.Tag = newModel;
                    // Setting ImageKey leaves ImageIndex at -1; TreeNodedragged relies on that to
                    // choose the icon for the drag image.
                    _tn.ImageKey = extName;
                    _tn.SelectedImageKey = extName;

                    newModel.Name = Path.GetFileName(name);
                    newModel.Extensions = extName;
                    // NodePath and Comment keep the original source path, while FilePath points at
                    // the copy.
                    newModel.NodePath = name;
                    newModel.FileType = 4113;

                    //设置文件保存位置
                    string _saveFileDir = BELMETRO.Common.FileHelper.startupPath + @"\FileManager\" +
                                          newModel.ProjectId + @"\" + newModel.Guid + @"\";

                    // Each file gets its own folder startupPath\FileManager\<ProjectId>\<Guid>\,
                    // so two files with the same name don't overwrite each other.
                    if (!Directory.Exists(_saveFileDir))
                        Directory.CreateDirectory(_saveFileDir);

                    File.Copy(name, _saveFileDir + newModel.Name, true);

                    // The bytes are also read into the content row, so the file exists both as the
                    // folder copy and in the database.
                    byte[] _objStream = FileHelper.GetFileStream(name);
                    newContentmodel.Content = _objStream;
                    newModel.FilePath = _saveFileDir + newModel.Name;
                    newModel.Comment = name;

                }
                    #endregion

                // The new row goes after its siblings: if the largest OrderId under pf is 3, it
                // gets 4. Both rows are inserted before the tree is touched, so an exception there
                // reaches the catch before any node is added.
                int _maxOrder = ProjectBll.GetMaxOrderByProjectFile(pf.Guid, pf.ProjectId);
                axCell2.SetModified(0); //保存后重置该文件保存状态                
                newModel.OrderId = _maxOrder + 1;

                //添加新结构数据
                ProjectBll.Add(newModel);
                projectContentBll.Add(newContentmodel);

                #region 将树添加到父节点的下面

                // When nothing is selected, the node is not attached to the tree, though it is
                // still made the selection below.
                if (treeProjectFiles.SelectedNode != null) treeProjectFiles.SelectedNode.Nodes.Add(_tn);

                treeProjectFiles.SelectedNode = _tn;
                // A synthetic left click runs the same handler as a user click. Selection is set
                // again afterwards, so the new node stays selected whatever that handler changed.
                ExecuteUpTree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(_tn, MouseButtons.Left, 0, 0, 0));


                #endregion
                
                #endregion
                treeProjectFiles.SelectedNode = _tn;
                // Reached only when everything above succeeded; on an exception the offscreen cell
                // is left as it was.
                axCellOffscreen.ResetContent();
            }
            catch (Exception ex)
            {
                // Any failure, from the file copy to the inserts, ends here as a warning and is
                // not rethrown.
                TBMessage.Waring(ex.Message);
            }
        }
        #endregion


        #region 导出工程目录
        /// <summary>
        /// 导出工程目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemExportDir_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected node is the root of the export; its own row travels in
                // ParentProjectFile, not in ProjectFiles.
                TX_ProjectFile projectFile = GetSelectedFile();

                SaveFileDialog saveFile = new SaveFileDialog
                {
                    Filter = @"目录文件|*.dir",
                    FileName = projectFile.Name.Trim(),
                    Title = @"导出项目工程目录"
                };

                // Cancelling returns before the waiting form is shown, so nothing needs hiding.
                if (saveFile.ShowDialog() != DialogResult.OK) return;

                WaitingForm.Show(this, "目录导出中,请稍等...."); 
                
                ProjectFileCollection projectFileCollection = new ProjectFileCollection();

                // All file rows are fetched once with an empty filter, and ExportProjectDir walks
                // this in-memory list instead of querying per node.
                List<TX_ProjectFile> fileList = ProjectBll.GetModelList("");
                List<TX_ProjectBasicInfo> listData = projectBasicInfoBll.GetModelList("ProjectFileId='" + projectFile.ProjectId+"'");


                // When no basic-info rows exist, ProjectBasicInfos keeps whatever
                // ProjectFileCollection sets on construction.
                if (listData.Count > 0)                 //如果有用户项目可选信息则添加
                {
                    projectFileCollection.ProjectBasicInfos = listData;
                }
                
                ExportProjectDir(fileList, projectFile,ref projectFileCollection);

                // The root's content and details are stored only when its FileType has bit 2048;
                // unlike a child's, the root's content is stored even when null or empty.
                projectFileCollection.ParentProjectFile = projectFile;
                //对工具栏文件添加工具条相关文件
                if ((projectFile.FileType & 2048)!=0)
                {
                    TX_ProjectFileContent fileContent = projectContentBll.GetModel(projectFile.Guid, projectFile.ProjectId);
                   List<TX_ProjectFileDetail> listDetails = ProjectDetailBll.GetModelList("ProjectFileGuid='" +projectFile.Guid+"'");
                   if (listDetails.Count > 0)
                   {
                       projectFileCollection.ParentFileDetails = listDetails;
                   }
                   projectFileCollection.ParentProjectFileContent = fileContent;
                }

                // The whole collection (root, descendants, contents, details and basic infos) is
                // written to the chosen file in one call.
                ObjFileStore.SaveObj(saveFile.FileName, projectFileCollection);

                System.Text.StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(saveFile.FileName);
                WaitingForm.Hide(this);
                // The count covers descendants only, since the root is not in ProjectFiles: a root
                // with two children and one grandchild reports 3.
                stringBuilder.AppendLine("共"+projectFileCollection.ProjectFiles.Count+"个文件被导出！");
                TBMessage.Show(stringBuilder.ToString());

            }
            catch (Exception exp)
            {
                // Hides the waiting form on failure too; errors inside ExportProjectDir are caught
                // there and do not reach this catch.
                TBMessage.Waring(exp.Message);
                WaitingForm.Hide(this);
            }

        }

        /// <summary>
        /// 导出工程目录
        /// </summary>
        /// <param name="modelList">工程项列表</param>
        /// <param name="projectFile">需要导出的工程项</param>
        /// <param name="fileCollection">保存导出工程项内容列表</param>
        public void ExportProjectDir(List<TX_ProjectFile> modelList, TX_ProjectFile projectFile,
                                     ref ProjectFileCollection fileCollection)
        {
            try
            {
                // Children are matched by ParentId against the current node's Guid. Deleted rows
                // are dropped here, and with them their whole subtree, because the recursion only
                // descends through kept rows.
                List<TX_ProjectFile> listData = modelList.FindAll(delegate(TX_ProjectFile p) { return p.IsDeleted == false && p.ParentId == projectFile.Guid; });

                foreach (TX_ProjectFile item in listData)
                {
                    // Each child is added before its own children, giving a depth-first,
                    // parent-first order: for root R with child A and grandchild B, ProjectFiles
                    // becomes A, B.
                    fileCollection.ProjectFiles.Add(item);
                    // Only rows with FileType bit 2048 bring their content and detail rows: 2065 &
                    // 2048 = 2048 qualifies, while 4113 & 2048 = 0 does not.
                    if ((item.FileType & 2048) > 0)
                    {
                        TX_ProjectFileContent fileContent = projectContentBll.GetModel(item.Guid, item.ProjectId);
                        List<TX_ProjectFileDetail> detailList = ProjectDetailBll.GetModelList("ProjectFileGuid='" +item.Guid+"'");
                        if (detailList.Count > 0)
                        {
                            fileCollection.ProjectFileDetails.AddRange(detailList);
                        }
                        // Content rows with null or empty bytes are left out, so the import finds
                        // no content for that node.
                        if (fileContent!=null&&fileContent.Content!=null&&fileContent.Content.Length>0)
                        {
                            fileCollection.ProjectContents.Add(fileContent);  
                        }
                        
                    }

                    // fileCollection is passed by ref but never replaced, so every level appends
                    // to the same lists.
                    ExportProjectDir(modelList, item, ref fileCollection);
                }

            }
            catch (Exception)
            {
                // An exception stops only this node's remaining children; the warning names the
                // node, and the caller's loop goes on with its next sibling.
                TBMessage.Waring(projectFile.Name);
                WaitingForm.Hide(this);
            }

        }
        #endregion

       #region 导入工程目录
        /// <summary>
        /// 导入工程目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemImportDir_Click(object sender, EventArgs e)
        {
          

            // The import stops here when NoProjectFileSelected returns true.
            if (NoProjectFileSelected())
            {
                TBMessage.Waring("工程已经订购,不能从光盘导入！");
                return;
            }

            try
            {
                // Both BLLs get SetProjectDal(true) before any read or insert in the import.
                ProjectBll.SetProjectDal(true);
                projectContentBll.SetProjectDal(true);
                // The selected node is the new parent: the imported root takes its Guid as
                // ParentId and is attached under treeProjectFiles.SelectedNode.
                TX_ProjectFile projectFile = GetSelectedFile();

                OpenFileDialog openFile = new OpenFileDialog
                {
                    Filter = @"目录文件|*.dir",
                    Title = @"导入项目工程目录"
                };
                if (openFile.ShowDialog() != DialogResult.OK) return;
                WaitingForm.Show(this, "导入中,请稍等....");
            
            // A file that does not deserialize to a ProjectFileCollection falls to the else branch
            // with a warning.
            object obj = ObjFileStore.LoadObj(openFile.FileName);
                if (obj is ProjectFileCollection)
                {
                    TreeNode newTreeNode = new TreeNode();
                    ProjectFileCollection projectFileCollection = obj as ProjectFileCollection;
                    TX_ProjectFile paretFile = projectFileCollection.ParentProjectFile;
                    TX_ProjectFileContent parentContent = projectFileCollection.ParentProjectFileContent;
                    // The root's new Guid is made before the recursion because its children need
                    // it as their ParentId. The root row keeps its old Guid until after
                    // ImportProjectDir, which matches children by that old Guid.
                    string newGuid = CreateGUID.GetGUID();
                    List<TX_ProjectFile> fileList = new List<TX_ProjectFile>();
                    List<TX_ProjectFileContent> contentList=new List<TX_ProjectFileContent>();
                    
                    List<TX_ProjectFileDetail> fileDetails=new List<TX_ProjectFileDetail>();
                    List<TX_ProjectBasicInfo>  proBasicList=new List<TX_ProjectBasicInfo>();
                    // Basic-info rows already in the current project; used below to skip
                    // duplicates.
                    List<TX_ProjectBasicInfo> pbListData = projectBasicInfoBll.GetModelList("ProjectFileId='" + CurrentState.GetCurrentProject().ProjectGuidId + "'");           //查此项目下用户项目基本信息
                    //开始导入子目录
                    ImportProjectDir(newGuid, paretFile, projectFileCollection, ref fileList, ref contentList,ref fileDetails);

                    //加入加导出目录含工具栏
                    if ((paretFile.FileType & 2048) != 0&&
                        parentContent!=null&&parentContent.Content.Length>0)
                    {
                        // Root content is kept only for a root with bit 2048 and non-empty bytes,
                        // and it is re-keyed to the new Guid and the current project.
                        parentContent.Guid = newGuid;
                        parentContent.ProjectId = CurrentState.GetCurrentProject().ProjectGuidId;
                        contentList.Add(parentContent);
                        if (projectFileCollection.ParentFileDetails != null &&
                            projectFileCollection.ParentFileDetails.Count > 0)
                        {
                            // The root's detail rows are re-pointed in place to the new root Guid.
                            projectFileCollection.ParentFileDetails.ForEach(d => d.ProjectFileGuid = newGuid);
                            fileDetails.AddRange(projectFileCollection.ParentFileDetails);
                        }
                    }
                    // The root is re-keyed only now, after ImportProjectDir has matched its
                    // children by the old Guid; doing it earlier would make the recursion find no
                    // children.
                    paretFile.Guid = newGuid;
                    newTreeNode.Name = newGuid;
                    newTreeNode.Text = paretFile.Name;
                    newTreeNode.Tag = paretFile;
                    paretFile.ProjectId = CurrentState.GetCurrentProject().ProjectGuidId;                 //将此树的项目GUid设为选择的项目GUID
                    paretFile.ParentId = projectFile.Guid;
                    int max = ProjectBll.GetMaxOrderByProjectFile(projectFile.Guid,
                                                                 projectFile.ProjectId);
                    // The root goes after the selected file's existing children: a maximum of 5
                    // gives OrderId 6.
                    paretFile.OrderId = max + 1;
                    paretFile.CreateDate = DateTime.Now;
                    paretFile.ModifyDate = DateTime.Now;
                    //添加列表数据到数据库中
                    ProjectBll.Add(paretFile);
                    // Descendants, contents and details are inserted as batches after the root
                    // row.
                    ProjectBll.AddList(fileList);
                    projectContentBll.AddList(contentList);
                    ProjectDetailBll.AddList(fileDetails);

                    // Contains relies on TX_ProjectBasicInfo's equality to spot rows already
                    // present; only the others are re-pointed to the current project and added.
                    foreach (TX_ProjectBasicInfo proBasic in projectFileCollection.ProjectBasicInfos)
                    {
                        //判断是否可选信息古再此节点目中存在，如果不存在则导入此可选信息
                         if (!pbListData.Contains(proBasic))
                             {
                                 proBasic.ProjectFileId = CurrentState.GetCurrentProject().ProjectGuidId;
                                 proBasicList.Add(proBasic);
                             }
                    }
                    projectBasicInfoBll.AddList(proBasicList);
                    // The basic-info view is rebuilt from a fresh query, so it includes the rows
                    // just added.
                    RefreshBasicInfos(projectBasicInfoBll.GetModelList("ProjectFileId='" + CurrentState.GetCurrentProject().ProjectGuidId + "'"), null, null);
                    ImageSelected(paretFile, newTreeNode);

                    // Requires a selected node; the imported root becomes its last child.
                    treeProjectFiles.SelectedNode.Nodes.Add(newTreeNode);

                    treeProjectFiles.SelectedNode = newTreeNode;

           
                    // The DAL and project database are set again before every row is reloaded, and
                    // LoadTree receives that list with the new root Guid to fill in newTreeNode.
                    ProjectBll.SetProjectDal(true);
                    CurrentState.SetProjectDb(CurrentState.GetCurrentProject().FilePath);
                   List<TX_ProjectFile> listData = ProjectBll.GetModelList("");           //查询出当前此工程下所有的子结点(也就是工程树种所有节点)

                    LoadTree(listData, newTreeNode, paretFile.Guid, true);
                    WaitingForm.Hide(this);
                    // fileList holds descendants only, so the root is not counted.
                    TBMessage.Show("共导入" + fileList.Count + "个文件！");
                }
                else
                {
                    TBMessage.Waring("此文件类型不可导入！");
                }
                
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
                WaitingForm.Hide(this);
            }

        }

        /// <summary>
        /// 导入工程目录
        /// </summary>
        /// <param name="fileCollection">导出工程项内容</param>
        /// <param name="fileList">添加的工程列表</param>
        /// <param name="contentList">添加的工程内容</param>
        public void ImportProjectDir( string newGuid,TX_ProjectFile projectFile, ProjectFileCollection fileCollection,
            ref List<TX_ProjectFile> fileList, ref List<TX_ProjectFileContent> contentList,ref List<TX_ProjectFileDetail> fileDetsils)
        {
            try
            {
                // Children are found by projectFile's source Guid, which is why the caller passes
                // the unmodified root row and the recursion passes item rather than its clone.
                List<TX_ProjectFile> listData = fileCollection.ProjectFiles.FindAll(delegate(TX_ProjectFile p) { return p.IsDeleted == false && p.ParentId == projectFile.Guid; });

                foreach (TX_ProjectFile item in listData)
                {
                    // Each row is cloned and only the clone gets the new Guid, so the collection's
                    // rows keep their old Guids for matching at deeper levels.
                    TX_ProjectFile newProFile = item.Clone() as TX_ProjectFile;
                    TX_ProjectFileContent newProContent = new TX_ProjectFileContent {Guid = item.Guid};
                    // Contains tests a stub holding only the Guid, using TX_ProjectFileContent's
                    // equality; Find then fetches the real row, which is cloned before it is
                    // re-keyed.
                    if ((item.FileType & 2048) != 0 && fileCollection.ProjectContents.Contains(newProContent))
                    {
                       newProContent=fileCollection.ProjectContents.Find(delegate(TX_ProjectFileContent pfc) { return pfc.Guid == item.Guid; });
                       if (newProContent != null) newProContent = newProContent.Clone() as TX_ProjectFileContent;
                    }

                    // If Clone does not return a TX_ProjectFile, this child and its subtree are
                    // skipped.
                    if (newProFile != null)
                    {
                        

                        newProFile.Guid = CreateGUID.GetGUID();            //为新结构节点产生一个唯一随机id
                       
                        // Traced: old root g0 with child A (g1) and grandchild B (g2). A's clone
                        // gets a new Guid n1 with ParentId newGuid, then the call with (n1, A)
                        // finds B by ParentId g1 and gives its clone ParentId n1.
                        newProFile.ParentId = newGuid;   //将父级id变为原节点的id
                        newProFile.ProjectId = CurrentState.GetCurrentProject().ProjectGuidId;            //项目ID设为当前项目
                        // Content and details come along only for bit-2048 rows whose content was
                        // found with bytes; other rows are imported without them.
                        if ((item.FileType & 2048) != 0 && newProContent!=null && newProContent.Content!=null)
                        {
                            List<TX_ProjectFileDetail> fileDetailList =
                                fileCollection.ProjectFileDetails.FindAll(
                                    delegate(TX_ProjectFileDetail item1) { return item1.ProjectFileGuid == item.Guid; });
                            if (fileDetailList.Count > 0)
                            {
                                foreach (TX_ProjectFileDetail projectFileDetail in fileDetailList)
                                {
                                    // Detail rows are changed in place, not cloned, so the
                                    // collection's objects now carry the new Guid.
                                    projectFileDetail.ProjectFileGuid = newProFile.Guid;
                                    fileDetsils.Add(projectFileDetail);
                                }
                            }
                           
                            newProContent.Guid = newProFile.Guid;
                            newProContent.ProjectId = newProFile.ProjectId;
                            contentList.Add(newProContent);
                        }
                        fileList.Add(newProFile);
                        // The next level gets the new Guid as its parent and the source item for
                        // matching.
                        ImportProjectDir(newProFile.Guid, item, fileCollection, ref fileList, ref contentList,ref fileDetsils);  
                    }
                }
            }
            catch (Exception ex)
            {
                // An error ends only this level's loop; the caller continues with its next
                // sibling.
                TBMessage.Waring(ex.Message);
                WaitingForm.Hide(this);
            }

            
        }

        #endregion

       #region 拖动项目树中节点到指定父节点

        /// <summary>
        ///  开始拖动项目树节点
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">树节点拖动事件</param>
        private void TreeNodedragged(object sender, ItemDragEventArgs e)
        {
            #region 模块本身解决拖动操作
            // Kept in a field because the drop handler moves this node; the data given to
            // DoDragDrop is only the bitmap.
            draggedProjectNode = ((TreeNode)e.Item);
            treeProjectFiles.SelectedNode = draggedProjectNode;
            int imgIndex = treeProjectFiles.SelectedNode.ImageIndex;
            imageListDragNode.Images.Clear();
            int imgWidth = 0;

            // The drag-image width is node width plus indent, capped at 255: 300 + 19 gives 255,
            // and 100 + 19 gives 119. The bitmap below uses the uncapped width.
            if (draggedProjectNode.Bounds.Size.Width + treeProjectFiles.Indent > 255)
            {
                imgWidth = 255;
            }
            else
            {
                imgWidth = draggedProjectNode.Bounds.Size.Width + treeProjectFiles.Indent;
            }

          

            imageListDragNode.ImageSize = new Size(imgWidth, draggedProjectNode.Bounds.Height);
            System.Drawing.Bitmap bmp = new Bitmap(draggedProjectNode.Bounds.Width + treeProjectFiles.Indent, draggedProjectNode.Bounds.Height);
            using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bmp))
            {
                // ImageIndex -1 means the node uses ImageKey, as AddChild's copied-file nodes do;
                // with no key, the first image of imageListFileIcons is drawn.
                if (imgIndex == -1)
                {
                    if (!string.IsNullOrEmpty(draggedProjectNode.ImageKey))
                    {
                        gfx.DrawImage(imageListFileIcons.Images[draggedProjectNode.ImageKey], 0, 0);
                    }
                    else
                    {
                        gfx.DrawImage(imageListFileIcons.Images[0], 0, 0);
                    }

                }
                else
                    gfx.DrawImage(imageListFileIcons.Images[imgIndex], 0, 0);
                // The text is drawn at x = Indent, y = 1, to the right of the icon.
                gfx.DrawString(draggedProjectNode.Text, treeProjectFiles.Font, new SolidBrush(treeProjectFiles.ForeColor), treeProjectFiles.Indent, 1);
            }
            imageListDragNode.Images.Add(bmp);

            // dx and dy are the cursor's offset from the image origin, taken as the node's left
            // edge shifted left by the indent, so the image lines up with the node.
            Point p = treeProjectFiles.PointToClient(Control.MousePosition);
            int dx = p.X + treeProjectFiles.Indent - draggedProjectNode.Bounds.Left;
            int dy = p.Y - draggedProjectNode.Bounds.Top;

            if (DragHelper.ImageList_BeginDrag(imageListDragNode.Handle, 0, dx, dy))
            {
                // DoDragDrop blocks until the drop or cancel, so EndDrag runs only after the whole
                // drag is over.
                treeProjectFiles.DoDragDrop(bmp, DragDropEffects.Move);
                //停止拖动
                DragHelper.ImageList_EndDrag(); 
            }   
            #endregion

           


        }

        /// <summary>
        /// 拖动项目树到指定 树节点上
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">拖动结束事件</param>
        private void TreeNodeDrag(object sender, DragEventArgs e)
         {   // 解锁窗口更新,隐藏拖运图片

            #region 模块本身解决拖动操作
            // The drag image is hidden before the tree is changed.
            DragHelper.ImageList_DragLeave(treeProjectFiles.Handle);

            // e.X and e.Y are screen coordinates, so they are mapped into the tree before
            // hit-testing. A drop onto the node's own descendant is refused in TreeNode_DragOver;
            // the test below rejects only the node itself, empty space and the isMove rule.
            TreeNode dropedNode = this.treeProjectFiles.GetNodeAt(this.treeProjectFiles.PointToClient(new Point(e.X, e.Y))); //鼠标释放处的树节点

            //如果被拖动节点与鼠标移动到的节点不一样 并且符合规则的话
            if (draggedProjectNode != dropedNode && dropedNode != null && isMove(draggedProjectNode, dropedNode))
            {

                //如果被拖动节点的父节点为空
                if (draggedProjectNode.Parent == null)
                {
                    // The node leaves its current collection (root list or parent) before it is
                    // added as the drop target's last child.
                    treeProjectFiles.Nodes.Remove(draggedProjectNode); //那么就将被拖动树节点移除
                }
                else                                      //否则从其父节点中移除
                {
                    draggedProjectNode.Parent.Nodes.Remove(draggedProjectNode);
                }
                dropedNode.Nodes.Add(draggedProjectNode);  //将被拖动的子节点加入到父节点中去
                treeProjectFiles.SelectedNode = this.draggedProjectNode;
                dropedNode.ExpandAll();            //父节点展开

                // The tree changes first and the database after; if either Tag is not a
                // TX_ProjectFile, ModifyOrderIDByParentId saves nothing and only the tree shows
                // the move.
                ModifyOrderIDByParentId(dropedNode, draggedProjectNode);  //修改相关联的排序号

                // The field and the timer are cleared only after a successful move.
                this.draggedProjectNode = null;         //将被拖动的节点设置为空

                timerDragScroll.Enabled = false;           //是否启用该定时器 设置为假 
            } 
            #endregion

           
        }

        /// <summary>
        /// 根据父节点查出相应的orderId
        /// </summary>
        /// <param name="dropedNode">父节点</param>
        /// <param name="dragingNode">子节点</param>
        private void ModifyOrderIDByParentId(TreeNode dropedNode, TreeNode dragingNode)
        {
            TX_ProjectFile dropModel = dropedNode.Tag as TX_ProjectFile;
            TX_ProjectFile dragModel = dragingNode.Tag as TX_ProjectFile;
            if (dragModel == null || dropModel == null) return;

            // The maximum is read while the database still records the dragged row under its old
            // parent. The row then gets max + 1 and the new ParentId in one Update: a maximum of 2
            // gives OrderId 3.
            int maxOrderID = ProjectBll.GetMaxOrderByProjectFile(dropModel.Guid,
                                                          CurrentState.GetCurrentProject().ProjectGuidId); //查出最大排序号

            dragModel.OrderId = maxOrderID + 1; //设为排序号
            dragModel.ParentId = dropModel.Guid;
            ProjectBll.Update(dragModel);              //更新排序号

        }





        /// <summary>
        /// 拖动节点进入树控件区域事件
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e"> 拖动事件</param>
        private void TreeNode_DragEnter(object sender, DragEventArgs e)
        {
            //显示拖动的图片
            DragHelper.ImageList_DragEnter(treeProjectFiles.Handle, e.X - treeProjectFiles.Left, e.Y - treeProjectFiles.Top);
            //启用定时器
            timerDragScroll.Enabled = true;
         

        }

        /// <summary>
        /// 拖动节点离开树控件事件
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">拖动事件</param>
        private void TreeNode_DragLeave(object sender, EventArgs e)
        {
            //停止显示拖动的图片
            DragHelper.ImageList_DragLeave(treeProjectFiles.Handle);
            //禁用定时器
            timerDragScroll.Enabled = false;

           
        }

        /// <summary>
        /// 拖动节点
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">拖动事件</param>
        private void TreeNode_DragOver(object sender, DragEventArgs e)
        {
            // p is in the form's client coordinates; subtracting the tree's Left and Top positions
            // the drag image relative to the tree.
            Point p = this.PointToClient(new Point(e.X, e.Y));

            //拖动显示的图片随着鼠标移动而移动
            DragHelper.ImageList_DragMove(p.X - treeProjectFiles.Left, p.Y - treeProjectFiles.Top);

            //返回鼠标此时所在的树节点
            TreeNode node = this.treeProjectFiles.GetNodeAt(this.treeProjectFiles.PointToClient(new Point(e.X, e.Y)));

            //如果树节点为空，禁止放置
            if (node == null)
            {
                // No drop is allowed over empty space.
                e.Effect = DragDropEffects.None;  //子节点的形状
                return;
            }

            // Move may be reset to None by the loop below when the hovered node lies inside the
            // dragged node's subtree. Selection follows the hovered node only when it changes,
            // tracked through lastDragOverNode, with the drag image hidden during the change.
            e.Effect = DragDropEffects.Move;  //子节点的形状

            //判断此时经过的树节点是否先前经过的树节点如果不是
            if (lastDragOverNode != node)
            {
                //那么将停止显示拖动的图片
                DragHelper.ImageList_DragShowNolock(false);
                //将树控件的被选中的节点设置为 当前鼠标经过的节点 
                treeProjectFiles.SelectedNode = node;

                //恢复显示拖动的图片
                DragHelper.ImageList_DragShowNolock(true);
                //将记录鼠标经过的节点记录为当前鼠标经过的节点
                lastDragOverNode = node;
            }

            //获取此节点的父节点  直到项目根节点
            for (TreeNode tempNode = node; tempNode.Parent != null; tempNode = tempNode.Parent)
            {
                //如果鼠标经过的节点父节点为 之前被拖动的子节点
                if (tempNode.Parent == draggedProjectNode)
                {
                    //子节点的形状为 禁止状态
                    e.Effect = DragDropEffects.None;
                }
            }

        }

        /// <summary>
        /// 鼠标反馈事件(每当产生 DragEnter、DragOver 或 QueryContinueDrag 事件后发生，以便使源应用程序能够修改鼠标光标。)
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">鼠标拖动事件</param>
        private void TreeNodeFeedback(object sender, GiveFeedbackEventArgs e)
        {
            //判断当前树控件拖动为 移动效果
            if (e.Effect == DragDropEffects.Move)
            {
                //设置不使用默认效果
                e.UseDefaultCursors = false;

                //设置当前树控件为
                //系统默认鼠标 
                treeProjectFiles.Cursor = Cursors.Default;
            }
            else
            {   //否则使用默认效果
                // Any effect other than Move, including None, uses the system drag cursors; for
                // Move the tree shows the plain arrow beside the drag image.
                e.UseDefaultCursors = true;
            }
        }

        /// <summary>
        /// 控制拖动节点时拖动到树控件前和最后的一行上下满动图片
        /// </summary>
        /// <param name="sender">来自对象</param>
        /// <param name="e">Tick事件</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polled while the timer runs; the drag-enter handler starts it, and the drag-leave
            // and successful-drop paths stop it.
            Point formP = treeProjectFiles.PointToClient(Control.MousePosition);
            TreeNode node = treeProjectFiles.GetNodeAt(formP);

            if (node == null)
                return;

            //鼠标位置的高度小于树控件的项高度 
            if (formP.Y < 30)
            {
                // Within 30 pixels of the tree's top edge, the previous visible node is scrolled
                // into view, one node per tick; at the first node nothing scrolls.
                if (node.PrevVisibleNode == null)
                    return;

                //选定此节点的上一个可见节点
                node = node.PrevVisibleNode;

                //停止显示拖动图片
                DragHelper.ImageList_DragShowNolock(false);
                //确保将选定的节点显示在可见的区域内
                node.EnsureVisible();

                // The scroll and repaint happen while the drag image is hidden; it is shown again
                // afterwards.
                treeProjectFiles.Refresh();

                //显示拖动图片
                DragHelper.ImageList_DragShowNolock(true);
                // Returning here keeps a single tick from scrolling both ways.
                return;
            }

            //如果鼠标位置的高度大于树控件的高度 并且节点下方中存在子节点
            if (formP.Y > treeProjectFiles.Size.Height - 30 && node.NextVisibleNode != null)
            {   //选择节点下方的子节点
                // Within 30 pixels of the bottom edge, the next visible node is scrolled into view
                // if there is one.
                node = node.NextVisibleNode;

                //停止显示拖动图片
                DragHelper.ImageList_DragShowNolock(false);

                //确保将选定的节点显示在可见的区域内
                node.EnsureVisible();

                treeProjectFiles.Refresh();
                //显示拖动图片
                DragHelper.ImageList_DragShowNolock(true);
            }
        }


        /// <summary>
        /// 判断是否该节点放该节点下
        /// </summary>
        /// <param name="node1">拖动的节点</param>
        /// <param name="node2">选中的节点</param>
        /// <returns></returns>
        private bool isMove(TreeNode node1, TreeNode node2)
        {
            // Only one pair is refused: dragging a node with ImageIndex 0 onto one with ImageIndex
            // 4, the index AddChild gives new cell files. Nodes shown through ImageKey have
            // ImageIndex -1 and pass.
            if (node1.ImageIndex == 0 && node2.ImageIndex == 4) return false;
            return true;
        }
        #endregion

        #region 项目树列表

        /// <summary>
        /// 以查找树中选中的节点触发单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenFindFile_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected result; otherwise it opens through the click
            // handler with a synthetic left-button event.
            if (treeFindResults.SelectedNode == null) return;
            TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(treeFindResults.SelectedNode, MouseButtons.Left, 0, 0, 0);
            rebuiltSearch_NodeMouseClick(this, args);
        }

        /// <summary>
        /// 表格工具创建提示 菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axTable_MenuStart(object sender, AxCELL50Lib._DCell2000Events_MenuStartEvent e)
        {
            if (e.section == 1)
            {
                // Item id 2001 must match the case in axTable_MenuCommand; the item is added only
                // when the menu starts in section 1.
                axCell1.AddPopMenu(2001, "提示", 0);//生成上下文菜单
            }
        }

        /// <summary>
        /// 单击表格工具 上下文菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axTable_MenuCommand(object sender, AxCELL50Lib._DCell2000Events_MenuCommandEvent e)
        {
            int index = e.itemid;
            switch (index)
            {
                case 2001:
                    {
                        // EventArgs is passed as null; menuItemTableCopy_Click does not read it.
                        menuItemTableCopy_Click(sender, null);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemTableCopy_Click(object sender, EventArgs e)
        {
            int EndRow = 0;
            int EndCol = 0;
            int StartRow = 0;
            int StartCol = 0;

            // The selection bounds come back through ref and are copied as one range.
            axCell1.GetSelectRange(ref StartRow, ref StartCol, ref EndRow, ref EndCol);
            axCell1.CopyRange(StartRow, StartCol, EndRow, EndCol);

        }


        #region  快捷键较对工具查找


        /// <summary>
        /// 根据文件名查找 模板文件 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {

                string findName = textFindName.Text.Trim();
                // Empty or whitespace-only input is refused before the waiting form appears.
                if (findName == "")
                {
                    TBMessage.Waring("请输入要查找的文件名！");
                    return;
                }

                WaitingForm.Show(this);
                ClearFindList();

                // Single quotes are doubled so the text stays inside the SQL string literal: a'b
                // becomes a''b.
                string safeName = findName.Replace("'", "''");
                List<TX_FileIndex> listModelOther=new List<TX_FileIndex>();
                List<TX_FileIndex> listModel=new List<TX_FileIndex>();
                // Template rows are searched only when the checkbox is ticked and a template is
                // current; otherwise listModelOther stays empty.
                if (checkIncludeTemplate.Checked)
                {
                    if (CurrentTemplate!=null)
                    {
                       listModelOther = fileIndexSearchBll.GetModelList("FileName like '%" + safeName +"%' AND BCType='" + CurrentTemplate.Guid + "'");
                    }
                }
                // The general search runs every time, over rows with an empty BCType.
                listModel = fileIndexSearchBll.GetModelList("FileName like '%" + safeName + "%' AND BCType=''");
              

                InitialFindList(listModel, listModelOther);

                WaitingForm.Hide(this);
            }
            catch (Exception exp)
            {
                // The waiting form is hidden on failure too, before the warning is shown.
                WaitingForm.Hide(this);
                TBMessage.Waring(exp.Message);
            }

        }



        /// <summary>
        /// 左对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToLeft_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;

            int index = axCell2.GetCurSheet();

            buttonItemAlignLeft.Checked = true;
            buttonItemAlignRight.Checked = false;
            buttonItemAlignCenter.Checked = false;
            // In the alignment value, these handlers use bits 1, 2 and 4 for left, right and
            // center, and bits 8, 16 and 32 for top, middle and bottom.
            alh = buttonItemAlignLeft.Checked ? 1 : 0;


            axCell2.GetFirstSelectedCell(ref y, ref x);
            // Mask 56 keeps the vertical bits and clears the horizontal ones before left is added:
            // a cell at 34 (32 + 2) becomes 32 | 1 = 33.
            align = axCell2.GetCellAlign(y, x, index) & 56;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);

            // GetNextSelectedCell returns 0 while it yields another cell, so every selected cell
            // after the first is updated the same way.
            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 56;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }



        /// <summary>
        /// 居中对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToCenter_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;

            buttonItemAlignLeft.Checked = false;
            buttonItemAlignRight.Checked = false;
            buttonItemAlignCenter.Checked = true;
            int index = axCell2.GetCurSheet();
            // Center is 4, and mask 56 keeps the cell's vertical setting.
            alh = buttonItemAlignCenter.Checked ? 4 : 0;

            axCell2.GetFirstSelectedCell(ref y, ref x);
            align = axCell2.GetCellAlign(y, x, index) & 56;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);
            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 56;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }

        /// <summary>
        /// 右对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToRight_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;

            buttonItemAlignLeft.Checked = false;
            buttonItemAlignRight.Checked = true;
            buttonItemAlignCenter.Checked = false;

            int index = axCell2.GetCurSheet();

            // Right is 2: a cell at 17 (16 + 1) becomes 16 | 2 = 18.
            alh = buttonItemAlignRight.Checked ? 2 : 0;
            axCell2.GetFirstSelectedCell(ref y, ref x);
            align = axCell2.GetCellAlign(y, x, index) & 56;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);

            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 56;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }

        /// <summary>
        /// 顶部垂直对齐点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVToTop_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;
            buttonItemAlignTop.Checked = true;
            buttonItemAlignBottom.Checked = false;
            buttonItemAlignMiddle.Checked = false;
            int index = axCell2.GetCurSheet();
            alh = buttonItemAlignTop.Checked ? 8 : 0;

            axCell2.GetFirstSelectedCell(ref y, ref x);
            // The vertical handlers use mask 7 to keep the horizontal bits: 33 (32 + 1) with top 8
            // becomes 1 | 8 = 9.
            align = axCell2.GetCellAlign(y, x, index) & 7;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);
            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 7;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }


        /// <summary>
        /// 低部垂直对齐点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVToBottom_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;
            buttonItemAlignTop.Checked = false;
            buttonItemAlignBottom.Checked = true;
            buttonItemAlignMiddle.Checked = false;
            int index = axCell2.GetCurSheet();
            // Bottom is 32; Checked was set to true just above, so alh is never 0 here.
            alh = buttonItemAlignBottom.Checked ? 32 : 0;

            axCell2.GetFirstSelectedCell(ref y, ref x);
            align = axCell2.GetCellAlign(y, x, index) & 7;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);
            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 7;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }


        /// <summary>
        /// 居中垂直对齐点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVToCenter_Click(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            int alh = 0;
            int align = 0;
            buttonItemAlignTop.Checked = false;
            buttonItemAlignBottom.Checked = false;
            buttonItemAlignMiddle.Checked = true;
            int index = axCell2.GetCurSheet();
            // Middle is 16: a cell at 12 (8 + 4) becomes 4 | 16 = 20.
            alh = buttonItemAlignMiddle.Checked ? 16 : 0;

            axCell2.GetFirstSelectedCell(ref y, ref x);
            align = axCell2.GetCellAlign(y, x, index) & 7;
            align |= alh;
            axCell2.SetCellAlign(y, x, index, align);
            while (axCell2.GetNextSelectedCell(ref y, ref x) == 0)
            {
                align = axCell2.GetCellAlign(y, x, index) & 7;
                align |= alh;
                axCell2.SetCellAlign(y, x, index, align);
            }
        }
        #endregion
    }
}
