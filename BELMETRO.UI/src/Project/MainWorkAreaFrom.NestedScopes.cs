/*
 * Nested classes of MainWorkAreaFrom that each hold a small set of public fields, set from outside
 * since none has a constructor, together with the methods that read them, such as predicates for
 * List.Find and List.Exists, Actions and cell writers. ImportFromFile and SaveAsTemplate repoint
 * CurrentState at another database, read whole row lists through the owner's BLL objects, rewrite
 * ids and parents in memory, and write the rows back. Both report through progressDialog and close
 * it with BeginInvoke. The cell scopes write strings into axCellBuffer at (cols, rows, sheet).
 * FillParamRange shares its NoteScope, SheetIndexScope and ParamScope objects with
 * ExpressionLetterScope, so values added to eParams while the loop runs are seen by later letters
 * and by the predicates.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Xml;
using System.IO;
using BELMETRO.Common;
using BELMETRO.BLL;
using BELMETRO.Model;
using TX_BasicInfo = BELMETRO.Model.TX_BasicInfo;
using TX_ProjectBasicInfo = BELMETRO.Model.TX_ProjectBasicInfo;
using TX_ProjectFile = BELMETRO.Model.TX_ProjectFile;
using TX_ProjectFileContent = BELMETRO.Model.TX_ProjectFileContent;
using TX_ProjectFileDetail = BELMETRO.Model.TX_ProjectFileDetail;
using TX_TemplateFile = BELMETRO.Model.TX_TemplateFile;
using TX_TemplateFileDetail = BELMETRO.Model.TX_TemplateFileDetail;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using Microsoft.Win32;
using System.Linq;
using ExpTreeLib;
using Label = System.Windows.Forms.Label;
using AdvTree = DevComponents.AdvTree.AdvTree;


namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 工作区
    /// </summary>
    public partial class MainWorkAreaFrom : Form
    {
        #region 另存为模板
        private sealed partial class ImportPackageScope
        {
            /// <summary>
            /// Imports the package at path into the project tree under currentFile. G1G2 turns path
            /// into a result that is either a warning code or a file. A file is moved into a
            /// working folder and made the project database long enough to read three row lists.
            /// The database is then switched back, and the rows are re-parented and added to the
            /// current project.
            /// </summary>
            public void ImportFromFile()
            {
                // Returns at once, before the progress dialog is updated or closed.
                if (k.dl.esn(2108)) return;
                // Path_Old is taken before SetProjectDb switches to the moved file, and it is handed back
                // to SetProjectDb after the reads from that file, or on a failure.
                string Path_Old = CurrentState.GetProjectDb();
                try
                {
                    // Invoke runs the text change on the dialog's own thread and waits until it is
                    // done.
                    ownerForm.progressDialog.Invoke(new Action(() => ownerForm.progressDialog.Text = k.dl.esp(27052)));
                    ownerForm.progressDialog.UpdateProgress(10);
                    // The result is compared below against null and four looked-up strings. Any
                    // other value is treated as a file path and moved.
                    string G1 = MainWorkAreaFrom.G1G2(path, FileHelper.startupPath + k.dl.esp(27056));

                    ownerForm.progressDialog.UpdateProgress(30);
                    // Each warning branch leaves the database setting alone and falls through to
                    // the close after the try block.
                    if (G1 == null)
                    {
                        TBMessage.Waring(k.dl.esp(27092));
                    }
                    else if (G1 == k.dl.esp(27060))
                    {
                        TBMessage.Waring(k.dl.esp(27076));
                    }
                    else if (G1 == k.dl.esp(27064))
                    {
                        TBMessage.Waring(k.dl.esp(27080));
                    }
                    else if (G1 == k.dl.esp(27068))
                    {
                        TBMessage.Waring(k.dl.esp(27084));
                    }
                    else if (G1 == k.dl.esp(27072))
                    {
                        TBMessage.Waring(k.dl.esp(27088));
                    }
                    else
                    {
                        #region 从gr20中取出文件替换旧数据
                        // Read while CurrentState still points at the current project. The
                        // imported top-level items get orderid + 1, so a value of 4 gives them 5.
                        int orderid = ownerForm.ProjectBll.GetMaxOrderByProjectFile(currentFile.Guid, currentFile.ProjectId);
                        ownerForm.progressDialog.UpdateProgress(70);

                        #region 模拟用户选择打开GR20报表，复制到用户目录执行打开+原操作
                        string Path_New_Dir = FileHelper.startupPath + k.dl.esp(27096);

                        // CreateDirectory runs only when the folder is missing, so repeated
                        // imports reuse it.
                        if (!System.IO.Directory.Exists(Path_New_Dir)) System.IO.Directory.CreateDirectory(Path_New_Dir);

                        // A fresh GUID names the moved file, so each import gets its own file in
                        // the shared folder.
                        string New_G1G2_File = CreateGUID.GetGUID();

                        // File.Move takes G1 away from its old place. If the target name already
                        // exists, Move throws and the catch restores Path_Old.
                        File.Move(G1, Path_New_Dir + New_G1G2_File + k.dl.esp(27100));

                        // From here until the switch back, the BLL reads below run against the
                        // moved file.
                        CurrentState.SetProjectDb(Path_New_Dir + New_G1G2_File + k.dl.esp(27104));
                        #endregion

                        // All three lists come from the moved file. The first element of
                        // projectFileList2 is taken as the root whose direct children get attached
                        // under currentFile.
                        var projectFileList = ownerForm.ProjectBll.GetModelList(k.dl.esp(27108));
                        var projectFileList2 = ownerForm.ProjectBll.GetModelList(k.dl.esp(27112));
                        var projectFileListContent = ownerForm.projectContentBll.GetModelList(k.dl.esp(27116));

                        //是否有另存后数据,无数据则返回，有数据替换项目ID
                        if (projectFileList2.Count == 0)
                        {
                            // The early return skips the close at the end of the method, so the
                            // dialog is closed here before leaving.
                            CurrentState.SetProjectDb(Path_Old);
                            ownerForm.progressDialog.BeginInvoke(new Action(CloseProgress));
                            return;
                        }
                        // Every item gets currentFile's ProjectId and a new CreateDate. Only the
                        // root's direct children are moved under currentFile, and they all share
                        // the same OrderId. Deeper items keep their parent Guids, so the imported
                        // subtree stays intact.
                        foreach (TX_ProjectFile item in projectFileList)
                        {
                            item.CreateDate = DateTime.Now;


                            #region 导入模式替换新数据ID，并修改根节点
                            // projectFileList2[0] is safe here because the empty case has already
                            // returned.
                            if (item.ParentId == projectFileList2[0].Guid)
                            {
                                item.ParentId = currentFile.Guid;
                                item.ProjectId = currentFile.ProjectId;
                                item.OrderId = orderid + 1;
                            }
                            else
                            {
                                item.ProjectId = currentFile.ProjectId;
                            }
                            #endregion
                        }

                        // Content rows keep their Guid, which still matches the Guid of the
                        // imported file rows, and take only the new ProjectId.
                        foreach (TX_ProjectFileContent item in projectFileListContent)
                        {
                            item.ProjectId = currentFile.ProjectId;
                        }

                        ownerForm.ProjectBll.ClearupPool();
                        // The switch back must come before AddList so the rows land in the current
                        // project. The lists stay in memory across the switch.
                        CurrentState.SetProjectDb(Path_Old);

                        ownerForm.ProjectBll.AddList(projectFileList);
                        ownerForm.projectContentBll.AddList(projectFileListContent);

                        // LoadTree touches the tree control, so it goes through ownerForm.Invoke.
                        // It gets the imported rows, the selected node, currentFile.Guid and true.
                        ownerForm.Invoke(new Action(() => ownerForm.LoadTree(projectFileList, ownerForm.treeProjectFiles.SelectedNode, currentFile.Guid, true)));

                        ownerForm.ProjectBll.ClearupPool();
                        #endregion

                        #region 删除已经过度完成的临时文件
                        // The source package is deleted only on a successful import. On a warning
                        // or an exception it stays in place.
                        if (File.Exists(path)) File.Delete(path);
                        #endregion

                        ownerForm.progressDialog.UpdateProgress(100);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from G1G2, File.Move or the database calls, restores the old
                    // database before the message is shown.
                    CurrentState.SetProjectDb(Path_Old);
                    TBMessage.Waring(ex.Message);
                }

                // Reached after success, after a warning and after an exception. The ?. skips the
                // close when progressDialog is null.
                ownerForm.progressDialog?.BeginInvoke(new Action(CloseProgress));
            }

            /// <summary>
            /// Passed to BeginInvoke so Close runs on the thread that owns the dialog.
            /// </summary>
            private void CloseProgress()
            {
                ownerForm.progressDialog.Close();
            }
        }
        #endregion

        /// <summary>
        /// Holds the tree node that IsTemplateOfNode compares template names against.
        /// </summary>
        private sealed class TemplateNodeScope
        {
            public TreeNode currentNode;

            /// <summary>
            /// Matches when the template name contains the text of currentNode's great-grandparent,
            /// as an ordinal, case-sensitive substring test. The node needs three ancestors;
            /// otherwise Parent is null and the call throws.
            /// </summary>
            public bool IsTemplateOfNode(TX_TemplateFile T)
            {
                return T.Name.Contains(currentNode.Parent.Parent.Parent.Text);
            }
        }

        /// <summary>
        /// Shared by CellPositionScope and CellPositionItemScope, which reach both the form and the
        /// attribute dictionary through it.
        /// </summary>
        private sealed class NodeAttributeScope
        {
            public MainWorkAreaFrom owner;
            public Dictionary<string, string> nodeAttributes;
        }

        /// <summary>
        /// The write methods each put one string at column cols, row rows, sheet sheet of
        /// axCellBuffer. They differ only in the text they write.
        /// </summary>
        private sealed class CellPositionScope
        {
            public NodeAttributeScope attributeScope;
            public int orderid;
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;

            /// <summary>
            /// Appends the attribute value to the working node's text. The dictionary indexer
            /// throws KeyNotFoundException if the key is absent.
            /// </summary>
            public void WriteNodeTextWithAttribute()
            {
                attributeScope.owner.axCellBuffer.S(cols, rows, sheet, attributeScope.owner.workingFileNode.Text + attributeScope.nodeAttributes[k.dl.esp(27120)]);
            }

            /// <summary>
            /// workingFileNode must have a parent; a root node has a null Parent and the call
            /// throws.
            /// </summary>
            public void WriteParentNodeText()
            {
                attributeScope.owner.axCellBuffer.S(cols, rows, sheet, attributeScope.owner.workingFileNode.Parent.Text);
            }

            public void WriteAttribute()
            {
                attributeScope.owner.axCellBuffer.S(cols, rows, sheet, attributeScope.nodeAttributes[k.dl.esp(27124)]);
            }

            /// <summary>
            /// Writes the next order number, so orderid 4 is written as 5, formatted with the
            /// looked-up format string.
            /// </summary>
            public void WriteNextOrder()
            {
                attributeScope.owner.axCellBuffer.S(cols, rows, sheet, (orderid + 1).ToString(k.dl.esp(27128)));
            }
        }

        /// <summary>
        /// Pairs one position in posList, chosen by index, with the coordinates held by
        /// positionScope.
        /// </summary>
        private sealed class CellPositionItemScope
        {
            public CellPositionScope positionScope;
            public NodeAttributeScope attributeScope;
            public int index;

            /// <summary>
            /// The coordinates are read from positionScope when this runs, not when the scope was
            /// built. An index outside posList throws ArgumentOutOfRangeException.
            /// </summary>
            public void WriteContent()
            {
                attributeScope.owner.axCellBuffer.S(positionScope.cols, positionScope.rows, positionScope.sheet, positionScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Coordinates and positions shared by every PositionItemScopeA that points at it.
        /// </summary>
        private sealed class PositionListScopeA
        {
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;
        }

        /// <summary>
        /// Each item scope reads listScope's cols, rows and sheet at call time. Items sharing one
        /// list scope therefore write to whatever cell the list scope holds at that moment, each
        /// with its own posList entry.
        /// </summary>
        private sealed class PositionItemScopeA
        {
            public PositionListScopeA listScope;
            public int index;
            public MainWorkAreaFrom owner;

            public void WriteContent()
            {
                owner.axCellBuffer.S(listScope.cols, listScope.rows, listScope.sheet, listScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Same shape as PositionListScopeA, paired with PositionItemScopeB.
        /// </summary>
        private sealed class PositionListScopeB
        {
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;
        }

        /// <summary>
        /// Works like PositionItemScopeA, against a PositionListScopeB.
        /// </summary>
        private sealed class PositionItemScopeB
        {
            public PositionListScopeB listScope;
            public int index;
            public MainWorkAreaFrom owner;

            public void WriteContent()
            {
                owner.axCellBuffer.S(listScope.cols, listScope.rows, listScope.sheet, listScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Same shape as PositionListScopeA, paired with PositionItemScopeC.
        /// </summary>
        private sealed class PositionListScopeC
        {
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;
        }

        /// <summary>
        /// Works like PositionItemScopeA, against a PositionListScopeC.
        /// </summary>
        private sealed class PositionItemScopeC
        {
            public PositionListScopeC listScope;
            public int index;
            public MainWorkAreaFrom owner;

            public void WriteContent()
            {
                owner.axCellBuffer.S(listScope.cols, listScope.rows, listScope.sheet, listScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Same shape as PositionListScopeA, paired with PositionItemScopeD.
        /// </summary>
        private sealed class PositionListScopeD
        {
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;
        }

        /// <summary>
        /// Works like PositionItemScopeA, against a PositionListScopeD.
        /// </summary>
        private sealed class PositionItemScopeD
        {
            public PositionListScopeD listScope;
            public int index;
            public MainWorkAreaFrom owner;

            public void WriteContent()
            {
                owner.axCellBuffer.S(listScope.cols, listScope.rows, listScope.sheet, listScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Same shape as PositionListScopeA, paired with PositionItemScopeE.
        /// </summary>
        private sealed class PositionListScopeE
        {
            public int rows;
            public int cols;
            public int sheet;
            public List<TX_CellPosition> posList;
        }

        /// <summary>
        /// Works like PositionItemScopeA, against a PositionListScopeE.
        /// </summary>
        private sealed class PositionItemScopeE
        {
            public PositionListScopeE listScope;
            public int index;
            public MainWorkAreaFrom owner;

            public void WriteContent()
            {
                owner.axCellBuffer.S(listScope.cols, listScope.rows, listScope.sheet, listScope.posList[index].Content);
            }
        }

        /// <summary>
        /// Holds the old sheet name in fds[0] and the replacement in labelName.
        /// </summary>
        private sealed class SheetNameScope
        {
            public string[] fds;
            public string labelName;

            /// <summary>
            /// string.Replace is ordinal and case-sensitive and replaces every occurrence. fds[0]
            /// must be neither null nor empty, or Replace throws.
            /// </summary>
            public void ReplaceSheetName(TX_ProjectFileDetail T)
            {
                T.Position = T.Position.Replace(fds[0], labelName);
            }
        }

        /// <summary>
        /// The three position predicates are identical and compare with ToUpper, so "a1" matches
        /// "A1". MatchesBasicInfo uses returnModel rather than fileDetail.
        /// </summary>
        private sealed class FileDetailScope
        {
            public TX_ProjectFileDetail fileDetail;
            public TX_ProjectFileDetail returnModel;

            public bool MatchesPosition1(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            public bool MatchesPosition2(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            public bool MatchesPosition3(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            /// <summary>
            /// Dna is compared without regard to case, while BasicInfoType must match exactly. A
            /// null Dna on either side throws.
            /// </summary>
            public bool MatchesBasicInfo(TX_ProjectBasicInfo x)
            {
                return x.Dna.ToLower() == returnModel.Dna.ToLower() && x.BasicInfoType == returnModel.BasicInfoType;
            }
        }

        /// <summary>
        /// Matches direct children of projectFileId, limited to rows of projectId.
        /// </summary>
        private sealed class ChildFileScope
        {
            public string projectFileId;
            public string projectId;

            public bool IsChildInProject(TX_ProjectFile T)
            {
                return T.ParentId == projectFileId && T.ProjectId == projectId;
            }
        }

        /// <summary>
        /// Same test as ChildFileScope, with both ids taken from one TX_ProjectFile.
        /// </summary>
        private sealed class ProjectFileChildScope
        {
            public TX_ProjectFile projectFile;

            public bool IsChildInSameProject(TX_ProjectFile T)
            {
                return T.ParentId == projectFile.Guid && T.ProjectId == projectFile.ProjectId;
            }
        }

        private sealed class ProjectFileScope
        {
            public TX_ProjectFile projectFile;

            /// <summary>
            /// Unlike the two scopes above, this test ignores ProjectId, so children from any
            /// project match.
            /// </summary>
            public bool IsChild(TX_ProjectFile p)
            {
                return p.ParentId == projectFile.Guid;
            }
        }

        /// <summary>
        /// Holds one file row. fileScope is not read by either predicate here.
        /// </summary>
        private sealed class ProjectFileItemScope
        {
            public ProjectFileScope fileScope;
            public TX_ProjectFile item;

            /// <summary>
            /// Content rows need the same Guid and the same ProjectId as item.
            /// </summary>
            public bool IsContentOfItem(TX_ProjectFileContent p)
            {
                return p.Guid == item.Guid && p.ProjectId == item.ProjectId;
            }

            /// <summary>
            /// Detail rows are matched by ProjectFileGuid alone, with no project check.
            /// </summary>
            public bool IsDetailOfItem(TX_ProjectFileDetail p)
            {
                return p.ProjectFileGuid == item.Guid;
            }
        }

        /// <summary>
        /// selectItem is compared by reference against each dock item. Each UpdateDockItem method
        /// handles one item, and only the fourth depends on ShowMessagePanel.
        /// </summary>
        private sealed class DockItemScope
        {
            public MainWorkAreaFrom owner;
            public DockContainerItem selectItem;
            public bool isUserTemplate;

            public void UpdateDockItem1()
            {
                // An item is shown and selected only if it was the one chosen and dockItemDownload is not
                // selected. btnCustomTemplate shows only for user templates while dockItemDownload is unselected.
                owner.dockItemTemplateSheet.Visible = owner.dockItemTemplateSheet == selectItem && !owner.dockItemDownload.Selected;
                owner.dockItemTemplateSheet.Selected = owner.dockItemTemplateSheet == selectItem && !owner.dockItemDownload.Selected;
                owner.btnCustomTemplate.Visible = !owner.dockItemDownload.Selected && isUserTemplate;
            }

            /// <summary>
            /// Same rule as UpdateDockItem1, applied to dockItemProjectSheet.
            /// </summary>
            public void UpdateDockItem2()
            {
                owner.dockItemProjectSheet.Visible = owner.dockItemProjectSheet == selectItem && !owner.dockItemDownload.Selected;
                owner.dockItemProjectSheet.Selected = owner.dockItemProjectSheet == selectItem && !owner.dockItemDownload.Selected;
                owner.btnCustomTemplate.Visible = !owner.dockItemDownload.Selected && isUserTemplate;
            }

            /// <summary>
            /// The collection item ignores dockItemDownload: it is visible and selected exactly
            /// when it is the chosen item.
            /// </summary>
            public void UpdateDockItem3()
            {
                owner.dockItemCollection.Visible = owner.dockItemCollection == selectItem;
                owner.dockItemCollection.Selected = owner.dockItemCollection == selectItem;
            }

            public void UpdateDockItem4()
            {
                // dockItemDownload stays visible whenever ShowMessagePanel returns true, whichever item was chosen.
                owner.dockItemDownload.Visible = owner.dockItemDownload == selectItem || CurrentState.ShowMessagePanel();
                // This branch runs only when the expression at 412 was false, so dockItemDownload.Selected is
                // always set to false here.
                if (!owner.dockItemDownload.Visible) owner.dockItemDownload.Selected = owner.dockItemDownload == selectItem || CurrentState.ShowMessagePanel();
            }
        }

        /// <summary>
        /// Same predicates as FileDetailScope, over its own pair of detail fields.
        /// </summary>
        private sealed class FileDetailScope2
        {
            public TX_ProjectFileDetail fileDetail;
            public TX_ProjectFileDetail returnModel;

            public bool MatchesPosition1(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            public bool MatchesPosition2(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            public bool MatchesPosition3(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fileDetail.Position.ToUpper();
            }

            public bool MatchesBasicInfo(TX_ProjectBasicInfo x)
            {
                return x.Dna.ToLower() == returnModel.Dna.ToLower() && x.BasicInfoType == returnModel.BasicInfoType;
            }
        }

        /// <summary>
        /// item holds a sheet number, not a list element.
        /// </summary>
        private sealed class FileCellSheetScope
        {
            public int item;

            /// <summary>
            /// Keeps only the cells whose Sheet equals item.
            /// </summary>
            public bool IsInSheet(MainWorkAreaFrom.FileCell T)
            {
                return T.Sheet == item;
            }
        }

        private sealed class TemplateSaveScope
        {
            public TX_TemplateFile rootTemplate;
            public MainWorkAreaFrom owner;

            /// <summary>
            /// Copies a base file under startupPath to a new template file. It then points the
            /// project database at the current project and the template database at the copy, reads
            /// all project rows, turns them into template rows and adds them. Finally it reloads
            /// the template tree.
            /// </summary>
            public void SaveAsTemplate()
            {
                // Returns without touching or closing the progress dialog.
                if (k.dl.esn(2112)) return;

                // The name uses the first five GUID characters, with one retry using characters 5
                // to 9. If the retry name also exists, File.Copy throws IOException, because it
                // does not overwrite.
                string templatePath = FileHelper.startupPath + k.dl.esp(27132) + rootTemplate.Name + CreateGUID.GetGUID().Substring(0, 5) + k.dl.esp(27136);
                if (File.Exists(templatePath))
                    templatePath = FileHelper.startupPath + k.dl.esp(27140) + rootTemplate.Name + CreateGUID.GetGUID().Substring(5, 5) + k.dl.esp(27144);

                // A missing base file stops the save before anything is copied or any database is
                // switched.
                if (!File.Exists(FileHelper.startupPath + k.dl.esp(27148)))
                {
                    TBMessage.Waring(k.dl.esp(27152));
                    owner.progressDialog.BeginInvoke(new Action(CloseProgress));
                    return;
                }

                File.Copy(FileHelper.startupPath + k.dl.esp(27156), templatePath);
                // Both databases are set before any read or write below.
                CurrentState.SetProjectDb(CurrentState.GetCurrentProject().FilePath);
                CurrentState.SetTemplateDb(templatePath);

                // Only the basic-info read passes a looked-up filter. The other three reads pass
                // an empty string.
                List<TX_ProjectBasicInfo> projectBasicInfos = owner.projectBasicInfoBll.GetModelList(k.dl.esp(27160));
                List<TX_ProjectFile> projectFiles = owner.ProjectBll.GetModelList("");
                List<TX_ProjectFileContent> projectFileContents = owner.projectContentBll.GetModelList("");
                List<TX_ProjectFileDetail> projectFileDetails = owner.ProjectDetailBll.GetModelList("");
                List<TX_BasicInfo> basicInfos = new List<TX_BasicInfo>();
                List<TX_TemplateFile> templateFiles = new List<TX_TemplateFile>();
                List<TX_TemplateFileDetail> templateFileDetails = new List<TX_TemplateFileDetail>();

                // Each copy keeps Guid, type, flags, name and parent. Content is blanked and both
                // dates are set to now.
                foreach (TX_ProjectBasicInfo projectBasicInfo in projectBasicInfos)
                {
                    TX_BasicInfo basicInfo = new TX_BasicInfo();
                    basicInfo.Guid = projectBasicInfo.Guid;
                    basicInfo.BasicInfoType = projectBasicInfo.BasicInfoType;
                    basicInfo.Content = "";
                    basicInfo.CreateDate = DateTime.Now;
                    basicInfo.IsDeleted = projectBasicInfo.IsDeleted;
                    basicInfo.IsRoot = projectBasicInfo.IsRoot;
                    basicInfo.ModifyDate = DateTime.Now;
                    basicInfo.Name = projectBasicInfo.Name;
                    basicInfo.ParentId = projectBasicInfo.ParentId;
                    basicInfos.Add(basicInfo);
                }
                owner.basicInfoBll.AddList(basicInfos);
                owner.progressDialog.UpdateProgress(40);

                // One new GUID per save replaces the current project's ProjectGuidId wherever it
                // appears as a Guid or as a ParentId, so the template root gets its own id.
                string rootGuid = CreateGUID.GetGUID();
                foreach (TX_ProjectFile projectFile in projectFiles)
                {
                    TX_TemplateFile templateFile = new TX_TemplateFile();
                    templateFile.Guid = projectFile.Guid == CurrentState.GetCurrentProject().ProjectGuidId ? rootGuid : projectFile.Guid;
                    templateFile.ParentId = projectFile.ParentId == CurrentState.GetCurrentProject().ProjectGuidId &&
                                            (projectFile.ParentId != k.dl.esp(27164) || projectFile.ParentId != "")
                        ? rootGuid
                        : projectFile.ParentId;
                    // Every template row is written with IsDeleted and IsLeaf set to true.
                    templateFile.IsDeleted = true;

                    // The parent is searched by the row's original ParentId, and is null for
                    // top-level rows.
                    TX_ProjectFile parentFile = projectFiles.Find(b => b.Guid == projectFile.ParentId);
                    templateFile.FileTypeId = projectFile.FileType;
                    // FileTypeId is decided by these three checks in order, and a later match
                    // overwrites an earlier one. For example, 2050 (2048 | 2) gives 2209, 2 gives
                    // 162, and 4 stays 4. A 2048-flagged row whose parent also has 2048 ends as
                    // 33556609.
                    if ((projectFile.FileType & 2048) != 0) templateFile.FileTypeId = 2209;
                    if ((projectFile.FileType & 2048) == 0 && (projectFile.FileType & 2) != 0) templateFile.FileTypeId = 162;
                    if (parentFile != null && (parentFile.FileType & 2048) != 0 && (projectFile.FileType & 2048) != 0) templateFile.FileTypeId = 33556609;
                    templateFile.FilePath = projectFile.FilePath;

                    // The lookup uses templateFile.Guid, so the row that took rootGuid is looked
                    // up under the new GUID.
                    TX_ProjectFileContent fileContent = projectFileContents.Find(b => b.Guid == templateFile.Guid);
                    if (fileContent != null) templateFile.Content = fileContent.Content;

                    // Top-level rows take rootTemplate's name. A 2048 child of a 2048 parent gets
                    // a suffix appended, and all other rows keep their own name.
                    if (projectFile.ParentId == k.dl.esp(27168) || projectFile.ParentId == "")
                        templateFile.Name = rootTemplate.Name;
                    else if (parentFile != null && (parentFile.FileType & 2048) != 0 && (projectFile.FileType & 2048) != 0)
                        templateFile.Name = projectFile.Name + k.dl.esp(27172);
                    else
                        templateFile.Name = projectFile.Name;

                    templateFile.Comment = projectFile.Comment;
                    templateFile.OrderId = projectFile.OrderId;
                    templateFile.CreateDate = projectFile.CreateDate;
                    templateFile.ModifyDate = projectFile.ModifyDate;
                    templateFile.IsLeaf = true;
                    templateFile.Extensions = projectFile.Extensions;
                    templateFile.FileSize = projectFile.FileSize;
                    templateFile.AreaId = projectFile.AreaId;
                    templateFile.ModuleId = projectFile.ModuleId;
                    templateFile.BasicInfoId = projectFile.BasicInfoId;
                    templateFiles.Add(templateFile);
                }
                owner.FileBll.AddList(templateFiles);
                owner.progressDialog.UpdateProgress(80);

                foreach (TX_ProjectFileDetail projectFileDetail in projectFileDetails)
                {
                    TX_TemplateFileDetail templateFileDetail = new TX_TemplateFileDetail();
                    // TemplateId takes ProjectFileGuid as it is, without the rootGuid replacement
                    // applied to file rows.
                    templateFileDetail.TemplateId = projectFileDetail.ProjectFileGuid;
                    templateFileDetail.BasicInfoId = projectFileDetail.BasicInfoGuid;
                    templateFileDetail.BasicInfoType = projectFileDetail.BasicInfoType;
                    templateFileDetail.Position = projectFileDetail.Position;
                    templateFileDetails.Add(templateFileDetail);
                }
                owner.fileDetail.AddList(templateFileDetails);
                // ReloadTemplateTree is called on whatever thread runs SaveAsTemplate.
                owner.ReloadTemplateTree();
                owner.progressDialog.UpdateProgress(100);

                // Closing the progress form and the completion message both happen only when this
                // runs on a thread other than the one that owns progressDialog. BeginInvoke posts the close
                // to that thread.
                if (owner.progressDialog != null && owner.progressDialog.InvokeRequired)
                {
                    owner.progressDialog.BeginInvoke(new Action(CloseProgress));
                    TBMessage.Show(k.dl.esp(27176));
                }
            }

            /// <summary>
            /// Posted through BeginInvoke so Close runs on the dialog's own thread.
            /// </summary>
            private void CloseProgress()
            {
                owner.progressDialog.Close();
            }
        }

        /// <summary>
        /// Three identical position predicates, compared without regard to case through ToUpper.
        /// </summary>
        private sealed class FilePositionScope
        {
            public TX_ProjectFileDetail fd;

            public bool MatchesPosition1(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fd.Position.ToUpper();
            }

            public bool MatchesPosition2(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fd.Position.ToUpper();
            }

            public bool MatchesPosition3(TX_ProjectFileDetail x)
            {
                return x.Position.ToUpper() == fd.Position.ToUpper();
            }
        }

        /// <summary>
        /// xmls holds the last note read from axCell2. eParams maps single-letter names to values,
        /// filled from that note and read by FillParamRange.
        /// </summary>
        private sealed class ParamScope
        {
            public string xmls;
            public Dictionary<string, string> eParams;
        }

        private sealed class SheetIndexScope
        {
            public int sheetIndex;
        }

        private sealed class NoteScope
        {
            public string note;
        }

        private sealed partial class AutoFillCellScope
        {
            /// <summary>
            /// These scope objects are shared with ExpressionLetterScope, so changes to paramScope.eParams made here
            /// are seen by its predicates.
            /// </summary>
            public NoteScope noteScope;
            public SheetIndexScope sheetScope;
            public ParamScope paramScope;
            /// <summary>
            /// Cell address added to a matching parameter's CellArea.
            /// </summary>
            public string cell;
            public string mainKey;
            public MainWorkAreaFrom owner;

            /// <summary>
            /// Matches the parameter whose MainKey equals this scope's mainKey.
            /// </summary>
            public bool HasMainKey(InputAutoFillParam.AutoFillParams T)
            {
                return T.MainKey == mainKey;
            }

            /// <summary>
            /// 根据单元格批注计算自动填充参数的取值范围
            /// </summary>
            /// <param name="para"></param>
            public void FillParamRange(InputAutoFillParam.AutoFillParams para)
            {
                // Returns before any change to para or to autoFillParamList.
                if (k.dl.esn(2116)) return;

                string note = noteScope.note;
                // For the matching MainKey, the cell joins CellArea unless the note lacks the
                // first marker while also lacking the second. A cell that is already listed, or
                // that equals ParasArea, ends the whole call, so its range is not worked out
                // again.
                if (para.MainKey == mainKey)
                {
                    if (!note.Contains(k.dl.esp(27180)) || note.Contains(k.dl.esp(27184)))
                    {
                        if (!para.CellArea.Contains(cell) && para.ParasArea != cell)
                            para.CellArea.Add(cell);
                        else
                            return;
                    }
                }

                // Notes without this marker get no range at all.
                if (!note.Contains(k.dl.esp(27188))) return;

                // Each bound starts 4 characters after its marker and runs up to the next marker.
                // With minStart 10 and maxStart 20, the minimum is the 6 characters from index 14.
                // Markers that are missing or out of order make Substring throw
                // ArgumentOutOfRangeException.
                int minStart = note.IndexOf(k.dl.esp(27192), StringComparison.Ordinal);
                int maxStart = note.IndexOf(k.dl.esp(27196), StringComparison.Ordinal);
                int maxEnd = note.IndexOf(k.dl.esp(27200), StringComparison.Ordinal);
                string minValue = note.Substring(minStart + 4, maxStart - (minStart + 4)).Replace(k.dl.esp(27204), "");
                string maxValue = note.Substring(maxStart + 4, maxEnd - (maxStart + 4)).Replace(k.dl.esp(27208), "");

                // Without this marker the bounds are stored as raw text; with it, both go through
                // GetValue with the current sheet index.
                if (!note.Contains(k.dl.esp(27212)))
                {
                    para.MaxValue = maxValue;
                    para.MinValue = minValue;
                }
                else
                {
                    para.MaxValue = owner.GetValue(maxValue, sheetScope.sheetIndex);
                    para.MinValue = owner.GetValue(minValue, sheetScope.sheetIndex);
                }

                // Stops when '(' is missing or first in the note, when ')' is missing, or when any
                // '#' appears.
                int open = note.IndexOf('(');
                int close = note.IndexOf(')');
                int hash = note.IndexOf('#');
                if (open <= 0 || close <= 0 || hash != -1) return;

                // The text keeps '(' and drops ')'. With open 5 and close 12 it is characters 5 to
                // 11.
                string expression = note.Substring(open, close - open);
                ExpressionLetterScope letterScope = new ExpressionLetterScope();
                letterScope.fillScope = this;
                letterScope.noteScope = noteScope;
                letterScope.sheetScope = sheetScope;
                letterScope.paramScope = paramScope;

                // Each letter is handled once per occurrence, and non-letters are skipped.
                // minValue and maxValue carry over between letters, so each substitution works on
                // the text left by earlier ones.
                for (int index = 0; index < expression.Length; index++)
                {
                    letterScope.letter = expression[index];
                    string letter = letterScope.letter.ToString();

                    // Every path inside this block ends in continue or break, so the block below
                    // runs only for letters already in eParams.
                    if (char.IsLetter(letterScope.letter) && !paramScope.eParams.ContainsKey(letter))
                    {
                        // When no parameter has this letter and mainKey, a clone is added and the
                        // parameter dialog is shown modally. Cancel ends the loop. OK reads the
                        // note of axCell2 at (0, 0, 0) into eParams.
                        if (!owner.autoFillParamList.Exists(letterScope.MatchesLetter))
                        {
                            para.Key = letter;
                            owner.autoFillParamList.Add((InputAutoFillParam.AutoFillParams)para.Clone());
                            InputAutoFillParam paramFrm = new InputAutoFillParam(owner.autoFillParamList);
                            paramFrm.UpdateParams += new UpdateAutoParamsEventHandler(owner.paramFrm_UpdateParams);
                            if (paramFrm.ShowDialog() != DialogResult.OK)
                                break;

                            paramScope.xmls = owner.axCell2.GetCellNote(0, 0, 0);
                            if (paramScope.xmls == "")
                                continue;

                            XmlDocument doc = new XmlDocument();
                            // LoadXml throws XmlException on a malformed note before ReadXML runs.
                            doc.LoadXml(paramScope.xmls);
                            string paramText = XmlHelper.ReadXML(paramScope.xmls, k.dl.esp(27216), k.dl.esp(27220));
                            // Each item gives a key from its first character and a value from its
                            // third, so "a=5;b=7" yields a to 5 and b to 7. Items shorter than
                            // three characters throw, and keys already present are kept.
                            string[] paramItems = paramText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string paramItem in paramItems)
                            {
                                string key = paramItem[0].ToString();
                                string value = paramItem[2].ToString();
                                if (!paramScope.eParams.ContainsKey(key)) paramScope.eParams.Add(key, value);
                            }
                            continue;
                        }

                        // A match for KeyIsLetter1 skips the letter, and no match for KeyIsLetter2
                        // skips it too. Otherwise the entry found by KeyIsLetter3 supplies the Key
                        // and Value substituted below.
                        if (owner.autoFillParamList.Exists(letterScope.KeyIsLetter1))
                            continue;

                        if (!owner.autoFillParamList.Exists(letterScope.KeyIsLetter2))
                            continue;

                        InputAutoFillParam.AutoFillParams found = owner.autoFillParamList.Find(letterScope.KeyIsLetter3);
                        // Replace swaps every occurrence of the key, so with a set to 3, "a*2"
                        // becomes "3*2". The result of ExectueString, as a string, becomes the new
                        // bound.
                        maxValue = maxValue.Replace(found.Key, found.Value);
                        minValue = minValue.Replace(found.Key, found.Value);
                        minValue = owner.ExectueString(minValue).ToString();
                        maxValue = owner.ExectueString(maxValue).ToString();
                        para.Key = letter;
                        para.MaxValue = maxValue;
                        para.MinValue = minValue;
                        owner.autoFillParamList.Add((InputAutoFillParam.AutoFillParams)para.Clone());
                        continue;
                    }

                    // Values from eParams are substituted without asking the user. A clone of para
                    // is appended for each such letter, so the list grows by one per substituted
                    // letter.
                    if (char.IsLetter(letterScope.letter) && paramScope.eParams.ContainsKey(letter))
                    {
                        string paramValue = paramScope.eParams[letter];
                        maxValue = maxValue.Replace(letter, paramValue);
                        minValue = minValue.Replace(letter, paramValue);
                        minValue = owner.ExectueString(minValue).ToString();
                        maxValue = owner.ExectueString(maxValue).ToString();
                        para.Key = letter;
                        para.MaxValue = maxValue;
                        para.MinValue = minValue;
                        owner.autoFillParamList.Add((InputAutoFillParam.AutoFillParams)para.Clone());
                    }
                }
            }

            internal sealed partial class ExpressionLetterScope
            {
                /// <summary>
                /// Shares the noteScope, sheetScope and paramScope objects of the AutoFillCellScope
                /// that created it. letter is overwritten on each loop pass, so the predicates test
                /// the current character.
                /// </summary>
                public AutoFillCellScope fillScope;
                public NoteScope noteScope;
                public SheetIndexScope sheetScope;
                public ParamScope paramScope;
                public char letter;

                /// <summary>
                /// True only when Key equals the current letter and MainKey equals the owning
                /// scope's mainKey.
                /// </summary>
                public bool MatchesLetter(InputAutoFillParam.AutoFillParams b)
                {
                    if (b.Key == letter.ToString()) return b.MainKey == fillScope.mainKey;
                    return false;
                }
            }
        }
    }
}
