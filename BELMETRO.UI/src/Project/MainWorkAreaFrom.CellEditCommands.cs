/*
 * Backs the spreadsheet-style editing commands and the download browser of the project work area.
 * Most handlers read the cell control's current cell, sheet or selected range, may take values
 * from a modal dialog, and pass them back to axCell2 in one or a few calls. UpdatePosit and
 * OnPositionindexClick link cells to project basic-info records. The first stores or removes a
 * record keyed by the cell's label and the project file held in WorkArea.AppCmn.CmnUserInfo, and
 * the second turns such a label back into a cell and replays a click on it. wBrower_Navigating
 * intercepts browser links, downloads the file into its own temp folder, and then hands it to
 * DownLoad_Completed, which adds it to the project tree and database, or to OpenFile, which opens
 * it on a worker thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.BLL;
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.UI.Event;
using DevComponents.DotNetBar;
using BELMETRO.Model;
using TX_ProjectFile = BELMETRO.Model.TX_ProjectFile;
using TX_ProjectFileDetail = BELMETRO.Model.TX_ProjectFileDetail;
using System.Threading;
using System.Diagnostics.Eventing.Reader;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 项目的主窗体
    /// </summary>
    public partial class MainWorkAreaFrom : System.Windows.Forms.Form
    {
        /// <summary>
        /// Binds the current cell to a basic-info record, or removes that binding. A non-empty
        /// FullName with a Pbi adds or updates the detail row for this cell and tints the
        /// selection. An empty FullName deletes the row and resets the selection's tint. A
        /// non-empty FullName with a null Pbi does nothing. Every exception is swallowed by the
        /// empty catch, so a failure part way leaves whatever steps already ran in place.
        /// </summary>
        private void UpdatePosit(object sender, UpdateBasicInfoEventArgs e)
        {
            try
            {
                BELMETRO.Model.TX_ProjectBasicInfo pbi = e.Pbi;
                if (e.FullName != "" && pbi != null)
                {
                    // The label CellToLabelEx builds from sheet, column and row is the lookup key,
                    // used together with the open project file's Guid.
                    int col = axCell2.GetCurrentCol();
                    int row = axCell2.GetCurrentRow();
                    int sheet = axCell2.GetCurSheet();
                    // CmnUserInfo holds the item open in the work area. When it is not a
                    // TX_ProjectFile, pf is null, the probe gets no ProjectFileGuid and the update
                    // branch can't be taken, so a new record without a project file is added.
                    BELMETRO.Model.TX_ProjectFile pf = WorkArea.AppCmn.CmnUserInfo as BELMETRO.Model.TX_ProjectFile;
                    BELMETRO.Model.TX_ProjectFileDetail pfd = new TX_ProjectFileDetail() {Position=axCell2.CellToLabelEx(sheet,col,row)};
                    if (pf != null)
                        pfd.ProjectFileGuid = pf.Guid;
                    // GetModel is given a probe holding only Position and, when a file is open,
                    // ProjectFileGuid. Its result, the stored row or null, replaces the probe,
                    // which is why the else branch builds a fresh object.
                    pfd=ProjectDetailBll.GetModel(pfd);
                    if (pf != null && pfd != null)
                    {
                        // Updating only rewrites Position, ProjectFileGuid and the link to the new
                        // basic info; BasicInfoType, Dna and Index of the existing row stay as
                        // stored.
                        pfd.Position = axCell2.CellToLabelEx(sheet, col, row);
                        pfd.ProjectFileGuid = pf.Guid;
                        pfd.BasicInfoGuid = pbi.Guid;
                        ProjectDetailBll.Update(pfd);
                    }
                    else
                    {
                        // pfd may be null after GetModel here, so a new object is built rather
                        // than reusing it; new links start with Index 0 and copy type and Dna from
                        // the event's Pbi.
                        pfd=new TX_ProjectFileDetail() { Position = axCell2.CellToLabelEx(sheet, col, row) };
                        if (pf != null)
                            pfd.ProjectFileGuid = pf.Guid;
                        pfd.BasicInfoGuid = pbi.Guid;
                        pfd.BasicInfoType = e.Pbi.BasicInfoType;
                        pfd.Dna = e.Pbi.Dna;
                        pfd.Index = 0;
                        ProjectDetailBll.Add(pfd);
                    }
                    // The range comes back as first column, first row, last column, last row.
                    // Every cell in it is tinted, even though only the current cell got a record.
                    int r1 = 0, c1 = 0, rc = 0, cc = 0;
                    axCell2.GetSelectRange(ref r1, ref c1, ref rc, ref cc);
                    for (int i = r1; i <= rc; i++)
                    {
                        for (int j = c1; j <= cc; j++)
                        {
                            // FindColorIndex looks up the palette index for the colour made from
                            // (255, 255, 168). When it returns -1, the cells keep their colour
                            // instead of receiving an invalid index.
                            int iIndex = axCell2.FindColorIndex(GetRGBFromIndex(255, 255, 168), 1);
                            if (iIndex != -1)
                            {
                                axCell2.SetCellBackColor(i, j, sheet, iIndex);
                            }
                        }
                    }
                    // RefreshBasicInfos runs only after the add or update above has been sent, so
                    // the list is rebuilt once per binding change.
                    RefreshBasicInfos(projectBasicInfoBll.GetModelList("Dna=''"), null, null);
                }
                else if(e.FullName=="")
                {//取消位置
                    // Removal uses the same label-and-file probe as the binding path. A row is
                    // deleted only when a project file is open and a matching row exists.
                    int col = axCell2.GetCurrentCol();
                    int row = axCell2.GetCurrentRow();
                    int sheet = axCell2.GetCurSheet();
                    BELMETRO.Model.TX_ProjectFile pf = WorkArea.AppCmn.CmnUserInfo as BELMETRO.Model.TX_ProjectFile;
                    BELMETRO.Model.TX_ProjectFileDetail pfd = new TX_ProjectFileDetail()
                    {
                        Position = axCell2.CellToLabelEx(sheet, col, row)
                    };
                    if (pf != null)
                        pfd.ProjectFileGuid = pf.Guid;
                    pfd = ProjectDetailBll.GetModel(pfd);
                    if (pf != null && pfd != null)
                    {
                        ProjectDetailBll.Delete(pfd.Id);
                    }
                    int r1 = 0, c1 = 0, rc = 0, cc = 0;
                    axCell2.GetSelectRange(ref r1, ref c1, ref rc, ref cc);
                    for (int i = r1; i <= rc; i++)
                    {
                        for (int j = c1; j <= cc; j++)
                        {

                            // Colour index -1 is sent for every cell of the selection, including
                            // cells that never had a link.
                            axCell2.SetCellBackColor(i, j, sheet, -1);

                        }
                    }

                    RefreshBasicInfos(projectBasicInfoBll.GetModelList("Dna=''"), null, null);
                }
            }
            catch (Exception exception)
            {
               
            }
        }

        /// <summary>
        /// 选择指标后响应事件，设置位置智能管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPositionindexClick(object sender, BasicInfoEventArgs e)
        {
            string fullName = e.Postion;
            int col = 0;
            int row = 0;
            // sheet starts as the current sheet, so a label without a sheet part lands on the
            // sheet already shown.
            int sheet = axCell2.GetCurSheet();
            // A label containing '|' goes to LabelToCellEx, which also fills the sheet; any other
            // label goes to LabelToCell, which fills only column and row.
            if (fullName.Contains("|"))
            {
                axCell2.LabelToCellEx(fullName, ref sheet, ref col, ref row);
            }
            else
            {
                axCell2.LabelToCell(fullName, ref col, ref row);
            }
            // The sheet is switched before MoveToCell because MoveToCell takes only column and
            // row.
            axCell2.SetCurSheet(sheet);
            axCell2.MoveToCell(col, row);

            // A synthetic left-click event for the found cell is passed to ChangeCellMouseLClick,
            // so the same handling as a real click on that cell follows the jump.
            AxCELL50Lib._DCell2000Events_MouseLClickEvent n = new AxCELL50Lib._DCell2000Events_MouseLClickEvent(col, row, sheet);
            ChangeCellMouseLClick(this, n);
        }

        /// <summary>
        /// 清除cell中插入的图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemDeletCellImage_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            // Only the top-left cell of the selection (first column, first row) is checked for a
            // cell image. A float image selected on the sheet is deleted whatever the cell
            // selection is.
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            int sheet = axCell2.GetCurSheet();
            // GetCellImageIndex gives -1 for a cell with no image, so the clearing call is sent
            // only to a cell that has one.
            int index = axCell2.GetCellImageIndex(topCol, col, sheet);
            if (index != -1)
            {
                axCell2.SetCellImage(topCol, col, sheet, -1, 0, 0, 0);    //清除cell图片
            }

            axCell2.DeleteFloatImage(axCell2.GetCurSheet(), axCell2.GetSelectedFloatImage(axCell2.GetCurSheet()));//清除flota图片
        }

        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemCut_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            // Throughout these handlers GetSelectRange fills first column, first row, last column,
            // last row in that order. Here topCol and col therefore hold the first column and row,
            // and topRow and row hold the last column and row.
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            axCell2.CutRange(topCol, col, topRow, row);
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemCopy_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            axCell2.CopyRange(topCol, col, topRow, row);
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemPaste_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // The paste goes to the top-left cell of the selection. The values 0, 1, 1 fill the
            // type, same-size and skip-blank slots, and type 0 is what menuItemSelectPaste sends
            // for its All option.
            axCell2.Paste(topCol, col, 0, 1, 1);
        }

        /// <summary>
        /// 选择性粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSelectPaste_Click(object sender, EventArgs e)
        {
            // The dialog opens with All and same size ticked, so accepting it unchanged sends type
            // 0 and same 1, as menuItemPaste does; skip-blank follows whatever checkBoxJumpBlank
            // shows.
            dialogPaste dialog = new dialogPaste();
            dialog.radioButtonAll.Checked = true;
            dialog.checkBoxSameSize.Checked = true;
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                // Unlike menuItemPaste, the target here is the current cell, not the top-left of
                // the selection.
                int col = axCell2.GetCurrentCol();
                int row = axCell2.GetCurrentRow();
                int type;
                int jump;
                int same;
                // The option buttons map to paste types 0 to 3; any state other than All, Formula
                // or Text falls through to 3.
                if (dialog.radioButtonAll.Checked == true)
                    type = 0;
                else if (dialog.radioButtonFormula.Checked == true)
                    type = 1;
                else if (dialog.radioButtonText.Checked == true)
                    type = 2;
                else
                    type = 3;
                if (dialog.checkBoxJumpBlank.Checked == true)
                    jump = 1;
                else
                    jump = 0;
                if (dialog.checkBoxSameSize.Checked == true)
                    same = 1;
                else
                    same = 0;
                // The argument order is column, row, type, same-size flag, skip-blank flag, so
                // same is passed before jump.
                axCell2.Paste(col, row, type, same, jump);
            }
        }

        /// <summary>
        /// 公式输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemFormulaInput_Click(object sender, EventArgs e)
        {
            // The wizard opens for the current cell only, not for the selected range.
            axCell2.FormulaWizard(axCell2.GetCurrentCol(), axCell2.GetCurrentRow());
        }

        /// <summary>
        /// 清除文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemClearText_Click(object sender, EventArgs e)
        {
            axCell2.Clear(1);
        }

        /// <summary>
        /// 清除制图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemClearImage_Click(object sender, EventArgs e)
        {
            axCell2.Clear(16);
        }

        /// <summary>
        /// 清除公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemClearFormula_Click(object sender, EventArgs e)
        {
            axCell2.Clear(2);
        }

        /// <summary>
        /// 清除格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemClearFormat_Click(object sender, EventArgs e)
        {
            axCell2.Clear(8);
        }

        /// <summary>
        /// 清除全部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemClearAll_Click(object sender, EventArgs e)
        {
            axCell2.Clear(32);
        }

        /// <summary>
        /// 插入超链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemHyperLink_Click(object sender, EventArgs e)
        {

            axCell2.HyperlinkDlg();
        }

        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowInsert_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // InsertRow takes the first selected row and a count. A selection over rows 3 to 5
            // gives InsertRow(3, 5 - 3 + 1 = 3, sheet), inserting three rows at row 3.
            axCell2.InsertRow(col, row - col + 1, axCell2.GetCurSheet());
        }

        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowDelete_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // The deletion starts at the first selected row and removes as many rows as are
            // selected; a single-row selection on row 4 gives DeleteRow(4, 1, sheet).
            axCell2.DeleteRow(col, row - col + 1, axCell2.GetCurSheet());
        }

        /// <summary>
        /// 追加行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowAppend_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            int sheet = axCell2.GetCurSheet();
            // The sheet's row total from GetRows is passed as the insert position, and the count
            // is the number of selected rows, so the current selection only decides how many rows
            // are appended.
            int total = axCell2.GetRows(sheet);
            axCell2.InsertRow(total, row - col + 1, sheet);
        }



        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColInsert_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // topCol is the first selected column and topRow the last, so selecting columns 2 to 4
            // inserts 4 - 2 + 1 = 3 columns at column 2.
            axCell2.InsertCol(topCol, topRow - topCol + 1, axCell2.GetCurSheet());
        }

        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColDelete_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // Deletes from the first selected column as many columns as are selected, using the
            // same first/last pair as the insert handler.
            axCell2.DeleteCol(topCol, topRow - topCol + 1, axCell2.GetCurSheet());
        }

        /// <summary>
        /// 追加列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColAppend_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            int sheet = axCell2.GetCurSheet();
            int total = axCell2.GetCols(sheet);
            // The sheet's column total from GetCols is the insert position, and the count is the
            // number of selected columns.
            axCell2.InsertCol(total, topRow - topCol + 1, sheet);
        }

        /// <summary>
        /// 行高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowHeight_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            int row0 = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            // The dialog is seeded from the current row only, with its height read in both modes 0
            // and 1. Combo index 1 is preselected and textBox1 shows the height for that mode.
            dialogHeight dialog = new dialogHeight(axCell2.GetRowHeight(1, row0, sheet),
                axCell2.GetRowHeight(0, row0, sheet));
            dialog.comboBox1.SelectedIndex = 1;
            dialog.textBox1.Text = axCell2.GetRowHeight(dialog.comboBox1.SelectedIndex, row0, sheet).ToString();
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                // On OK the combo index is passed as the mode, and the value applies to every row
                // from the first selected (col) to the last (row). textBox1 must hold an integer
                // for Int32.Parse.
                for (int i = col; i <= row; i++)
                    axCell2.SetRowHeight(dialog.comboBox1.SelectedIndex, Int32.Parse(dialog.textBox1.Text), i, sheet);
            }
        }

        /// <summary>
        /// 行隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowHidden_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // SetRowHidden gets the first and last selected row, taken from the second and fourth
            // range values.
            axCell2.SetRowHidden(col, row);
        }

        /// <summary>
        /// 行取消隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowUnHidden_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            axCell2.SetRowUnhidden(col, row);
        }

        /// <summary>
        /// 列宽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColWidth_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // Seeded from the current column. On OK the width goes to every column from topCol
            // (first) to topRow (last), in the mode left selected in the combo box.
            int col0 = axCell2.GetCurrentCol();
            int sheet = axCell2.GetCurSheet();
            dialogWidth dialog = new dialogWidth(axCell2.GetColWidth(1, col0, sheet),
                axCell2.GetColWidth(0, col0, sheet));
            dialog.comboBox1.SelectedIndex = 1;
            dialog.textBox1.Text = axCell2.GetColWidth(dialog.comboBox1.SelectedIndex, col0, sheet).ToString();
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                for (int i = topCol; i <= topRow; i++)
                    axCell2.SetColWidth(dialog.comboBox1.SelectedIndex, Int32.Parse(dialog.textBox1.Text), i, sheet);
            }
        }

        /// <summary>
        /// 最适合列宽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColBestWidth_Click(object sender, EventArgs e)
        {
            int width;
            int col2 = 0, row2 = 0;
            int col = 0, row = 0;
            int sheet = axCell2.GetCurSheet();
            // The names differ from the other handlers here: col and col2 receive the first and
            // last column, and row2 and row receive the first and last row.
            axCell2.GetSelectRange(ref col, ref row2, ref col2, ref row);
            for (int i = col; i <= col2; i++)
            {
                // Each selected column gets its measured best width in mode 1. Invalidate then
                // repaints the control once, after the whole loop.
                width = axCell2.GetColBestWidth(i);
                axCell2.SetColWidth(1, width, i, sheet);
            }
            axCell2.Invalidate();
        }

        /// <summary>
        /// 列出藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColHidden_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            // The first and last selected column are passed, matching the column insert and delete
            // handlers.
            axCell2.SetColHidden(topCol, topRow);
        }

        /// <summary>
        /// 列取消隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemColUnHidden_Click(object sender, EventArgs e)
        {
            int col = 0, row = 0;
            int topCol = 0, topRow = 0;
            axCell2.GetSelectRange(ref topCol, ref col, ref topRow, ref row);
            axCell2.SetColUnhidden(topCol, topRow);
        }

        /// <summary>
        /// 最适合行高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRowBestHeight_Click(object sender, EventArgs e)
        {
            int height;
            int col2 = 0, row2 = 0;
            int col = 0, row = 0;
            int sheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref col, ref row2, ref col2, ref row);
            // row2 to row span the selected rows, and each row gets its measured best height in
            // mode 1 before a single Invalidate.
            for (int i = row2; i <= row; i++)
            {
                height = axCell2.GetRowBestHeight(i);
                axCell2.SetRowHeight(1, height, i, axCell2.GetCurSheet());
            }
            axCell2.Invalidate();
        }

        /// <summary>
        /// 单元格格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemFormatCell_Click(object sender, EventArgs e)
        {
            axCell2.CellPropertyDlg();
        }

        /// <summary>
        /// 工作表名设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSheetSet_Click(object sender, EventArgs e)
        {
            dialogSheetLabel dialog = new dialogSheetLabel();
            int sheet = axCell2.GetCurSheet();
            // The current label is prefilled, and a cancelled dialog leaves the sheet name
            // unchanged.
            dialog.textBox1.Text = axCell2.GetSheetLabel(sheet);
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                axCell2.SetSheetLabel(sheet, dialog.textBox1.Text);
            }
        }

        /// <summary>
        /// 工作表保护
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSheetProtect_Click(object sender, EventArgs e)
        {
            int sheet = axCell2.GetCurSheet();
            // A result of zero or less from IsSheetProtect counts as unprotected. The handler
            // toggles: an unprotected sheet asks for a new password, and a protected one asks for
            // the existing password.
            if (axCell2.IsSheetProtect(sheet) <= 0)
            {
                //添加保护
                dialogSheetProtect dialogsheet = new dialogSheetProtect();
                DialogResult MsgBoxResult = dialogsheet.ShowDialog();
                if (MsgBoxResult == DialogResult.OK)
                {
                    // Both boxes must hold the same text. On a mismatch nothing is protected and
                    // only the warning is shown.
                    if (dialogsheet.textBox1.Text == dialogsheet.textBox2.Text)
                    {
                        axCell2.ProtectSheet(sheet, dialogsheet.textBox1.Text);
                    }
                    else
                    {
                        MessageBox.Show("工作表保护密码错误", "二次密码不一致", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            else
            {
                //取消保护
                dialogSheetUnProtect dialogunsheet = new dialogSheetUnProtect();
                DialogResult MsgBoxResult = dialogunsheet.ShowDialog();
                if(MsgBoxResult==DialogResult.OK)
                {
                    // The entered text is trimmed before unlocking, and a result above zero counts
                    // as success.
                    if(axCell2.UnProtectSheet(sheet,dialogunsheet.textBox1.Text.Trim())>0)
                    {
                        TBMessage.Show("恭喜，表格解锁成功");
                    }
                    else
                    {
                        TBMessage.Waring("密码错误，表格解锁失败");    
                    }
                }
            }

         }

        /// <summary>
        /// 工作表插入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSheetInsert_Click(object sender, EventArgs e)
        {
            dialogSheetInsert dialog = new dialogSheetInsert();
            int sheet = axCell2.GetCurSheet();
            dialog.radioButtonBlank.Checked = true;
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                int insertnum = int.Parse(dialog.numericUpDown1.Value.ToString());
                // InsertSheet puts insertnum blank sheets at the current index. This pushes the
                // current sheet to index sheet + insertnum, where the later steps address it.
                axCell2.InsertSheet(sheet, insertnum);
                if (dialog.radioButtonBlank.Checked == true)
                    return;
                if (dialog.radioButtonCurrent.Checked == true)
                {
                    // The loop copies the shifted original into each new slot. With sheet 2 and
                    // insertnum 3, the blanks sit at 2, 3 and 4 and the original at 5, so
                    // CopySheet(2, 5), CopySheet(3, 5) and CopySheet(4, 5) run.
                    for (int i = sheet; i < sheet + insertnum; i++)  //复制当前表格
                        axCell2.CopySheet(i, sheet + insertnum);
                    return;
                }
                if (dialog.radioButtonFile.Checked == true)
                {
                    // The file's sheets are appended at the end. The code treats the last
                    // insertnum sheets as the appended ones, copies each into blank slot sheet +
                    // i, then deletes them from the end. With 6 sheets after the append and
                    // insertnum 2, sheets 4 and 5 go to sheet and sheet + 1, and DeleteSheet(4, 2)
                    // removes them.
                    axCell2.AppendSheetFromFile(dialog.m_strFileName, 0, insertnum);   //从文件添加表格
                    for (int i = 0; i < insertnum; i++)
                        axCell2.CopySheet(i + sheet, axCell2.GetTotalSheets() - insertnum + i);

                    axCell2.DeleteSheet(axCell2.GetTotalSheets() - insertnum, insertnum);
                }
            }
        }

        /// <summary>
        /// /工作表删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSheetDelete_Click(object sender, EventArgs e)
        {
            dialogSheetDelete dialog = new dialogSheetDelete();
            // The dialog counts sheets from 1 while the control counts from 0, hence the +1 here
            // and the -1 below. Deleting sheets 2 to 4 calls DeleteSheet(1, 4 - 2 + 1 = 3).
            dialog.numericUpDown1.Value = axCell2.GetCurSheet() + 1;
            dialog.numericUpDown2.Value = axCell2.GetCurSheet() + 1;
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                int num0 = (int)dialog.numericUpDown1.Value;
                int num1 = (int)dialog.numericUpDown2.Value;

                axCell2.DeleteSheet(num0 - 1, num1 - num0 + 1);
            }
        }

        /// <summary>
        /// 工作表追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSheetAppend_Click(object sender, EventArgs e)
        {
            dialogSheetInsert dialog = new dialogSheetInsert();
            int sheet0 = axCell2.GetCurSheet();
            // sheet1 is the sheet total, so the new sheets go after the last one and the current
            // sheet keeps index sheet0. This is why the copy loop reads from sheet0 without
            // shifting it.
            int sheet1 = axCell2.GetTotalSheets();
            dialog.radioButtonBlank.Checked = true;
            dialog.Text = "工作表追加";
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                int insert = int.Parse(dialog.numericUpDown1.Value.ToString());
                axCell2.InsertSheet(sheet1, insert);
                if (dialog.radioButtonBlank.Checked == true)
                    return;
                if (dialog.radioButtonCurrent.Checked == true)
                {
                    for (int i = sheet1; i < sheet1 + insert; i++)
                        axCell2.CopySheet(i, sheet0);
                    return;
                }
                if (dialog.radioButtonFile.Checked == true)
                    axCell2.AppendSheetFromFile(dialog.m_strFileName, 0, insert);
            }
        }

        /// <summary>
        /// 单元格批注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemNote_Click(object sender, EventArgs e)
        {
            dialogNote dialog = new dialogNote();
            int col0 = axCell2.GetCurrentCol();
            int row0 = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            // The note is read from the current cell and, on OK, the box's text is written back to
            // that same cell as it stands.
            dialog.richTextBox1.Text = axCell2.GetCellNote(col0, row0, sheet);
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                axCell2.SetCellNote(col0, row0, sheet, dialog.richTextBox1.Text);

            }
        }

        /// <summary>
        /// 单元格提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemTip_Click(object sender, EventArgs e)
        {
            dialogNote dialog = new dialogNote();
            // Reuses the note dialog, relabelled, for the cell tip. ReDraw runs whether or not the
            // dialog was accepted.
            dialog.Text = "单元格提示";
            dialog.label1.Text = "单元格提示";
            int col0 = axCell2.GetCurrentCol();
            int row0 = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            dialog.richTextBox1.Text = axCell2.GetCellTip(col0, row0, sheet);
            DialogResult MsgBoxResult = dialog.ShowDialog();
            if (MsgBoxResult == DialogResult.OK)
            {
                axCell2.SetCellTip(col0, row0, sheet, dialog.richTextBox1.Text);

            }
            axCell2.ReDraw();
        }



        /// <summary>
        /// 样式表格式排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemStyleSheetSort_Click(object sender, EventArgs e)
        {
            axCell2.SortStyleSheetDlg();
        }

        /// <summary>
        /// 保存sheet点击弹出对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSaveSheet_Click(object sender, EventArgs e)
        {
            int sheet = axCell2.GetCurSheet();
            axCell2.SaveSheet(sheet, "");
        }

        /// <summary>
        /// Decides from substrings of the target URL whether a navigation is a download. Every path
        /// through the 'down' branch returns, so the 'edit' branch only sees URLs without 'down'.
        /// Links of neither kind, and links reaching the checks without an open TX_ProjectFile,
        /// keep navigating in the browser.
        /// </summary>
        private void wBrower_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString().Contains("down"))
            {
                if (WorkArea.AppCmn.CmnUserInfo == null || !(WorkArea.AppCmn.CmnUserInfo is BELMETRO.Model.TX_ProjectFile))
                    return;
                BELMETRO.Model.TX_ProjectFile currentFile = WorkArea.AppCmn.CmnUserInfo as BELMETRO.Model.TX_ProjectFile;
                // Only .rar links are taken over; other 'down' links continue in the browser.
                if (!e.Url.ToString().Contains(".rar"))
                    return;
                // Cancelling comes before the checks below, so from here on the browser does not
                // open the link, even when no child project is selected or the user declines.
                e.Cancel = true;
                if (this.selectnullJuti())
                {
                    TBMessage.Waring("啊哦，请选择一个子工程！");
                    return;
                }
                if (!TBMessage.Confirmtion("是否确定下载到当前子工程  " + currentFile.NodePath))
                    return;
                //获取文件路径并截取路径和文件名
                string longstr = e.Url.ToString().Substring(0, e.Url.ToString().IndexOf("&down"));
                string fileName = longstr.Substring(longstr.LastIndexOf("/") + 1);
                string extersion = Path.GetExtension(fileName);
                // Each download gets its own GUID-named folder under Temp and the project id, so
                // files with the same name don't overwrite each other. Only the Temp folder itself
                // is created here.
                string tempFolderName = BELMETRO.Common.CreateGUID.GetGUID();
                if (!Directory.Exists(FileHelper.startupPath + "/Temp"))
                    Directory.CreateDirectory(FileHelper.startupPath + "/Temp");
                DownLoadProgress download = new DownLoadProgress(longstr, FileHelper.startupPath + "/Temp/" + currentFile.ProjectId + "/" + tempFolderName + "/", fileName);
                // DownLoad_Completed runs only when the progress dialog returns OK.
                if (download.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The GUID folder name is passed on and becomes the new record's Guid and the tree
                // node's Name.
                DownLoad_Completed(FileHelper.startupPath + "/Temp/" + currentFile.ProjectId + "/" + tempFolderName + "/" + fileName, fileName, currentFile, extersion, tempFolderName);
                return;
            }
            if (WorkArea.AppCmn.CmnUserInfo != null)
            {
                if (WorkArea.AppCmn.CmnUserInfo is BELMETRO.Model.TX_ProjectFile)
                {
                    BELMETRO.Model.TX_ProjectFile currentFile = WorkArea.AppCmn.CmnUserInfo as BELMETRO.Model.TX_ProjectFile;
                    // 'edit' links are opened rather than added to the tree. The file is saved
                    // under the URL's last path segment, cut at '?', with .sil appended.
                    if (e.Url.ToString().Contains("edit"))
                    {
                        e.Cancel = true;
                        if (this.selectnullJuti())
                        {
                            TBMessage.Waring("没有选择任何子工程，无法下载！");
                            return;
                        }
                        if (TBMessage.Confirmtion("确定下载到当前子工程  " + currentFile.NodePath))
                        {

                            string longstr = e.Url.ToString();
                            // fileName first keeps the leading '/', which Substring(1, ...) drops.
                            // A URL ending in /sheets/abc?x=1 gives fileName /abc?x=1 and
                            // extersionName abc, and once fileName is reset to .sil the local file
                            // is abc.sil.
                            string fileName = longstr.Substring(longstr.LastIndexOf("/"), longstr.Length - longstr.LastIndexOf("/"));
                            string extersionName = fileName.Substring(1, fileName.Length - 1);
                            extersionName = extersionName.Substring(0, extersionName.IndexOf("?"));
                            fileName = ".sil";
                            string tempFolderName = BELMETRO.Common.CreateGUID.GetGUID();
                            if (!Directory.Exists(FileHelper.startupPath + "/Temp"))
                                Directory.CreateDirectory(FileHelper.startupPath + "/Temp");
                            DownLoadProgress download = new DownLoadProgress(longstr, FileHelper.startupPath + "/Temp/" + currentFile.ProjectId + "/" + tempFolderName + "/", extersionName + fileName);
                            if (download.ShowDialog() == DialogResult.OK)
                            {
                                //下载成功之后判断文件是否被打开
                                if (!CheckFileSize(FileHelper.startupPath + "/Temp/" + currentFile.ProjectId + "/" + tempFolderName + "/" + extersionName + fileName))
                                    return;
                                // progressDialog is created once and then reused, and OpenFile
                                // needs it to be non-null because it shows it.
                                if (progressDialog == null)
                                    progressDialog = new ProgressDialog();
                                OpenFile(currentFile, FileHelper.startupPath + "/Temp/" + currentFile.ProjectId + "/" + tempFolderName + "/" + extersionName + fileName);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 执行打开
        /// </summary>
        /// <param name="path"></param>
        private void OpenFile(TX_ProjectFile currentFile, string path)
        {

            Thread thread;
            try
            {
                // OpenFileFromWebPath runs on a new thread while progressDialog.ShowDialog blocks
                // this method on the UI thread until the dialog closes. Nothing in this method
                // closes the dialog or waits for the thread. The catch covers only starting the
                // thread and showing the dialog, not exceptions raised inside OpenFileFromWebPath.
                ThreadStart threadStart = delegate
                {

                    OpenFileFromWebPath(currentFile, path);


                };
                thread = new Thread(threadStart);
                thread.Start();
                progressDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// 下载完成
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="serverFileName"></param>
        /// <param name="currentFile"></param>
        /// <param name="extersionName"></param>
        /// <param name="tempFolderName"></param>
        private void DownLoad_Completed(string filePath, string serverFileName, BELMETRO.Model.TX_ProjectFile currentFile, string extersionName, string tempFolderName)
        {
            try
            {
                ProjectBll.SetProjectDal(true);
                System.Drawing.Icon currentIcon = null, icon = null;
                string iconDescription = "";

                if (!string.IsNullOrEmpty(extersionName))
                {
                    // The icon is registered in imageListFileIcons under the extension only once,
                    // and the node uses that key for both its normal and selected image.
                    ImageHelper.GetExtsIconAndDescription(extersionName, out currentIcon, out icon, out iconDescription);
                    if (!this.imageListFileIcons.Images.ContainsKey(extersionName))
                        this.imageListFileIcons.Images.Add(extersionName, icon);
                }


                // The new node goes under the currently selected tree node and is added before any
                // database write. With no selected node this line throws, and the catch shows the
                // message.
                TreeNodeCollection parentNodeCol = this.treeProjectFiles.SelectedNode.Nodes;
                AppendNode = new TreeNode();
                AppendNode.Text = serverFileName;
                AppendNode.ImageKey = extersionName;
                // The temp folder GUID doubles as node Name and record Guid, tying the tree node,
                // the database rows and the folder on disk to one id.
                string nodeGuid = tempFolderName;
                AppendNode.Name = nodeGuid;
                AppendNode.SelectedImageKey = extersionName;
                parentNodeCol.Add(AppendNode);
                this.treeProjectFiles.SelectedNode = AppendNode;

                //添加到数据库 
                BELMETRO.Model.TX_ProjectFile childFile = new BELMETRO.Model.TX_ProjectFile()
                {
                    Name = AppendNode.Text,
                    Extensions = extersionName,
                    NodePath = AppendNode.FullPath,
                    FileType = (int)FileType.专业节点,
                    CreateDate = Convert.ToDateTime(DateTime.Now.ToShortDateString()),
                    ModifyDate = Convert.ToDateTime(DateTime.Now.ToShortDateString()),
                    Guid = nodeGuid,
                    ProjectId = currentFile.ProjectId,
                    ParentId = currentFile.Guid,
                    FilePath = filePath

                    ,
                    AppType = WorkArea.AppCmn.HasEditAppType() ? 1 : 0,
                    AreaId = WorkArea.AppCmn.GetWorkEditArea().AreaId,
                    ModuleId = WorkArea.AppCmn.GetWorkEditArea().ModuleId,
                    Comment = "子工程"
                };
                // The downloaded bytes are stored under the same Guid and ProjectId as the file
                // record. The record's dates pass through ToShortDateString, so they keep the day
                // and drop the time.
                BELMETRO.Model.TX_ProjectFileContent projectContent = new BELMETRO.Model.TX_ProjectFileContent()
                {
                    Guid = childFile.Guid,
                    Content = BELMETRO.Common.FileHelper.GetFileStream(filePath),
                    ProjectId = childFile.ProjectId
                };

                // OrderId continues after the highest order under the parent file, so a maximum of
                // 7 gives the new file 8.
                int maxincrement = ProjectBll.GetMaxOrderByProjectFile(currentFile.Guid, currentFile.ProjectId);
                childFile.OrderId = maxincrement + 1;
                // The file content is stored only when the file record was added.
                if (ProjectBll.Add(childFile))
                {
                    projectContentBll.Add(projectContent);
                    // Tag and selectedProjectFile are set before the synthetic click so that
                    // ExecuteUpTree_NodeMouseClick sees the new record. The selection is cleared
                    // before that call and set to the new node again afterwards.
                    AppendNode.Tag = childFile;
                    selectedProjectFile = childFile;
                    treeProjectFiles.SelectedNode = null;
                    TreeNodeMouseClickEventArgs e = new TreeNodeMouseClickEventArgs(AppendNode, MouseButtons.Left, 0, 0, 0);
                    ExecuteUpTree_NodeMouseClick(this, e);
                    treeProjectFiles.SelectedNode = AppendNode;
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);


            }

        }

        /// <summary>
        /// 鼠标移入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelX1_MouseEnter(object sender, EventArgs e)
        {
            // Both labels are highlighted together whichever one the mouse enters. The first label
            // leaves out its bottom edge and the second its top edge.
            labelCollectionInfo.BackColor = Color.FromArgb(255, 251, 219, 163);
            labelViewCollection.BackColor = Color.FromArgb(255, 251, 219, 163);

            labelCollectionInfo.Cursor = Cursors.Hand;
            labelCollectionInfo.BorderType = eBorderType.SingleLine;

            labelViewCollection.Cursor = Cursors.Hand;
            labelViewCollection.BorderType = eBorderType.SingleLine;

            labelCollectionInfo.BorderSide = eBorderSide.Right | eBorderSide.Top | eBorderSide.Left;
            labelViewCollection.BorderSide = eBorderSide.Left | eBorderSide.Bottom | eBorderSide.Right;


        }

        /// <summary>
        /// 移出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelX1_MouseLeave(object sender, EventArgs e)
        {
            // Restores a white background and removes both borders; the Hand cursor set on enter
            // stays in place.
            labelCollectionInfo.BackColor = Color.FromArgb(255, 255, 255);
            labelCollectionInfo.BorderType = eBorderType.None;
            labelViewCollection.BackColor = Color.FromArgb(255, 255, 255);
            labelViewCollection.BorderType = eBorderType.None;
        }



        /// <summary>
        /// 打开下载窗体
        /// </summary>
        public void OpenDownloadForm()
        {
            // Besides making the dock item visible, this also selects it, which ShowDownloadForm
            // does not do.
            barEditArea.Visible = true;
            dockItemDownload.Visible = true;
            dockItemDownload.Selected = true;
        }

        /// <summary>
        /// 显示下载窗体
        /// </summary>
        public void ShowDownloadForm()
        {
            barEditArea.Visible = true;
            dockItemDownload.Visible = true;
        }

        /// <summary>
        /// 关闭下载窗体
        /// </summary>
        public void CloseDownloadForm()
        {
            // Only the dock item is hidden; barEditArea keeps its visibility.
            dockItemDownload.Visible = false;
        }



        /// <summary>
        /// 后退
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            webBrowserDownload.GoBack();
        }
        /// <summary>
        /// 前进
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForward_Click(object sender, EventArgs e)
        {
            webBrowserDownload.GoForward();
        }

       

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            webBrowserDownload.Stop();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            webBrowserDownload.Refresh();
        }

        /// <summary>
        /// 跳转主页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGO_Click(object sender, EventArgs e)
        {
            // The base URI is the startup folder with a trailing separator, so a relative
            // DownloadHomePage resolves inside that folder instead of replacing its last segment.
            // An absolute home page address is used as it is.
            webBrowserDownload.Navigate(new Uri(new Uri(FileHelper.startupPath + Path.DirectorySeparatorChar), Settings.Default.DownloadHomePage));
        }

    }

}
