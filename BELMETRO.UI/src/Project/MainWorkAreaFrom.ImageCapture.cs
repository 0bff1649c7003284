/*
 * Connects the spreadsheet grid control axCell2 to image insertion, UI style switching, tree
 * expand and collapse, cell clearing and drop-list filling on the main work area form. The image
 * handlers share one sizing step. The current cell, or its whole merged block, gives a width and
 * height. These become a rectangle anchored at this form's center and go to the CAD form, to the
 * shared capture form, or to a blank bitmap opened in mspaint. Results go to
 * form_InsertImageProcess, either through an InsertImageProcess event or, for mspaint, through the
 * process Exited event and form_InsertImageSuccess, which reads template\1.bmp back. The style
 * handlers load a layout XML, check one of three style buttons, store a UI level in SystemFlag and
 * in system.ini, then raise ChangeLayout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using AxCELL50Lib;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.Model;
using System.Runtime.InteropServices;
using CaptureImageTool;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
         #region[图像插入成功退出程序]
        /// <summary>
        /// Runs when the drawing process exits. The edited canvas is inserted only if it exists,
        /// and is removed afterwards.
        /// </summary>
        private void form_InsertImageSuccess(object sender, EventArgs e)
        {
            // The path is the same template\1.bmp that buttonItemPaintPicture_Click and
            // toolStripMenuItemShotPicture_Click1 write before starting mspaint, so whatever was
            // saved in the paint program is what reaches form_InsertImageProcess.
            InsertImageEventArgs args;
            args = new InsertImageEventArgs(2, 2, 1, FileHelper.startupPath + "\\template\\1.bmp");
            if (File.Exists(FileHelper.startupPath + "\\template\\1.bmp")) form_InsertImageProcess(args);
            FileHelper.DeleteFile(FileHelper.startupPath + "\\template\\1.bmp");
        }
        #endregion
        #region[截图专用事件]
        /// <summary>
        /// 截图专用事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolStripMenuItemInsertCAD_Click(object sender, EventArgs e)
        {
            // Unregistered installs return here, so no CAD form is created.
            if (!SystemReg.GetIsReg()) return;
            //添加cad
            int nCurrCol = axCell2.GetCurrentCol();
            int nCurrRow = axCell2.GetCurrentRow();
            int nCurSheet = axCell2.GetCurSheet();
            int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
            int width = 0, height = 0;
            // A return of 0 from GetMergeRange is treated as an unmerged cell, so only its own
            // column width and row height are read. Otherwise the ref parameters hold the first
            // and last columns and rows of the merged block.
            if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2, ref nMerRow2) == 0)
            {
                width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
            }
            else
            {
                // The merged case sums every row and column of the block, ends included, starting
                // from the zero totals set above. For example, rows 3 to 5 give 5 - 3 + 1 = 3
                // passes adding the heights of rows 3, 4 and 5, and columns 2 to 3 add two widths.
                for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++) height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++) width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
            }
            // Width and Height here are this form's own size, so the rectangle starts at the
            // form's center and carries the cell block's size as returned by the grid control.
            Rectangle rectSelect = new Rectangle(Width / 2, Height / 2, width, height);

            // A fresh CAD form is built on each click and shown modally. The handler is attached
            // only to this instance, and the using block disposes it after ShowDialog returns.
            CADControlFrm frm = new CADControlFrm();
            frm.SelectRectanle = rectSelect;
            frm.InsertImageProcess += new InsertImageHandler(form_InsertImageProcess);
            using (frm) frm.ShowDialog();
        }
        /// <summary>
        /// 截图专用，默认启动专用截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolStripMenuItemShotPicture_Click(object sender, EventArgs e)
        {
            if (!SystemReg.GetIsReg()) return;
            //添加cad
            int nCurrCol = axCell2.GetCurrentCol();
            int nCurrRow = axCell2.GetCurrentRow();
            int nCurSheet = axCell2.GetCurSheet();
            int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
            int width = 0, height = 0;
            if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2, ref nMerRow2) == 0)
            {
                width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
            }
            else
            {
                for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++) height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++) width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
            }
            Rectangle rectSelect = new Rectangle(Width / 2, Height / 2, width, height);
            // captureImageForm is one instance kept in a field and reused across clicks. It is
            // rebuilt only when it is absent or already disposed, for example after the user
            // closed it.
            if (captureImageForm == null || captureImageForm.IsDisposed) captureImageForm = new CaptureImageFrm();
            // Removing before adding keeps exactly one subscription of each handler however many
            // times the menu is clicked. Removing a handler that is not attached does nothing, so
            // the first click behaves the same.
            captureImageForm.InsertImageProcess -= new InsertImageHandler(form_InsertImageProcess);
            captureImageForm.GetSelectRectangle -= new ProjectEventHandler(frm18_GetSelectRectangle);
            captureImageForm.InsertImageProcess += new InsertImageHandler(form_InsertImageProcess);
            captureImageForm.GetSelectRectangle +=new ProjectEventHandler(frm18_GetSelectRectangle);
            // The rectangle is pushed now. Later the form can ask for a fresh one through
            // GetSelectRectangle, which runs frm18_GetSelectRectangle.
            captureImageForm.SelectRectanle = rectSelect;
            // Show is modeless, so this handler returns while capture goes on. Owner is set right
            // after, which keeps the capture window above this form.
            captureImageForm.Show();
            captureImageForm.Owner = this;
        }
        /// <summary>
        /// Recomputes the target rectangle from the current cell whenever the capture form asks for
        /// it. It only updates captureImageForm when captureImageForm exists.
        /// </summary>
        void frm18_GetSelectRectangle(object sender, EventArgs e)
        {
            // This uses the same sizing rule as the click handlers, so the capture form gets the
            // cell that is current when it asks, not the one that was current when it opened.
            if (!SystemReg.GetIsReg()) return;
            int nCurrCol = axCell2.GetCurrentCol();
            int nCurrRow = axCell2.GetCurrentRow();
            int nCurSheet = axCell2.GetCurSheet();
            int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
            int width = 0, height = 0;
            if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2, ref nMerRow2) == 0)
            {
                width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
            }
            else
            {
                for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++) height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++) width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
            }
            Rectangle rectSelect = new Rectangle(Width / 2, Height / 2, width, height);
            if (captureImageForm != null) captureImageForm.SelectRectanle = rectSelect;
        }
        /// <summary>
        /// Builds a white canvas the size of the current cell or merged block, opens it in mspaint
        /// embedded in this form, and inserts the saved result when mspaint exits. The steps match
        /// buttonItemPaintPicture_Click, except that the Exited handler is wrapped in a lambda
        /// here.
        /// </summary>
        void toolStripMenuItemShotPicture_Click1(object sender, EventArgs e)
        {
            if (SystemReg.GetIsReg())
            {
                try
                {
                    //添加cad
                    int nCurrCol = axCell2.GetCurrentCol();
                    int nCurrRow = axCell2.GetCurrentRow();
                    int nCurSheet = axCell2.GetCurSheet();
                    int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
                    int width = 0, height = 0;
                    if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2,
                                              ref nMerRow2) == 0)
                    {
                        width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                        height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
                    }
                    else
                    {
                        for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++)
                            height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                        for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++)
                            width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
                    }
                    //先确定图片底框名称，后删除画布，填充底色
                    Bitmap bitmap = new Bitmap(width, height);
                    // If the cell size came back as zero, the Bitmap constructor above has already
                    // thrown ArgumentException, which the catch below shows in a message box.
                    Graphics graphics = Graphics.FromImage(bitmap);
                    graphics.Clear(Color.White);
                    graphics.DrawImage(bitmap, 0, 0);
                    // The canvas is saved as BMP to the template folder, the file
                    // form_InsertImageSuccess later checks, inserts and deletes. Each run
                    // overwrites it.
                    bitmap.Save(FileHelper.startupPath + "\\template\\1.bmp", System.Drawing.Imaging.ImageFormat.Bmp);

                    //=====第二段
                    Process process_win = Process.Start("mspaint", FileHelper.startupPath + "\\template\\1.Bmp");
                    // Process.Start can return null when it starts no new process, so both blocks
                    // below are guarded.
                    if (process_win != null)
                    {

                        process_win.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                        // Gives mspaint up to 1000 ms to reach its message loop before
                        // MainWindowHandle is read and re-parented into this form by SetParent.
                        process_win.WaitForInputIdle(1000);
                        SetParent(process_win.MainWindowHandle, this.Handle);
                        ShowWindow(process_win.MainWindowHandle, 3);
                    }
                    //=====第三段
                    if (process_win != null)
                    {
                        // SynchronizingObject makes Exited run on this form's UI thread, and
                        // EnableRaisingEvents must be true or Exited is not raised at all.
                        process_win.SynchronizingObject = this;
                        process_win.EnableRaisingEvents = true;
                        // The lambda only forwards to form_InsertImageSuccess;
                        // buttonItemPaintPicture_Click subscribes the same method directly.
                        process_win.Exited += (object sender1, EventArgs e1) => form_InsertImageSuccess(sender1, e1);
                    }
                }
                catch (ArgumentException e1)
                {
                    // Only ArgumentException is handled here; any other exception from the grid,
                    // the file system or Process.Start propagates to the caller.
                    MessageBox.Show(e1.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region[风格等项目事件]
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemStandarStyle_Click(object sender, EventArgs e)
        {
            // When the layout file is missing, nothing changes, not even the button checks.
            if (File.Exists(FileHelper.startupPath + "\\template\\初始风格.xml") == true)
            {
                dotNetBarManager.LoadLayout(FileHelper.startupPath + "\\template\\初始风格.xml");
                // The three style buttons act as a radio group: each style handler checks its own
                // button and clears the other two.
                buttonItemStandardStyle.Checked = true;
                buttonItemTidyStyle.Checked = false;
                buttonItemNewStyle.Checked = false;

                // The level is set before ChangeLayout is called, because ChangeLayout receives the value read back
                // through GetUiLevel.
                SystemFlag.SetUiLevel("标准级");
                SaveStartupPathFile("标准级");
                
                // ChangeLayout is called only when it has a target.
                if (ChangeLayout != null) ChangeLayout((SystemFlag.GetUiLevel()));

            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemStrendStyle_Click(object sender, EventArgs e)
        {
            if (File.Exists(FileHelper.startupPath + "\\template\\整洁风格.xml") == true)
            {
                dotNetBarManager.LoadLayout(FileHelper.startupPath + "\\template\\整洁风格.xml");
                buttonItemTidyStyle.Checked = true;
                buttonItemNewStyle.Checked = false;
                // Here the checks are set in a different order than in the standard style, but the
                // end state is the same: only buttonItemTidyStyle is checked.
                SystemFlag.SetUiLevel("专业级");
                SaveStartupPathFile("专业级");
                buttonItemStandardStyle.Checked = false;
                if (ChangeLayout != null) ChangeLayout((SystemFlag.GetUiLevel()));
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemSwicthStyle_Click(object sender, EventArgs e)
        {                                                            
            if (File.Exists(FileHelper.startupPath+ "\\template\\新式风格.xml") == true)
            {
                dotNetBarManager.LoadLayout(FileHelper.startupPath + "\\template\\新式风格.xml");
                buttonItemNewStyle.Checked = true;
                buttonItemTidyStyle.Checked = false;
                buttonItemStandardStyle.Checked = false;
                // Each style maps to one level string, which SaveStartupPathFile also writes into
                // system.ini.
                SystemFlag.SetUiLevel("定额管理级");
                SaveStartupPathFile("定额管理级");
                if (ChangeLayout != null) ChangeLayout((SystemFlag.GetUiLevel()));
            }
        }
        /// <summary>
        /// Rewrites line index 4 of system\system.ini, the fifth line, with the chosen level,
        /// leaving every other line as it was read.
        /// </summary>
        private void SaveStartupPathFile(string xmlConfig)
        {
            // Unregistered installs keep system.ini untouched, even though the caller has already
            // changed the layout and the SystemFlag level.
            if (SystemReg.GetIsReg())
            {
                //先读取，再更改，然后重新写入，这样可以保证信息不更改
                string pathStr = FileHelper.startupPath + "\\system\\system.ini";
                if (File.Exists(pathStr))
                {
                    // Reading and writing both use Encoding.Default, so the lines are written back
                    // with the encoding they were read with.
                    string[] systemStr = File.ReadAllLines(pathStr, Encoding.Default);
                    // Only i == 4 is acted on, so a file with fewer than five lines is left as is.
                    // A fifth line without '=' is also left unchanged.
                    for (int i = 0; i < systemStr.Length; i++)
                    {
                        if (i == 4) //细分级信息保存位置是在这一行
                        {
                            string[] str01 = systemStr[i].Split('=');
                            if (str01.Length > 1)
                            {
                                // Only a line whose key before '=' is exactly xml工程名称 is
                                // rewritten; any other key stops the loop without writing.
                                if (str01[0] != "xml工程名称")
                                {
                                    break;
                                }
                                else //只有选择了xml信息才会结下去，不然不能退出
                                {
                                    // For example, SaveStartupPathFile("专业级") turns that line into
                                    // xml工程名称=专业级标准样式. Everything after the original '=' is
                                    // discarded, including any further '=' parts.
                                    string pinter = "xml工程名称=" + xmlConfig + "标准样式";//这个等级构造是为了不同的模式都兼容信息
                                    systemStr.SetValue(pinter, 4); //由于C#是从0开始的
                                    // The whole file is written back in one call, with the other
                                    // lines unchanged.
                                    File.WriteAllLines(pathStr, systemStr, Encoding.Default);
                                    break;
                                }
                            }
                        }
                    }
                }      
            }
        }
        /// <summary>
        /// 保存当前布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonItemSaveLayout_Click(object sender, EventArgs e)
        {
            // Saves to Office.xml, which none of the three style handlers loads, so saving here
            // does not overwrite a preset style file.
            dotNetBarManager.SaveLayout(FileHelper.startupPath + "\\template\\Office.xml");
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemPageSet_Click(object sender, EventArgs e)
        { 
            axCell2.PrintPageSetup();  //打印设置
        }
        /// <summary>
        /// 去除文件密码后重新打开，并切换分隔条显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemClearPassword_Click(object sender, EventArgs e)
        {
            // The password is cleared, the workbook is saved to a fixed file in the template
            // folder, and that file is reopened with an empty password. After this the grid has
            // that template-folder file open.
            axCell2.SetFilePassword("");
            axCell2.SaveFile(FileHelper.startupPath + "\\template\\" + "密码文件.cel", 1);
            axCell2.OpenFile(FileHelper.startupPath + "\\template\\" + "密码文件.cel", "");

            // In both branches Frm1_Layout runs while splitterAutoFill is still visible.
            if (splitterAutoFill.Visible == false)
            {
                splitterAutoFill.Visible = true;
                Frm1_Layout(this, e);
            }
            else
            {
                Frm1_Layout(this, e);
                splitterAutoFill.Visible = false;
            }
        }  
        #endregion
        #region[图像处理按钮]
        /// <summary>
        /// Forwards to toolBarButtonImage_Click, passing null for the EventArgs.
        /// </summary>
        private void buttonItemInsertImage_Click(object sender, EventArgs e)
        {
            toolBarButtonImage_Click(sender, null);
        }
        /// <summary>
        /// Ribbon counterpart of toolStripMenuItemInsertCAD_Click with identical steps; a change to
        /// the sizing or to the CAD form setup has to be made in both.
        /// </summary>
        private void buttonItemInsertCAD_Click(object sender, EventArgs e)
        {
            if (!SystemReg.GetIsReg()) return;
            int nCurrCol = axCell2.GetCurrentCol();
            int nCurrRow = axCell2.GetCurrentRow();
            int nCurSheet = axCell2.GetCurSheet();
            int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
            int width = 0, height = 0;
            if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2, ref nMerRow2) == 0)
            {
                width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
            }
            else
            {
                for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++) height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++) width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
            }
            Rectangle rectSelect = new Rectangle(Width / 2, Height / 2, width, height);

            CADControlFrm frm = new CADControlFrm();
            frm.SelectRectanle = rectSelect;
            frm.InsertImageProcess += new InsertImageHandler(form_InsertImageProcess);
            using (frm) frm.ShowDialog();
        }
        /// <summary>
        /// Ribbon counterpart of toolStripMenuItemShotPicture_Click. Both share the
        /// captureImageForm field, so opening from either entry point reuses the same window and
        /// keeps one subscription per handler.
        /// </summary>
        private void buttonItemShotPicture_Click(object sender, EventArgs e)
        {
            if (!SystemReg.GetIsReg()) return;
            int nCurrCol = axCell2.GetCurrentCol();
            int nCurrRow = axCell2.GetCurrentRow();
            int nCurSheet = axCell2.GetCurSheet();
            int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
            int width = 0, height = 0;
            if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2, ref nMerRow2) == 0)
            {
                width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
            }
            else
            {
                for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++) height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++) width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
            }
            Rectangle rectSelect = new Rectangle(Width / 2, Height / 2, width, height);
            if (captureImageForm == null || captureImageForm.IsDisposed) captureImageForm = new CaptureImageFrm();
            captureImageForm.InsertImageProcess -= new InsertImageHandler(form_InsertImageProcess);
            captureImageForm.GetSelectRectangle -= new ProjectEventHandler(frm18_GetSelectRectangle);
            captureImageForm.InsertImageProcess += new InsertImageHandler(form_InsertImageProcess);
            captureImageForm.GetSelectRectangle += new ProjectEventHandler(frm18_GetSelectRectangle);
            captureImageForm.SelectRectanle = rectSelect;
            captureImageForm.Show();
            captureImageForm.Owner = this;
        }
        /// <summary>
        /// Ribbon counterpart of toolStripMenuItemShotPicture_Click1: white canvas, embedded
        /// mspaint, insertion on exit, and ArgumentException shown in a message box.
        /// </summary>
        private void buttonItemPaintPicture_Click(object sender, EventArgs e)
        {
            if (SystemReg.GetIsReg())
            {
                try
                {
                    int nCurrCol = axCell2.GetCurrentCol();
                    int nCurrRow = axCell2.GetCurrentRow();
                    int nCurSheet = axCell2.GetCurSheet();
                    int nMerCol1 = 0, nMerCol2 = 0, nMerRow1 = 0, nMerRow2 = 0;
                    int width = 0, height = 0;
                    if (axCell2.GetMergeRange(nCurrCol, nCurrRow, ref nMerCol1, ref nMerRow1, ref nMerCol2,
                                              ref nMerRow2) == 0)
                    {
                        width = axCell2.GetColWidth(1, nCurrCol, nCurSheet);
                        height = axCell2.GetRowHeight(1, nCurrRow, nCurSheet);
                    }
                    else
                    {
                        for (int i = 0; i < nMerRow2 - nMerRow1 + 1; i++)
                            height += axCell2.GetRowHeight(1, nMerRow1 + i, nCurSheet);
                        for (int j = 0; j < nMerCol2 - nMerCol1 + 1; j++)
                            width += axCell2.GetColWidth(1, nMerCol1 + j, nCurSheet);
                    }
                    //生成白色底图
                    Bitmap bitmap = new Bitmap(width, height);
                    Graphics graphics = Graphics.FromImage(bitmap);
                    graphics.Clear(Color.White);
                    graphics.DrawImage(bitmap, 0, 0);
                    bitmap.Save(FileHelper.startupPath + "\\template\\1.bmp", System.Drawing.Imaging.ImageFormat.Bmp);

                    //打开画图程序并嵌入本窗体
                    Process process_win = Process.Start("mspaint", FileHelper.startupPath + "\\template\\1.Bmp");
                    if (process_win != null)
                    {
                        process_win.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                        process_win.WaitForInputIdle(1000);
                        SetParent(process_win.MainWindowHandle, this.Handle);
                        ShowWindow(process_win.MainWindowHandle, 3);
                    }
                    //画图程序退出后插入图片
                    if (process_win != null)
                    {
                        process_win.SynchronizingObject = this;
                        process_win.EnableRaisingEvents = true;
                        // Subscribed after the window is embedded; form_InsertImageSuccess is what
                        // finally reads template\1.bmp back and inserts it.
                        process_win.Exited += new EventHandler(form_InsertImageSuccess);
                    }
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region[树展开折叠]
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonItemExpland_Click(object sender, EventArgs e)
        {
            // Does nothing without a selected file. Template files use treeTemplateFiles and all other files use
            // treeProjectFiles. With no selected node, the whole tree is expanded.
            if (MainModel.ProjectFileSelect != null)
            { 
                if (MainModel.ProjectFileSelect is BELMETRO.Model.TX_TemplateFile)
                {
                    if (treeTemplateFiles.SelectedNode == null) treeTemplateFiles.ExpandAll();
                    else treeTemplateFiles.SelectedNode.ExpandAll();
                }
                else
                {
                    if (treeProjectFiles.SelectedNode == null) treeProjectFiles.ExpandAll();
                    else treeProjectFiles.SelectedNode.ExpandAll();
                }

            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonItemCollopad_Click(object sender, EventArgs e)
        {
            // Mirrors buttonItemExpland_Click. With no selected node the whole tree collapses;
            // otherwise Collapse is called on the selected node alone, where expansion uses
            // ExpandAll on it.
            if (MainModel.ProjectFileSelect != null)
            {
                if (MainModel.ProjectFileSelect is BELMETRO.Model.TX_TemplateFile)
                {
                    if (treeTemplateFiles.SelectedNode == null) treeTemplateFiles.CollapseAll();
                    else treeTemplateFiles.SelectedNode.Collapse();
                }
                else
                {
                    if (treeProjectFiles.SelectedNode == null) treeProjectFiles.CollapseAll();
                    else treeProjectFiles.SelectedNode.Collapse();
                }

            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void remove_cel_Click(object sender, EventArgs e)
        {
            // Unregistered installs return with nothing changed. Otherwise the handler removes the
            // saved detail record behind the current cell, resets the background of the selected
            // range, and reloads the basic-info tree.
            if (SystemReg.GetIsReg())
            {
                // file is null when the selection is not a TX_ProjectFile, for example a template
                // file. The record lookup still runs, but nothing is deleted.
                BELMETRO.Model.TX_ProjectFile file = MainModel.ProjectFileSelect as BELMETRO.Model.TX_ProjectFile;

                int nCurrCol = axCell2.GetCurrentCol();
                int nCurrRow = axCell2.GetCurrentRow();
                int nCurSheet = axCell2.GetCurSheet();

                axCell2.SetCellEnableEdit(nCurrCol, nCurrRow, nCurSheet, 1);

                //清空报表日志内容
                BELMETRO.Model.TX_ProjectFileDetail ProjectDetailClass = new BELMETRO.Model.TX_ProjectFileDetail();
                ProjectDetailClass.Position = axCell2.CellToLabelEx(nCurSheet, nCurrCol, nCurrRow);
                if (file != null) ProjectDetailClass.ProjectFileGuid = file.Guid;

                // Loads every detail record of the file in one query, with single quotes in the
                // filter value doubled, then matches positions in memory.
                List<BELMETRO.Model.TX_ProjectFileDetail> listdetail = ProjectDetailBll.GetModelList("ProjectFileGuid='" + ("" + ProjectDetailClass.ProjectFileGuid).Replace("'", "''") + "'");
                BELMETRO.Model.TX_ProjectFileDetail detail;
                // Position is tried in three formats in turn, stopping at the first match: the
                // CellToLabelEx label with sheet, the plain CellToLabel label, then sheet, column
                // and row joined by char 1. For example, sheet 0, column 3, row 5 gives "0" +
                // (char)1 + "3" + (char)1 + "5".
                detail = listdetail.Find(x => (x.Position == ProjectDetailClass.Position)); //先找空间字符 
                if (detail == null) //如果没有找到空间，则在去找单元格标号信息
                {
                    ProjectDetailClass.Position = axCell2.CellToLabel(nCurrCol, nCurrRow);
                    detail = listdetail.Find(x => (x.Position == ProjectDetailClass.Position));
                }
                if (detail == null) //如果还没有找到单元格，则直接查询电子表信息
                {
                    ProjectDetailClass.Position = nCurSheet.ToString() + (char)1 + nCurrCol.ToString() + (char)1 +
                                                  nCurrRow.ToString();
                    detail = listdetail.Find(x => (x.Position == ProjectDetailClass.Position));
                }
                // Deletes by Id only when both a project file and a matching record exist.
                if (file != null && detail != null) ProjectDetailBll.Delete(detail.Id);

                int n1 = 0, n2 = 0, n3 = 0, n4 = 0;
                // Both loops below include their end values, so a selection whose start equals its
                // end still resets one cell.
                axCell2.GetSelectRange(ref n1, ref n2, ref n3, ref n4);

                for (int i = n1; i <= n3; i++)
                {
                    for (int j = n2; j <= n4; j++)
                    {
                        axCell2.SetCellBackColor(i, j, nCurSheet, -1); //设置背景色为白色
                    }
                }
                //改变树状视图
                treeBasicInfo.SelectedIndexChanged -= new EventHandler(comboEdit_SelectedIndexChanged);
                // The handler is detached around this programmatic selection so that choosing
                // nodeBasicInfoNone does not run comboEdit_SelectedIndexChanged, then reattached.
                treeBasicInfo.SelectedNode = nodeBasicInfoNone;
                treeBasicInfo.SelectedIndexChanged += new EventHandler(comboEdit_SelectedIndexChanged);
                RefreshBasicInfos(projectBasicInfoBll.GetModelList(""), null, null);
            }
        }
        #endregion

        #region[下拉单元格]
        /// <summary>
        /// 在所有下拉单元格中有多项选择的，选择其中第一项作为内容
        /// </summary>
        /// <param name="m_pcell"></param>
        private void DroplistAutoFill(AxCell m_pcell)
        {
            if (!SystemReg.GetIsReg()) return;
            // The loops run from 1 to count - 1 on both axes. With 10 columns and 20 rows, the
            // cells visited are columns 1 to 9 and rows 1 to 19.
            int nRow = m_pcell.GetRows(m_pcell.GetCurSheet()) - 1;
            int nCol = m_pcell.GetCols(m_pcell.GetCurSheet()) - 1;
            int sheet = m_pcell.GetCurSheet();
            for (int i = 1; i <= nCol; i++)
                for (int j = 1; j <= nRow; j++)
                {
                    int nType = m_pcell.GetCellType(i, j, sheet);
                    // Cell type 3 is the only type handled; its drop-list item string holds the
                    // options separated by CRLF.
                    if (nType == 3)
                    {
                        string value = m_pcell.GetDroplistCellItemString(i, j, sheet);
                        if (value.Length > 0)
                        {
                            // Empty entries are dropped, so an item string of CRLF, "A", CRLF, "B"
                            // still yields "A" as the value written by S.
                            string[] strTemp = value.Split(new string[] {"\r\n"},
                                                           StringSplitOptions.RemoveEmptyEntries);
                            {
                                m_pcell.S(i, j, sheet, strTemp[0]);
                            }
                        }
                    }
                }
            // SaveEdit and Refresh run once after the whole sweep, not per cell.
            m_pcell.SaveEdit();
            m_pcell.Refresh();
        }
        #endregion

        /// <summary>
        /// 设置智能填写
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setAutoFillProcess(object sender, EventArgs e)
        {
            //单击设置智能填重走一次AutoFillContent展示一遍所有的单元格
            AutoFillConfigFrm frm = new AutoFillConfigFrm();
            // The config form passes its settings back through LoadAutoFillConfig, and
            // frm_LoadAutoFillConfig hands them to AutoFillContent. The form is disposed when
            // ShowDialog returns.
            frm.LoadAutoFillConfig += new AutoFillEventHandler(frm_LoadAutoFillConfig);
            using (frm) frm.ShowDialog();
        }
        void frm_LoadAutoFillConfig(object sender, AutoFillEventArgs e)
        {
            // Forwards only e.AFC; the sender is ignored.
            AutoFillContent(e.AFC);
        }
    }
}
