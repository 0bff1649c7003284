/*
 * Keeps stored workbooks and the project-file trees in step: it rewrites cells in saved workbook
 * bytes, browses the files of another project chosen in comboOtherProject, and copies a workbook
 * from it into the current project. A double-click opens NewSheetFile, then NewMainSheetWorkArea
 * runs on a worker thread while progressDialog is shown modally; for each new name it adds file
 * and content records, and SubRecursiveAppendNode walks up the source tree to reuse or create
 * parent folders in the current project. ProjectBll and projectContentBll are switched with
 * SetProjectDal: false before reading the other project, true before writing to the current one,
 * so that order is kept around every call. The fields isAttachedToAncestor, newNodeToSelect,
 * workingFileNode, existingAncestorNode and progressDialog carry state between these methods
 * during one copy. Workbook edits all follow one pattern: load bytes into an off-screen cell
 * control, write cells, SaveToBuffer, then Update the content record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AxCELL50Lib;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using BELMETRO.Common;
using BELMETRO.Model;
using System.Text;
using System.Xml;
using BELMETRO.DBUtility;
using FileHelper=BELMETRO.Common.FileHelper;


namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// 查询条件中的值转义单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubling each single quote keeps the value inside a quoted SQL literal, so a'b
            // becomes a''b; null passes through, and concatenating it adds no text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 按同级主抄表重写目录表的序号和名称
        /// </summary>
        /// <param name="catalogFile">要重写的目录表</param>
        /// <param name="siblingFile">与主抄表同级的文件</param>
        private void RefreshZhuChaoCatalog(TX_ProjectFile catalogFile, TX_ProjectFile siblingFile)
        {
            // A catalog with no stored content has nothing to rewrite, and nothing is saved.
            TX_ProjectFileContent fileContent = projectContentBll.GetModel(catalogFile.Guid, catalogFile.ProjectId);
            if (fileContent == null)
                return;
            // axCellBuffer is an off-screen control shared by this method; its previous contents
            // are replaced by the catalog's workbook.
            axCellBuffer.ReadFromBuffer(fileContent.Content);
            string sheetNote = axCellBuffer.GetCellNote(0, 0, 0);
            // The note on sheet 0, cell (0,0) holds XML; the values gathered below are used as
            // cell labels by LabelToCellEx.
            XmlNodeList propertyNodes = XmlHelper.GetNodeList(sheetNote, "");
            Dictionary<string, string> positions = new Dictionary<string, string>();
            foreach (XmlNode node in propertyNodes)
            {
                // Nodes without attributes are skipped, and a key seen twice keeps its first
                // value, so Add never throws on a duplicate.
                if (node.Attributes != null && !positions.ContainsKey(node.Attributes[""].Value))
                    positions.Add(node.Attributes[""].Value, node.Attributes[""].Value);
            }

            int row = 0;
            int col = 0;
            int sheet = 0;
            // The candidates share siblingFile's ParentId, escaped before it goes into the query
            // text.
            List<TX_ProjectFile> zhuChaoFiles = ProjectBll.GetModelList("" + EscapeSqlValue(siblingFile.ParentId) + "");
            // Walking backwards keeps RemoveAt from shifting an unvisited item into the current
            // index; with [A ZhuChao, B plain, C ZhuChao] the pass removes only B and keeps A
            // before C.
            for (int i = zhuChaoFiles.Count - 1; i >= 0; i--)
            {
                if ((zhuChaoFiles[i].FileType & (int)AppFileType.ZhuChao) == 0)
                    zhuChaoFiles.RemoveAt(i);
            }

            // TryGetValue leaves a label null when its key is missing from the note.
            string serialLabel;
            positions.TryGetValue("", out serialLabel);
            string nameLabel;
            positions.TryGetValue("", out nameLabel);
            string endLabel;
            positions.TryGetValue("", out endLabel);
            string countLabel;
            positions.TryGetValue("", out countLabel);
            string markLabel;
            positions.TryGetValue("", out markLabel);

            int endRow = 0;
            int startRow = 0;
            // Both calls share sheet and col; only the row differs, taken from the serial label
            // for startRow and from the end label for endRow.
            axCellBuffer.LabelToCellEx(serialLabel, ref sheet, ref col, ref startRow);
            axCellBuffer.LabelToCellEx(endLabel, ref sheet, ref col, ref endRow);
            // The range is inclusive: startRow 5 and endRow 14 give 10 rows to clear and fill.
            int rowCount = endRow - startRow + 1;

            //清空原有的序号和名称
            for (int i = 0; i < rowCount; i++)
            {
                // The label is resolved again on each pass because col is overwritten by every
                // LabelToCellEx call for the other columns.
                axCellBuffer.LabelToCellEx(serialLabel, ref sheet, ref col, ref row);
                axCellBuffer.S(col, startRow + i, sheet, "");
                axCellBuffer.LabelToCellEx(nameLabel, ref sheet, ref col, ref row);
                axCellBuffer.S(col, startRow + i, sheet, "");
                axCellBuffer.LabelToCellEx(countLabel, ref sheet, ref col, ref row);
                // The count cell is written at its label's own row, not offset by i.
                axCellBuffer.S(col, row, sheet, "");
                axCellBuffer.LabelToCellEx(markLabel, ref sheet, ref col, ref row);
                axCellBuffer.S(col, startRow + i, sheet, "");
            }

            for (int i = 0; i < zhuChaoFiles.Count; i++)
            {
                // Only as many files as the catalog has rows are listed; with 12 files and 10 rows
                // the last 2 are left out.
                if (i >= rowCount)
                    break;
                axCellBuffer.LabelToCellEx(serialLabel, ref sheet, ref col, ref row);
                // Serial numbers start at 1, and row here is the label's row, so file i lands i
                // rows below it.
                axCellBuffer.S(col, row + i, sheet, (i + 1).ToString());
                axCellBuffer.LabelToCellEx(nameLabel, ref sheet, ref col, ref row);
                axCellBuffer.S(col, row + i, sheet, zhuChaoFiles[i].Name);
                axCellBuffer.LabelToCellEx(countLabel, ref sheet, ref col, ref row);
                // Each pass writes i + 1 to the same cell, so after the loop it holds the number
                // of files written: three files leave "3".
                axCellBuffer.S(col, row, sheet, (i + 1).ToString());
                axCellBuffer.LabelToCellEx(markLabel, ref sheet, ref col, ref row);
                axCellBuffer.S(col, row + i, sheet, "");
            }

            object buffer = null;
            // The edited workbook is saved back into the same content record it was read from.
            axCellBuffer.SaveToBuffer(ref buffer);
            fileContent.Content = buffer as byte[];
            projectContentBll.Update(fileContent);
        }

        #region File Menu

        /// <summary>
        /// 基本信息设置
        /// </summary>
        public void menuItemBasicSet_Click(object sender, EventArgs e)
        {
            // UpdateBasicInfoToAllFile is attached first so the dialog can raise
            // UpdateAllBasicInfo while it is open.
            ProjectInfoSetForm projectInfoSetForm = new ProjectInfoSetForm();
            projectInfoSetForm.UpdateAllBasicInfo += UpdateBasicInfoToAllFile;
            // The using block disposes the dialog once ShowDialog returns.
            using (projectInfoSetForm) projectInfoSetForm.ShowDialog();
            // The basic-info display is reloaded whether or not the dialog changed anything.
            RefreshBasicInfos(projectBasicInfoBll.GetModelList(""), null, null);
        }

        /// <summary>
        /// 基本信息填充到所有已打开标识的模版文件
        /// </summary>
        private void UpdateBasicInfoToAllFile(object sender, EventArgs e)
        {
            // The starting file is the one stored in CommonMethod.SelectedProject, which
            // tvw_flDir_NodeMouseClick sets when a node is clicked.
            TX_ProjectFile projDataTable = CommonMethod.SelectedProject as TX_ProjectFile;
            // The selected file is rewritten first, then every copy made from it, depth first.
            UpdateProjectContent(projDataTable, false);
            UpdateBasicInfo4Child(projDataTable);
            RefreshBasicInfos(projectBasicInfoBll.GetModelList(""), null, null);
        }

        /// <summary>
        /// 递归更新文件夹下的文件的基本信息
        /// </summary>
        /// <param name="curProjectFile"></param>
        private void UpdateBasicInfo4Child(TX_ProjectFile curProjectFile)
        {
            ProjectBll.SetProjectDal(true);
            // A child here is a file whose TemplateFileId is this file's Guid in the same project,
            // i.e. a copy made from it; copies of copies are reached through the recursive call.
            List<TX_ProjectFile> projectFileDataSet = ProjectBll.GetModelList(" TemplateFileId ='" + EscapeSqlValue(curProjectFile.Guid) + "' AND ProjectId ='" + EscapeSqlValue(curProjectFile.ProjectId) + "'");
            for (int i = 0; i < projectFileDataSet.Count; i++)
            {
                UpdateProjectContent(projectFileDataSet[i], false);
                UpdateBasicInfo4Child(projectFileDataSet[i]);
            }
            
        }

        /// <summary>
        /// 填表用法的工程文件，根据明细数据写表，一个sheet写一个明细数据
        /// </summary>
        /// <param name="projDataTable">工程文件</param>
        private void UpdateProjectContent(TX_ProjectFile projDataTable, bool setSource)
        {
            // Any failure while rewriting is shown as a warning and swallowed; the workbook is
            // then not saved.
            try
            {
                ProjectBll.SetProjectDal(true);

                //主表
                if ((projDataTable.FileType & (int)AppFileType.WORKBOOK) == 0)
                    return;

                //表册或关联主表
                if (((projDataTable.FileType & (int)AppFileType.FOLDER) == 0)
                    &&((projDataTable.FileType & (int)AppFileType.HEJI) == 0)
                    &&((projDataTable.FileType & (int)AppFileType.ZhuangSheng) == 0)
                    &&((projDataTable.FileType & (int)AppFileType.XIAOJI) == 0)
                    &&((projDataTable.FileType & (int)AppFileType.RELATED) == 0))
                    return;

                // Each position row carries BasicTypeId, DNA, Position, Content and Index, which
                // decide what is written and where.
                List<TX_CellPosition> cellDataSet = ProjectDetailBll.GetCellPositionList(projDataTable.Guid,
                    projDataTable.ProjectId);
                //无数据且不是塞基本信息的文件夹退出
                if (cellDataSet.Count <= 0 && !setSource)
                    return;

                // The workbook is only loaded once there is something to write, or when setSource
                // asks for the basic-info pass.
                TX_ProjectFileContent fileContent = projectContentBll.GetModel(projDataTable.Guid,
                    projDataTable.ProjectId);
                axCellOffscreen.ReadFromBuffer(fileContent.Content);

                for (int j = 0; j < cellDataSet.Count; j++)
                {
                    // Only rows with BasicTypeId 1, 2 or 3 are written; all others are skipped.
                    if (cellDataSet[j].BasicTypeId == 1 || cellDataSet[j].BasicTypeId == 2 ||
                        cellDataSet[j].BasicTypeId == 3)
                    {
                        int irow = 0;
                        int icol = 0;
                        int isheet = 0;
                        // For TITLE the file name is written first; if Content is not empty, the
                        // write below may put Content into the same cell afterwards.
                        if (cellDataSet[j].DNA == "TITLE")
                        {
                            // A Position holding \x01 is "sheet\x01col\x01row": "0\x011\x013"
                            // gives sheet 0, column 1, row 3. Any other part count is skipped.
                            if (cellDataSet[j].Position.Contains("\x01"))
                            {
                                string[] sheetCell = cellDataSet[j].Position.Split('\x01');
                                if (sheetCell.Length == 3)
                                {
                                    isheet = Int32.Parse(sheetCell[0]);
                                    icol = Int32.Parse(sheetCell[1]);
                                    irow = Int32.Parse(sheetCell[2]);
                                    axCellOffscreen.S(icol, irow, isheet, projDataTable.Name);
                                }
                            }
                        }

                        // Content may hold several values joined by CommonMethod.DISPART; empty
                        // parts are dropped, and a row with no values is skipped.
                        string[] strRowValues = cellDataSet[j].Content.Split(new[] { CommonMethod.DISPART },
                                                                StringSplitOptions.RemoveEmptyEntries);
                        //目前在Content中存放多值
                        if (strRowValues.Length == 0)
                            continue;
                        if (cellDataSet[j].Position.Contains("\x01"))
                        {
                            string[] sheetCell = cellDataSet[j].Position.Split('\x01');
                            if (sheetCell.Length == 3)
                            {
                                isheet = Int32.Parse(sheetCell[0]);
                                icol = Int32.Parse(sheetCell[1]);
                                irow = Int32.Parse(sheetCell[2]);
                                // With one value the whole Content string is written; with more,
                                // the element at Index is chosen, and an Index past the end throws
                                // into the catch, so nothing is saved. PROJECTNAME always gets the
                                // file name.
                                if(cellDataSet[j].DNA != "PROJECTNAME")
                                    axCellOffscreen.S(icol, irow, isheet, strRowValues.Length == 1
                                                                    ? cellDataSet[j].Content
                                                                    : strRowValues[cellDataSet[j].Index]);
                                else
                                    axCellOffscreen.S(icol, irow, isheet, projDataTable.Name);
                            }
                        }
                        else if (cellDataSet[j].Position.Contains(":"))
                        {
                            // A Position with ":" is a sheet-qualified label, resolved to sheet,
                            // column and row.
                            axCellOffscreen.LabelToCellEx(cellDataSet[j].Position, ref isheet, ref icol, ref irow);
                            axCellOffscreen.S(icol, irow, isheet,
                                    strRowValues.Length == 1 ? cellDataSet[j].Content : strRowValues[cellDataSet[j].Index]);
                        }
                        else
                        {
                            // A plain label is resolved on the sheet that is current in
                            // axCellOffscreen.
                            axCellOffscreen.LabelToCell(cellDataSet[j].Position, ref icol, ref irow);
                            axCellOffscreen.S(icol, irow, axCellOffscreen.GetCurSheet(),
                                    strRowValues.Length == 1 ? cellDataSet[j].Content : strRowValues[cellDataSet[j].Index]);
                        }
                    }
                }

                // progressDialog is null unless a copy has run, so progress is only reported when it exists.
                if (progressDialog != null)
                    progressDialog.UpdateProgress(50);

                // FillBaseDataToCell works on the same off-screen workbook, after the position
                // writes and before the save.
                FillBaseDataToCell(axCellOffscreen, projDataTable);

                if (progressDialog != null)
                    progressDialog.UpdateProgress(90);
                // The collect pass reads the second properties node of the sheet note, so at least
                // two must exist.
                if (setSource)
                {
                    string sheetNote = axCellOffscreen.GetCellNote(0, 0, 0);
                    if (!string.IsNullOrEmpty(sheetNote))
                    {
                        XmlNodeList outValues = XmlHelper.GetNodeList(sheetNote, "//child::ns0:properties");
                        if (outValues != null && outValues.Count > 1)
                        {
                            XmlNode curNode = outValues[1];

                            if (CommonMethod.CurrentProjectSetting.IsCollect && CommonMethod.CurrentProject != null)
                            {
                                // The tree node is searched by the file's Guid through all levels
                                // of treeProjectFiles; nothing is added when none is found.
                                TreeNode[] treeNodes = treeProjectFiles.Nodes.Find(projDataTable.Guid, true);
                                if (treeNodes.Length > 0)
                                    AddCollectFiles(curNode, treeNodes[0]);
                            }
                        }
                    }
                }

                object objBuf = null;
                // All writes reach the database only here; an early return above leaves the stored
                // content unchanged.
                axCellOffscreen.SaveToBuffer(ref objBuf);
                fileContent.Content = objBuf as byte[];
                projectContentBll.Update(fileContent);
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// 导入设计文件后菜单置灰
        /// </summary>
        private void UpdateIOItemStatus()
        {
            // Each control is changed through Invoke when called off its UI thread, and directly
            // otherwise.
            if (dockItemTemplateSheet.InvokeRequired)
                dockItemTemplateSheet.Invoke((Action) (() => { dockItemTemplateSheet.Visible = false; }));
            else
                dockItemTemplateSheet.Visible = false;
            if (dockItemProjectSheet.InvokeRequired)
                dockItemProjectSheet.Invoke((Action) (() => { dockItemProjectSheet.Visible = false; }));
            else
                dockItemProjectSheet.Visible = false;
            if (btnCustomTemplate.InvokeRequired)
                btnCustomTemplate.Invoke((Action) (() => { btnCustomTemplate.Visible = false; }));
            else
                btnCustomTemplate.Visible = false;
            if (dockItemCollection.InvokeRequired)
                dockItemCollection.Invoke((Action) (() => { dockItemCollection.Visible = false; }));
            else
                dockItemCollection.Visible = false;
            // dockItemDownload stays visible only in collect mode; the other four are always hidden.
            if (dockItemDownload.InvokeRequired)
                dockItemDownload.Invoke((Action) (() => { dockItemDownload.Visible = CommonMethod.IsCollect; }));
            else
                dockItemDownload.Visible = CommonMethod.IsCollect;
        }

        #endregion
        #region Project Tree

        /// <summary>
        /// 切换工程时，更改工程tree
        /// </summary>
        private void projectInfoCombox_SelectedValueChanged(object sender, EventArgs e)
        {
            // The current view state is cleared before the combo's new project is loaded.
            ClearSheetListInfo();
            UpdateBaseCell();
            ResetImportedFileFlag();
            ComboItem comboItem = comboOtherProject.SelectedItem as ComboItem;
            // ReSharper disable RedundantAssignment
            int selectedIndex = comboOtherProject.SelectedIndex;
            // ReSharper restore RedundantAssignment
            if (comboItem == null)
                return;
            // Only items tagged with a TX_ProjectDetail load a tree; other tags leave the cleared
            // tree empty.
            if (comboItem.Tag is TX_ProjectDetail)
            {
                TX_ProjectDetail currentDetail = comboItem.Tag as TX_ProjectDetail;
                // SelectedProjFilePath is set before the false data source is used, which this
                // code always does in that order when reading the other project.
                CommonMethod.SelectedProjFilePath = currentDetail.FilePath;
                treeOtherProjectFiles.Nodes.Clear();
                // The click handler is detached while the tree is rebuilt and attached again once
                // Fill returns.
                treeOtherProjectFiles.NodeMouseClick -= tvw_flDir_NodeMouseClick;
                ProjectBll.SetProjectDal(false);
                List<TX_ProjectFile> projectFileDataSet = ProjectBll.GetModelList("");
                // With create true Fill builds the whole tree at once, starting from files whose
                // ParentId is the project Guid.
                Fill(projectFileDataSet, null, currentDetail.ProjectGuidId, currentDetail.ProjectGuidId, true);
                treeOtherProjectFiles.NodeMouseClick += tvw_flDir_NodeMouseClick;
                comboItem.ImageIndex = 1;
            }
        }

        /// <summary>
        /// 为选择的treeNode创建1级文件夹
        /// </summary>
        /// <param name="modelList">所有工程记录</param>
        /// <param name="tn">要赋值的TreeNode，初始时为null</param>
        /// <param name="projFileId">父文件Id 初始时为工程ID</param>
        /// <param name="projId">工程Guid</param>
        /// <param name="create"></param>
        private void Fill(List<TX_ProjectFile> modelList, TreeNode tn, string projFileId, string projId, bool create)
        {
            ProjectBll.SetProjectDal(false);
            //查找指定父文件下的直接子文件
            List<TX_ProjectFile> items = modelList.FindAll(p => p.ParentId == projFileId && p.ProjectId == projId);
            items.Sort(new TX_ProjectFile.CreateOrderComparer());
            for (int i = 0; i < items.Count; i++)
            {
                TreeNode nd = new TreeNode();

                #region 先给IconList赋值 然后再为Node启用图标设置

                // Icons are cached in imageListFileIcons under the extension, added only once per
                // extension, and only when a large icon was found.
                if (!string.IsNullOrEmpty(items[i].Extensions))
                {
                    Icon icon;
                    Icon iconLarge;
                    string description;
                    ImageHelper.GetExtsIconAndDescription(items[i].Extensions, out icon, out iconLarge, out description);
                    if (!imageListFileIcons.Images.ContainsKey(items[i].Extensions) && iconLarge != null)
                        imageListFileIcons.Images.Add(items[i].Extensions, iconLarge);
                }
                nd.Tag = items[i];
                nd.Text = items[i].Name;
                nd.Name = items[i].Guid;
                // The node shows its extension's icon through ImageKey; ImageSelected then runs
                // with the file record.
                nd.ImageKey = items[i].Extensions;
                nd.SelectedImageKey = items[i].Extensions;

                #region FileType

                ImageSelected(items[i], nd);

                #endregion

                #endregion

                if (tn != null)
                    AddProjectNode(tn.Nodes, nd);
                else
                    AddProjectNode(treeOtherProjectFiles.Nodes, nd);

                // With create false the tree is lazy: a child is filled only on expand, so a
                // TEMPNODE placeholder stands in when the database has undeleted children.
                if (create == false)
                {
                    // 由于Node展开的时候首先会移走一个代谢节点所以这里节点必须要添加 否则本来有子数据的情况下在打开后却会显示没有子数据的初始状态
                    if (ProjectBll.GetRecordCount("ParentId ='" + EscapeSqlValue(items[i].Guid) + "' AND IsDeleted = 0") > 0)
                    {
                        //代谢节点要显示的字段
                        TreeNode hiddenNode = new TreeNode("子数据");
                        // TEMPNODE is the name that marks the placeholder.
                        hiddenNode.Name = "TEMPNODE";
                        AddProjectNode(nd.Nodes, hiddenNode);
                    }
                }
                else
                    Fill(modelList, nd, items[i].Guid, items[i].ProjectId, true);
            }

            items = null;
        }

        /// <summary>
        /// TreeNode事件,为选中treeNode的CELL50赋值
        /// </summary>
        private void tvw_flDir_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // AfterSelect of treeOtherProjectFiles loses tvMainProject_NodeMouseClick here;
            // removing a handler that is not attached has no effect.
            treeOtherProjectFiles.AfterSelect -= tvMainProject_NodeMouseClick;
            // Unsaved edits in axCell2 are written for the node selected in treeProjectFiles before the
            // selection changes.
            if (axCell2.IsModified() == 1)
            {
                if (treeProjectFiles.SelectedNode != null)
                    UpdateBaseCell(treeProjectFiles.SelectedNode);
            }

            // The data source is switched to the other project only when the combo holds a
            // TX_ProjectDetail.
            ComboItem comboItem = comboOtherProject.SelectedItem as ComboItem;
            if (comboItem != null)
            {
                TX_ProjectDetail currentDetail = comboItem.Tag as TX_ProjectDetail;
                if (currentDetail != null)
                {
                    CommonMethod.SelectedProjFilePath = currentDetail.FilePath;
                    ProjectBll.SetProjectDal(false);
                    projectContentBll.SetProjectDal(false);

                    TX_ProjectFile curProFile = e.Node.Tag as TX_ProjectFile;
                    if (curProFile != null)
                    {
                        // The node path is stored on the file before it is passed to SetStatusLabel.
                        curProFile.NodePath = e.Node.FullPath;
                        if (SetStatusLabel != null)
                            SetStatusLabel(curProFile);
                        // SelectedProject is read later by UpdateBasicInfoToAllFile, so a click
                        // here also decides which file that pass starts from.
                        CommonMethod.SelectedProject = curProFile;
                        // A workbook is shown in the template sheet area with the cursor at cell
                        // (1,1).
                        if ((curProFile.FileType & (int)AppFileType.WORKBOOK) != 0)
                        {
                            // 加载定制的sheet测试 业主关心的定制sheet要保存在就好的表里面。
                            TX_ProjectFileContent fileContent = projectContentBll.GetModel(curProFile.Guid, currentDetail.ProjectGuidId);
                            // With no stored content this returns early, so initialControlStatus is not raised.
                            if (fileContent == null) return;
                            ShowWorkArea(dockItemTemplateSheet, fileContent.Content, false);
                            axCell1.Focus();
                            axCell1.MoveToCell(1, 1);
                        }
                        else if (((curProFile.FileType & (int)AppFileType.DOCUMENT) != 0) && ((curProFile.FileType & (int)AppFileType.FOLDER) != 0))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("文件名称： " + curProFile.Name);
                            sb.AppendLine();
                            sb.AppendLine("文件创建时间 :" + curProFile.CreateDate);
                            sb.AppendLine();
                            sb.AppendLine("文件存储路径： " + curProFile.FilePath);
                            labelCollectionInfo.Text = sb.ToString();
                            ShowWorkArea(dockItemCollection, null, false);
                        }
                        else
                        {
                            // Any other file type hides the template, project and collection
                            // areas.
                            UpdateIOItemStatus();
                        }
                    }
                }
            }

            // initialControlStatus is raised after every path through the handler except the early
            // return on missing content.
            if (initialControlStatus != null)
                initialControlStatus(this, e);
        }

        /// <summary>
        /// TreeNode双击事件
        /// </summary>
        private void tvw_flDir_NodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Each guard returns quietly: no selection, no project detail, no file tag, or not a
            // workbook.
            if (treeOtherProjectFiles.SelectedNode == null) return;
            ComboItem comboItem = comboOtherProject.SelectedItem as ComboItem;
            if (comboItem == null) return;
            TX_ProjectDetail currentDetail = comboItem.Tag as TX_ProjectDetail;
            if (currentDetail == null) return;
            ProjectBll.SetProjectDal(false);
            projectContentBll.SetProjectDal(false);
            if (!(e.Node.Tag is TX_ProjectFile)) return;
            TX_ProjectFile curProFile = e.Node.Tag as TX_ProjectFile;
            if ((curProFile.FileType & (int)AppFileType.WORKBOOK) == 0) return;
            // Files with the ZhuangSheng, XIAOJI, HEJI or FuSheng bit are never copied this way.
            if ((curProFile.FileType & (int)AppFileType.ZhuangSheng) != 0 || (curProFile.FileType & (int)AppFileType.XIAOJI) != 0 ||
                (curProFile.FileType & (int)AppFileType.HEJI) != 0 || (curProFile.FileType & (int)AppFileType.FuSheng) != 0) return;
            if (CheckTableType())
            {
                TBMessage.Waring("您已经选择里两种类型表，请分别复制! ");
                return;
            }

            // The highest count is read from the current project, so both BLLs are switched to it
            // first.
            ProjectBll.SetProjectDal(true);
            projectContentBll.SetProjectDal(true);

            int nGreatestCount = ProjectBll.GetMaxCountByTemplate(curProFile.Guid + "/XunHuan",
                CommonMethod.ProjDataRow.ProjectGuidId);
            // The default name appends the next count: source "T" with a highest count of 2
            // proposes "T3".
            NewSheetFile newSheetFile = new NewSheetFile {sheetName = curProFile.Name + (nGreatestCount + 1)};
            newSheetFile.appendSheets += form_sheetFile_appendSheets;
            using (newSheetFile)
                if(newSheetFile.ShowDialog() != DialogResult.OK)
                    return;
            // One ProgressDialog is created on first use and reused by later copies.
            if (progressDialog == null)
            {
                progressDialog = new ProgressDialog();
            }
            // Turning off cross-thread checks lets NewMainSheetWorkArea touch controls from the
            // worker thread.
            CheckForIllegalCrossThreadCalls = false;
            Thread threadNewMainSheetWorkArea = new Thread(NewMainSheetWorkArea);
            // The thread starts before ShowDialog, which blocks this handler until the worker
            // closes the dialog through BeginInvoke.
            threadNewMainSheetWorkArea.Start();
            progressDialog.ShowDialog();
            axCell2.Focus();
            // Clearing the modified flag keeps the next node click, which checks IsModified, from
            // writing the freshly loaded copy back as an edit.
            axCell2.SetModified(0);
        }

        /// <summary>
        /// 双击查看CAJ-PDF等
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void menuOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The waiting form is hidden on both the success and the failure path.
                WaitingForm.Show(this, "正在准备数据请稍候...");
                // No selected node or no content makes this throw, and the catch reports it as a
                // read failure.
                TX_ProjectFile projFiles = treeOtherProjectFiles.SelectedNode.Tag as TX_ProjectFile;
                TX_ProjectFileContent fileContent = projectContentBll.GetModel(projFiles.Guid, projFiles.ProjectId);
                // 文件没必要每次都创建，如果没有才创建。
                if (!File.Exists(projFiles.FilePath))
                {
                    if(!Directory.Exists(FileHelper.startupPath + @"\ExportFile"))
                        Directory.CreateDirectory(FileHelper.startupPath + @"\ExportFile");
                    string path = FileHelper.startupPath + @"\ExportFile\" + projFiles.ProjectId + "\\" + projFiles.Guid + "\\";
                    projFiles.FilePath = path + Path.GetFileName(projFiles.FilePath);
                    ProjectBll.Update(projFiles);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    FileHelper.CreateFile(fileContent.Content, projFiles.FilePath);
                }
                // The file is opened from its stored path, whether just written or already
                // present.
                TBMessage.StartTargetFile(projFiles.FilePath);
                WaitingForm.Hide(this);
            }
            catch (Exception exception)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(string.Format("读取文件失败！原因是：{0}", exception.Message));
            }
        }
        #endregion
        #region New Thread Create Sub TreeNode

        /// <summary>
        /// 复制模版到当前文件夹
        /// </summary>
        private void NewMainSheetWorkArea(object oNewFileName)
        {
            // One close delegate is created on first need and reused by the three places that
            // close the dialog.
            Action closeProgress = null;
            try
            {
                ComboItem comboItem = comboOtherProject.SelectedItem as ComboItem;
                // Clicks on the source tree are ignored while the copy runs; the handler is
                // attached again at the end or in the catch.
                treeOtherProjectFiles.NodeMouseClick -= tvw_flDir_NodeMouseClick;

                if (comboItem != null)
                {
                    TX_ProjectDetail currentDetail = comboItem.Tag as TX_ProjectDetail;

                    // One copy is made for each name in newSheetNames, always from the node selected in treeOtherProjectFiles.
                    foreach (string newFileName in newSheetNames)
                    {
                        if (currentDetail != null)
                        {
                            // The source file and its content are read from the other project.
                            ProjectBll.SetProjectDal(false);
                            projectContentBll.SetProjectDal(false);
                            
                            if (!(treeOtherProjectFiles.SelectedNode.Tag is TX_ProjectFile)) continue;
                            // 被选择的文件
                            TX_ProjectFile sourceFile = treeOtherProjectFiles.SelectedNode.Tag as TX_ProjectFile;
                            if (sourceFile != null)
                            {
                                // 表的内容
                                TX_ProjectFileContent sourceFileContent = projectContentBll.GetModel(sourceFile.Guid,
                                                                                                    currentDetail.
                                                                                                        ProjectGuidId);

                                // 给这个就名字完全一样的Sheet单启一个id
                                TX_ProjectFile projectFile = new TX_ProjectFile
                                    {
                                        Guid = CreateGUID.GetGUID(),
                                        TemplateFileId = sourceFile.Guid,
                                        Name = newFileName,
                                        ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                                        IsDeleted = false,
                                        FileType = sourceFile.FileType,
                                        CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                                        Comment = sourceFile.Comment,
                                        ParentId = CreateGUID.GetGUID(),
                                        ProjectId = CommonMethod.ProjDataRow.ProjectGuidId,
                                        OrderId = sourceFile.OrderId,
                                        AppType = CommonMethod.IsCollect ? AppType.COLL : AppType.NONC,
                                        AreaId = CommonMethod.ProjDataRow.AreaId,
                                        ModuleId = CommonMethod.ProjDataRow.ModuleId
                                    };
                                // The copy starts with the source workbook's bytes unchanged.
                                TX_ProjectFileContent projectFileContent = new TX_ProjectFileContent
                                    {
                                        Guid = projectFile.Guid,
                                        ProjectId = projectFile.ProjectId,
                                        Content = sourceFileContent.Content
                                    };
                                // Both BLLs point at the current project before the new records
                                // are added.
                                ProjectBll.SetProjectDal(true);
                                projectContentBll.SetProjectDal(true);
                                ProjectBll.Add(projectFile);
                                projectContentBll.Add(projectFileContent);

                                TreeNode curNode = new TreeNode(projectFile.Name)
                                    {
                                        Tag = projectFile,
                                        Name = projectFile.Guid,
                                        ImageIndex = 4
                                    };
                                // isAttachedToAncestor must be false before each upward walk, since that walk sets
                                // it once it finds an existing parent.
                                isAttachedToAncestor = false;
                                ImageSelected(projectFile, curNode);
                                curNode.Checked = true;
                                // Both fields start at the new node; SubRecursiveAppendNode may
                                // point newNodeToSelect at a higher node when it attaches the
                                // chain to an existing folder.
                                newNodeToSelect = curNode;
                                workingFileNode = curNode;

                                //模版和目标文件模版相同时，得到目标文件模版下的所有path
                                ProjectDetailBll.CreateFileDetailByProject(sourceFile.Guid, projectFile.Guid,
                                                                            currentDetail.FilePath);
                                if (progressDialog != null)
                                    progressDialog.UpdateProgress(10);

                                // 创建树结构 
                                SubRecursiveAppendNode(treeOtherProjectFiles.SelectedNode, projectFile, curNode, true, currentDetail.ProjectGuidId, currentDetail.FilePath);

                                if (progressDialog != null)
                                    progressDialog.UpdateProgress(30);

                                // 将其他文件中的数据填充进去
                                Invoke(new Action(() => ThirdRecursiveFillData4OtherFiles(workingFileNode,false)));

                                if (progressDialog != null)
                                    progressDialog.UpdateProgress(100);
                            }
                        }
                    }

                    // The new file is shown on the UI thread, while the progress dialog still runs.
                    Invoke(new Action(() => ExecuteUpTree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0))));
                    // Reattaches the handler removed at the start; the catch below does it on a failure.
                    treeOtherProjectFiles.NodeMouseClick += tvw_flDir_NodeMouseClick;

                    // The dialog is closed by BeginInvoke, which lets the worker go on without
                    // waiting for the UI thread.
                    if (progressDialog != null && progressDialog.InvokeRequired)
                        progressDialog.BeginInvoke(closeProgress ?? (closeProgress = () => progressDialog.Close()));

                    // 如果类型是拉伸表 则需要自动填充内容
                    if (isAutoFillNewSheets)
                    {
                        ActionPara dispatcher = AutoFillContent;
                        // AutoFillContent is queued on the UI thread with one null argument.
                        BeginInvoke(dispatcher, new object[1]);
                    }
                }
                else
                    progressDialog?.BeginInvoke(closeProgress ?? (closeProgress = () => progressDialog.Close()));
            }
            catch (Exception ex)
            {
                // Removing then adding leaves exactly one subscription, whether or not the handler
                // had already been reattached when the failure happened.
                treeOtherProjectFiles.NodeMouseClick -= tvw_flDir_NodeMouseClick;
                treeOtherProjectFiles.NodeMouseClick += tvw_flDir_NodeMouseClick;
                progressDialog?.BeginInvoke(closeProgress ?? (closeProgress = () => progressDialog.Close()));
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Climbs one source level per call. It looks up the source parent's Guid in the current
        /// project; if found and the chain is not yet attached, the chain moves under that folder's
        /// node. If missing, a copy of the parent is created with dataTable.ParentId as its Guid,
        /// so the child already points to it. Example: copying T under F1 &gt; F2 where only F1
        /// exists: F2 is created with T's ParentId, T's node goes into a new F2 node, then F2 is
        /// set under F1's node and the flag stops further attaching.
        /// </summary>
        private void SubRecursiveAppendNode(TreeNode treeNode, TX_ProjectFile dataTable, TreeNode parentTreeNode, bool boolChecked, string sProjFileId, string filePath)
        {
            // At the root of the source tree: if no existing parent was found, the new file is
            // moved under the project itself and its node goes under projectRootNode.
            if (treeNode.Parent == null)
            {
                // 新建表格到生成类型表格
                ProjectBll.SetProjectDal(true);
                // The file record is read again from the current project by the Guid and ProjectId
                // of dataTable.
                TX_ProjectFile oldProjectFile = ProjectBll.GetModelByGuidAndProject(dataTable.Guid, dataTable.ProjectId);
                if (!isAttachedToAncestor)
                {
                    // An unattached chain goes straight under the project: a project holding
                    // OrderId up to 7 gives this file 8.
                    oldProjectFile.ParentId = CommonMethod.ProjDataRow.ProjectGuidId;
                    oldProjectFile.OrderId = ProjectBll.GetMaxOrderByProjectFile(oldProjectFile.ParentId, oldProjectFile.ProjectId) + 1;
                    ProjectBll.Update(oldProjectFile);
                    AddProjectNode(projectRootNode.Nodes, parentTreeNode);
                }
                // The selected node is the new file, or the chain's top once it was attached to an
                // existing folder.
                ProjectSelect(newNodeToSelect, false);

                if(progressDialog != null)
                    progressDialog.UpdateProgress(20);
                return;
            }

            // 查询指定的父节点是否存在 如果存在就设置其为curTreeNode
            ProjectBll.SetProjectDal(false);
            TX_ProjectFile parenttvwFileRow = treeNode.Parent.Tag as TX_ProjectFile;
            // A parent node without a file tag ends the walk early, so the root step and its
            // selection never run.
            if (parenttvwFileRow == null)
                return;

            // 模板：类型表
            projectContentBll.SetProjectDal(false);
            // The parent's content is read from the other project before the switch to the current
            // project below.
            TX_ProjectFileContent parentTreeNodeContentRow = projectContentBll.GetModel(parenttvwFileRow.Guid, parenttvwFileRow.ProjectId);

            ProjectBll.SetProjectDal(true);
            projectContentBll.SetProjectDal(true);

            // 备选：新表
            TX_ProjectFile newTvwFileRow = ProjectBll.GetModel(parenttvwFileRow.Guid, CommonMethod.ProjDataRow.ProjectGuidId);
            // Looks up a folder with the same Guid in the target project. If one exists, the new
            // chain is hung under its node and isAttachedToAncestor stops further attaching.
            if (newTvwFileRow != null && !isAttachedToAncestor && boolChecked != false)
            {
                // The search result field is cleared before FindProjectFile runs.
                foundProjectFileNode = null;
                existingAncestorNode = FindProjectFile(treeProjectFiles.Nodes, newTvwFileRow);
                if (existingAncestorNode != null)
                {
                    isAttachedToAncestor = true;
                    newNodeToSelect = parentTreeNode;
                    dataTable.ParentId = newTvwFileRow.Guid;
                    // The reattached record goes after the last existing child of its new parent.
                    dataTable.OrderId = ProjectBll.GetMaxOrderByProjectFile(dataTable.ParentId, dataTable.ProjectId) + 1;
                    ProjectBll.Update(dataTable);
                    parentTreeNode.Tag = dataTable;
                    AddProjectNode(existingAncestorNode.Nodes, parentTreeNode);
                }
            } 
                // 插入指定的父节点
            else if (newTvwFileRow == null)
            {
                // The new parent's own ParentId is a fresh GUID, used the same way one level up.
                newTvwFileRow = new TX_ProjectFile
                {
                    TemplateFileId = parenttvwFileRow.Guid,
                    Name = parenttvwFileRow.Name,
                    ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    IsDeleted = false,
                    FileType = parenttvwFileRow.FileType,
                    CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    Comment = parenttvwFileRow.Comment,
                    ParentId = CreateGUID.GetGUID(),
                    ProjectId = CommonMethod.ProjDataRow.ProjectGuidId,
                    OrderId = parenttvwFileRow.OrderId,
                    Guid = dataTable.ParentId,
                    AppType = CommonMethod.IsCollect ? AppType.COLL : AppType.NONC,
                    AreaId = CommonMethod.ProjDataRow.AreaId,
                    ModuleId = CommonMethod.ProjDataRow.ModuleId
                };
                // 目前新增加 和 byFilePath需要
                ProjectDetailBll.CreateFileDetailByProject(parenttvwFileRow.Guid, newTvwFileRow.Guid, filePath);

                // Content is copied only when the source parent had a content record.
                if (parentTreeNodeContentRow != null)
                {
                    TX_ProjectFileContent projectFileContent = new TX_ProjectFileContent
                                                                {Guid = newTvwFileRow.Guid, ProjectId = newTvwFileRow.ProjectId, Content = parentTreeNodeContentRow.Content};
                    projectContentBll.Add(projectFileContent);
                }
                ProjectBll.Add(newTvwFileRow);
            }

            if (isAttachedToAncestor)
                SubRecursiveAppendNode(treeNode.Parent, newTvwFileRow, existingAncestorNode, boolChecked, sProjFileId, filePath);
            else if (!isAttachedToAncestor && boolChecked)
            {
                // The wrapper node takes the source parent's image indexes and holds the chain
                // built so far.
                TreeNode tempTreeNode = new TreeNode(newTvwFileRow.Name, treeNode.Parent.ImageIndex, treeNode.Parent.SelectedImageIndex)
                                            {Tag = newTvwFileRow};
                AddProjectNode(tempTreeNode.Nodes, parentTreeNode);
                SubRecursiveAppendNode(treeNode.Parent, newTvwFileRow, tempTreeNode, true, sProjFileId, filePath);
            }

        }
        # endregion

        #region 工作Work
        public void InitialFindList(List<TX_FileIndex> projectList, List<TX_FileIndex> templateList)
        {
            #region 布局
            ShowHideIndexBar();
            barFind.Show();
            barFind.Text = "索引列表";
            treeFindResults.Nodes.Clear();
            TreeNode tvProjNode = new TreeNode { ImageIndex = 2, SelectedImageIndex = 2 };
            // The group node's text comes from a TX_FileIndex built only to hold its name.
            TX_FileIndex tvProjFileindex = new TX_FileIndex{FileType = (int) AppFileType.INDEX,FileName = "项目文件"};

            tvProjNode.Text = tvProjFileindex.FileName;
            tvProjNode.Tag = null;
            foreach (TX_FileIndex projFileIndex in projectList)
            {
                TreeNode curProjNode = new TreeNode();
                curProjNode.Text = projFileIndex.FileName;
                curProjNode.Tag = projFileIndex;
                curProjNode.Name = projFileIndex.FileGuid;

                // These checks are not chained with else, so the last one that matches sets the
                // image: a file with both the ZhuChao and HEJI bits ends with 18.
                if ((projFileIndex.FileType & (int)AppFileType.ATTACHMENT) != 0 && (projFileIndex.FileType & (int)AppFileType.FOLDER) != 0)
                { curProjNode.ImageIndex = 0; curProjNode.SelectedImageIndex = 0; }
                if ((projFileIndex.FileType & (int)AppFileType.PROJECT) != 0 && (projFileIndex.FileType & (int)AppFileType.BASIC) != 0 && (projFileIndex.FileType & (int)AppFileType.WORKBOOK) != 0 && (projFileIndex.FileType & (int)AppFileType.TEMPLATE) != 0)
                { curProjNode.ImageIndex = 3; curProjNode.SelectedImageIndex = 3; }
                if ((projFileIndex.FileType & (int)AppFileType.ZhuChao) != 0)
                { curProjNode.ImageIndex = 15; curProjNode.SelectedImageIndex = 15; }
                if ((projFileIndex.FileType & (int)AppFileType.ZhuangSheng) != 0)
                { curProjNode.ImageIndex = 16; curProjNode.SelectedImageIndex = 16; }
                if ((projFileIndex.FileType & (int)AppFileType.XIAOJI) != 0)
                { curProjNode.ImageIndex = 17; curProjNode.SelectedImageIndex = 17; }
                if ((projFileIndex.FileType & (int)AppFileType.HEJI) != 0)
                { curProjNode.ImageIndex = 18; curProjNode.SelectedImageIndex = 18; }
                // This is an exact FileType match, not a bit test.
                if (projFileIndex.FileType == 10401)
                { curProjNode.ImageIndex = 19; curProjNode.SelectedImageIndex = 19; }
                if ((projFileIndex.FileType & (int)AppFileType.FuSheng) != 0)
                { curProjNode.ImageIndex = 20; curProjNode.SelectedImageIndex = 20; }
                // A workbook folder outside the PROJECT bit takes index 4 even when an earlier
                // check matched.
                if ((projFileIndex.FileType & (int)AppFileType.WORKBOOK) != 0 && (projFileIndex.FileType & (int)AppFileType.FOLDER) != 0 && (projFileIndex.FileType & (int)AppFileType.PROJECT) == 0)
                { curProjNode.ImageIndex = 4; curProjNode.SelectedImageIndex = 4; }
                tvProjNode.Nodes.Add(curProjNode);
            }
            tvProjNode.Expand();
            treeFindResults.Nodes.Add(tvProjNode);

            TreeNode tempProjNode = new TreeNode { ImageIndex = 2, SelectedImageIndex = 2 };
            TX_FileIndex templateNodeIndex = new TX_FileIndex { FileType = (int)AppFileType.INDEX, FileName = "定制表" };
            tempProjNode.Text = templateNodeIndex.FileName;
            tvProjNode.Tag = null;
            foreach (TX_FileIndex tempFileIndex in templateList)
            {
                TreeNode tempFileNode = new TreeNode();
                tempFileNode.Text = tempFileIndex.FileName;
                tempFileNode.Tag = tempFileIndex;
                tempFileNode.Name = tempFileIndex.FileGuid;

                // Only the first two checks are chained; the bit checks after them can still
                // change the image.
                if ((tempFileIndex.FileType & (int)AppFileType.ATTACHMENT) != 0 && (tempFileIndex.FileType & (int)AppFileType.TEMPLATE) != 0)
                { tempFileNode.ImageIndex = 0; tempFileNode.SelectedImageIndex = 0; }
                else if ((tempFileIndex.FileType & (int)AppFileType.WORKBOOK) != 0 && (tempFileIndex.FileType & (int)AppFileType.TEMPLATE) != 0)
                { tempFileNode.ImageIndex = 3; tempFileNode.SelectedImageIndex = 3; }

                if ((tempFileIndex.FileType & (int)AppFileType.ZhuChao) != 0)
                {
                    tempFileNode.ImageIndex = 15; tempFileNode.SelectedImageIndex = 15;
                }
                if ((tempFileIndex.FileType & (int)AppFileType.ZhuangSheng) != 0)
                {
                    tempFileNode.ImageIndex = 16; tempFileNode.SelectedImageIndex = 16;
                }
                if ((tempFileIndex.FileType & (int)AppFileType.XIAOJI) != 0)
                {
                    tempFileNode.ImageIndex = 17; tempFileNode.SelectedImageIndex = 17;
                }
                if ((tempFileIndex.FileType & (int)AppFileType.HEJI) != 0)
                {
                    tempFileNode.ImageIndex = 18; tempFileNode.SelectedImageIndex = 18;
                }
                if (tempFileIndex.FileType == 10401)
                {
                    tempFileNode.ImageIndex = 19; tempFileNode.SelectedImageIndex = 19;
                }
                if ((tempFileIndex.FileType & (int)AppFileType.FuSheng) != 0)
                {
                    tempFileNode.ImageIndex = 20; tempFileNode.SelectedImageIndex = 20;
                }
                tempProjNode.Nodes.Add(tempFileNode);
            }
            tempProjNode.Expand();
            treeFindResults.Nodes.Add(tempProjNode);

            // The title counts both lists: 3 project files and 5 custom tables give 8.
            barFind.Text = dockItemFind.Text + "【项目文件" + (templateList.Count + projectList.Count).ToString() + "个】";
            barFind.AutoHide = false;
            // The project-files group starts selected.
            treeFindResults.SelectedNode = tvProjNode;
            #endregion
        }

        #endregion
   }
}
