/*
 * Handles the main work area's mouse, keyboard and menu events. It chooses which dock pane shows,
 * loads template or project sheets into the two cell controls, and opens edit dialogs for
 * double-clicked project cells, writing their values back through LocateBasicInfo events. It also
 * renumbers picture cells from a project file's order number and jumps from search results to
 * files in the project or template trees. Shared state lives in PathHelper: database paths are
 * switched before tree searches or list queries, and RefreshDatabaseList restores ProjectPath
 * after repointing it. Many context-menu handlers only forward to existing menu handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.Model;
using TX_ProjectFile = BELMETRO.Model.TX_ProjectFile;
using TX_ProjectFileDetail = BELMETRO.Model.TX_ProjectFileDetail;
using TX_TemplateFile = BELMETRO.Model.TX_TemplateFile;
using TX_ProjectBasicInfo = BELMETRO.Model.TX_ProjectBasicInfo;
using TX_FileIndex = BELMETRO.Model.TX_FileIndex;
using TX_ProjectDetail = BELMETRO.Model.TX_ProjectDetail;
using AxCELL50Lib;
using BELMETRO.DBUtility;
using System.Data;
using System.Xml;
using System.Threading;
namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// Loads buffer into the cell control that matches selectItem, then shows and selects only
        /// the matching dock item. For the template item the buffer goes to axCell1 without a type
        /// check. For the project item, a buffer that is null or not a byte array returns before
        /// any visibility changes. Each visibility block runs through Invoke when it is called off
        /// the UI thread. Any exception is shown as a warning instead of being thrown.
        /// </summary>
        private void ShowWorkArea(DockContainerItem selectItem, object buffer, bool isUserTemplate)
        {
            try
            {
                panelMainEmpty.Visible = false;
                if (selectItem == dockItemTemplateSheet && axCell1 != null)
                    axCell1.ReadFromBuffer(buffer);
                if (selectItem == dockItemProjectSheet)
                {
                    if (buffer == null || !(buffer is byte[]))
                        return;
                    axCell2.ReadFromBuffer(buffer);
                }
                // The project sheet's cursor is reset to its first cell for every selected item,
                // not only for the project sheet.
                axCell2.MoveToCell(1, 1);

                Action showTemplate = () =>
                {
                    // These reads of dockItemDownload.Selected see its state from before
                    // showMessage runs, because that block comes last. A sheet pane is visible and
                    // selected only when it is the chosen item and the message pane is not
                    // selected.
                    dockItemTemplateSheet.Visible = dockItemTemplateSheet == selectItem && !dockItemDownload.Selected;
                    dockItemTemplateSheet.Selected = dockItemTemplateSheet == selectItem && !dockItemDownload.Selected;
                    // The custom-template button shows only for user templates while the message
                    // pane is unselected. showProject sets it again to the same value.
                    btnCustomTemplate.Visible = !dockItemDownload.Selected && isUserTemplate;
                };
                if (dockItemTemplateSheet.InvokeRequired)
                    dockItemTemplateSheet.Invoke(showTemplate);
                else
                    showTemplate();

                Action showProject = () =>
                {
                    dockItemProjectSheet.Visible = dockItemProjectSheet == selectItem && !dockItemDownload.Selected;
                    dockItemProjectSheet.Selected = dockItemProjectSheet == selectItem && !dockItemDownload.Selected;
                    btnCustomTemplate.Visible = !dockItemDownload.Selected && isUserTemplate;
                };
                if (dockItemProjectSheet.InvokeRequired)
                    dockItemProjectSheet.Invoke(showProject);
                else
                    showProject();

                Action showExplorer = () =>
                {
                    // The collection pane does not depend on the message pane; it is shown and
                    // selected exactly when it is the chosen item.
                    dockItemCollection.Visible = dockItemCollection == selectItem;
                    dockItemCollection.Selected = dockItemCollection == selectItem;
                };
                if (dockItemCollection.InvokeRequired)
                    dockItemCollection.Invoke(showExplorer);
                else
                    showExplorer();

                Action showMessage = () =>
                {
                    // The message pane stays visible when it is chosen or when
                    // PathHelper.ShowMessagePanel is set. Selected is written only when the pane
                    // ends hidden, and then the same expression is false. So a hidden pane is
                    // deselected, and a visible one keeps its previous Selected state.
                    dockItemDownload.Visible = dockItemDownload == selectItem || PathHelper.ShowMessagePanel;
                    if (!dockItemDownload.Visible)
                        dockItemDownload.Selected = dockItemDownload == selectItem || PathHelper.ShowMessagePanel;
                };
                if (dockItemDownload.InvokeRequired)
                    dockItemDownload.Invoke(showMessage);
                else
                    showMessage();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Character 13 (Enter) runs the find button handler with these key-press args as its
        /// EventArgs. Every other character passes through untouched.
        /// </summary>
        private void HexTextBox_KeyDown(object sender, KeyPressEventArgs args)
        {
            if (args.KeyChar == 13)
            {
                btnFind_Click(this, args);
            }
        }

        /// <summary>
        /// 获取鼠标的位置
        /// </summary>
        /// <returns>位置</returns>
        public static Point GetCursorPosition()
        {
            Point p;
            // Fills p through the GetCursorPos call and returns it as it stands.
            GetCursorPos(out p);
            return p;
        }

        /// <summary>
        /// On a right-button press, selects the node under the pointer, so later actions see the
        /// right-clicked node rather than the previous selection. Pressing on empty space leaves
        /// the selection unchanged, and errors are shown as warnings.
        /// </summary>
        private void myTreeMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                try
                {
                    TreeView tree = sender as TreeView;
                    if (tree != null)
                    {
                        TreeNode m2dtree = tree.GetNodeAt(e.Location);
                        if (m2dtree != null)
                        {
                            tree.SelectedNode = m2dtree;
                        }
                    }
                }
                catch (Exception ex)
                {
                    TBMessage.Waring(ex.Message);
                }
            }
        }
        /// <summary>
        /// Does the same node selection as myTreeMouseDown, but for any button and without a
        /// try/catch.
        /// </summary>
        private void treeMouseSelect(object sender, MouseEventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (tree != null)
            {
                TreeNode m2dtree = tree.GetNodeAt(e.Location);
                if (m2dtree != null)
                {
                    tree.SelectedNode = m2dtree;
                }
            }
        }



        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }

        /// <summary>
        /// Enables editing on the double-clicked project cell and finds that cell's stored detail
        /// record. It opens a single-value or list editor for the record, then a date picker if the
        /// cell has date style. The record is matched by position in three forms tried in turn: the
        /// label from CellToLabelEx (which also takes the sheet), the plain label from CellToLabel,
        /// and sheet, column and row joined by character 1. Values chosen in either dialog come
        /// back through LocateBasicInfo handlers that write into axCell2.
        /// </summary>
        private void axCell2_MouseDclickEvent(object sender, _DCell2000Events_MouseDClickEvent e)
        {
            TX_ProjectFile projectFile = GetSelectedFile() as TX_ProjectFile;
            int row1 = axCell2.GetCurrentRow(), col1 = axCell2.GetCurrentCol(), sheet1 = axCell2.GetCurSheet();
            axCell2.SetCellEnableEdit(col1, row1, sheet1, 1);
            TX_ProjectFileDetail fileDetail = new TX_ProjectFileDetail();
            fileDetail.Position = axCell2.CellToLabelEx(sheet1, col1, row1);
            if (projectFile != null)
                fileDetail.ProjectFileGuid = projectFile.Guid;
            //先判断Position属性
            List<TX_ProjectFileDetail> projectList = ProjectDetailBll.GetModelList("ProjectFileGuid='" + (fileDetail.ProjectFileGuid + "").Replace("'", "''") + "'");
            TX_ProjectFileDetail returnModel = projectList.Find(m => m.Position == fileDetail.Position);
            if (returnModel == null)
            {
                fileDetail.Position = axCell2.CellToLabel(col1, row1);
                returnModel = projectList.Find(m => m.Position == fileDetail.Position);
            }
            if (returnModel == null)
            {
                // Last form: sheet 0, column 3, row 5 gives "0", char 1, "3", char 1, "5". Both
                // LocateBasicInfo handlers below split this form back into numbers.
                fileDetail.Position = sheet1.ToString() + '\u0001' + col1.ToString() + '\u0001' + row1.ToString();
                returnModel = projectList.Find(m => m.Position == fileDetail.Position);
            }
            // When no position form matches, no editor opens, but the date-style check below still
            // runs.
            if (returnModel != null)
            {
                // The basic info is looked up by its guid first. If that fails and Dna is not the
                // empty string, the fallback loads the records whose HardCoding is not null and
                // matches HardCoding against Dna.
                TX_ProjectBasicInfo basicInfo = projectBasicInfoBll.GetModel(returnModel.BasicInfoGuid);
                if (basicInfo == null && returnModel.Dna != "")
                {
                    List<TX_ProjectBasicInfo> basicInfoList = projectBasicInfoBll.GetModelList("HardCoding is not null");
                    basicInfo = basicInfoList.Find(m => m.HardCoding == returnModel.Dna);
                }
                // Returning here also skips the date-style check, so a matched record without
                // basic info shows no dialog at all.
                if (basicInfo == null)
                    return;
                //文本，列表
                if (basicInfo.BasicInfoType != EnumBasicInfoType.List)
                {
                    // Any type other than List gets ContentSetFrm, and List gets
                    // MultiContentSetFrm. Both are modal and are disposed when closed. Their
                    // LocateBasicInfo events go to ContentSetFrm_LocateBasicInfo.
                    ContentSetFrm cgf = new ContentSetFrm(basicInfo, returnModel);
                    cgf.LocateBasicInfo += new BasicInfoEventHandler(ContentSetFrm_LocateBasicInfo);
                    using (cgf) cgf.ShowDialog();
                }
                else
                {
                    MultiContentSetFrm cgfs = new MultiContentSetFrm(basicInfo, returnModel);
                    cgfs.LocateBasicInfo += new BasicInfoEventHandler(ContentSetFrm_LocateBasicInfo);
                    using (cgfs) cgfs.ShowDialog();
                }
            }
            // This check runs whether or not an editor was shown. A date-styled cell with a
            // matched record can therefore show two dialogs one after the other.
            int datestyle = axCell2.GetCellDateStyle(col1, row1, sheet1);
            if (datestyle == (int)DataStyleEnum.Date)
            {
                // The picker always receives the character-1 form, which
                // LocateBasicInfo_LocateBasicInfo parses back.
                string position = sheet1.ToString() + '\u0001' + col1.ToString() + '\u0001' + row1.ToString();
                DateTimePickFrm datetimepickfrm = new DateTimePickFrm(position);
                datetimepickfrm.LocateBasicInfo += new BasicInfoEventHandler(
                    LocateBasicInfo_LocateBasicInfo);
                using (datetimepickfrm) datetimepickfrm.ShowDialog();
            }
        }


        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LocateBasicInfo_LocateBasicInfo(object sender, BasicInfoEventArgs e)
        {
            string position = e.Postion;
            int col = 0;
            int row = 0;
            int sheet = 0;
            // A position without character 1 is treated as a label and resolved with its sheet by
            // LabelToCellEx. A position with character 1 must split into exactly three parts, read
            // as sheet, column and row; otherwise nothing is written. int.Parse throws on a
            // non-numeric part.
            if (!position.Contains('\u0001'.ToString()))
            {
                axCell2.LabelToCellEx(position, ref sheet, ref col, ref row);
                axCell2.S(col, row, sheet, e.Value);
            }
            else
            {
                string[] cycleStrs = position.Split('\u0001');
                if (cycleStrs.Length == 3)
                {
                    sheet = int.Parse(cycleStrs[0]);
                    col = int.Parse(cycleStrs[1]);
                    row = int.Parse(cycleStrs[2]);
                    axCell2.S(col, row, sheet, e.Value);
                }
            }
        }

        /// <summary>
        /// Writes an editor's value back into axCell2, reading the position in this order: a
        /// character-1 triple, then a label containing "@" resolved with its sheet, then a plain
        /// label on the current sheet. For example, "2", char 1, "4", char 1, "7" writes to column
        /// 4, row 7 of sheet 2. A triple with other than three parts is ignored.
        /// </summary>
        private void ContentSetFrm_LocateBasicInfo(object sender, BasicInfoEventArgs e)
        {
            string position = e.Postion;
            int col = 0;
            int row = 0;
            int sheet = 0;
            if (position.Contains('\u0001'.ToString()))
            {
                string[] cycleStrs = position.Split('\u0001');
                if (cycleStrs.Length != 3)
                {
                    return;
                }
                sheet = int.Parse(cycleStrs[0]);
                col = int.Parse(cycleStrs[1]);
                row = int.Parse(cycleStrs[2]);
                axCell2.S(col, row, sheet, e.Value);
                return;
            }
            if (position.Contains(("@")))//位置设置结构体
            {
                axCell2.LabelToCellEx(position, ref sheet, ref col, ref row);
                axCell2.S(col, row, sheet, e.Value);
                return;
            }
            // A plain label carries no sheet, so the value lands on whatever sheet is current when
            // the event fires.
            axCell2.LabelToCell(position, ref col, ref row);
            axCell2.S(col, row, axCell2.GetCurSheet(), e.Value);
        }

        /// <summary>
        /// 在编号已发生变化的情况下，重置原图的编号
        /// </summary>
        /// <param name="axCell"></param>
        /// <param name="projectfile"></param>
        private void ReFreshImage(AxCell axCell, TX_ProjectFile projectfile)
        {
            // The picture layout is stored as XML in the note of cell 0,0 on sheet 0. Without a
            // note, nothing is renumbered.
            string sXml = axCell.GetCellNote(0, 0, 0);

            if (string.IsNullOrEmpty(sXml))
                return;

            // Each Picture node records its Guid-to-TableValue pair; only the first node for a
            // given Guid is kept. Nodes bound as KeyValue also contribute the cell that their
            // Position label names. The Guid, TableValue and BindingType attributes are read from
            // every node that has attributes.
            XmlNodeList nodeList = XmlHelper.GetNodeList(sXml, "/Root/Picture");
            Dictionary<string, string> dict = new Dictionary<string, string>();
            List<FileCell> cellList = new List<FileCell>();
            foreach (XmlNode pixNode in nodeList)
            {
                if (pixNode.Attributes == null)
                    continue;
                if (!dict.ContainsKey(pixNode.Attributes["Guid"].Value))
                    dict.Add(pixNode.Attributes["Guid"].Value, pixNode.Attributes["TableValue"].Value);
                //结构体字段
                if (pixNode.Attributes["BindingType"].Value == "KeyValue")
                {
                    string position = pixNode.Attributes["Position"].Value;
                    int col = 0, row = 0, sheet = 0;
                    axCell.LabelToCellEx(position, ref sheet, ref col, ref row);
                    FileCell fileCell = new FileCell();
                    fileCell.Col = col;
                    fileCell.Row = row;
                    fileCell.Sheet = sheet;
                    cellList.Add(fileCell);
                }
            }
            // Cells are grouped per sheet, ordered with FileCell.CreateColComparer, and filled
            // with the digits of OrderId according to how many cells the group has. Groups of any
            // other size are left alone.
            List<int> sheetList = new List<int>();
            foreach (FileCell cell in cellList)
            {
                if (!sheetList.Contains(cell.Sheet))
                    sheetList.Add(cell.Sheet);
            }
            foreach (int item in sheetList)
            {
                List<FileCell> fileList = cellList.FindAll(m => m.Sheet == item);
                int currsheet = item;
                fileList.Sort(new FileCell.CreateColComparer());
                // Three cells, indices 0 to 2: OrderId 7 gives "0", "-", "7"; 42 gives "-", "4",
                // "2"; 123 gives "1", "2", "3". Values of 999 and above leave the cells unchanged.
                if (fileList.Count == 3)
                {
                    if (projectfile.OrderId < 10) //1
                    {
                        axCell.S(fileList[2].Col, fileList[2].Row, currsheet, projectfile.OrderId.ToString());
                        axCell.S(fileList[1].Col, fileList[1].Row, currsheet, "-");
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, "0");
                    }
                    else if (projectfile.OrderId < 100)  //12
                    {

                        string temp = projectfile.OrderId.ToString();
                        axCell.S(fileList[2].Col, fileList[2].Row, currsheet, temp[1].ToString());
                        axCell.S(fileList[1].Col, fileList[1].Row, currsheet, temp[0].ToString());
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, "-");
                    }
                    else if (projectfile.OrderId < 999) //123
                    {
                        string temp = projectfile.OrderId.ToString();
                        axCell.S(fileList[2].Col, fileList[2].Row, currsheet, temp[2].ToString());
                        axCell.S(fileList[1].Col, fileList[1].Row, currsheet, temp[1].ToString());
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, temp[0].ToString());
                    }
                }
                // Two cells: 7 gives "0", "7" and 42 gives "4", "2". Values of 100 and above leave
                // them unchanged.
                if (fileList.Count == 2)
                {
                    if (projectfile.OrderId < 10) //1
                    {
                        axCell.S(fileList[1].Col, fileList[1].Row, currsheet, projectfile.OrderId.ToString());
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, "0");
                    }
                    else if (projectfile.OrderId < 100)  //12
                    {

                        string temp = projectfile.OrderId.ToString();
                        axCell.S(fileList[1].Col, fileList[1].Row, currsheet, temp[1].ToString());
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, temp[0].ToString());
                    }
                }
                // One cell: the number is padded to three digits, so 7 becomes "007", and the
                // cell's alignment is set to 36.
                if (fileList.Count == 1)
                {
                    if (projectfile.OrderId < 999) //1
                    {
                        axCell.S(fileList[0].Col, fileList[0].Row, currsheet, projectfile.OrderId.ToString("000"));
                        axCell.SetCellAlign(fileList[0].Col, fileList[0].Row, currsheet, 36);
                    }
                }

            }
            // The file name is written to the cell whose label is stored as the TableValue of the
            // Picture node with Guid "FileName".
            int Row = 0, Col = 0, Sheet = 0;
            string pos;
            dict.TryGetValue("FileName", out pos);
            axCell.LabelToCellEx(pos, ref Sheet, ref Col, ref Row);
            axCell.S(Col, Row, Sheet, projectfile.Name);

        }
        /// <summary>
        /// Without print permission, shows a warning and sets processed to 1 on the event, so
        /// printing from preview does not go ahead through this route.
        /// </summary>
        private void axCell2_UserComponentPrintFromPreviewEvent(object sender, _DCell2000Events_PrintFromPreviewEvent e)
        {
            if (!ProjectPermissionProperty.PrintTableEnable)
            {
                TBMessage.Waring("您没有打印功能，请联系管理员添加！");
                e.processed = 1;
            }
        }

        /// <summary>
        /// Runs the same permission check as above, for the menu route into printing from preview.
        /// </summary>
        private void axCell2_MenuPrePrintFromPreviewEvent(object sender, _DCell2000Events_PrintFromPreviewEvent e)
        {
            if (!ProjectPermissionProperty.PrintTableEnable)
            {
                TBMessage.Waring("您没有打印功能，请联系管理员添加！");
                e.processed = 1;
            }
        }

        /// <summary>
        /// project tree的鼠标左键事件，确保右键菜单“定位到此”等可以正常工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myNodeMouseClick(object sender, MouseEventArgs e)
        {
            // Selects a node on right-click only, in the same way as myTreeMouseDown.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                try
                {
                    TreeView tree = sender as TreeView;
                    if (tree != null)
                    {
                        TreeNode node = tree.GetNodeAt(e.Location);
                        if (node != null)
                        {
                            tree.SelectedNode = node;
                        }
                    }
                }
                catch (Exception ex)
                {
                    TBMessage.Waring(ex.Message);
                }
            }

        }

        /// <summary>
        /// Maps keyboard shortcuts on the project tree to menu handlers. UpdateProjectMenuItems
        /// runs first, so each shortcut follows the current enabled state of its menu item.
        /// </summary>
        private void myTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            #region 快捷菜单触发
            UpdateProjectMenuItems();
            // F2 renames only nodes whose tag is a project file with bit 256 of FileType clear.
            if (e.KeyCode == Keys.F2 && treeProjectFiles.SelectedNode != null)
            {
                var tag = treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;
                if (tag != null && (tag.FileType & 256) == 0)
                    menuItemRename_Click(this, e);
            }
            // CompareTo(Keys.Control) == 0 requires Control alone, so Ctrl+Shift+U does not move
            // the file up. The same rule holds for every Ctrl shortcut below.
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.U && menuItemMoveUp.Enabled)
            {
                menuItemUp_Click(this, e);
            }
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.O && menuItemMoveDown.Enabled)
            {
                menuItemDown_Click(this, e);
            }
            // Arrow keys change the selection without a mouse click, so tvBasicInfo_NodeMouseClick
            // is hooked to AfterSelect. Removing it first keeps it attached exactly once, however
            // often arrows are pressed.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                treeProjectFiles.AfterSelect -= new TreeViewEventHandler(tvBasicInfo_NodeMouseClick);
                treeProjectFiles.AfterSelect += new TreeViewEventHandler(tvBasicInfo_NodeMouseClick);
            }
            if (menuItemCopyFile.Enabled && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.C)
            {
                menuItemCopyFile_Click(this, e);
            }
            if (menuItemPaste.Enabled && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.V)
            {
                menuItemPaste_Click_1(this, e);
            }
            if (menuItemCut.Enabled && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.X)
            {
                menuItemCut_Click_1(this, e);
            }
            // Ctrl+P prints only while IsEditCellActive returns true.
            if (IsEditCellActive() && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.P)
            {
                toolBarButtonPrint_Click(this, e);
            }
            if (GetSelectedFile() != null && menuItemBatchprint.Enabled && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.B)
            {
                menuItemBatchprint_Click(this, e);
            }
            // Ctrl+R runs batch export, gated by the batch-print menu item's state and a selected
            // file, just as Ctrl+B is.
            if (GetSelectedFile() != null && menuItemBatchprint.Enabled && e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.R)
            {
                BatchExportFileClick(this, e);
            }
            // Ctrl+D deletes only when a file is selected and the delete menu item is enabled.
            if (GetSelectedFile() != null &&
                menuItemDeleteProject.Enabled && 
                e.Modifiers.CompareTo(Keys.Control) == 0 && 
                e.KeyCode == Keys.D)
            {
                menuItemDeleteProject_Click(this, e);
            }

            #endregion
        }

        /// <summary>
        /// Selects the node under the pointer for any mouse button, unlike myNodeMouseClick, which
        /// reacts only to the right button.
        /// </summary>
        private void m2dtree_NodeMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                TreeView tree = sender as TreeView;
                if (tree != null)
                {
                    TreeNode node = tree.GetNodeAt(e.Location);
                    if (node != null)
                    {
                        tree.SelectedNode = node;
                    }
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// A right click on the sheet runs the project right-click handler, then the template
        /// right-click handler.
        /// </summary>
        private void axCell2_MouseRClickEvent(object sender, _DCell2000Events_MouseRClickEvent e)
        {
            ProjectMouseRClick();
            TempalteMouseRClick();
        }
        /// <summary>
        /// Jumps from a search result to its file. The node's tag must be a TX_FileIndex:
        /// IsTemplate 0 means a project file and 1 a template file, and the file's owner is
        /// identified by TemplateRootId. A found node is opened through its tree's own click
        /// handler with a synthetic left click, then focused and selected. Otherwise the waiting
        /// form closes and a not-found warning is shown. Any exception also closes the waiting form
        /// before the warning.
        /// </summary>
        private void rebuiltSearch_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Node.Tag == null)
                    return;
                TX_FileIndex index = e.Node.Tag as TX_FileIndex;
                if (index == null)
                    return;
                if (index.IsTemplate == 0)//工程
                {
                    WaitingForm.Show(this, "正在定位... ");
                    TreeNode[] nodes = new TreeNode[] { };
                    // The project is already open, so only the database path changes before the
                    // search in treeProjectFiles.
                    if (index.TemplateRootId == PathHelper.CurrentProjectPath.ProjectGuidId)//如果跳转工程是打开的
                    {
                        // The database path is switched before Nodes.Find searches all levels for
                        // a node keyed by the file guid.
                        PathHelper.ProjectDbPath = index.DBPath;
                        nodes = treeProjectFiles.Nodes.Find(index.FileGuid, true);
                        if (nodes.Length > 0)
                        {
                            TreeNodeMouseClickEventArgs node = new TreeNodeMouseClickEventArgs(nodes[0],
                                         System.Windows.Forms.MouseButtons.Left, 0, 0, 0);
                            // The synthetic click runs the tree's normal open path. The message
                            // tab is selected before focus moves back to the project tree.
                            ExecuteUpTree_NodeMouseClick(this, node);
                            tabMessage.Select();
                            treeProjectFiles.Select();
                            treeProjectFiles.Focus();
                            treeProjectFiles.SelectedNode = nodes[0];
                            WaitingForm.Hide(this);
                        }
                        else
                        {
                            WaitingForm.Hide(this);
                            TBMessage.Waring("此文件已不存在。");
                        }
                    }
                    else//工程是未打开的
                    {
                        // The project is not open. Its combo item is selected and the database
                        // path switched before treeOtherProjectFiles is searched. Only the first matching
                        // item is used.
                        foreach (ComboItem item in comboOtherProject.Items)
                        {
                            TX_ProjectDetail tpfile = item.Tag as TX_ProjectDetail;
                            if (tpfile == null)
                                continue;
                            if (tpfile.ProjectGuidId != index.TemplateRootId)
                                continue;
                            comboOtherProject.SelectedItem = item;
                            // The data layer is set with false and ProjectDbPath pointed at the
                            // other project's file before its tree is searched. Only the first
                            // combo item whose project guid matches is used.
                            ProjectBll.SetProjectDal(false);
                            PathHelper.ProjectDbPath = tpfile.FilePath;
                            panelLocProject.Selected = true;
                            nodes = treeOtherProjectFiles.Nodes.Find(index.FileGuid, true);
                            if (nodes.Length > 0)
                            {
                                TreeNodeMouseClickEventArgs node =
                                        new TreeNodeMouseClickEventArgs(nodes[0], System.Windows.Forms.MouseButtons.Left, 0, 0, 0);
                                tvw_flDir_NodeMouseClick(this, node);
                                treeOtherProjectFiles.Select();
                                treeOtherProjectFiles.Focus();
                                treeOtherProjectFiles.SelectedNode = nodes[0];
                                WaitingForm.Hide(this);
                            }
                            else
                            {
                                WaitingForm.Hide(this);
                                TBMessage.Waring("此文件已不存在。");
                            }
                            break;
                        }
                    }
                }
                if (index.IsTemplate == 1)//模版
                {
                    // Template results are followed only when the template chosen in
                    // myTemplateCombox has the result's root guid. Otherwise nothing happens and
                    // no message is shown.
                    ComboItem mItem = myTemplateCombox.SelectedItem as ComboItem;
                    TX_TemplateFile templatefile = mItem.Tag as TX_TemplateFile;
                    if (templatefile.Guid == index.TemplateRootId)
                    {
                        WaitingForm.Show(this, "正在定位... ");
                        PathHelper.TemplatePath = templatefile.FilePath;
                        panelLocTemplate.Selected = true;
                        TreeNode[] nodes = treeTemplateFiles.Nodes.Find(index.FileGuid, true);
                        if (nodes.Length > 0 && nodes[0] != null)
                        {
                            TreeNodeMouseClickEventArgs node =
                                   new TreeNodeMouseClickEventArgs(nodes[0], System.Windows.Forms.MouseButtons.Left, 0, 0, 0);
                            DesignTree_NodeMouseClick(this, node);
                            panelLocTemplate.Selected = true;
                            treeTemplateFiles.Select();
                            treeTemplateFiles.Focus();
                            treeTemplateFiles.SelectedNode = nodes[0];
                            WaitingForm.Hide(this);
                        }
                        else
                        {
                            WaitingForm.Hide(this);
                            TBMessage.Waring("此文件已不存在。");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }
        }
        /// <summary>
        /// Replays the search tree's selected node through rebuiltSearch_NodeMouseClick as a left
        /// click. With no selection, that handler's catch shows the resulting error as a warning.
        /// </summary>
        private void buttonTemplateOk_Click(object sender, EventArgs e)
        {
            TreeNode node = treeFindResults.SelectedNode;
            TreeNodeMouseClickEventArgs node1 = new TreeNodeMouseClickEventArgs(node,
                           System.Windows.Forms.MouseButtons.Left, 0, 0, 0);
            this.rebuiltSearch_NodeMouseClick(this, node1);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The first click only sets AutoHide; once it is set, every later click reloads data
            // with LoadYuanDataValue instead.
            if (buttonCancel.AutoHide)
            {
                LoadYuanDataValue();
                return;
            }
            buttonCancel.AutoHide = true;
        }

        private void rebuiltSearch_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void menuItemTemplateProperty_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeTemplateFiles.SelectedNode == null)
                    return;
                TreeNode selectedNode = treeTemplateFiles.SelectedNode;
                // The selected node's tag text is the key for FileBll.GetModel. The found file is
                // stored in PathHelper.CurrentTemplateFile before the property dialog, which takes
                // no arguments, opens.
                TX_TemplateFile templateFile = FileBll.GetModel(selectedNode.Tag.ToString());
                if (templateFile == null)
                    return;
                PathHelper.CurrentTemplateFile = templateFile;
                TemplateFilePropertyFrm filePropertyFrm = new TemplateFilePropertyFrm();
                using (filePropertyFrm) filePropertyFrm.ShowDialog();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }
        private void menuItemReFresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The waiting form is hidden on both success and failure.
                WaitingForm.Show(this, "正在刷新数据库列表...");
                RefreshDatabaseList();
                WaitingForm.Hide(this);
            }
            catch (Exception ex)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }

        }
        private void contextMenuSearch_Opening(object sender, CancelEventArgs e)
        {
            // Locate is enabled only while a search result is selected.
            menuItemLocate.Enabled = treeFindResults.SelectedNode != null;
        }
        /// <summary>
        /// Rebuilds the bookmark list from the custom template and from the current and new project
        /// databases (the new project only when it is not the current one). Each is added only when
        /// its database checks out and holds at least one file; the first file's guid is used. Flag 1
        /// marks a template and 0 a project.
        /// </summary>
        public void RefreshDatabaseList()
        {
            // ProjectPath is saved because the checks below repoint it to each project database in
            // turn; it is restored at the end.
            string curPath = PathHelper.ProjectPath;
            // All bookmarks are cleared first, so the list holds only what the checks below add.
            bookMarkBll.DeleteAllList("");
            if (PathHelper.CustomTemplatePath != null && DbHelperSQLite.TemplateDbIsCorrect(PathHelper.CustomTemplatePath.FilePath))
            {
                // TemplatePath is switched here and not restored, so it stays pointed at the
                // custom template after this call.
                PathHelper.TemplatePath = PathHelper.CustomTemplatePath.FilePath;
                List<TX_TemplateFile> templateFileList = FileBll.GetModelList("");

                if (templateFileList.Count > 0)
                {
                    bookMarkBll.AddList(PathHelper.CustomTemplatePath.FilePath, templateFileList[0].Guid, 1);
                }
            }
            if (PathHelper.CurrentProjectPath != null && DbHelperSQLite.ProjectDbIsCorrect(PathHelper.CurrentProjectPath.FilePath))
            {
                PathHelper.ProjectPath = PathHelper.CurrentProjectPath.FilePath;
                List<TX_ProjectFile> projectFileList = ProjectBll.GetModelList("");
                if (projectFileList.Count > 0)
                {
                    bookMarkBll.AddProjectList(PathHelper.CurrentProjectPath.FilePath, projectFileList[0].Guid, 0);
                }
            }
            // With the ?. operator, a null current project compares as unequal, so the new project
            // is still added when no project is current.
            if (PathHelper.NewProjectPath != null && PathHelper.NewProjectPath.ProjectGuidId != PathHelper.CurrentProjectPath?.ProjectGuidId && DbHelperSQLite.ProjectDbIsCorrect(PathHelper.NewProjectPath.FilePath))
            {
                PathHelper.ProjectPath = PathHelper.NewProjectPath.FilePath;
                List<TX_ProjectFile> projectFileList = ProjectBll.GetModelList("");
                if (projectFileList.Count > 0)
                {
                    bookMarkBll.AddProjectList(PathHelper.NewProjectPath.FilePath, projectFileList[0].Guid, 0);
                }
            }
            PathHelper.ProjectPath = curPath;
        }
        private void contextMenuTemplateTree_Opening(object sender, CancelEventArgs e)
        {
            // Open is enabled only while a node in treeOtherProjectFiles is selected.
            menuItemOpenFile.Enabled = treeOtherProjectFiles.SelectedNode != null;
        }

        private void timerAd_Tick(object sender, EventArgs e)
        {
            // Advances through five banner images, one per tick; index 4 wraps back to 0.
            // AppHelper.Is2010AndUp chooses between the "a" image set and the plain one.
            currIndex++;
            if (currIndex >= 5)
                currIndex = 0;
            switch (currIndex)
            {
                case 0:
                    {
                        panelAdBanner.BackgroundImage = AppHelper.Is2010AndUp() ?
                            Properties.Resources._1a : Properties.Resources._1;
                        break;
                    }
                case 1:
                    {
                        panelAdBanner.BackgroundImage = AppHelper.Is2010AndUp() ?
                            Properties.Resources._2a : Properties.Resources._2;
                        break;
                    }
                case 2:
                    {
                        panelAdBanner.BackgroundImage = AppHelper.Is2010AndUp() ?
                            Properties.Resources._3a : Properties.Resources._3;
                        break;
                    }
                case 3:
                    {
                        panelAdBanner.BackgroundImage = AppHelper.Is2010AndUp() ?
                            Properties.Resources._4a : Properties.Resources._4;
                        break;
                    }
                case 4:
                    {
                        panelAdBanner.BackgroundImage = AppHelper.Is2010AndUp() ?
                            Properties.Resources._5a : Properties.Resources._5;
                        break;
                    }
            }
        }

        private void menuItemDelete_Click(object sender, System.EventArgs e)
        {
            // After confirmation, the rename dialog asks for a name; the default name is kept
            // unless the dialog returns OK. AddSelfTemplateFile then runs on a worker thread with
            // that name, while the modal progress dialog blocks this form.
            if(TBMessage.Confirmtion("确认要删除自己定义的模板吗？"))
            {
                TX_TemplateFile rootTemplate = new TX_TemplateFile() { Name = "自定义模板" };
                RenameTemplateFrm fileEdit = new RenameTemplateFrm(rootTemplate);
                if (fileEdit.ShowDialog() == DialogResult.OK)
                {
                    rootTemplate.Name = fileEdit.templateFile.Name;
                }
                try
                {
                    if (progressDialog == null)
                        progressDialog = new ProgressDialog();
                    // The worker receives the custom template path (null through ?. when none is
                    // set) and Template.dat in the application folder.
                    var ts = new System.Threading.ThreadStart(() =>
                        {
                            string templatePath = PathHelper.AppPath + @"\Template.dat";
                            AddSelfTemplateFile(PathHelper.CustomTemplatePath?.FilePath, rootTemplate.Name, templatePath);
                        });
                    var mythread = new System.Threading.Thread(ts);
                    mythread.Start();
                    progressDialog.ShowDialog();
                }
                catch (Exception exp)
                {
                    TBMessage.Waring(exp.Message);
                }   
            }
        }
        private void mitemCopy_Click(object sender, System.EventArgs e)
        {
            // These context-menu items forward to the matching menu handlers with null event
            // arguments, so the target handlers get no event data.
            menuItemCopy_Click(sender, null);
        }

        private void mitemCut_Click(object sender, System.EventArgs e)
        {
            menuItemCut_Click(sender, null);
        }

        private void mitemPaste_Click(object sender, System.EventArgs e)
        {
            menuItemPaste_Click(sender, null);
        }

        private void PasteSelected_Click(object sender, System.EventArgs e)
        {
            menuItemSelectPaste_Click(sender, null);
        }

        private void PasteAllValue_Click(object sender, System.EventArgs e)
        {
            // Routes to the same selective-paste handler as PasteSelected_Click.
            menuItemSelectPaste_Click(sender, null);
        }

        private void FormatPainterTool_Click(object sender, System.EventArgs e)
        {
            // Starts the format painter on the project sheet.
            axCell2.FormatPainter();
        }

        private void mitemTips_Click(object sender, System.EventArgs e)
        {
            menuItemTip_Click(sender, null);
        }

        private void mitemClearText_Click(object sender, System.EventArgs e)
        {
            menuItemClearText_Click(sender, null);
        }

        private void mitemClearFormula_Click(object sender, System.EventArgs e)
        {
            menuItemClearFormula_Click(sender, null);
        }

        //清除数据
        private void ncleardatafun()
        {
            // Sets TableValue to empty on every child of Root in the note of cell 0,0. The note is
            // written back, with a success message, only when the XML text has changed.
            // XmlResolver is null, so external resources are not resolved while loading.
            var infor = axCell2.GetCellNote(0, 0, 0);
            var curSheet = 0;
            var xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.LoadXml(infor);
            var rootElem = xdoc.SelectSingleNode("Root");
            var items0 = rootElem.ChildNodes;
            foreach (XmlNode item in items0)
            {
                // Every child of Root is cast to XmlElement, so a comment or text node there
                // throws.
                var itemElem = (XmlElement)item;
                var value = itemElem.GetAttribute("TableValue");
                itemElem.SetAttribute("TableValue", "");
            }

            // The text differs when any TableValue was non-empty or missing, since SetAttribute
            // adds a missing one. The note is always written to sheet 0.
            if (infor != xdoc.InnerXml)
            {
                axCell2.SetCellNote(0, 0, curSheet, xdoc.InnerXml);
                TBMessage.Show("清除数据成功。");
            }
        }

        private void mitemDeletePic_Click(object sender, EventArgs e)
        {
            menuItemDeletCellImage_Click(sender, null);
        }

        private void menuFormatCell_Click(object sender, EventArgs e)
        {
            menuItemFormatCell_Click(sender, null);
        }

        private void mitemDelCol_Click(object sender, System.EventArgs e)
        {
            menuItemColDelete_Click(sender, null);
        }

        private void mitemDelRow_Click(object sender, System.EventArgs e)
        {
            menuItemRowDelete_Click(sender, null);
        }

        private void mitemImage_Click(object sender, EventArgs e)
        {
            toolBarButtonImage_Click(sender, null);
        }

        private void mitemClearAll_Click(object sender, EventArgs e)
        {
            menuItemClearAll_Click(sender, null);
        }

        private void mitemHyperLink_Click(object sender, EventArgs e)
        {
            menuItemHyperLink_Click(sender, null);
        }

        private void contextMenuStripMedia_CellTip_Opening(object sender, CancelEventArgs e)
        {
            // Before the menu opens, labels the tip item by whether the current cell already has a
            // tip: an empty tip offers an insert entry, and any other tip offers an edit entry.
            int Row = axCell2.GetCurrentRow();
            int Col = axCell2.GetCurrentCol();
            int currsheet = axCell2.GetCurSheet();
            string tip = axCell2.GetCellTip(Col, Row, currsheet);
            menuItemEditTip.Text = tip == "" ? "插入文字批注" : "编辑(UE文字批注)";
        }
    }
}
