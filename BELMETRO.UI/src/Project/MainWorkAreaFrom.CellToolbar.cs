/*
 * Implements the spreadsheet toolbar of the main work area on the edit grid axCell2. Most handlers
 * first read the current sheet and the selection corners, then apply one edit, format, formula or
 * layout change to that range. Save serializes the grid into a buffer, stores it through
 * projectContentBll and then exports to Excel. Print and preview load a buffer copy of the grid
 * into a new axCellBuffer control and reset each cell's input mode and background there, so
 * axCell2 itself is not altered. Toggle buttons keep their on/off state in the button's Checked
 * flag, not in the cells, and renaming a tree node stores a new project-file record.
 */
using System;
using System.IO;
using System.Drawing;
using System.Web.Services;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using BELMETRO.Common;
using ControlLibrary;
using AxCELL50Lib;

using BELMETRO.BLL;
using BELMETRO.Model;
using DevComponents.DotNetBar;
using System.Drawing.Text;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {

        /// <summary>
        /// 节点命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwTerminalRefrence_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // This handler and the save handler both call this before using ProjectBll, so keep it
            // ahead of the lookups below.
            ProjectBll.SetProjectDal(true);

            // The parent node's Name is used as the parent key, and it holds a Guid once that node
            // has been stored (see below); e.Node.Parent must be non-null. Adding 1 to the highest
            // existing order puts the new file after its siblings, e.g. a maximum of 4 gives
            // OrderId 5.
            int OrderId = ProjectBll.GetMaxOrderByProjectFile(e.Node.Parent.Name, PubConstant.ProjectGuidId);

            // e.Label is null when editing ended without a change, so the node's current text
            // becomes the name. The dates round-trip through DateTime.ToString(), which drops the
            // fraction of a second. ParentId comes from selectedProjectFile, not from the node's
            // parent.
            Model.TX_ProjectFile projectFile = new Model.TX_ProjectFile
            {
                Name = e.Label == null ? e.Node.Text : e.Label,
                FileType = 18 | (int)AppFileType.WORKBOOK,
                Guid = Guid.NewGuid().ToString(),
                CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                ParentId = selectedProjectFile == null ? PubConstant.ProjectGuidId : selectedProjectFile.Guid,
                ProjectId = PubConstant.ProjectGuidId,
                OrderId = OrderId + 1
            };//创建
            // The Tag and Name are set only if the insert succeeds. The save handler reads
            // SelectedNode.Tag, so a node whose insert failed is not saved to the database.
            if (ProjectBll.Add(projectFile))
            {
                e.Node.Tag = projectFile;
                e.Node.Name = projectFile.Guid;
            }

            // Label editing is switched off after every edit, whether or not the insert succeeded,
            // so another rename needs LabelEdit turned back on first.
            treeProjectFiles.LabelEdit = false;
        }
        /// <summary>
        /// 缩放比例字体及大小初始化
        /// </summary>
        private void InitZoomFont()
        {
            // Both indices must lie inside the combo boxes' item lists, or setting SelectedIndex
            // throws ArgumentOutOfRangeException before the try block is reached.
            comboZoom.SelectedIndex = 3;
            comboFontSize.SelectedIndex = 5;
            // A failure while the line-style and font lists are being filled is only shown in a
            // message box, so startup goes on with those lists partly filled.
            try
            {
                FontInit();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #region 字体及大小初始化
        /// <summary>
        /// 字体及大小初始化
        /// </summary>
        private void FontInit()
        {
            //缩放比例
            comboLineStyle.ImageList = this.imageListBorderLines;
            // Adds one item per image with empty text and image index i, so an item's index in
            // comboLineStyle equals its image index in imageListBorderLines.
            for (int i = 0; i < imageListBorderLines.Images.Count; i++)
                comboLineStyle.Items.Add(new ImageComboBoxItem("", i));
            comboLineStyle.SelectedIndex = 0;

            //获取字体
            FontFamily fnt = new FontFamily("宋体");
            // The 宋体 FontFamily is built just above. If that family is not installed, its
            // constructor throws ArgumentException, which InitZoomFont catches, and comboFontName
            // stays empty.
            InstalledFontCollection ifnt = new InstalledFontCollection();
            FontFamily[] fa = ifnt.Families;
            int count = fa.Length;
            // The items follow the order of the installed collection. After the loop the default
            // font is selected by name, and if that name is not in the list, IndexOf gives -1 and
            // the selection is cleared.
            for (int i = 0; i < count; i++)
            {
                comboFontName.Items.Add(fa[i].Name);
            }

            //选择当前字体
            comboFontName.SelectedIndex = comboFontName.Items.IndexOf(fnt.Name);
            fa = null;
        }
        #endregion
        #region 保存文件
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSave_Click(object sender, EventArgs e)
        {
            // This call is made here, as in the rename handler, before any projectContentBll or
            // ProjectBll call.
            ProjectBll.SetProjectDal(true);

            object buffer = null;

            // SelectedNode must be non-null. Its Tag is null for nodes that were never stored or
            // that carry another type, and then the database step is skipped.
            Model.TX_ProjectFile projectFile = treeProjectFiles.SelectedNode.Tag as Model.TX_ProjectFile;
            // Only files whose FileType has bit 2048 are written to the database. Other nodes go
            // straight to the Excel export.
            if (projectFile != null && (projectFile.FileType & 2048) != 0)
            {
                // The content row is looked up by the file's Guid and the current project and then
                // updated in place, so it must already exist.
                Model.TX_ProjectFileContent projectFileContent = projectContentBll.GetModel(projectFile.Guid,PubConstant.ProjectGuidId);

                // SaveToBuffer fills buffer through the ref argument with the whole workbook, and
                // that object is what gets serialized below.
                axCell2.SaveToBuffer(ref buffer);//重要

                // The serialized workbook replaces the whole stored content. No partial update is
                // made.
                projectFileContent.Content = FileHelper.Serialize(buffer);

                projectContentBll.Update(projectFileContent);


                // The modified flag is cleared only after the content has been written.
                axCell2.SetModified(0);//不会产生未保存对话框
            }

            // The Excel export runs for every selected node, whether or not the database step
            // above ran.
            ExportExcelMark();//导出Excel
        }
        #endregion
        #region 生成Excel
        /// <summary>
        /// 获取页眉对话框标题
        /// </summary>
        /// <returns></returns>
        public string GetFormTitle()
        {
            // Returns the selected tree node's text as is. SelectedNode must not be null.
            string filetitle = treeProjectFiles.SelectedNode.Text;
            return filetitle;
        }
        #endregion
        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonPrint_Click(object sender, EventArgs e)
        {
            // With no open project the handler returns at once, so the branches below run only
            // with HasProject true.
            if (!PubConstant.HasProject)
            {
                return;
            }
            if (PubConstant.HasProject == true)
            {
                // CheckAndSave runs before the grid is copied, so the buffer is taken only after
                // it returns.
                CheckAndSave();
                if (IsEditCellActive())
                {
                    // Printing works on a copy. The edit grid is written to a buffer and loaded
                    // into a new AxCell added to the form, so the changes to input mode and colour
                    // below never reach axCell2.
                    object buff = null;
                    axCell2.SaveToBuffer(ref buff);
                    axCellBuffer = new AxCell();
                    // BeginInit and EndInit bracket the ActiveX setup. The control is added to
                    // Controls, logged in and localized between them, and ReadFromBuffer is called
                    // only after EndInit.
                    axCellBuffer.BeginInit();
                    this.Controls.Add(axCellBuffer);
                    axCellBuffer.Login("CELL5.5", "YOUR_CELL_SERIAL", "YOUR_CELL_LICENSE_KEY");
                    axCellBuffer.LocalizeControl(2052);
                    axCellBuffer.EndInit();
                    axCellBuffer.ReadFromBuffer(buff);
                    // Sheets are counted from 0 and columns and rows from 1. The loops stop below
                    // GetCols and GetRows, so with GetCols of 5 only columns 1 to 4 are visited,
                    // in line with the sheet-size dialog, which shows counts minus one.
                    for (int i1 = 0; i1 < axCellBuffer.GetTotalSheets(); i1++)
                    {
                        for (int i = 1; i < axCellBuffer.GetCols(i1); i++)
                        {
                            for (int j = 1; j < axCellBuffer.GetRows(i1); j++)
                            {
                                // On the copy, each visited cell gets input mode 0 and background
                                // colour index 255 before printing.
                                axCellBuffer.SetCellInput(i, j, i1, 0);
                                axCellBuffer.SetCellBackColor(i, j, i1, 255);//--白色
                            }
                        }
                    }
                    // The copy stays in the axCellBuffer field, which each print or preview
                    // replaces with a newly created control.
                    ThreadPrint();
                }
                else if (IsReadonlyCellActive())
                {//ReadCell
                    // When the read-only grid is active, no copy is made and it is printed as it
                    // stands.
                    ThreadPrint1();
                }
            }
            else
            {
                TBMessage.Waring("请先新建项目!");
            }
        }
        #endregion
        #region 打印预览
        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonPrintPreview_Click(object sender, EventArgs e)
        {
            // As with printing, nothing happens unless a project is open.
            if (!PubConstant.HasProject)
            {
                return;
            }
            // Preview of the edit grid takes the same copy-and-reset steps as printing. Only the
            // last call differs, and here CheckAndSave runs only on this branch.
            if (IsEditCellActive())
            {
                CheckAndSave();
                object buff = null;
                axCell2.SaveToBuffer(ref buff);

                axCellBuffer = new AxCell();
                axCellBuffer.BeginInit();
                this.Controls.Add(axCellBuffer);
                axCellBuffer.Login("CELL5.5", "YOUR_CELL_SERIAL", "YOUR_CELL_LICENSE_KEY");
                axCellBuffer.LocalizeControl(2052);
                axCellBuffer.EndInit();
                axCellBuffer.ReadFromBuffer(buff);
                for (int i1 = 0; i1 < axCellBuffer.GetTotalSheets(); i1++)
                {
                    for (int i = 1; i < axCellBuffer.GetCols(i1); i++)
                    {
                        for (int j = 1; j < axCellBuffer.GetRows(i1); j++)
                        {
                            axCellBuffer.SetCellInput(i, j, i1, 0);
                            axCellBuffer.SetCellBackColor(i, j, i1, 255);//--白色
                        }
                    }
                }
                // Previews the copy at the sheet index now shown in axCell2, which is valid
                // because the copy was loaded from that grid's own buffer.
                axCellBuffer.PrintPreview(1, axCell2.GetCurSheet());
            }
            else if (IsReadonlyCellActive())
            {//ReadCell
                // The read-only grid's preview is posted to the grid's own thread, so this handler
                // returns without waiting for the preview.
                BeginInvoke(new ThreadStart(PrintPreview1));
            }
        }
        /// <summary>
        /// Sets print parameters on axCell2 and previews its current sheet directly, with no copy
        /// and no reset of cells.
        /// </summary>
        public void PrintPreview2()
        {
            axCell2.PrintPara(1, 1, 0, 1);

            axCell2.PrintPreview(1, axCell2.GetCurSheet());
        }
        /// <summary>
        /// Same steps for the read-only grid axCell1. The preview handler calls this through
        /// BeginInvoke.
        /// </summary>
        public void PrintPreview1()
        {
            axCell1.PrintPara(1, 1, 0,1);
            axCell1.PrintPreview(1, axCell1.GetCurSheet());
        }
        #endregion
        #region 剪切
        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonCut_Click(object sender, EventArgs e)
        {
            // GetSelectRange returns left column, top row, right column and bottom row through the
            // refs. The zero values are only starting values.
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Cuts the whole selected block, from its top-left corner to its bottom-right corner.
            axCell2.CutRange(oldcol, oldrow, newcol, newrow);
        }
        #endregion
        #region 复制
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonCopy_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Copies the whole selected block to the grid's clipboard.
            axCell2.CopyRange(oldcol, oldrow, newcol, newrow);
        }
        #endregion
        #region 粘贴
        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonPaste_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Only the top-left cell of the selection is passed as the paste target.
            axCell2.Paste(oldcol, oldrow, 0,1,1);
        }
        #endregion
        #region 撤销
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonUndo_Click(object sender, EventArgs e)
        {
            // Undo and Redo act only on the edit grid axCell2.
            axCell2.Undo();
        }
        #endregion
        #region 恢复
        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonRedo_Click(object sender, EventArgs e)
        {
            axCell2.Redo();
        }
        #endregion
        #region toolBarButtonFreeze_Click(窗口冻结)
        /// <summary>
        /// 窗口冻结
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonFreeze_Click(object sender, EventArgs e)
        {
            // The button's Checked flag decides the direction. Unfreezing passes 0 and -1, and
            // freezing fixes columns and rows 1 up to the one before the current cell.
            if (buttonItemFreeze.Checked)
            {
                axCell2.SetFixedCol(0, -1);
                axCell2.SetFixedRow(0, -1);
                buttonItemFreeze.Checked = false;
            }
            else
            {
                // For example, a current cell at column 3, row 5 freezes columns 1 to 2 and rows 1
                // to 4.
                axCell2.SetFixedCol(1, axCell2.GetCurrentCol() - 1);
                axCell2.SetFixedRow(1, axCell2.GetCurrentRow() - 1);
                buttonItemFreeze.Checked = true;
            }
        }
        #endregion
        #region 格式刷(toolBarButtonPainter_Click)
        /// <summary>
        /// 格式刷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonPainter_Click(object sender, EventArgs e)
        {
            // Starts the grid's format-painter mode. The grid handles the rest.
            axCell2.FormatPainter();
        }
        #endregion
        #region toolBarButtonSortA_Click(升序排序)
        /// <summary>
        /// 升序排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSortA_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            // A one-row selection across several columns is sorted with SortRow, a one-column
            // selection across several rows with SortCol, and a block opens the range sort dialog.
            // A single cell matches no branch, so nothing happens. For example, columns 3 to 6 on
            // row 2 take the SortRow branch.
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            if (oldrow == newrow && oldcol != newcol)
            {
                //由上到下排序
                axCell2.SortRow(1, oldrow, oldcol, oldrow, newcol, newrow);
            }
            else if (oldcol == newcol && oldrow != newrow)
            {
                //由左到右排序
                axCell2.SortCol(1, oldcol, oldcol, oldrow, newcol, newrow);
            }
            else if (oldrow != newrow && oldcol != newcol)
            {
                axCell2.RangeSortDlg();
            }
        }
        #endregion
        #region 降序排序toolBarButtonSortD_Click(降序排序)
        /// <summary>
        /// 降序排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSortD_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            // Same selection rules as ascending sort. Only the first argument, 0 here and 1 there,
            // differs.
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            if (oldrow == newrow && oldcol != newcol)
            {
                //由上到下排序
                axCell2.SortRow(0, oldrow, oldcol, oldrow, newcol, newrow);
            }
            else if (oldcol == newcol && oldrow != newrow)
            {
                //由左到右排序
                axCell2.SortCol(0, oldcol, oldcol, oldrow, newcol, newrow);
            }
            else if (oldrow != newrow && oldcol != newcol)
            {
                axCell2.RangeSortDlg();
            }
        }
        #endregion
        #region 函数向导(toolBarButtonFormula_Click)
        /// <summary>
        /// 函数向导
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonFormula_Click(object sender, EventArgs e)
        {
            // Opens the formula wizard at the current cell, not at the selection.
            axCell2.FormulaWizard(axCell2.GetCurrentCol(), axCell2.GetCurrentRow());
        }
        #endregion
        #region formula_S_Click(序列填充)
        public void toolBarButtonFormulaS_Click(object sender, EventArgs e)
        {
            // Fills a formula series as the grid defines it, with no arguments from this code.
            axCell2.FormulaFillSerial();
        }
        #endregion
        #region 插入签名图片toolBarButtonSign_Click(插入签名图片)
        /// <summary>
        /// 插入签名图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSign_Click(object sender, EventArgs e)
        {
            // The sheet and selection are read before the dialog opens, so the signature goes to
            // the top-left cell of the selection in place when the button was clicked.
            InsertSignForm InsertSignForm = new InsertSignForm();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            
            if (InsertSignForm.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the dialog or leaving the file empty adds no image.
                if (!string.IsNullOrEmpty(InsertSignForm.SelectFile()))
                {
                    string userName = InsertSignForm.UserName();

                    // The name is saved and exported with the sheet, so it carries the password's
                    // SHA-256 digest, not the password.
                    string password;
                    using (var sha = System.Security.Cryptography.SHA256.Create())
                        password = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(InsertSignForm.Password()))).Replace("-", "");
                    // AddImage registers the image file with the grid and returns the index that
                    // SetCellFloatImage uses to place it.
                    int picOrder = axCell2.AddImage(InsertSignForm.SelectFile());

                    string picname = Path.GetFileNameWithoutExtension(InsertSignForm.SelectFile());
                    // The name is built as file name without extension, "_", user name, "-", then
                    // the 64 hex digits of the digest. For example, a file sign.png and user U
                    // give "sign_U-" followed by the digest.
                    string name = picname + "_" + userName + "-" + password;
                    
                    // Placed as a floating image at the selection's top-left cell, on the sheet
                    // read before the dialog.
                    axCell2.SetCellFloatImage(oldcol, oldrow, currsheet, name, picOrder);
                }
            }
        }
        #endregion

        #region 查找替换toolBarButtonFind_Click(查找替换)
        /// <summary>
        /// 查找替换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonFind_Click(object sender, EventArgs e)
        {
            // The find dialog opens filled in with the current cell's text on the current sheet.
            string strVal = axCell2.GetCellString(axCell2.GetCurrentCol(), axCell2.GetCurrentRow(), axCell2.GetCurSheet());
            axCell2.FindDialogEx(1, strVal);
        }
        #endregion
        #region 查找下一个toolBarButtonFindNext_Click(查找下一个)
        /// <summary>
        /// 查找下一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonFindNext_Click(object sender, EventArgs e)
        {
            // Opens the same dialog, with the same argument, as the find handler above.
            string strVal = axCell2.GetCellString(axCell2.GetCurrentCol(), axCell2.GetCurrentRow(), axCell2.GetCurSheet());
            axCell2.FindDialogEx(1, strVal);
        }
        #endregion
        #region BindingData(缩放比例)
        /// <summary>
        /// 缩放比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingData(object sender, EventArgs e)
        {
            // Only the current sheet's scale changes.
            int idx = axCell2.GetCurSheet();
            string zoomsize = comboZoom.SelectedItem.ToString();
            // Text such as "75%" splits into "75" and an empty part. 75 / 100d gives a scale of
            // 0.75, and text without a leading number makes Convert.ToInt32 throw.
            string[] zoom = zoomsize.Split('%');

            axCell2.SetScreenScale(idx, Convert.ToInt32(zoom[0]) / 100d);
        }
        #endregion
        #region toolBarButtonGridLine_Click(网格线)
        /// <summary>
        /// 网格线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonGridLine_Click(object sender, EventArgs e)
        {
            // The Checked flag decides whether grid lines are hidden or shown, and the change
            // applies only to the current sheet.
            if (buttonItemGridLine.Checked)
            {
                int idx = axCell2.GetCurSheet();
                axCell2.ShowGridLine(0, idx);
                buttonItemGridLine.Checked = false;
            }
            else
            {
                int idx = axCell2.GetCurSheet();
                axCell2.ShowGridLine(1, idx);
                buttonItemGridLine.Checked = true;
            }
        }
        #endregion
        #region 插入垂直分页符(toolBarButtonVPageBreak_Click)
        /// <summary>
        /// 插入垂直分页符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonVPageBreak_Click(object sender, EventArgs e)
        {
            // The break is read back from the grid, where 1 means a break exists on the current
            // column, and is set to the other state.
            int col = axCell2.GetCurrentCol();
            if (axCell2.IsColPageBreak(col) == 1)
            {
                axCell2.SetColPageBreak(col, 0);
                buttonItemHorizontalPageBreak.Checked = false;
            }
            else
            {
                axCell2.SetColPageBreak(col, 1);
                buttonItemHorizontalPageBreak.Checked = true;
            }
        }
        #endregion
        #region 插入水平分页符(toolBarButtonHPageBreak_Click)
        /// <summary>
        /// 插入水平分页符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonHPageBreak_Click(object sender, EventArgs e)
        {
            // Toggles the break on the current row in the same way, but changes no button's
            // Checked state.
            int row = axCell2.GetCurrentRow();
            axCell2.SetRowPageBreak(row, axCell2.IsRowPageBreak(row) == 1 ? 0 : 1);
        }
        #endregion
        #region 显示分页符(toolBarButtonShowPageBreak_Click)
        /// <summary>
        /// 显示分页符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonShowPageBreak_Click(object sender, EventArgs e)
        {
            // ReDraw follows each change so the grid repaints with page breaks shown or hidden.
            if (buttonItemShowPageBreak.Checked)
            {
                axCell2.ShowPageBreak(0);
                axCell2.ReDraw();
                buttonItemShowPageBreak.Checked = false;
            }
            else
            {
                axCell2.ShowPageBreak(1);
                axCell2.ReDraw();
                buttonItemShowPageBreak.Checked = true;
            }
        }
        #endregion

        #region 插入列
        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonInsertCol_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currentsheet = axCell2.GetCurSheet();

            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Inserts as many columns as the selection is wide, starting at its left column. For
            // example, columns 3 to 5 selected insert 3 columns at column 3.
            axCell2.InsertCol(oldcol, (newcol - oldcol + 1), currentsheet);
        }
        #endregion
        #region 插入行
        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonInsertRow_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currentsheet = axCell2.GetCurSheet();

            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Inserts as many rows as the selection is tall, starting at its top row. For example,
            // rows 2 to 3 selected insert 2 rows at row 2.
            axCell2.InsertRow(oldrow, (newrow - oldrow + 1), currentsheet);
        }
        #endregion
        #region buttonAppendCol_Click(添加列)
        public void toolBarButtonAppendCol_Click(object sender, EventArgs e)
        {
            int startrow = 0;
            int startcol = 0;
            int endrow = 0;
            int endcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref startcol, ref startrow, ref endcol, ref endrow);

            int cols2 = axCell2.GetCols(currsheet);
            // Uses only the selection's width as the count and always inserts at position GetCols.
            // For example, GetCols of 10 with columns 2 to 3 selected inserts 2 columns at 10.
            axCell2.InsertCol(cols2, (endcol - startcol + 1), currsheet);
        }
        #endregion
        #region buttonAppendRow_Click(添加行)
        public void toolBarButtonAppendRow_Click(object sender, EventArgs e)
        {
            int startrow = 0;
            int startcol = 0;
            int endrow = 0;
            int endcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref startcol, ref startrow, ref endcol, ref endrow);

            int rows2 = axCell2.GetRows(currsheet);
            // Rows are added the same way, at position GetRows, as many as the selection is tall.
            axCell2.InsertRow(rows2, (endrow - startrow + 1), currsheet);
        }
        #endregion
        #region 删除列
        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonDeleteCol_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currentsheet = axCell2.GetCurSheet();

            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Deletes the selected columns, newcol - oldcol + 1 of them, starting at the left one.
            axCell2.DeleteCol(oldcol, (newcol - oldcol + 1), currentsheet);
        }
        #endregion
        #region 删除行
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonDeleteRow_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currentsheet = axCell2.GetCurSheet();

            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Deletes the selected rows, newrow - oldrow + 1 of them, starting at the top one.
            axCell2.DeleteRow(oldrow, (newrow - oldrow + 1), currentsheet);
        }
        #endregion

        #region 表格设置
        /// <summary>
        /// 表格设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSheetSize_Click(object sender, EventArgs e)
        {
            dialogSheetSize dialog = new dialogSheetSize();
            int currentsheet = axCell2.GetCurSheet();
            // The dialog shows each count minus one and writes back plus one. For example, GetCols
            // of 11 shows 10, and entering 20 sets 21 columns.
            dialog.numericUpDownCol.Value = axCell2.GetCols(currentsheet) - 1;
            dialog.numericUpDownRow.Value = axCell2.GetRows(currentsheet) - 1;
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                axCell2.SetCols((int.Parse(dialog.numericUpDownCol.Value.ToString())) + 1, currentsheet);
                axCell2.SetRows((int.Parse(dialog.numericUpDownRow.Value.ToString())) + 1, currentsheet);
            }
        }
        #endregion
        #region 行列数有误处理
        private void form_SheetSizeProcess(object Cell, SheetSizeEventArgs e)
        {
            // Applies the event's counts unchanged, rows first, to the current sheet. Unlike the
            // dialog handler, it adds no +1.
            int sheet = axCell2.GetCurSheet();
            axCell2.SetRows(e.Rows, sheet);
            axCell2.SetCols(e.Cols, sheet);
        }
        #endregion

        #region 单元格合并
        /// <summary>
        /// 单元格合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonMergeCell_Click(object sender, EventArgs e)
        {
            int currow = 0;
            int curcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref curcol, ref currow, ref newcol, ref newrow);
            // Merges the whole selection into one cell.
            axCell2.MergeCells(curcol, currow, newcol, newrow);
        }
        #endregion
        #region 撤消单元格合并
        /// <summary>
        /// 撤消单元格合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonUnMergeCell_Click(object sender, EventArgs e)
        {
            int currow = 0;
            int curcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref curcol, ref currow, ref newcol, ref newrow);
            int leftrol = 0;
            int toprow = 0;
            int rightcol = 0;
            int lowrow = 0;
            // For each selected cell, the merged block holding it is looked up and the whole block
            // is unmerged, so a block reaching outside the selection is split as well.
            for (int i = curcol; i <= newcol; i++)
            {
                for (int j = currow; j <= newrow; j++)
                {
                    axCell2.GetMergeRange(i, j, ref leftrol, ref toprow, ref rightcol, ref lowrow);
                    axCell2.UnmergeCells(leftrol, toprow, rightcol, lowrow);

                }
            }
        }
        #endregion
        #region 跨行合并
        /// <summary>
        /// 跨行合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonMergeRows_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Makes one merge per selected column across the selected rows. For example, columns 2
            // to 4 and rows 2 to 5 make three vertical merges.
            for (int i = oldcol; i <= newcol; i++)
            {
                axCell2.MergeCells(i, oldrow, i, newrow);
            }
        }
        #endregion
        #region 跨列合并
        /// <summary>
        /// 跨列合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonMergeCols_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Makes one merge per selected row across the selected columns. The same 2-4 by 2-5
            // selection makes four horizontal merges.
            for (int i = oldrow; i <= newrow; i++)
            {
                axCell2.MergeCells(oldcol, i, newcol, i);
            }
        }
        #endregion

        #region toolBarButtonCalculateAll_Click(计算当前表格)
        /// <summary>
        /// 计算当前表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonCalculateAll_Click(object sender, EventArgs e)
        {
            axCell2.CalculateAll();
            // The message is shown after CalculateAll returns, whatever the result.
            MessageBox.Show("计算所有单元格成功......", "系统提示",
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion
        #region 横向求和
        /// <summary>
        /// 横向求和
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSumH_Click(object sender, EventArgs e)
        {
            int idx = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // A one-column selection only shows a message, since no column is left to sum.
            if (oldcol == newcol)
            {
                MessageBox.Show("横向究竟没有进行任何操作就......", "系统提示",
               MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                // In each selected row, the last selected column receives the sum of the selected
                // columns to its left. For example, columns 2 to 5 on rows 2 to 4 put SUM over
                // columns 2 to 4 into column 5 of rows 2, 3 and 4.
                for (int i = oldrow; i <= newrow; i++)
                {
                    string ss = "=SUM(" + axCell2.CellToLabel(oldcol, i);
                    ss += ":" + axCell2.CellToLabel(newcol - 1, i) + ")";
                    axCell2.SetFormula(newcol, i, idx, ss);
                }
            }
            

        }
        #endregion
        #region 纵向求和
        /// <summary>
        /// 纵向求和
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSumV_Click(object sender, EventArgs e)
        {
            int idx = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // A one-row selection only shows a message, since no row is left to sum.
            if (oldrow == newrow)
            {
                MessageBox.Show("纵向究竟没有进行任何操作就......", "系统提示",
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // In each selected column, the last selected row receives the sum of the selected
                // rows above it. For example, rows 3 to 6 put SUM over rows 3 to 5 into row 6.
                for (int i = oldcol; i <= newcol; i++)
                {
                    string ss = "=SUM(" + axCell2.CellToLabel(i, oldrow);
                    ss += ":" + axCell2.CellToLabel(i, newrow - 1) + ")";
                    axCell2.SetFormula(i, newrow, idx, ss);
                }
            }
        }
        #endregion
        #region 单行列求和
        /// <summary>
        /// 单行列求和
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSum_Click(object sender, EventArgs e)
        {
            int idx = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Only a single-cell selection is rejected here. A selection of one row gets only the
            // row sum and one of one column only the column sum; any other shape gets both.
            if (oldrow == newrow && oldcol == newcol)
            {
                MessageBox.Show("单行列究竟没有进行任何操作就......", "系统提示",
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The oldcol != newcol test in the loop condition skips the row sums for a
                // one-column selection.
                for (int i = oldrow; oldcol != newcol && i <= newrow; i++)
                {
                    string ss = "=SUM(" + axCell2.CellToLabel(oldcol, i);
                    ss += ":" + axCell2.CellToLabel(newcol - 1, i) + ")";
                    axCell2.SetFormula(newcol, i, idx, ss);
                }

                // The oldrow != newrow test skips the column sums for a one-row selection. This
                // pass runs after the row pass, so it overwrites the bottom row's cells.
                for (int j = oldcol; oldrow != newrow && j <= newcol; j++)
                {
                    string ss = "=SUM(" + axCell2.CellToLabel(j, oldrow);
                    ss += ":" + axCell2.CellToLabel(j, newrow - 1) + ")";
                    axCell2.SetFormula(j, newrow, idx, ss);
                }

                // For columns 2 to 4 and rows 3 to 5, the cell at column 4, row 5 is written three
                // times: first by the row pass, then by the column pass, and last with SUM over
                // columns 2 to 3 and rows 3 to 4. Only that last formula remains.
                string str2 = "=SUM(" + axCell2.CellToLabel(oldcol, oldrow);
                str2 += ":" + axCell2.CellToLabel(newcol - 1, newrow - 1) + ")";
                if (oldrow != newrow && oldcol != newcol)
                    axCell2.SetFormula(newcol, newrow, idx, str2);
            }
        }
        #endregion
        #region 等于右边 toolBarButtonEqualNext_Click
        public void toolBarButtonEqualNext_Click(object sender, EventArgs e)
        {
            int startrow = 0;
            int startcol = 0;
            int endrow = 0;
            int endcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref startcol, ref startrow, ref endcol, ref endrow);
            // Each selected cell gets a formula pointing to the cell one column to its right.
            // Cells in the last selected column therefore point outside the selection.
            for (int i = startcol; i <= endcol; i++)
            {
                for (int j = startrow; j <= endrow; j++)
                {
                    axCell2.SetFormula(i, j, currsheet, "=" + axCell2.CellToLabel(i + 1, j));
                }
            }
        }
        #endregion
        #region toolBarButtonSum3D_Click(3D累加)
        /// <summary>
        /// 3D累加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonSum3D_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // With only one sheet, only the message is shown.
            if (axCell2.GetTotalSheets() != 1)
            {
                for (int i = oldrow; i <= newrow; i++)
                {
                    for (int j = oldcol; j <= newcol; j++)
                    {
                        string ss;
                        // On sheet index 0 the formula names the sheet count, and on any other
                        // sheet it names the current index. With 3 sheets, index 0 gives
                        // "=SUM(Sheet3#)" and index 2 gives "=SUM(Sheet2#)". Every selected cell
                        // gets the same formula.
                        if (axCell2.GetCurSheet() == 0)
                        {
                            ss = "=SUM(Sheet" + axCell2.GetTotalSheets().ToString() + "#)";
                            axCell2.SetFormula(j, i, axCell2.GetCurSheet(), ss);
                        }
                        else
                        {
                            ss = "=SUM(Sheet" + axCell2.GetCurSheet().ToString() + "#)";
                            axCell2.SetFormula(j, i, axCell2.GetCurSheet(), ss);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("不要拖我啦......", "系统提示",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
           
        }
        #endregion
        #region toolBarButtonReadOnly_Click(只读属性切换)
        /// <summary>
        /// 只读属性切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonReadOnly_Click(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            int currsheet = axCell2.GetCurSheet();
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Turning the flag on gives every selected cell input mode 5, and turning it off gives
            // mode 1. The direction comes from the button's Checked flag, not from the cells, so a
            // partly read-only selection is set wholly one way.
            if (!buttonItemReadOnly.Checked)
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        axCell2.SetCellInput(i, j, currsheet, 5);
                    }
                }
                buttonItemReadOnly.Checked = true;
            }
            else
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        axCell2.SetCellInput(i, j, currsheet, 1);
                    }
                }
                buttonItemReadOnly.Checked = false;
            }
            // Repaints the grid after all the input modes have changed.
            axCell2.ReDraw();

        }
        #endregion

        #region 确定工号
        #region Fill(依据此)
        /// <summary>
        /// Each Fill handler passes one power of two, from 1 through 64, to axCell2.Fill.
        /// toolBarButtonFill_Click passes 16, the same value as toolBarButton29_Click.
        /// </summary>
        public void toolBarButton25_Click(object sender, EventArgs e)
        {
            axCell2.Fill(1);
        }
        #endregion
        #region Fill(按综上所诉)
        public void toolBarButton26_Click(object sender, EventArgs e)
        {
            axCell2.Fill(2);
        }
        #endregion
        #region Fill(经评审判定)
        public void toolBarButton27_Click(object sender, EventArgs e)
        {
            axCell2.Fill(4);
        }
        #endregion
        #region Fill(依据此条款)
        public void toolBarButton28_Click(object sender, EventArgs e)
        {
            axCell2.Fill(8);
        }
        #endregion
        #region Fill(同时至少)
        /// <summary>
        /// Passes 16, the same value that toolBarButtonFill_Click sends further down.
        /// </summary>
        public void toolBarButton29_Click(object sender, EventArgs e)
        {
            axCell2.Fill(16);
        }
        #endregion
        #region Fill(按综上所诉)
        public void toolBarButton30_Click(object sender, EventArgs e)
        {
            axCell2.Fill(32);
        }
        #endregion
        #region Fill(企业不符合条件)
        public void toolBarButton31_Click(object sender, EventArgs e)
        {
            axCell2.Fill(64);
        }
        #endregion
        #endregion

        #region 清除单元格 工号
        /// <summary>
        /// 清除单元格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonFill_Click(object sender, EventArgs e)
        {
            //填充选中的区域
            axCell2.Fill(16);
        }
        #endregion

        #region 序列填充 位置：相等于右单元格值
        #region Fill(序列填充 位置：相等于右单元格值)
        public void toolBarButtonSerialFill_Click(object sender, EventArgs e)
        {
            // The fill-series dialog asks for its settings and applies them to the selection.
            axCell2.FillSerialDlg();
        }
        #endregion
        #endregion
        #region 插入图片(toolBarButtonImage_Click)
        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        public void toolBarButtonImage_Click(object sender, EventArgs e)
        {
            // The handler is attached before the dialog opens, so it runs while the dialog is
            // open. The using block disposes the form once ShowDialog returns.
            InsertImageForm form = new InsertImageForm();
            form.InsertImageProcess += new InsertImageHandler(form_InsertImageProcess);
            using (form) form.ShowDialog();
        }
        #endregion
        #region 插入图片事件处理函数
        //插入图片事件处理函数
        public void form_InsertImageProcess(InsertImageEventArgs e)
        {
            // The image is added before the style is checked, so it is registered in the grid in
            // either case.
            int nIndex = axCell2.AddImage(e.Image);
            string picname = Path.GetFileNameWithoutExtension(e.Image);

            int strcol = 0;
            int strrow = 0;
            int endcol = 0;
            int endrow = 0;
            // Only the top-left corner of the selection is used as the target cell.
            axCell2.GetSelectRange(ref strcol, ref strrow, ref endcol, ref endrow);

            int sheet = axCell2.GetCurSheet();
            #region 插入图片
            // The two checks on Style exclude each other. Style 5 places a floating image named
            // after the file name without extension, and any other value sets a cell image with
            // the event's style and alignments.
            if (e.Style != 5)
            {
                axCell2.SetCellImage(strcol, strrow, sheet, nIndex,
                    e.Style, e.Halign, e.Valign);
            }
            #endregion

            #region 浮动图片
            if (e.Style == 5)
            {
                axCell2.SetCellFloatImage(strcol, strrow, sheet, picname, nIndex);
            }
            #endregion
        }
        #endregion
        #region 插入超级连接图片(toolBarButtonHyperLink_Click)
        /// <summary>
        /// 插入超级连接图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonHyperLink_Click(object sender, EventArgs e)
        {
            // Opens the grid's own hyperlink dialog.
            axCell2.HyperlinkDlg();
        }
        #endregion
        #region 插入条形码图片(toolBarButtonCodeBar_Click)
        /// <summary>
        /// 插入条形码图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonCodeBar_Click(object sender, EventArgs e)
        {
            // Opens the grid's barcode wizard.
            axCell2.WzdBarCodeDlg();
        }
        #endregion

        #region 字体及大小
        #region BindingData(字体)
        /// <summary>
        /// 字体,字体大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingData1(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            int currsheet = axCell2.GetCurSheet();
            // The font index is looked up once from the selected name and then applied to every
            // selected cell. An item must be selected, because SelectedItem is read directly.
            int fontindex = axCell2.FindFontIndex(comboFontName.SelectedItem.ToString(), 1);

            for (int i = oldcol; i <= newcol; i++)
            {
                for (int j = oldrow; j <= newrow; j++)
                {
                    axCell2.SetCellFont(i, j, currsheet, fontindex);
                }
            }
        }
        #endregion
        #region BindingData(字体大小 小)
        /// <summary>
        /// 字体，字体大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingData2(object sender, EventArgs e)
        {
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            int currsheet = axCell2.GetCurSheet();
            // The size is parsed from the combo text. Text that is not a whole number, such as
            // "10.5", makes Convert.ToInt32 throw FormatException before any cell changes.
            int fontsize = System.Convert.ToInt32(comboFontSize.Text);
            for (int i = oldcol; i <= newcol; i++)
            {
                for (int j = oldrow; j <= newrow; j++)
                {
                    axCell2.SetCellFontSize(i, j, currsheet, fontsize);
                }
            }
        }
        #endregion
        #endregion

        #region 粗体toolBarButtonBold_Click(toolBarButtonItalic_Click(斜体))
        /// <summary>
        /// 粗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonBold_Click(object sender, EventArgs e)
        {
            int currsheet = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Bold is bit 2 of the font style. The bit is added only where it is clear and removed
            // only where it is set, so the other bits stay as they are. For example, italic style
            // 4 becomes 6 when bold is turned on and 4 again when turned off.
            if (!buttonItemBold.Checked)
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 2) != 2)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle + 2);
                        }
                    }
                }
                buttonItemBold.Checked = true;
            }
            else
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 2) == 2)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle - 2);
                        }
                    }
                }
                buttonItemBold.Checked = false;
            }
        }
        #endregion
        #region 斜体toolBarButtonItalic_Click(toolBarButtonItalic_Click(斜体))
        /// <summary>
        /// 斜体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonItalic_Click(object sender, EventArgs e)
        {
            int currsheet = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Italic is bit 4, toggled the same way as bold. For example, bold style 2 becomes 6
            // when italic is turned on.
            if (!buttonItemItalic.Checked)
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 4) != 4)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle + 4);
                        }
                    }
                }
                buttonItemItalic.Checked = true;
            }
            else
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 4) == 4)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle - 4);
                        }
                    }
                }
                buttonItemItalic.Checked = false;
            }

        }
        #endregion
        #region 下划线
        /// <summary>
        /// 下划线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonUnderLine_Click(object sender, EventArgs e)
        {

            int currsheet = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // Underline is bit 8, toggled the same way. For example, style 6 (bold and italic)
            // becomes 14 when underline is turned on and 6 again when turned off.
            if (!buttonItemUnderline.Checked)
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 8) != 8)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle + 8);
                        }
                    }
                }
                buttonItemUnderline.Checked = true;
            }
            else
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        int oldstyle = axCell2.GetCellFontStyle(i, j, currsheet);
                        if ((oldstyle & 8) == 8)
                        {
                            axCell2.SetCellFontStyle(i, j, currsheet, oldstyle - 8);
                        }
                    }
                }
                buttonItemUnderline.Checked = false;
            }

        }
        #endregion
        #region 背景色，前景色
        /// <summary>
        /// 背景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonBackColor_Click(object sender, EventArgs e)
        {
            int currsheet = axCell2.GetCurSheet();

            // The colour dialog comes first. Cancelling returns before the selection is read.
            ColorDialog dlg = new ColorDialog();
            dlg.AllowFullOpen = true;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            for (int i = oldcol; i <= newcol; i++)
            {
                for (int j = oldrow; j <= newrow; j++)
                {
                    // FindColorIndex gets the same packed colour for each cell. A result of -1
                    // leaves the cell's background as it was.
                    int colorIndex = axCell2.FindColorIndex(GetRGBFromColor(dlg.Color), 1);
                    if (colorIndex != -1)
                        axCell2.SetCellBackColor(i, j, currsheet, colorIndex);
                }
            }
        }

        /// <summary>
        /// 获得RGB格式颜色
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public int GetRGBFromColor(Color color)
        {
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            // Packs the colour as 0x00BBGGRR, with red in the low byte. For example, R=255, G=128,
            // B=0 gives ((0 << 8 | 128) << 8) | 255 = 33023.
            return (((((b & 0xff) << 8)) | (g & 0xff)) << 8) | (r & 0xff);
        }

        public int GetRGBFromIndex(int r, int g, int b)
        {
            // Same packing from separate values. The & 0xff masks keep only the low 8 bits, so a
            // component of 256 becomes 0.
            return (((((b & 0xff) << 8)) | (g & 0xff)) << 8) | (r & 0xff);
        }
        #endregion

        #region toolBarButtonForeColor_Click(前景色)
        /// <summary>
        /// 前景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonForeColor_Click(object sender, EventArgs e)
        {
            int currsheet = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            // Unlike the background handler, the selection is read before the colour dialog opens.
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            ColorDialog dlg = new ColorDialog();
            dlg.AllowFullOpen = true;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            for (int i = oldcol; i <= newcol; i++)
            {
                for (int j = oldrow; j <= newrow; j++)
                {
                    // Same lookup as for the background. A result of -1 leaves the cell's text
                    // colour as it was.
                    int colorIndex = axCell2.FindColorIndex(GetRGBFromColor(dlg.Color), 1);
                    if (colorIndex != -1)
                        axCell2.SetCellTextColor(i, j, currsheet, colorIndex);
                }
            }
        }
        #endregion
        #region toolBarButtonWordWrap_Click(自动换行)
        /// <summary>
        /// 自动换行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBarButtonWordWrap_Click(object sender, EventArgs e)
        {
            int currsheet = axCell2.GetCurSheet();
            int oldrow = 0;
            int oldcol = 0;
            int newrow = 0;
            int newcol = 0;
            axCell2.GetSelectRange(ref oldcol, ref oldrow, ref newcol, ref newrow);
            // The Checked flag decides the direction. Text style 2 is set on every selected cell
            // when turning on and style 1 when turning off.
            if (!buttonItemWordWrap.Checked)
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        axCell2.SetCellTextStyle(i, j, currsheet, 2);
                    }
                }
                buttonItemWordWrap.Checked = true;
            }
            else
            {
                for (int i = oldcol; i <= newcol; i++)
                {
                    for (int j = oldrow; j <= newrow; j++)
                    {
                        axCell2.SetCellTextStyle(i, j, currsheet, 1);
                    }
                }
                buttonItemWordWrap.Checked = false;
            }
        }
        #endregion
    }
}
