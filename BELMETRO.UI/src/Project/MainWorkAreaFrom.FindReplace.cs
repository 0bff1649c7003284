/*
 * Handles find-and-replace, batch printing and assorted toolbar actions for the editing form. It
 * works on the axCell2 spreadsheet control, the treeProjectFiles tree and the file records reached
 * through ProjectBll and projectContentBll. frm_ReplaceHander picks a scope from
 * ReplaceEventArgs.ReplaceType, and in every replace method FindType 0 acts on cell text while any
 * other value acts on file names. The two widest scopes walk a flat list of non-deleted file
 * records by ParentId, selecting each spreadsheet node and simulating a left click before reading
 * axCell2, so the select, click, scan and save order has to stay. Spreadsheets not on screen are
 * opened in a temporary axCellBuffer control, edited or printed, then disposed. Copying a project,
 * adding sheets on a worker thread and key-based registration share MainModel state such as
 * ProjectFilePath and IsRegistered.
 */
using AxCELL50Lib;
using CaptureImageTool;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.Model;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using ExpTreeLib;
using BELMETRO.UI.Project;
using System.Web.Services.Description;
using System.IO;





namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 编辑区窗体
    /// </summary>
    public partial class MainWorkAreaFrom : Form
    {

        /// <summary>
        /// Writes noteContent as a note into a run of cells described by two cell labels and tints
        /// each one. LabelToAreaEx turns each label into five integers, and the loop covers column
        /// indexes from cno (first label) up to cno1x (second label), inclusive. Labels giving 2
        /// and 4 touch columns 2, 3 and 4, and a first value larger than the second touches none.
        /// The other two SetCellNote arguments come only from the first label (rno1 and rno).
        /// </summary>
        private void UpdateCellNote(string r1c1, string r2c2, string noteContent)
        {
            int rno = 0, cno = 0, rno1 = 0, cno1 = 0, SheetNo1 = 0;
            axCell2.LabelToAreaEx(r1c1, ref rno, ref cno, ref rno1, ref cno1, ref SheetNo1);
            int rno1x = 0, cno1x = 0, rno2 = 0, cno2 = 0, SheetNo2 = 0;
            axCell2.LabelToAreaEx(r2c2, ref rno1x, ref cno1x, ref rno2, ref cno2, ref SheetNo2);
            // 设置备注信息
            for (int i = cno; i <= cno1x; i++)
            {
                axCell2.SetCellNote(i, rno1, rno, noteContent);
                // The palette index for the colour built from 203, 235, 75 is looked up again for
                // every column. When FindColorIndex returns -1 the note is still written but the
                // background is left as it was.
                int ColorEx = axCell2.FindColorIndex(GetRGBFromIndex(203, 235, 75), 1);
                if (ColorEx != -1)
                    axCell2.SetCellBackColor(i, rno1, rno, ColorEx);
            }
        }

        /// <summary>
        /// Both value-changed handlers route to the same isLoaded call, so a change to either
        /// control has the same effect.
        /// </summary>
        private void txtComputDate_ValueChanged(object sender, EventArgs e)
        {
            isLoaded();
        }

        private void updateMonitor_ValueChanged(object sender, EventArgs e)
        {
            isLoaded();
        }

        /// <summary>
        /// Entry point for a replace request: ReplaceType selects which scope method runs, and a
        /// type not listed in the switch does nothing. Each target method checks FindContent and
        /// FindType itself.
        /// </summary>
        public void frm_ReplaceHander(MainForm mainForm, ReplaceEventArgs e)
        {
            switch (e.ReplaceType)
            {
                case ReplaceType.Selected:
                    SelectedReplace(e);
                    break;
                case ReplaceType.Current:
                    CurrentReplace(e);
                    break;
                case ReplaceType.AllSheets:
                    this.AllSheetFindAndReplace(e);
                    break;
                case ReplaceType.CurrentProject:
                    this.CurrentProjectFindReplace(e);
                    break;
                case ReplaceType.CurrentProjectAllFile:
                    this.CurrentProjectAllFileFindReplace(e);
                    break;
                case ReplaceType.All:
                    this.ProjectsFindReplaceAndReplace(e);
                    break;
            }
        }
        /// <summary>
        /// Replace across the whole project, starting from the project's root file record, found by
        /// passing ProjectGuidId as both the file guid and the project id. The record list is
        /// loaded once, filtered only by IsDeleted = 0, and the recursive helpers pick children out
        /// of it by ParentId. Nothing happens for an empty search text or when no root record is
        /// found.
        /// </summary>
        private void ProjectsFindReplaceAndReplace(ReplaceEventArgs e)
        {
            if (string.IsNullOrEmpty(e.FindContent))
                return;
            BELMETRO.Model.TX_ProjectFile model = ProjectBll.GetModelByGuidAndProject(MainModel.ProjectDetailSelect.ProjectGuidId, MainModel.ProjectDetailSelect.ProjectGuidId);
            if (model == null)
                return;
            List<BELMETRO.Model.TX_ProjectFile> modelList = ProjectBll.GetModelList("IsDeleted = 0 ") as List<BELMETRO.Model.TX_ProjectFile>;//获取当前节点下的所有表格
            // FindType 0 means cell text; any other value means file and folder names.
            if (e.FindType == 0)
            {
                ReplaceProjectDirContent(modelList, model, e.FindContent, e.ReplaceContent, e);
            }
            else
            {
                // The root's name is replaced with a plain Replace whatever IsCellMatch says; its
                // renamed node and record are updated here and ReplaceProjectDir handles descendants.
                model.Name = model.Name.Replace(e.FindContent, e.ReplaceContent);
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(model.Guid, true);//根据GUID查找节点
                if (nodes.Length > 0)
                {
                    TreeNode tn = nodes[0];
                    tn.Text = model.Name;
                    tn.Tag = model;
                    ProjectBll.Update(model);
                }
                ReplaceProjectDir(modelList, model, e.FindContent, e.ReplaceContent, e);
            }

        }
        /// <summary>
        /// Replace under the selected tree node, which must have at least one child or the method
        /// returns without changing anything. For cell text, the selected node's own spreadsheet is
        /// edited off screen while its descendants go through ReplaceProjectDirContent. For names,
        /// the selected node is renamed with a plain substring Replace and its descendants go
        /// through ReplaceProjectDir.
        /// </summary>
        private void CurrentProjectAllFileFindReplace(ReplaceEventArgs e)
        {
            if (string.IsNullOrEmpty(e.FindContent))
                return;
            if (treeProjectFiles.SelectedNode.Nodes.Count == 0)
                return;
            BELMETRO.Model.TX_ProjectFile tag = treeProjectFiles.SelectedNode.Tag as BELMETRO.Model.TX_ProjectFile;
            List<BELMETRO.Model.TX_ProjectFile> modelList = ProjectBll.GetModelList("IsDeleted = 0 ") as List<BELMETRO.Model.TX_ProjectFile>;//获取当前节点下的所有表格
            if (e.FindType == 0)
            {
                // Bit 0x800 of FileType marks the records whose Content is loaded into a cell
                // control, here and in the other methods; records without it only act as parents
                // in the recursion.
                if (tag != null && (tag.FileType & 0x800) != 0)
                {
                    BELMETRO.Model.TX_ProjectFileContent projectFileContent = projectContentBll.GetModel(tag.Guid, tag.ProjectId);
                    // A new AxCell is created for each run and added to the form's Controls
                    // between BeginInit and EndInit. This lets the stored content be read, edited
                    // and saved without replacing what axCell2 shows, and the control is disposed
                    // after the content is written back.
                    axCellBuffer = new AxCELL50Lib.AxCell();
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).BeginInit();
                    this.Controls.Add(axCellBuffer);
                    axCellBuffer.Login("filesoft", "filesoft", "filesoft");
                    axCellBuffer.LocalizeControl(2052);
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).EndInit();
                    axCellBuffer.ReadFromBuffer(projectFileContent.Content);

                    // Indexes run from 1 to one less than GetCols and GetRows, column first and
                    // row second, on every sheet from 0. For example, a sheet reporting 5 columns
                    // and 10 rows visits columns 1 to 4 and rows 1 to 9.
                    for (int k = 0; k < axCellBuffer.GetTotalSheets(); k++)
                    {
                        for (int i = 1; i < axCellBuffer.GetCols(k); i++)
                        {
                            for (int j = 1; j < axCellBuffer.GetRows(k); j++)
                            {
                                string db = axCellBuffer.GetCellString(i, j, k);
                                // With IsReadonlyMatch set, only cells whose input type is
                                // CellInputType.Input are changed. With IsCellMatch false every
                                // occurrence inside the text is replaced, so "ab-ab" with "ab" to
                                // "x" becomes "x-x". With it true, only a cell whose whole text
                                // equals FindContent is replaced.
                                if (e.IsReadonlyMatch == false || axCellBuffer.GetCellInput(i, j, k) == (int)CellInputType.Input)
                                    if (db.Contains(e.FindContent))
                                        axCellBuffer.SetCellString(i, j, k, e.IsCellMatch == false ? db.Replace(e.FindContent, e.ReplaceContent) : db == e.FindContent ? e.ReplaceContent : db);
                            }
                        }
                    }

                    // SaveToBuffer fills tr through a ref object; its bytes replace the stored
                    // Content, and the record is written back before the control is disposed.
                    object tr = null;
                    axCellBuffer.SaveToBuffer(ref tr);
                    projectFileContent.Content = tr as byte[];
                    projectContentBll.Update(projectFileContent);
                    axCellBuffer.Dispose();
                }
                // Descendants are walked whether or not the selected record is itself a
                // spreadsheet.
                ReplaceProjectDirContent(modelList, tag, e.FindContent, e.ReplaceContent, e);

            }
            else
            {
                // Here the selected record's name takes a substring replacement in every match
                // mode. The record is written only when a node with its Guid is found in the tree.
                tag.Name = tag.Name.Replace(e.FindContent, e.ReplaceContent);
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(tag.Guid, true);//根据GUID查找节点
                if (nodes.Length > 0)
                {
                    TreeNode tn = nodes[0];
                    tn.Text = tag.Name;
                    tn.Tag = tag;
                    ProjectBll.Update(tag);
                }

                ReplaceProjectDir(modelList, tag, e.FindContent, e.ReplaceContent, e);
            }

        }
        /// <summary>
        /// 递归替换项目文件夹下表格内容
        /// </summary>
        /// <param name="modelList"></param>
        /// <param name="projectFile"></param>
        /// <param name="oldContent"></param>
        /// <param name="newContent"></param>
        /// <param name="e"></param>
        public void ReplaceProjectDirContent(List<BELMETRO.Model.TX_ProjectFile> modelList, BELMETRO.Model.TX_ProjectFile projectFile, string oldContent, string newContent, ReplaceEventArgs e)
        {
            // Depth-first walk over the children of projectFile, found in modelList by ParentId;
            // each child's subtree is finished before its next sibling. For every child with bit
            // 0x800, its node is selected and a left click is simulated through
            // ExecuteUpTree_NodeMouseClick. The scan then reads axCell2 as that call leaves it and
            // saves the whole buffer into that child's content record. The projectFile passed in
            // is not edited itself.
            List<BELMETRO.Model.TX_ProjectFile> childFiles = modelList.FindAll(t => t.ParentId == projectFile.Guid);//审核项目列表
            foreach (var item in childFiles)
            {
                if ((item.FileType & 0x800) != 0)
                {
                    TreeNode[] nodes = treeProjectFiles.Nodes.Find(item.Guid, true);
                    // A child with no matching tree node is skipped with continue, which also
                    // skips the recursive call, so its descendants are not visited.
                    if (nodes.Length == 0)
                    {
                        continue;
                    }
                    // Each selection changes treeProjectFiles.SelectedNode, so after the walk the
                    // selection stays on the last spreadsheet visited.
                    treeProjectFiles.SelectedNode = nodes[0];
                    TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
                    ExecuteUpTree_NodeMouseClick(this, args);
                    BELMETRO.Model.TX_ProjectFileContent projectFileContent = projectContentBll.GetModel(item.Guid, item.ProjectId);
                    // Same column and row bounds and matching rules as the off-screen scan, but on
                    // axCell2 and across all of its sheets.
                    for (int k = 0; k < axCell2.GetTotalSheets(); k++)
                    {
                        for (int i = 1; i < axCell2.GetCols(k); i++)
                        {
                            for (int j = 1; j < axCell2.GetRows(k); j++)
                            {
                                string db = axCell2.GetCellString(i, j, k);

                                if (db.Contains(oldContent))
                                {
                                    if (e.IsReadonlyMatch == false || axCell2.GetCellInput(i, j, k) == (int)CellInputType.Input)
                                        if (db.Contains(oldContent))
                                            if (e.IsCellMatch == false)
                                                axCell2.SetCellString(i, j, k, db.Replace(e.FindContent, e.ReplaceContent));
                                            else
                                                if ((db == e.FindContent))
                                                    axCell2.SetCellString(i, j, k, e.ReplaceContent);
                                }
                            }
                        }
                    }

                    // The content record was fetched before the scan. Its Content is overwritten
                    // with the entire buffer of axCell2, so everything held in that control is
                    // stored, not only the replaced cells.
                    object tr = null;
                    axCell2.SaveToBuffer(ref tr);
                    projectFileContent.Content = tr as byte[];
                    projectContentBll.Update(projectFileContent);
                }
                ReplaceProjectDirContent(modelList, item, oldContent, newContent, e);
            }
            // DoEvents lets the form process pending messages, such as repaints, once per level of
            // the recursion, because the whole walk runs on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// 递归替换项目文件夹名称
        /// </summary>
        /// <param name="modelList"></param>
        /// <param name="projectFile"></param>
        /// <param name="oldContent"></param>
        /// <param name="newContent"></param>
        /// <param name="e"></param>
        public void ReplaceProjectDir(List<BELMETRO.Model.TX_ProjectFile> modelList, BELMETRO.Model.TX_ProjectFile projectFile, string oldContent, string newContent, ReplaceEventArgs e)
        {
            // Renames every descendant of projectFile depth-first: a substring replacement when
            // IsCellMatch is false, otherwise only names that equal oldContent in full. The new
            // name is set on the record in modelList, but the tree text and ProjectBll.Update are
            // applied only when a node with the item's Guid exists. Unlike the content walk,
            // recursion continues below an item that has no node.
            List<BELMETRO.Model.TX_ProjectFile> childFiles = modelList.FindAll(t => t.ParentId == projectFile.Guid);//审核项目列表
            foreach (var item in childFiles)
            {
                if (e.IsCellMatch == false)
                    item.Name = item.Name.Replace(oldContent, newContent);
                else
                {
                    if (item.Name == oldContent)
                        item.Name = newContent;
                }
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(item.Guid, true);//根据GUID查找节点
                if (nodes.Length > 0)
                {
                    TreeNode tn = nodes[0];
                    tn.Text = item.Name;
                    tn.Tag = item;
                    ProjectBll.Update(item);
                }
                ReplaceProjectDir(modelList, item, oldContent, newContent, e);
            }
            Application.DoEvents();
        }
        /// <summary>
        /// 替换所有单元格
        /// </summary>
        private void AllSheetFindAndReplace(ReplaceEventArgs e)
        {
            // Only the sheet returned by GetCurSheet is scanned, with the same bounds and matching
            // rules as the multi-sheet loops. Edits stay in axCell2 and are not saved here, and a
            // FindType other than 0 does nothing.
            if (string.IsNullOrEmpty(e.FindContent))
                return;
            if (e.FindType == 0)
            {
                for (int i = 1; i < axCell2.GetCols(axCell2.GetCurSheet()); i++)
                {
                    for (int j = 1; j < axCell2.GetRows(axCell2.GetCurSheet()); j++)
                    {
                        string db = axCell2.GetCellString(i, j, axCell2.GetCurSheet());
                        if (e.IsReadonlyMatch == false || axCell2.GetCellInput(i, j, axCell2.GetCurSheet()) == (int)CellInputType.Input)
                            if (db.Contains(e.FindContent))
                                if (e.IsCellMatch == false)
                                    axCell2.SetCellString(i, j, axCell2.GetCurSheet(), db.Replace(e.FindContent, e.ReplaceContent));
                                else
                                    if ((db == e.FindContent))
                                        axCell2.SetCellString(i, j, axCell2.GetCurSheet(), e.ReplaceContent);
                    }
                }
            }

        }
        /// <summary>
        /// 当前项目查找替换
        /// </summary>
        /// <param name="e"></param>
        private void CurrentProjectFindReplace(ReplaceEventArgs e)
        {
            // For cell text, every sheet of axCell2 is scanned and changed in the control without
            // saving. For names, only the first entry of e.SearchFiles is used: its node is
            // selected and renamed in the tree and the record, the record is written, and a click
            // is simulated on it. An empty SearchFiles list or no matching node ends the method.
            if (string.IsNullOrEmpty(e.FindContent))
                return;
            if (e.FindType == 0)
            {
                for (int k = 0; k < axCell2.GetTotalSheets(); k++)
                {
                    for (int i = 1; i < axCell2.GetCols(k); i++)
                    {
                        for (int j = 1; j < axCell2.GetRows(k); j++)
                        {
                            string db = axCell2.GetCellString(i, j, k);
                            if (e.IsReadonlyMatch == false || axCell2.GetCellInput(i, j, k) == (int)CellInputType.Input)
                                if (db.Contains(e.FindContent))
                                    if (e.IsCellMatch == false)
                                        axCell2.SetCellString(i, j, k, db.Replace(e.FindContent, e.ReplaceContent));
                                    else
                                        if ((db == e.FindContent))
                                            axCell2.SetCellString(i, j, k, e.ReplaceContent);
                        }
                    }
                }
            }
            else
            {
                List<BELMETRO.Model.TX_ProjectFile> searchFiles = new List<BELMETRO.Model.TX_ProjectFile>();
                searchFiles = e.SearchFiles;
                if (searchFiles.Count == 0)
                    return;
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(searchFiles[0].Guid, true);
                if (nodes.Length == 0)
                    return;
                treeProjectFiles.SelectedNode = nodes[0];
                BELMETRO.Model.TX_ProjectFile tag = treeProjectFiles.SelectedNode.Tag as BELMETRO.Model.TX_ProjectFile;
                // With IsCellMatch false the node text and Name both take a substring replacement.
                // With it true, both change only when Name equals FindContent exactly, yet Update
                // and the simulated click still run.
                if (e.IsCellMatch == false)
                {
                    treeProjectFiles.SelectedNode.Text = treeProjectFiles.SelectedNode.Text.Replace(e.FindContent, e.ReplaceContent);
                    if (tag == null) return;
                    tag.Name = tag.Name.Replace(e.FindContent, e.ReplaceContent);
                }
                else
                    if (tag.Name == e.FindContent)
                    {
                        treeProjectFiles.SelectedNode.Text = treeProjectFiles.SelectedNode.Text.Replace(e.FindContent, e.ReplaceContent);
                        if (tag == null) return;
                        tag.Name = tag.Name.Replace(e.FindContent, e.ReplaceContent);
                    }

                ProjectBll.Update(tag);
                treeProjectFiles.SelectedNode.Tag = tag;
                TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
                ExecuteUpTree_NodeMouseClick(this, args);
            }
        }
        /// <summary>
        /// 当前工作表查找替换
        /// </summary>
        /// <param name="e"></param>
        private void CurrentReplace(ReplaceEventArgs e)
        {
            // For cell text, the control's own Find locates the match and only the cell it selects
            // is changed. For names, the first search result is renamed by substring replacement,
            // written back and clicked again.
            if (string.IsNullOrEmpty(e.FindContent))
                return;

            if (e.FindType == 0)
            {
                // Find mode is 0 by default, 1 when IsMatch and 3 when IsCellMatch; IsCellMatch
                // wins when both are set because it is checked last.
                int find = 0;
                if (e.IsMatch)
                    find = 1;
                if (e.IsCellMatch)
                    find = 3;
                axCell2.Find(e.FindContent, 1, 0, 1, find);
                int rno = 0, cno = 0, rno1 = 0, cno1 = 0;
                // The first two values GetSelectRange writes (rno and cno1 here) address the cell
                // that is read and rewritten. db.Replace is used in every mode; the match mode
                // only affects which cell Find selects.
                axCell2.GetSelectRange(ref rno, ref cno1, ref cno, ref rno1);
                string db = axCell2.GetCellString(rno, cno1, axCell2.GetCurSheet());
                axCell2.SetCellString(rno, cno1, axCell2.GetCurSheet(), db.Replace(e.FindContent, e.ReplaceContent));
            }
            else
            {
                List<BELMETRO.Model.TX_ProjectFile> searchFiles = new List<BELMETRO.Model.TX_ProjectFile>();
                searchFiles = e.SearchFiles;
                if (searchFiles.Count == 0)
                    return;
                // In name mode this method always takes SearchFiles[0], whereas SelectedReplace
                // takes the entry at OrderIndex.
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(searchFiles[0].Guid, true);
                if (nodes.Length == 0)
                    return;
                treeProjectFiles.SelectedNode = nodes[0];
                treeProjectFiles.SelectedNode.Text = treeProjectFiles.SelectedNode.Text.Replace(e.FindContent, e.ReplaceContent);
                BELMETRO.Model.TX_ProjectFile tag = treeProjectFiles.SelectedNode.Tag as BELMETRO.Model.TX_ProjectFile;
                if (tag == null) return;
                tag.Name = tag.Name.Replace(e.FindContent, e.ReplaceContent);
                ProjectBll.Update(tag);
                treeProjectFiles.SelectedNode.Tag = tag;
                TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
                ExecuteUpTree_NodeMouseClick(this, args);
            }
        }
        /// <summary>
        /// 选中单元格查找替换
        /// </summary>
        /// <param name="e"></param>
        private void SelectedReplace(ReplaceEventArgs e)
        {
            // Moves to a match rather than replacing it. For cell text it only runs Find with the
            // same mode rules as CurrentReplace. For names it selects the search result at
            // e.OrderIndex and simulates a click on it; OrderIndex has to be a valid index into
            // SearchFiles.
            if (string.IsNullOrEmpty(e.FindContent))
                return;
            if (e.FindType == 0)
            {
                int find = 0;
                if (e.IsMatch)
                    find = 1;
                if (e.IsCellMatch)
                    find = 3;
                axCell2.Find(e.FindContent, 1, 0, 1, find);
            }
            else
            {
                List<BELMETRO.Model.TX_ProjectFile> searchFiles = new List<BELMETRO.Model.TX_ProjectFile>();
                searchFiles = e.SearchFiles;
                if (searchFiles.Count == 0)
                    return;
                TreeNode[] nodes = treeProjectFiles.Nodes.Find(searchFiles[e.OrderIndex].Guid, true);
                if (nodes.Length == 0)
                    return;
                treeProjectFiles.SelectedNode = nodes[0];
                TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0);
                ExecuteUpTree_NodeMouseClick(this, args);
            }
        }


        /// <summary>
        /// Backed by totalFindFiles.
        /// </summary>
        public int TotalFindFiles
        {
            get { return totalFindFiles; }
            set { totalFindFiles = value; }
        }
        /// <summary>
        /// 展开整个表示图的所有节点
        /// </summary>
        public void ExplandAll()
        {
            if (MainModel.ProjectFileSelect != null)
            {
                // Template files live in treeTemplateFiles and project files in treeProjectFiles; nothing happens when no
                // file is selected.
                if ((MainModel.ProjectFileSelect as BELMETRO.Model.TX_TemplateFile) != null)
                    treeTemplateFiles.ExpandAll();
                else
                    treeProjectFiles.ExpandAll();
            }
        }

        /// <summary>
        /// 折叠整个树型视图所有节点
        /// </summary>
        public void CollopadAll()
        {
            // Mirrors ExplandAll, collapsing the tree that matches the type of the selected file.
            if (MainModel.ProjectFileSelect != null)
            {
                if ((MainModel.ProjectFileSelect as BELMETRO.Model.TX_TemplateFile) != null)
                    treeTemplateFiles.CollapseAll();
                else
                    treeProjectFiles.CollapseAll();
            }
        }
        /// <summary>Shows or hides the bar holding the project tree.</summary>
        public void ShowProjectTree(bool show)
        {
            barProjectTrees.Visible = show;
        }
        /// <summary>
        /// 全模式
        /// </summary>
        /// <param name="isFull"></param>
        public void menuItemFullModel(bool isFull)
        {
            // Full mode hides the standard, format and sheet-tool bars; leaving it shows all three
            // again and docks the format and sheet-tool bars to the top.
            if (isFull == true)
            {
                barStandard.Visible = false;
                barFormat.Visible = false;
                barSheetTools.Visible = false;
            }
            else
            {
                barStandard.Visible = true;
                barFormat.Dock = DockStyle.Top;
                barFormat.Visible = true;
                barFormat.Dock = DockStyle.Top;
                barSheetTools.Visible = true;
                barSheetTools.Dock = DockStyle.Top;
            }
        }
        /// <summary>
        /// 批量打印
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton28_Click(object b, EventArgs c)
        {
            // Printing happens only when MainModel.IsRegistered is set; otherwise the handler just
            // refocuses the tree. The list starts with the selected node when it is a spreadsheet,
            // then GetBatchAllFileRecursive adds spreadsheets under GetSelectedFile(). More than
            // one file goes to BatchPrintForm after confirmation, exactly one is printed directly,
            // and none shows a warning.
            if (MainModel.IsRegistered)
            {
                List<BELMETRO.Model.TX_ProjectFile> fileList = new List<BELMETRO.Model.TX_ProjectFile>();
                BELMETRO.Model.TX_ProjectFile pfModel = treeProjectFiles.SelectedNode.Tag as BELMETRO.Model.TX_ProjectFile;
                if ((pfModel.FileType & 0x800) != 0)  //表格
                    fileList.Add(pfModel);

                GetBatchAllFileRecursive(fileList, GetSelectedFile());
                if (fileList.Count > 1)
                {
                    if (!TBMessage.Confirmtion("发现 " + fileList.Count + " 个表格，确认要批量打印?"))
                        return;
                    BatchPrintForm form = new BatchPrintForm(fileList);
                    using (form) form.ShowDialog();
                }
                else if (fileList.Count == 1)
                {
                    // The single file is loaded into a new off-screen axCellBuffer, and every cell
                    // in the 1 to n-1 ranges is set read-only with back colour 255. The current
                    // sheet is then printed and the control disposed; none of these changes is
                    // saved to the record.
                    BELMETRO.Model.TX_ProjectFileContent projectFile = projectContentBll.GetModel(fileList[0].Guid, fileList[0].ProjectId);
                    axCellBuffer = new AxCELL50Lib.AxCell();
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).BeginInit();
                    this.Controls.Add(axCellBuffer);
                    axCellBuffer.Login("filesoft", "filesoft", "filesoft");
                    axCellBuffer.LocalizeControl(2052);
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).EndInit();
                    axCellBuffer.ReadFromBuffer(projectFile.Content);

                    for (int k = 0; k < axCellBuffer.GetTotalSheets(); k++)
                    {
                        for (int i = 1; i < axCellBuffer.GetCols(k); i++)
                        {
                            for (int j = 1; j < axCellBuffer.GetRows(k); j++)
                            {
                                axCellBuffer.SetCellInput(i, j, k, (int)CellInputType.Readonly);
                                axCellBuffer.SetCellBackColor(i, j, k, 255);
                            }
                        }
                    }
                    axCellBuffer.PrintSheet(1, axCellBuffer.GetCurSheet());
                    axCellBuffer.Dispose();
                }
                else
                    TBMessage.Waring("请选择文件");
                fileList = null;
            }

            treeProjectFiles.Focus();

        }

        private void GetBatchAllFileRecursive(List<BELMETRO.Model.TX_ProjectFile> fileList, BELMETRO.Model.TX_ProjectFile b)
        {
            // Pre-order collection. Each child from ProjectBll.GetAllList is checked, appended
            // when bit 0x800 is set (its FileSize set to 1 on the object), and then its own
            // children are fetched before the next sibling. SetProjectDal(true) is called again on
            // every level.
            ProjectBll.SetProjectDal(true);
            List<BELMETRO.Model.TX_ProjectFile> childFiles = ProjectBll.GetAllList(b.Guid, b.ProjectId);
            foreach (var item in childFiles)
            {
                if ((item.FileType & 0x800) != 0)
                {
                    fileList.Add(item);
                    item.FileSize = 1;
                }

                GetBatchAllFileRecursive(fileList, item);
            }
            childFiles = null;
        }
        /// <summary>
        /// 读取下拉框内容
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton29_Click(object b, EventArgs c)
        {
            // Fills the drop-down list of the selected cell from ReadItemFromTxt.txt in the
            // startup folder, read with the system default encoding; when the file is missing
            // nothing happens. Each line becomes one entry joined with AppendLine, so lines a, b
            // and c give "a\r\nb\r\nc\r\n". A cell that already has a list asks before it is
            // overwritten.
            string lStartUpPath = FileHelper.startupPath + @"\" + "ReadItemFromTxt.txt";
            if (System.IO.File.Exists(lStartUpPath))
            {
                string[] fileContent = System.IO.File.ReadAllLines(lStartUpPath, Encoding.Default);
                int rno = 0, cno = 0, rno1 = 0, cno1 = 0;
                // The first two outputs of GetSelectRange address the cell that is checked and
                // given the list.
                axCell2.GetSelectRange(ref rno, ref cno, ref cno1, ref rno1);
                string db = axCell2.GetDroplistCellItemString(rno, cno, axCell2.GetCurSheet());
                if (!string.IsNullOrEmpty(db))
                {
                    if (TBMessage.Confirmtion("所选的单元格已有下拉框内容，是否继续读取?") == false)
                        return;
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < fileContent.Length; i++)
                    sb.AppendLine(fileContent[i]);
                axCell2.SetDroplistCell(rno, cno, axCell2.GetCurSheet(), sb.ToString(), 2);
            }
        }
        /// <summary>
        /// 快速添加表格
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void btnAddNewSheet_Click(object b, EventArgs c)
        {
            // Refuses while IsModified is set. A simulated click on the selected node runs the
            // tree's handler before MainModel.ProjectFileSelect is read. The dialog gets that
            // record as a project file, and its AddNewSheet event runs form_QuickAddNewSheet.
            if (IsModified)
            {
                TBMessage.Waring("请先保存当前文件");
                return;
            }
            if (treeProjectFiles.SelectedNode != null)
                ExecuteUpTree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0));
            if (MainModel.ProjectFileSelect == null) return;
            NewSheetFile form = new NewSheetFile(MainModel.ProjectFileSelect as BELMETRO.Model.TX_ProjectFile);
            form.AddNewSheet += new NewSheetHandler(form_QuickAddNewSheet);
            using (form) form.ShowDialog();
        }

        public void form_QuickAddNewSheet(NewSheetEvenArgs e)
        {
            // One ProgressDialog is created lazily and reused for later additions.
            // ProjectBll.AddProjectFile runs on a new thread, and its progress callback marshals
            // onto the dialog with Invoke. Type 0 sets the status label from postext, 1 sets the
            // progress bar to pos, 2 appends msg to the warning box, and any other type is
            // ignored. ShowDialog is called right after Start, so the UI thread waits in the
            // dialog's message loop while the worker runs.
            if (progressDialog == null)
                progressDialog = new ProgressDialog();
            Thread th = new Thread(() =>
            {
                var ret = ProjectBll.AddProjectFile(e, (int msgType, int pos, string msg, string postext) => progressDialog.Invoke((Action)delegate
                {
                    switch (msgType)
                    {
                        case 0:
                            {
                                progressDialog.l1.Text = postext;
                            }
                            break;
                        case 1:
                            {
                                progressDialog.progressTest.Value = pos;
                            }

                            break;
                        case 2:
                            {
                                progressDialog.WarningTitle1.AppendText(msg);

                            }
                            break;
                    }

                }));
                // A non-null Item1 counts as success. QucikAddAfter then gets e.treenode, or the
                // selected node when that is null, the dialog buttons are re-enabled, and
                // IsModified is set from the worker thread. On failure only the two buttons are
                // re-enabled.
                if (ret.Item1 != null)
                {
                    if (this.InvokeRequired)
                    {
                        Action action = () =>
                        {
                            QucikAddAfter(e.treenode ?? treeProjectFiles.SelectedNode);
                            progressDialog.btn_OK.Enabled = true;
                            progressDialog.btn_Cancel.Enabled = true;
                        };
                        // Invoke blocks this worker thread until the UI thread has run the action,
                        // and the UI thread is free to do so because it is pumping messages inside
                        // progressDialog.ShowDialog.
                        this.Invoke(action);

                    }
                    
                    IsModified = true;
                }
                else
                    progressDialog.Invoke(new Action(() => progressDialog.btn_OK.Enabled = progressDialog.btn_Cancel.Enabled = true));

            });
            th.Start();
            progressDialog.ShowDialog();
        }

        /// <summary>
        /// 插入外部文件图片
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton33_Click(object b, EventArgs c)
        {
            // Adds an image file from the startup folder to axCell2 and places it in the current
            // cell using the index AddImage returns; a missing file leaves the sheet unchanged.
            // The other image buttons repeat this with a different file name.
            string lStartUpPath = FileHelper.startupPath + @"\" + "人.jpg";
            if (System.IO.File.Exists(lStartUpPath))
            {
                int imageIndex = axCell2.AddImage(lStartUpPath);
                int currow = axCell2.GetCurrentRow();
                int curcol = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();
                axCell2.SetCellImage(curcol, currow, sheet, imageIndex, 2, 2, 2);
            }
        }
        /// <summary>
        /// 插入外部文件图片
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton34_Click(object b, EventArgs c)
        {
            string lStartUpPath = FileHelper.startupPath + @"\" + "树.jpg";
            if (System.IO.File.Exists(lStartUpPath))
            {
                int imageIndex = axCell2.AddImage(lStartUpPath);
                int currow = axCell2.GetCurrentRow();
                int curcol = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();
                axCell2.SetCellImage(curcol, currow, sheet, imageIndex, 2, 2, 2);
            }
        }
        /// <summary>
        /// 插入外部文件图片
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton35_Click(object b, EventArgs c)
        {
            string lStartUpPath = FileHelper.startupPath + @"\" + "河南统一.jpg";
            if (System.IO.File.Exists(lStartUpPath))
            {
                int imageIndex = axCell2.AddImage(lStartUpPath);
                int currow = axCell2.GetCurrentRow();
                int curcol = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();
                axCell2.SetCellImage(curcol, currow, sheet, imageIndex, 2, 2, 2);
            }
        }
        /// <summary>
        /// 插入外部文件图片
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton36_Click(object b, EventArgs c)
        {
            string lStartUpPath = FileHelper.startupPath + @"\" + "植物.jpg";
            if (System.IO.File.Exists(lStartUpPath))
            {
                int imageIndex = axCell2.AddImage(lStartUpPath);
                int currow = axCell2.GetCurrentRow();
                int curcol = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();
                axCell2.SetCellImage(curcol, currow, sheet, imageIndex, 2, 2, 2);
            }
        }
        /// <summary>
        /// 画线设置
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton43_Click(object b, EventArgs c)
        {
            // Draws lines over the selected range. toolButton44 is identical except that it passes
            // 6 instead of 7 as the fifth argument.
            int rno = 0, cno = 0, rno1 = 0, cno1 = 0;
            axCell2.GetSelectRange(ref rno, ref cno, ref cno1, ref rno1);
            // With nothing selected in comboLineStyle, IndexOf(null) is -1, so the style passed is 1; the
            // first item gives 2.
            axCell2.DrawGridLine(rno, cno, cno1, rno1, 7, comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }
        /// <summary>
        /// 画线设置
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton44_Click(object b, EventArgs c)
        {
            int rno = 0, cno = 0, rno1 = 0, cno1 = 0;
            axCell2.GetSelectRange(ref rno, ref cno, ref cno1, ref rno1);
            axCell2.DrawGridLine(rno, cno, cno1, rno1, 6, comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        /// <summary>
        /// 插入外部图片到cell
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton47_Click(object b, EventArgs c)
        {
            string lStartUpPath = FileHelper.startupPath + @"\" + "人.jpg";
            if (System.IO.File.Exists(lStartUpPath))
            {
                int imageIndex = axCell2.AddImage(lStartUpPath);
                int currow = axCell2.GetCurrentRow();
                int curcol = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();
                axCell2.SetCellImage(curcol, currow, sheet, imageIndex, 2, 2, 2);
            }
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton46_Click(object b, EventArgs c)
        {
            // Passes the current column, row and sheet with a fixed string to axCell2.S. The
            // handlers down to toolButton48 differ only in that string, the last one passing an
            // empty string.
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073429,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton54_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073430,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton53_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073431,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton52_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073432,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton51_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073433,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton50_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073434,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton49_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "filesoft=e1f6073435,覆盖面。");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton55_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "ATTACHMENT_TEXT_1");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton56_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "ATTACHMENT_TEXT_2");
        }
        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton48_Click(object b, EventArgs c)
        {
            int currow = axCell2.GetCurrentRow();
            int curcol = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            axCell2.S(curcol, currow, sheet, "");
        }

        /// <summary>
        /// 1209复制当前表格并重命名
        /// </summary>
        public void CopyProject()
        {
            // Copies the whole project under a new name. The selected node's click handler runs
            // before MainModel.ProjectFileSelect is checked, and the rename dialog is given the
            // project's root record, not a sheet. ProjectFilePath is saved before the dialog and
            // restored after it, because copyfrom_CopyProjectSheet points it at the new copy.
            if (treeProjectFiles.SelectedNode != null)
                ExecuteUpTree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0));
            if (MainModel.ProjectFileSelect == null) return;
            //项目实体
            BELMETRO.Model.TX_ProjectDetail model = MainModel.ProjectDetailSelect as BELMETRO.Model.TX_ProjectDetail;
            BELMETRO.Model.TX_ProjectFile ModelFile = ProjectBll.GetModelByGuidAndProject(model.ProjectGuidId, model.ProjectGuidId);
            if (ModelFile == null) return;

            string oldPath = MainModel.ProjectFilePath;//复制项目需要重置项目新项目路径

            RenameForm copyProjectfrom = new RenameForm(ModelFile);//名称请传项目而不是表格
            copyProjectfrom.CopyProjectSheet += copyfrom_CopyProjectSheet;
            DialogResult DR = copyProjectfrom.ShowDialog();
            copyProjectfrom.Dispose();

            MainModel.ProjectFilePath = oldPath;
        }

        private void copyfrom_CopyProjectSheet(NewSheetEvenArgs e)
        {
            try
            {
                
                // The source of the copy is the selected project's FilePath.
                string filepath = MainModel.ProjectDetailSelect.FilePath;
                // The copy goes where the program lists its projects (myProjectFile\*.tbproj).
                // GetFileNameWithoutExtension drops only the last extension, so a name "ABC.tbproj"
                // gives "ABC"; a name without an extension is used whole. A project of that name
                // (the source itself by default) is kept: as on New Project, another name is asked for.
                string target = FileHelper.startupPath + @"\myProjectFile\" + Path.GetFileNameWithoutExtension(e.SheetsName[0]) + ".tbproj";
                if (File.Exists(target))
                {
                    TBMessage.Waring("已存在该工程文件,请重新命名！");
                    return;
                }

                // The waiting form is hidden again both on the normal path and in the catch block.
                WaitingForm.Show(this);
                if (!Directory.Exists(FileHelper.startupPath + @"\myProjectFile"))
                    Directory.CreateDirectory(FileHelper.startupPath + @"\myProjectFile\");
                System.IO.File.Copy(filepath, target, true);
                // ProjectFilePath is switched to the copy before the BLL calls below; CopyProject
                // puts the old path back once the dialog closes.
                MainModel.ProjectFilePath = target;

                #region 复制项目
                // Only the first detail record returned is changed: it is deleted and re-added
                // under a fresh GUID and the new name. The root file record then takes that GUID
                // as ProjectId and the new name, and UpdateProject and UpdateGuid run with the new
                // GUID and the root's Guid. With no detail records the file is still copied and
                // the completion message shown, but BuildMenu is not raised.
                List<BELMETRO.Model.TX_ProjectDetail> modelList = DetailBll.GetModelList("") as List<BELMETRO.Model.TX_ProjectDetail>;
                if (modelList.Count != 0)
                {
                    BELMETRO.Model.TX_ProjectFile model = ProjectBll.GetModelByGuidAndProject(modelList[0].ProjectGuidId, modelList[0].ProjectGuidId);//更新项目名称
                    if (model != null)
                    {
                        //先删除后添加
                        string guidId = BELMETRO.Common.CreateGUID.GetGUID();

                        // The key changes by deleting the record and adding the same object back
                        // after its ProjectGuidId has been replaced.
                        DetailBll.Delete(modelList[0].ProjectGuidId);
                        modelList[0].ProjectGuidId = guidId;
                        modelList[0].ProjectName = e.SheetsName[0];
                        DetailBll.Add(modelList[0]);

                        model.ProjectId = guidId;
                        model.Name = e.SheetsName[0];
                        ProjectBll.Update(model);

                        ProjectBll.UpdateProject(guidId, model.Guid);
                        ProjectBll.UpdateGuid(guidId, model.Guid);

                    }
                    if (BuildMenu != null)
                        BuildMenu(this, e);
                }
                WaitingForm.Hide(this);
                TBMessage.Show("复制完成。");
                #endregion
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(err.Message);
            }
        }

        /// <summary>
        /// 检测加密锁并设置注册信息
        /// </summary>
        private static void CheckKeyRegister()
        {
            // Sets MainModel registration from the key read through KeyHelper. The first flag and
            // version pair also loads the area list and the module list, and the second loads
            // modules from GetMoudleListV3 with a different version name. Anything else marks the
            // installation unregistered and leaves the other MainModel fields as they were.
            if (KeyHelper.IsOpen() && KeyHelper.GetFlag() == "KEY_FLAG_1" && KeyHelper.GetVersion() == "KEY_VERSION_1")
            {
                MainModel.IsRegistered = true;
                MainModel.VersionName = "VERSION_NAME_1";
                MainModel.AreaList = KeyHelper.GetAreaList();
                MainModel.ModuleList = KeyHelper.GetMoudleList();
                return;
            }
            if (KeyHelper.IsOpen() && KeyHelper.GetFlag() == "KEY_FLAG_2" && KeyHelper.GetVersion() == "KEY_VERSION_2")
            {
                MainModel.IsRegistered = true;
                MainModel.ModuleList = KeyHelper.GetMoudleListV3();
                MainModel.VersionName = "VERSION_NAME_2";
                return;
            }
            MainModel.IsRegistered = false;
        }

        /// <summary>
        /// 批量打印(全部)
        /// </summary>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void toolButton50_Click_1(object b, EventArgs c)
        {
            // Same as the toolButton28 batch print, except that the selected node itself is not
            // added first; only what GetBatchAllFileRecursive collects under GetSelectedFile() is
            // printed.
            if (MainModel.IsRegistered)
            {
                List<BELMETRO.Model.TX_ProjectFile> fileList = new List<BELMETRO.Model.TX_ProjectFile>();

                GetBatchAllFileRecursive(fileList, GetSelectedFile());

                if (fileList.Count > 1)
                {
                    if (!TBMessage.Confirmtion("发现 " + fileList.Count + " 个表格，确认要批量打印?"))
                        return;
                    BatchPrintForm form = new BatchPrintForm(fileList);
                    using (form) form.ShowDialog();
                }
                else if (fileList.Count == 1)
                {
                    BELMETRO.Model.TX_ProjectFileContent projectFile = projectContentBll.GetModel(fileList[0].Guid, fileList[0].ProjectId);
                    axCellBuffer = new AxCELL50Lib.AxCell();
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).BeginInit();
                    this.Controls.Add(axCellBuffer);
                    axCellBuffer.Login("filesoft", "filesoft", "filesoft");
                    axCellBuffer.LocalizeControl(2052);
                    ((System.ComponentModel.ISupportInitialize)(axCellBuffer)).EndInit();
                    axCellBuffer.ReadFromBuffer(projectFile.Content);

                    for (int k = 0; k < axCellBuffer.GetTotalSheets(); k++)
                    {
                        for (int i = 1; i < axCellBuffer.GetCols(k); i++)
                        {
                            for (int j = 1; j < axCellBuffer.GetRows(k); j++)
                            {
                                axCellBuffer.SetCellInput(i, j, k, (int)CellInputType.Readonly);
                                axCellBuffer.SetCellBackColor(i, j, k, 255);
                            }
                        }
                    }

                    axCellBuffer.PrintSheet(1, axCellBuffer.GetCurSheet());
                    axCellBuffer.Dispose();
                }
                else
                    TBMessage.Waring("请选择文件");
                fileList = null;
            }

            treeProjectFiles.Focus();
        }
    }
 
}
