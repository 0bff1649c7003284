/*
 * Handles the file commands of the main work area: the project-file tree, the spreadsheet
 * controls, and the stored records behind each tree node. Each tree node carries a TX_ProjectFile
 * in its Tag, and the sheet bytes are stored separately as TX_ProjectFileContent, looked up by
 * Guid and ProjectId. Reordering, copy, cut and paste change the tree first and then write
 * OrderId, ParentId and new Guids through ProjectBll and projectContentBll. Copy and cut only
 * record a node in CurrentState; paste attaches it, persists it, and then clears that clipboard
 * state. Other handlers import into axCellOffscreen, export from axCell2, print, save pending
 * sheet edits, or back up the project on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AutoFillForm;
using AxCELL50Lib;
using DevComponents.DotNetBar;
using BELMETRO.Common;
using BELMETRO.Model;
using k;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// Loads a saved DotNetBar layout only when all three checked files exist under the startup
        /// path; otherwise the current layout is left as it is. The three style checks are
        /// independent ifs, so if more than one style button is checked, each matching layout loads
        /// in turn and the last one wins.
        /// </summary>
        private void LoadDockLayout()
        {
            if (File.Exists(FileHelper.startupPath + dl.esp(10892)) &&
                File.Exists(FileHelper.startupPath + dl.esp(10896)) && File.Exists(FileHelper.startupPath + dl.esp(10900)))
            {
                if (buttonItemStandardStyle.Checked)
                {
                    dotNetBarManager.LoadLayout(FileHelper.startupPath + dl.esp(10904));
                }

                if (buttonItemTidyStyle.Checked)
                {
                    dotNetBarManager.LoadLayout(FileHelper.startupPath + dl.esp(10908));
                }

                if (buttonItemNewStyle.Checked)
                {
                    dotNetBarManager.LoadLayout(FileHelper.startupPath + dl.esp(10912));
                }
            }
        }

        private void DesignTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// With no selected node nothing happens; otherwise the selected node, not necessarily the
        /// one under the mouse, is passed to OpenStoredDocument.
        /// </summary>
        private void ProjectTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (treeProjectFiles.SelectedNode != null)
            {
                OpenStoredDocument(treeProjectFiles.SelectedNode);
            }
        }

        /// <summary>
        /// Moves the selected node one place up among its siblings. It inserts a clone in front of
        /// the previous sibling, removes the original, then stores the new 1-based positions of the
        /// two swapped nodes as their OrderId.
        /// </summary>
        public void menuItemUp_Click(object sender, EventArgs e)
        {
            // The data-access object is switched before the selection checks, so it is switched
            // even when nothing moves.
            ProjectBll.SetProjectDal(true);
            if (treeProjectFiles.SelectedNode == null)
            {
                return;
            }

            TreeNode selectedNode = treeProjectFiles.SelectedNode;
            // The first sibling has no PrevNode, so it cannot move up and nothing is written.
            TreeNode prevNode = selectedNode.PrevNode;
            if (prevNode == null)
            {
                return;
            }

            // TreeNode.Clone also copies the node's child nodes, so the whole subtree moves with
            // the clone.
            TreeNode movedNode = (TreeNode)selectedNode.Clone();
            if (selectedNode.Parent == null)
            {
                // Example: selected at index 3, previous sibling at index 2. The clone is inserted
                // at 2, which pushes the old previous sibling to 3 and the original to 4. Removing
                // the original leaves the clone at 2 and its neighbour at 3.
                treeProjectFiles.Nodes.Insert(prevNode.Index, movedNode);
            }
            else
            {
                selectedNode.Parent.Nodes.Insert(prevNode.Index, movedNode);
            }

            // The original is removed only after the insert, so prevNode.Index still pointed at
            // the correct slot when it was read.
            selectedNode.Remove();
            treeProjectFiles.SelectedNode = movedNode;
            var movedFile = GetNodeFile(movedNode);
            var neighbourFile = GetNodeFile(movedNode.NextNode);
            // OrderId is the tree index plus one. In the example, the clone at index 2 gets 3 and
            // its new next sibling at index 3 gets 4. Only these two records are rewritten; the
            // other siblings keep their stored OrderId.
            movedFile.OrderId = movedNode.Index + 1;
            neighbourFile.OrderId = movedNode.NextNode.Index + 1;
            movedNode.Tag = movedFile;
            movedNode.NextNode.Tag = neighbourFile;
            // Both records are saved, because the swap changes the position of each.
            ProjectBll.Update(movedFile);
            ProjectBll.Update(neighbourFile);
        }

        /// <summary>
        /// Mirror of menuItemUp_Click. It moves the selected node one place down by inserting a
        /// clone after the next sibling and removing the original.
        /// </summary>
        public void menuItemDown_Click(object sender, EventArgs e)
        {
            ProjectBll.SetProjectDal(true);
            if (treeProjectFiles.SelectedNode == null)
            {
                return;
            }

            TreeNode selectedNode = treeProjectFiles.SelectedNode;
            TreeNode nextNode = selectedNode.NextNode;
            // The last sibling has no NextNode, so it stays where it is.
            if (nextNode == null)
            {
                return;
            }

            TreeNode movedNode = (TreeNode)selectedNode.Clone();
            if (selectedNode.Parent == null)
            {
                // Example: selected at index 1, next sibling at index 2. The clone is inserted at
                // 3, and removing the original at 1 shifts the clone to 2 and the old next sibling
                // to 1.
                treeProjectFiles.Nodes.Insert(nextNode.Index + 1, movedNode);
            }
            else
            {
                selectedNode.Parent.Nodes.Insert(nextNode.Index + 1, movedNode);
            }

            selectedNode.Remove();
            treeProjectFiles.SelectedNode = movedNode;
            var movedFile = GetNodeFile(movedNode);
            var neighbourFile = GetNodeFile(movedNode.PrevNode);
            // In the example, the clone at index 2 gets OrderId 3 and its new previous sibling at
            // index 1 gets OrderId 2.
            movedFile.OrderId = movedNode.Index + 1;
            neighbourFile.OrderId = movedNode.PrevNode.Index + 1;
            movedNode.Tag = movedFile;
            movedNode.PrevNode.Tag = neighbourFile;
            ProjectBll.Update(movedFile);
            ProjectBll.Update(neighbourFile);
            treeProjectFiles.SelectedNode = movedNode;
        }

        /// <summary>
        /// Returns true only when the edit area bar and the project-sheet dock item are both
        /// visible and that dock item is the selected tab. In every other case it returns false.
        /// </summary>
        public bool IsEditCellActive()
        {
            if (barEditArea.Visible && ((BaseItem)dockItemProjectSheet).Visible)
            {
                return dockItemProjectSheet.Selected;
            }

            return false;
        }

        /// <summary>
        /// Same test as IsEditCellActive, but for the template-sheet dock item.
        /// </summary>
        public bool IsReadonlyCellActive()
        {
            if (barEditArea.Visible && ((BaseItem)dockItemTemplateSheet).Visible)
            {
                return dockItemTemplateSheet.Selected;
            }

            return false;
        }

        /// <summary>
        /// Forwards to the toolbar button's save handler and passes this form as the sender.
        /// </summary>
        private void toolBarItemSave_Click(object sender, EventArgs e)
        {
            toolBarButtonSave_Click(this, e);
        }

        private void StartProjectBackup(object sender, EventArgs e)
        {
            // The backup runs off the UI thread, so AutoBackupIsOK and AutoBackupIsCompleted are raised on the worker thread.
            // Handlers that touch controls must marshal back to the UI thread.
            var worker = new Thread(RunProjectBackup);
            // A thread created this way is a foreground thread, so the process does not end while
            // a backup is still running. Each call starts a new thread of its own.
            worker.Start();
        }

        /// <summary>
        /// Reads each listed file from disk back into its stored content. On the first run it also
        /// serializes the whole project into the backup folder. It then reports progress and
        /// completion through the two events.
        /// </summary>
        private void RunProjectBackup()
        {
            string backupPath = FileHelper.startupPath + dl.esp(10916);
            // processed is raised once per run, not once per file. Reported progress is therefore
            // 1 divided by the list size, times 100: with 4 files the event receives 25.
            var processed = 0;
            // Only the first backup, when the folder does not exist yet, writes the serialized
            // project through SaveProjectBackupFile. Later runs refresh stored content and report a fixed label.
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
                var project = CurrentState.GetCurrentProject();
                processed++;
                // The project database is chosen from the current project's FilePath before both
                // data-access objects are switched and queried.
                CurrentState.SetProjectDb(project.FilePath);
                projectContentBll.SetProjectDal(true);
                ProjectBll.SetProjectDal(true);
                var modelList =
                    ProjectBll.GetModelList(dl.esp(10920));
                foreach (var item in modelList)
                {
                    var model = projectContentBll.GetModel(item.Guid, item.ProjectId);
                    // Only files that still exist on disk are read back. A missing file leaves its
                    // stored content unchanged.
                    if (File.Exists(item.FilePath))
                    {
                        model.Content = FileHelper.GetFileStream(item.FilePath);
                        projectContentBll.Update(model);
                    }
                }

                // The project collection is written after the content refresh. On this first-run
                // path the progress event receives the project name.
                SaveProjectBackupFile(project, backupPath);
                if (AutoBackupIsOK != null)
                {
                    AutoBackupIsOK(project.ProjectName, ToPercent(processed, modelList.Count));
                }
            }
            else
            {
                var project = CurrentState.GetCurrentProject();
                processed++;
                CurrentState.SetProjectDb(project.FilePath);
                projectContentBll.SetProjectDal(true);
                ProjectBll.SetProjectDal(true);
                var modelList =
                    ProjectBll.GetModelList(dl.esp(10924));
                foreach (var item in modelList)
                {
                    var model = projectContentBll.GetModel(item.Guid, item.ProjectId);
                    if (File.Exists(item.FilePath))
                    {
                        model.Content = FileHelper.GetFileStream(item.FilePath);
                        projectContentBll.Update(model);
                    }
                }

                // On later runs the progress event receives a fixed label instead of the project
                // name.
                if (AutoBackupIsOK != null)
                {
                    AutoBackupIsOK(dl.esp(10928), ToPercent(processed, modelList.Count));
                }
            }

            // Raised once per run, with an empty string, after the progress event on both paths.
            // It is not reached if an earlier step throws.
            if (AutoBackupIsCompleted != null)
            {
                AutoBackupIsCompleted("");
            }
        }

        /// <summary>
        /// Gathers the project's file list, basic info and file details into one ProjectCollection
        /// and writes it with ObjFileStore.SaveObj. No separator is added between folder and file
        /// name, so folder must carry its own trailing separator.
        /// </summary>
        private void SaveProjectBackupFile(TX_ProjectDetail project, string folder)
        {
            ProjectBll.SetProjectDal(true);
            // Concatenating with an empty string turns a null Guid into an empty string. Doubling
            // single quotes keeps a quote in the value from closing the quoted literal in the
            // filter text it is spliced into, which here is three times.
            var projectGuid = ("" + project.ProjectGuidId).Replace("'", "''");
            var modelList =
                ProjectBll.GetModelList(dl.esp(10932) + projectGuid + dl.esp(10936) + projectGuid +
                                        dl.esp(10940));
            var basicInfos =
                projectBasicInfoBll.GetModelList(dl.esp(10944) + projectGuid + dl.esp(10948));
            var fileDetails =
                ProjectDetailBll.GetModelList(dl.esp(10952) +
                                              projectGuid + dl.esp(10956));
            var collection = new ProjectCollection();
            collection.BasicInfos = basicInfos;
            collection.ProjectDetail = project;
            collection.ProjectFiles = modelList;
            collection.ProjectFileDetail = fileDetails;
            ObjFileStore.SaveObj(folder + project.ProjectName + dl.esp(10960), collection);
        }

        /// <summary>
        /// Stops both timers first, so no drag-scroll or auto-backup tick runs against the closed
        /// form. It then writes unsaved edits of axCell2 into the selected file's stored content,
        /// the same steps as CheckAndSave.
        /// </summary>
        private void MainWorkAreaFrom_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerDragScroll.Stop();
            timerAutoBackup.Stop();
            try
            {
                // Nothing is saved unless the cell control reports 1 from IsModified and a tree
                // node is selected.
                if (axCell2.IsModified() == 1 && treeProjectFiles.SelectedNode != null)
                {
                    ProjectBll.SetProjectDal(true);
                    if (treeProjectFiles.SelectedNode.Tag is TX_ProjectFile file)
                    {
                        // Only files whose FileType has flag 2048 set are written back. Edits to
                        // any other kind of file are not stored here.
                        if ((file.FileType & 2048) != 0)
                        {
                            object buffer = null;
                            var model = projectContentBll.GetModel(file.Guid, file.ProjectId);
                            // SaveToBuffer fills the object through ref. The as-cast gives null
                            // when the result is not a byte array.
                            axCell2.SaveToBuffer(ref buffer);
                            model.Content = (buffer as byte[]);
                            projectContentBll.Update(model);
                            // Clearing the modified flag after the update stops a later check from
                            // writing the same bytes again.
                            axCell2.SetModified(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the save is only shown as a warning; closing continues.
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Can be called from outside to store pending axCell2 edits. It follows the same
        /// conditions as the form-closed handler: a modified sheet, a selected node, a
        /// TX_ProjectFile tag and flag 2048.
        /// </summary>
        public void CheckAndSave()
        {
            try
            {
                if (axCell2.IsModified() == 1 && treeProjectFiles.SelectedNode != null)
                {
                    ProjectBll.SetProjectDal(true);
                    if (treeProjectFiles.SelectedNode.Tag is TX_ProjectFile file)
                    {
                        if ((file.FileType & 2048) != 0)
                        {
                            object buffer = null;
                            var model = projectContentBll.GetModel(file.Guid, file.ProjectId);
                            axCell2.SaveToBuffer(ref buffer);
                            model.Content = (buffer as byte[]);
                            projectContentBll.Update(model);
                            axCell2.SetModified(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Example: done 1 and total 4 give (int)(100 / 4) = 25; the fraction is cut, not rounded.
        /// A total of 0 gives an infinite or NaN float before the int cast, so the result is not a
        /// usable percent.
        /// </summary>
        private int ToPercent(float done, float total)
        {
            return (int)(done * 100f / total);
        }

        /// <summary>
        /// Applies one DotNetBar style to the manager and to six bars, then recolours the banner
        /// panel and chooses its image.
        /// </summary>
        public void SetWorkAreaStyle(eDotNetBarStyle style)
        {
            dotNetBarManager.Style = style;
            barProjectTrees.Style = style;
            barFormat.Style = style;
            barStandard.Style = style;
            barSheetTools.Style = style;
            barView.Style = style;
            barStatus.Style = style;
            // CurrentState.IsOffice2010Look() picks both the back color and the image set, so the two stay matched.
            panelAdBanner.BackColor = CurrentState.IsOffice2010Look()
                ? Color.FromArgb(byte.MaxValue, 239, 237, 222)
                : Color.FromArgb(byte.MaxValue, 191, 219, byte.MaxValue);
            // currIndex selects one of five banner images, and each has a second variant for the
            // Office 2010 look. Values outside 0 to 4 match no case and leave the current image in
            // place.
            switch (currIndex)
            {
                case 0:
                    panelAdBanner.BackgroundImage =
                        (Image)(CurrentState.IsOffice2010Look()
                            ? global::BELMETRO.UI.Properties.Resources._1a
                            : global::BELMETRO.UI.Properties.Resources._1);
                    break;
                case 1:
                    panelAdBanner.BackgroundImage =
                        (Image)(CurrentState.IsOffice2010Look()
                            ? global::BELMETRO.UI.Properties.Resources._2a
                            : global::BELMETRO.UI.Properties.Resources._2);
                    break;
                case 2:
                    panelAdBanner.BackgroundImage =
                        (Image)(CurrentState.IsOffice2010Look()
                            ? global::BELMETRO.UI.Properties.Resources._3a
                            : global::BELMETRO.UI.Properties.Resources._3);
                    break;
                case 3:
                    panelAdBanner.BackgroundImage =
                        (Image)(CurrentState.IsOffice2010Look()
                            ? global::BELMETRO.UI.Properties.Resources._4a
                            : global::BELMETRO.UI.Properties.Resources._4);
                    break;
                case 4:
                    panelAdBanner.BackgroundImage =
                        (Image)(CurrentState.IsOffice2010Look()
                            ? global::BELMETRO.UI.Properties.Resources._5a
                            : global::BELMETRO.UI.Properties.Resources._5);
                    break;
            }
        }

        /// <summary>
        /// Walks the selected rectangle column by column, and row by row within each column. A cell
        /// inside a merged range is reported by the label of the whole range; every other cell is
        /// reported by its own label.
        /// </summary>
        public List<RandomCell> GetSelectCell()
        {
            var cells = new List<RandomCell>();
            var startCol = 0;
            var startRow = 0;
            var endCol = 0;
            var endRow = 0;
            axCell2.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            for (var col = startCol; col <= endCol; col++)
            {
                for (var row = startRow; row <= endRow; row++)
                {
                    var mergeStartCol = 0;
                    var mergeStartRow = 0;
                    var mergeEndCol = 0;
                    var mergeEndRow = 0;
                    // A result greater than 0 means the cell belongs to a merged range, whose
                    // corners are written to the four ref variables.
                    if (axCell2.GetMergeRange(col, row, ref mergeStartCol, ref mergeStartRow, ref mergeEndCol,
                            ref mergeEndRow) > 0)
                    {
                        var value = axCell2.AreaToLabel(mergeStartCol, mergeStartRow, mergeEndCol, mergeEndRow);
                        var mergedCell = new RandomCell(value);
                        // Each cell of a merged range yields the same area label. This check keeps
                        // it once only if RandomCell instances built from equal labels compare
                        // equal. Example: selection columns 1–2, rows 1–2, with (1,1)–(2,1)
                        // merged, gives the merge, then (1,2), then the merge is skipped at (2,1),
                        // then (2,2).
                        if (!cells.Contains(mergedCell))
                        {
                            cells.Add(mergedCell);
                        }
                    }
                    else
                    {
                        var value2 = axCell2.CellToLabel(col, row);
                        var item = new RandomCell(value2);
                        // Unmerged cells are added without a duplicate check; each is visited once
                        // by the loops.
                        cells.Add(item);
                    }
                }
            }

            return cells;
        }

        /// <summary>
        /// Writes each RandomCell's value into the current sheet of axCell2 and sets its alignment.
        /// An image is attached only to cells not marked IsPass that carry a non-empty image.
        /// </summary>
        public void AutoFillCell(object sender, RandomCellEventArgs e)
        {
            foreach (var randomCell in e.RandomCells)
            {
                var row = 0;
                var col = 0;
                var endRow = 0;
                var endCol = 0;
                // A CellId containing this marker is treated as an area label and resolved with
                // LabelToArea, which writes its first column and row. Any other CellId is resolved
                // as a single cell with LabelToCell.
                if (randomCell.CellId.Contains(dl.esp(10964)))
                {
                    axCell2.LabelToArea(randomCell.CellId, ref col, ref row, ref endCol, ref endRow);
                    // The image index is first set to -1 and is replaced below only when an image
                    // is added, so a refilled cell does not keep the image from an earlier fill.
                    axCell2.SetCellImage(col, row, axCell2.GetCurSheet(), -1, 2, 2, 2);
                    axCell2.S(col, row, axCell2.GetCurSheet(), randomCell.CellValue);
                    axCell2.SetCellAlign(col, row, axCell2.GetCurSheet(), 36);
                    if (!randomCell.IsPass && !string.IsNullOrEmpty(randomCell.Image))
                    {
                        // AddImage returns the index that SetCellImage then attaches to the cell.
                        var imageIndex = axCell2.AddImage(randomCell.Image);
                        axCell2.SetCellImage(col, row, axCell2.GetCurSheet(), imageIndex, 2, 2, 2);
                    }
                }
                else
                {
                    axCell2.LabelToCell(randomCell.CellId, ref col, ref row);
                    axCell2.SetCellImage(col, row, axCell2.GetCurSheet(), -1, 2, 2, 2);
                    axCell2.S(col, row, axCell2.GetCurSheet(), randomCell.CellValue);
                    axCell2.SetCellAlign(col, row, axCell2.GetCurSheet(), 36);
                    if (!randomCell.IsPass && !string.IsNullOrEmpty(randomCell.Image))
                    {
                        var imageIndex2 = axCell2.AddImage(randomCell.Image);
                        axCell2.SetCellImage(col, row, axCell2.GetCurSheet(), imageIndex2, 2, 2, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Focusing the tree before UpdateProjectMenuItems means the menu state is computed while
        /// the tree is the active control.
        /// </summary>
        private void contextMenuProject_Opening(object sender, CancelEventArgs e)
        {
            treeProjectFiles.Focus();
            UpdateProjectMenuItems();
        }

        /// <summary>
        /// Prints the selected file and all printable files below it. It asks for confirmation and
        /// uses BatchPrintForm when there are several, prints a single file directly through a
        /// temporary AxCell, and warns when there is none.
        /// </summary>
        public void menuItemBatchprint_Click(object sender, EventArgs e)
        {
            // Nothing is collected or printed unless CurrentState.cuw() returns true. Focus goes
            // back to the tree in either case, except on the early return below.
            if (CurrentState.cuw())
            {
                var files = new List<TX_ProjectFile>();
                // GetSelectedFile also sets FileSize to 1 on the selected record each time it is
                // called.
                if (GetSelectedFile() == null)
                    return;
                // The selected node itself is counted only if printable. CollectPrintableFiles
                // then adds every printable descendant, so a non-printable folder can still give a
                // list to print.
                if (IsPrintableNode(treeProjectFiles.SelectedNode))
                {
                    files.Add(GetSelectedFile());
                }

                CollectPrintableFiles(files, GetSelectedFile());
                if (files.Count > 1)
                {
                    if (!TBMessage.Confirmtion(dl.esp(10968) + files.Count + dl.esp(10972)))
                    {
                        return;
                    }

                    var printForm = new BatchPrintForm(files);
                    using (printForm) printForm.ShowDialog();
                }
                else if (files.Count == 1)
                {
                    var model = projectContentBll.GetModel(files[0].Guid, files[0].ProjectId);
                    // The temporary control goes through BeginInit, is added to Controls, logs in
                    // and is localized before EndInit. Only then is the stored content read into
                    // it.
                    axCellBuffer = new AxCell();
                    ((ISupportInitialize)axCellBuffer).BeginInit();
                    Controls.Add(axCellBuffer);
                    axCellBuffer.Login(dl.esp(10976), dl.esp(10980), dl.esp(10984));
                    axCellBuffer.LocalizeControl(2052);
                    ((ISupportInitialize)axCellBuffer).EndInit();
                    axCellBuffer.ReadFromBuffer(model.Content);
                    // Sheets start at 0, but columns and rows start at 1 and stop before GetCols
                    // and GetRows. Each cell in that range gets input mode 0 and back colour 255
                    // before printing.
                    for (int sheet = 0; sheet < axCellBuffer.GetTotalSheets(); sheet++)
                    {
                        for (int col = 1; col < axCellBuffer.GetCols(sheet); col++)
                        {
                            for (int row = 1; row < axCellBuffer.GetRows(sheet); row++)
                            {
                                axCellBuffer.SetCellInput(col, row, sheet, 0);
                                axCellBuffer.SetCellBackColor(col, row, sheet, 255);
                            }
                        }
                    }

                    // Only the current sheet of the temporary control is printed, and the control
                    // is disposed right after.
                    axCellBuffer.PrintSheet(1, axCellBuffer.GetCurSheet());
                    axCellBuffer.Dispose();
                }
                else
                {
                    TBMessage.Waring(dl.esp(10988));
                }
            }

            treeProjectFiles.Focus();
        }

        /// <summary>
        /// Depth-first: each child from GetAllList is tested and added before its own children. The
        /// recursion descends into every child, printable or not. Each added record has FileSize
        /// set to 1.
        /// </summary>
        private void CollectPrintableFiles(List<TX_ProjectFile> fileList, TX_ProjectFile parent)
        {
            ProjectBll.SetProjectDal(true);
            var allList = ProjectBll.GetAllList(parent.Guid, parent.ProjectId);
            foreach (var item in allList)
            {
                if (IsPrintableFile(item))
                {
                    fileList.Add(item);
                    item.FileSize = 1;
                }

                CollectPrintableFiles(fileList, item);
            }
        }

        /// <summary>
        /// Returns null for a null node, for a null Tag, and for a Tag that is not a
        /// TX_ProjectFile.
        /// </summary>
        private TX_ProjectFile GetNodeFile(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                return node.Tag as TX_ProjectFile;
            }

            return null;
        }

        private TX_ProjectFile GetSelectedFile()
        {
            if (treeProjectFiles.SelectedNode != null && treeProjectFiles.SelectedNode.Tag != null)
            {
                var selectedFile = treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;
                // Each call marks the returned record with FileSize 1, the same mark
                // CollectPrintableFiles puts on the files it adds.
                selectedFile.FileSize = 1;
                return selectedFile;
            }

            return null;
        }

        /// <summary>
        /// Gives the same answer as IsPrintableFile for every FileType; only the order of the flag tests
        /// differs. Flag 2048 together with 16, or any of 4194304, 8388608 or 16777216, makes the
        /// file printable. Flag 2097152 alone counts only when the stored content is non-empty.
        /// This form starts from a tree node.
        /// </summary>
        private bool IsPrintableNode(TreeNode node)
        {
            var file = GetNodeFile(node);
            // The stored content is fetched first but is used only in the flag-2097152 case.
            // Example: FileType 2064, which is 2048 plus 16, returns true at once. FileType
            // 2097152 with an empty Content returns false.
            TX_ProjectFileContent model =
                projectContentBll.GetModel(file.Guid, file.ProjectId);
            if (((file.FileType & 2048) != 0 && (file.FileType & 16) != 0) ||
                (file.FileType & 4194304) != 0)
            {
                return true;
            }

            if ((file.FileType & 8388608) == 0 && (file.FileType & 16777216) == 0)
            {
                if ((file.FileType & 2097152) != 0 && model != null)
                {
                    return model.Content.Length > 0;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Same decision as IsPrintableNode, but it starts from a record rather than a node.
        /// Example: FileType 8388608 returns true here in the first test, whereas IsPrintableNode
        /// reaches true only after its second test.
        /// </summary>
        private bool IsPrintableFile(TX_ProjectFile file)
        {
            TX_ProjectFileContent model =
                projectContentBll.GetModel(file.Guid, file.ProjectId);
            if (((file.FileType & 2048) != 0 && (file.FileType & 16) != 0) ||
                ((file.FileType & 4194304) != 0 || (file.FileType & 8388608) != 0))
            {
                return true;
            }

            if ((file.FileType & 16777216) == 0)
            {
                if ((file.FileType & 2097152) != 0 && model != null)
                {
                    return model.Content.Length > 0;
                }

                return false;
            }

            return true;
        }

        public void menuItemCopyFile_Click(object sender, EventArgs e)
        {
            // A copy stores a clone of the selected node with the copy flag set. Nothing is
            // written to the database until paste, and the selected node stays where it is.
            var copiedNode = treeProjectFiles.SelectedNode.Clone() as TreeNode;
            CurrentState.SetClipboardNode(copiedNode, true);
            UpdateProjectMenuItems();
        }

        /// <summary>
        /// Recursively duplicates the records under parentNode. Each tagged child gets a cloned
        /// record and, when it has one, cloned content. The clone receives a new Guid, new create
        /// and modify times, and the parent node's Name as its ParentId. The node is then retagged
        /// and renamed so the next level links to the new record.
        /// </summary>
        private void CopyChildRecords(TreeNode parentNode)
        {
            ProjectBll.SetProjectDal(true);
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                var model = childNode.Tag as TX_ProjectFile;
                if (model != null)
                {
                    var content =
                        projectContentBll.GetModel(model.Guid, model.ProjectId);
                    TX_ProjectFileContent copiedContent = null;
                    if (content != null)
                    {
                        copiedContent = content.Clone() as TX_ProjectFileContent;
                    }

                    var copiedFile = model.Clone() as TX_ProjectFile;
                    if (copiedFile != null)
                    {
                        copiedFile.Guid = CreateGUID.GetGUID();
                        copiedFile.CreateDate = DateTime.Now;
                        copiedFile.ModifyDate = DateTime.Now;
                        // parentNode.Name must already hold the new Guid of the copied parent.
                        // SavePastedNode sets it before the first call, and this loop sets it for
                        // each child before recursing.
                        copiedFile.ParentId = parentNode.Name;
                        childNode.Tag = copiedFile;
                        childNode.Name = copiedFile.Guid;
                        if (copiedContent != null)
                        {
                            // The copied content takes the new file Guid, keeping content and
                            // record paired by Guid.
                            copiedContent.Guid = copiedFile.Guid;
                            projectContentBll.Add(copiedContent);
                        }

                        ProjectBll.Add(copiedFile);
                        // The source Guid and the new Guid are both passed, so the details are
                        // created for the copy from the source file's Guid.
                        ProjectDetailBll.CreateFileDetailByProject(model.Guid, copiedFile.Guid);
                    }
                }

                // Recursion also runs under children that carry no TX_ProjectFile. Their children
                // then take that untouched node's Name as ParentId.
                if (childNode.Nodes.Count > 0)
                {
                    CopyChildRecords(childNode);
                }
            }
        }

        /// <summary>
        /// Pastes the clipboard node under the selected node, persists it as a move or a copy,
        /// selects it and clears the clipboard.
        /// </summary>
        public void menuItemPaste_Click_1(object sender, EventArgs e)
        {
            if (NoProjectFileSelected())
            {
                TBMessage.Waring(dl.esp(10992));
                return;
            }

            try
            {
                WaitingForm.Show(this, dl.esp(10996));
                // On a copy, the clipboard holds a clone made at copy time that is not yet in the
                // tree, so it can be added directly. On a cut, it is the original node, which must
                // leave its old parent first because a TreeNode can sit in only one tree position.
                if (CurrentState.ClipboardNodeIsCopy())
                {
                    treeProjectFiles.SelectedNode.Nodes.Add(CurrentState.GetClipboardNode());
                    // SavePastedNode reads ClipboardNodeIsCopy, so the clipboard must still hold
                    // its flag here. It is cleared only further down.
                    SavePastedNode(CurrentState.GetClipboardNode(), treeProjectFiles.SelectedNode);
                }
                else
                {
                    CurrentState.GetClipboardNode().Remove();
                    treeProjectFiles.SelectedNode.Nodes.Add(CurrentState.GetClipboardNode());
                    SavePastedNode(CurrentState.GetClipboardNode(), treeProjectFiles.SelectedNode);
                }

                treeProjectFiles.SelectedNode.Expand();
                treeProjectFiles.SelectedNode = CurrentState.GetClipboardNode();
                // Raises the normal node-click handling for the pasted node, as if it had been
                // left-clicked.
                ExecuteUpTree_NodeMouseClick(this,
                    new TreeNodeMouseClickEventArgs(treeProjectFiles.SelectedNode, MouseButtons.Left, 0, 0, 0));
                // After this, a copied node can be pasted only once; pasting it again needs a new
                // copy.
                CurrentState.SetClipboardNode(null, false);
                UpdateProjectMenuItems();
                WaitingForm.Hide(this);
            }
            catch (Exception ex)
            {
                // On failure the waiting form is hidden and the clipboard is left as it was.
                TBMessage.Waring(ex.Message);
                WaitingForm.Hide(this);
            }
        }

        private void SavePastedNode(TreeNode node, TreeNode targetNode)
        {
            ProjectBll.SetProjectDal(true);
            var sourceFile = GetNodeFile(node);
            var content =
                projectContentBll.GetModel(sourceFile.Guid, sourceFile.ProjectId);
            var targetFile = GetNodeFile(targetNode);
            // The pasted record is placed after the target's existing children: a current maximum
            // OrderId of 5 gives the pasted record 6.
            var maxOrderByProjectFile = ProjectBll.GetMaxOrderByProjectFile(targetFile.Guid,
                targetFile.ProjectId);
            // A cut keeps the same record and only changes its ParentId and OrderId. Its
            // descendants still point at its unchanged Guid, so they move with it.
            if (!CurrentState.ClipboardNodeIsCopy())
            {
                sourceFile.ParentId = targetFile.Guid;
                sourceFile.OrderId = maxOrderByProjectFile + 1;
                ProjectBll.Update(sourceFile);
                return;
            }

            // Copy clones the record and content before changing them, so the source rows stay as
            // they are. The node's Name must be set to the new Guid before CopyChildRecords runs, because CopyChildRecords
            // uses it as the ParentId of the copied children.
            var copiedFile = sourceFile.Clone() as TX_ProjectFile;
            var copiedContent = content != null ? content.Clone() as TX_ProjectFileContent : null;
            // When stored content exists, both the record and the content are cloned under one new
            // Guid and added, and file details are created from the source Guid.
            if (copiedFile != null && copiedContent != null)
            {
                copiedFile.OrderId = maxOrderByProjectFile + 1;
                copiedFile.ParentId = targetFile.Guid;
                copiedFile.CreateDate = DateTime.Now;
                copiedFile.ModifyDate = DateTime.Now;
                copiedFile.Guid = CreateGUID.GetGUID();
                copiedContent.Guid = copiedFile.Guid;
                node.Tag = copiedFile;
                node.Name = copiedFile.Guid;
                projectContentBll.Add(copiedContent);
                ProjectBll.Add(copiedFile);
                ProjectDetailBll.CreateFileDetailByProject(sourceFile.Guid, copiedFile.Guid);
            }

            // Without stored content, only the record clone is added; no content or file details
            // are created on this path.
            if (copiedFile != null && copiedContent == null)
            {
                copiedFile.OrderId = maxOrderByProjectFile + 1;
                copiedFile.ParentId = targetFile.Guid;
                copiedFile.CreateDate = DateTime.Now;
                copiedFile.ModifyDate = DateTime.Now;
                copiedFile.Guid = CreateGUID.GetGUID();
                node.Tag = copiedFile;
                node.Name = copiedFile.Guid;
                ProjectBll.Add(copiedFile);
            }

            // Reached only for copies, because the cut path returned above.
            CopyChildRecords(node);
        }

        public void menuItemCut_Click_1(object sender, EventArgs e)
        {
            // A cut stores the node itself, not a clone, with the copy flag cleared. The node
            // stays visible in its old place until paste moves it.
            var selectedNode = treeProjectFiles.SelectedNode;
            CurrentState.SetClipboardNode(selectedNode, false);
            UpdateProjectMenuItems();
        }

        public void menuItemImportTxtFile_Click(object sender, EventArgs e)
        {
            if (NoProjectFileSelected())
            {
                TBMessage.Waring(dl.esp(11000));
                return;
            }

            // ImportTextDlg returning 1 means the import succeeded. The new child's caption is
            // built from fixed text around the current time.
            if (axCellOffscreen.ImportTextDlg() == 1)
            {
                var caption = dl.esp(11004) + DateTime.Now.ToString(dl.esp(11008)) + dl.esp(11012);
                AddChild(caption, null, false);
            }
        }

        public void menuItemImportCSVFile_Click(object sender, EventArgs e)
        {
            if (NoProjectFileSelected())
            {
                TBMessage.Waring(dl.esp(11016));
                return;
            }

            var dialog = new OpenFileDialog();
            dialog.Filter = dl.esp(11020);
            dialog.DefaultExt = dl.esp(11024);
            var result = dialog.ShowDialog();
            // The CSV file is read into axCellOffscreen, using axCell2's current sheet index. The
            // new child is then named after the file without its extension.
            if (result == DialogResult.OK && axCellOffscreen.ImportCSVFile(dialog.FileName, axCell2.GetCurSheet()))
            {
                var caption = Path.GetFileNameWithoutExtension(dialog.FileName);
                AddChild(caption, null, false);
            }
        }

        public void menuItemImportExcelFile_Click(object sender, EventArgs e)
        {
            if (NoProjectFileSelected())
            {
                TBMessage.Waring(dl.esp(11028));
                return;
            }

            var dialog = new OpenFileDialog();
            dialog.Filter = dl.esp(11032);
            dialog.DefaultExt = dl.esp(11036);
            var result = dialog.ShowDialog();
            // The Excel import succeeds when it returns 1; the caption again comes from the file
            // name without its extension.
            if (result == DialogResult.OK && axCellOffscreen.ImportExcelFile(dialog.FileName) == 1)
            {
                var caption = Path.GetFileNameWithoutExtension(dialog.FileName);
                AddChild(caption, null, false);
            }
        }

        public void menuItemImportOtherFile_Click(object sender, EventArgs e)
        {
            if (NoProjectFileSelected())
            {
                TBMessage.Waring(dl.esp(11040));
                return;
            }

            var dialog = new OpenFileDialog();
            dialog.Filter = dl.esp(11044);
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The size check runs before the waiting form opens, so a file that is too large
                // is refused with only the warning.
                if (!CheckFileSize(dialog.FileName))
                {
                    return;
                }

                WaitingForm.Show(this, dl.esp(11048));
                // Unlike the other imports, this passes the full path and true to AddChild.
                AddChild(dialog.FileName, null, true);
                WaitingForm.Hide(this);
            }
        }

        /// <summary>
        /// Compares the file length in bytes with CurrentState.GetMaxImportLength(); a file exactly
        /// at the limit passes. Example: with a limit of 1000, 1000 bytes returns true, while 1001
        /// bytes shows the warning and returns false.
        /// </summary>
        public bool CheckFileSize(string fileName)
        {
            var fileInfo = new FileInfo(fileName);
            if (fileInfo.Length > CurrentState.GetMaxImportLength())
            {
                TBMessage.Waring(dl.esp(11052));
                return false;
            }

            return true;
        }

        public void menuItemImportBatchExcel_Click(object sender, EventArgs e)
        {
            axCell2.BacthExcelDlg();
        }

        public void menuItemExportTxtFile_Click(object sender, EventArgs e)
        {
            try
            {
                axCell2.ExportTextDlg();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        public void menuItemExportCSVfile_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = dl.esp(11056);
                dialog.DefaultExt = dl.esp(11060);
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    axCell2.ExportCSVFile(dialog.FileName, 0);
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        public void menuItemExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Excel export runs only when the current sheet model is a TX_ProjectFile. Its
                // Name fills in the default file name.
                if (CurrentState.GetCurrentSheetModel() == null)
                {
                    return;
                }

                var file = CurrentState.GetCurrentSheetModel() as TX_ProjectFile;
                if (file == null)
                {
                    return;
                }

                var dialog = new SaveFileDialog();
                dialog.Filter = dl.esp(11064);
                dialog.DefaultExt = dl.esp(11068);
                dialog.FileName = file.Name;
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    axCell2.ExportExcelFile(dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        public void menuItemExportHTML_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = dl.esp(11072);
                dialog.DefaultExt = dl.esp(11076);
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    axCell2.ExportHtmlFile(dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        public void menuItemExportPDF_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = dl.esp(11080);
                dialog.DefaultExt = dl.esp(11084);
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Exports to PDF and passes axCell2.GetTotalSheets() as the last argument.
                    axCell2.ExportPdfFile(dialog.FileName, -1, 0, axCell2.GetTotalSheets());
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }
    }
}
