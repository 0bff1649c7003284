/*
 * Prints a list of project files one after another from a small progress dialog. When the form is
 * shown it subscribes its own handler to PrintProcess, and InitForm walks the list on the UI
 * thread. InitForm raises the event with a 1-based file position once per FileSize and calls
 * Application.DoEvents between files so Cancel can be clicked. The handler either loads stored
 * spreadsheet content into a hidden AxCell, created in the Load handler, and prints each sheet, or
 * writes a design file to disk and passes it to the shell's print verb. Closing or cancelling
 * removes the handler, so any remaining loop iterations only update the labels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using AxCELL50Lib;
using BELMETRO.BLL;
using BELMETRO.Model;
using System;
using System.Windows.Forms;
using BELMETRO.Common;
using DevComponents.DotNetBar;

namespace BELMETRO.UI
{
    public class BatchPrintForm : StandardForm
    {
        private IContainer components = null;
        private Button btnCancel;
        private LabelX lblMessage;
        private LabelX lblFileCount;

        /// <summary>
        /// Used only to save a TX_ProjectFile whose FilePath was rewritten after its stored content
        /// was written to the local Doc folder.
        /// </summary>
        public BELMETRO.BLL.TX_ProjectFile ProjectBll = new BELMETRO.BLL.TX_ProjectFile();
        /// <summary>
        /// Loads stored file content by Guid and ProjectId, for both the spreadsheet path and the
        /// design-file path.
        /// </summary>
        public BELMETRO.BLL.TX_ProjectFileContent projectContentBll = new BELMETRO.BLL.TX_ProjectFileContent();
        readonly List<BELMETRO.Model.TX_ProjectFile> mFileList;
        /// <summary>
        /// Null until the Load handler creates it; BatchPrintForm_PrintProcess and
        /// PrintCurrentSheet rely on Load having run first.
        /// </summary>
        AxCell cell = null;
        Thread mThread;
        bool IsMannual;
        public delegate void SetLabelCallback(string text);

        /// <summary>
        /// Raised by InitForm with the 1-based position of the current file in mFileList; Shown
        /// subscribes BatchPrintForm_PrintProcess, and cancel and close unsubscribe it.
        /// </summary>
        public event BatchPrintProcess PrintProcess;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.lblMessage = new LabelX();
            this.lblFileCount = new LabelX();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(169, 95);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblMessage.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblMessage.ForeColor = Color.Black;
            this.lblMessage.Location = new Point(1, 29);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(410, 20);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.TextAlignment = StringAlignment.Center;
            // 
            // lblFileCount
            // 
            this.lblFileCount.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblFileCount.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblFileCount.ForeColor = Color.Black;
            this.lblFileCount.Location = new Point(3, 55);
            this.lblFileCount.Name = "lblFileCount";
            this.lblFileCount.Size = new Size(406, 20);
            this.lblFileCount.TabIndex = 4;
            this.lblFileCount.TextAlignment = StringAlignment.Center;
            // 
            // BatchPrintForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(425, 146);
            this.Controls.Add(this.lblFileCount);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.Name = "BatchPrintForm";
            this.Text = "批量打印";
            this.Load += new EventHandler(this.axCell1_Enter);
            this.Shown += new EventHandler(this.BatchPrintForm_Shown);
            this.FormClosed += new FormClosedEventHandler(this.BatchPrintForm_FormClosed);
            this.ResumeLayout(false);
        }

        public BatchPrintForm(List<BELMETRO.Model.TX_ProjectFile> fileList)
        {
            // The caller's list instance is kept, so FilePath changes made while printing show up
            // on the caller's objects.
            mFileList = fileList;
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            IsMannual = true;
            // Cancel is handled from within Application.DoEvents inside InitForm; removing the
            // handler leaves PrintProcess null, so the rest of the loop prints nothing more.
            PrintProcess -= BatchPrintForm_PrintProcess;
            this.Close();
        }

        private void InitForm()
        {
            int Count = 1;
            // Count is the 1-based position the handler turns into mFileList[count - 1]. For two
            // files with FileSize 3 and 1, the event fires with 1 three times and then with 2
            // once, and the label reads 1/2 then 2/2.
            foreach (BELMETRO.Model.TX_ProjectFile file in mFileList)
            {
                for (int i = 0; i < file.FileSize; i++)
                {
                    if (PrintProcess != null)
                        PrintProcess(Count);
                    lblMessage.Text = "将打印第" + Count.ToString() + "/" + mFileList.Count.ToString() + "张文件。";
                    lblFileCount.Text = "文件名：" + file.Name;
                }
                // Pumps messages once per file so the labels repaint and a Cancel click can be
                // handled between files.
                Application.DoEvents();
                Count++;
            }
            // Setting DialogResult on a modally shown form closes it once the loop has finished.
            this.DialogResult = DialogResult.Cancel;
        }

        private void BatchPrintForm_Shown(object sender, EventArgs e)
        {
            // Subscribing in Shown means printing starts only after the form is visible and after
            // Load has created the cell control.
            PrintProcess += new BatchPrintProcess(BatchPrintForm_PrintProcess);
            InitForm();
        }

        public void PrintCurrentSheet()
        {
            // Prints whichever sheet the caller last selected with SetCurSheet.
            cell.PrintSheet(0, cell.GetCurSheet());
            cell.Focus();
        }

        public void BatchPrintForm_PrintProcess(int count)
        {
            //计算书
            if ((mFileList[count - 1].FileType & (long)FileDocType.CALCBOOK) != 0)
            {
                // Reached when FileType has the CALCBOOK bit set, a flag test, unlike the exact
                // DesignDetail match below.
                BELMETRO.Model.TX_ProjectFileContent ContentEntity = projectContentBll.GetModel(mFileList[count - 1].Guid, mFileList[count - 1].ProjectId);
                if (ContentEntity != null)
                    cell.ReadFromBuffer(ContentEntity.Content);
                // Every sheet is selected and printed in turn. The inner loops start at 1 and stop
                // before GetCols and GetRows, so on a sheet with 5 columns and 10 rows, cells 1..4
                // by 1..9 get SetCellInput 0 and SetCellBackColor 255 before printing.
                for (int i = 0; i < cell.GetTotalSheets(); i++)
                {
                    cell.SetCurSheet(i);
                    for (int j = 1; j < cell.GetCols(i); j++)
                    {
                        for (int k = 1; k < cell.GetRows(i); k++)
                        {
                            cell.SetCellInput(j, k, i, 0);
                            cell.SetCellBackColor(j, k, i, 255);
                        }
                    }
                    PrintCurrentSheet();
                }
            }

            if (mFileList[count - 1].FileType == (long)FileDocType.DesignDetail)
            {
                BELMETRO.Model.TX_ProjectFile FileEntity = mFileList[count - 1];
                // A missing local file is rebuilt from stored content under
                // startupPath\Doc\ParentId\Guid\, keeping only the original file name, and the new
                // path is saved through ProjectBll before the file is written.
                if (!File.Exists(FileEntity.FilePath))
                {
                    BELMETRO.Model.TX_ProjectFileContent ContentEntity = projectContentBll.GetModel(FileEntity.Guid, FileEntity.ProjectId);
                    // With no stored content either, there is nothing to print and the path stays.
                    if (ContentEntity == null)
                        return;
                    if (!Directory.Exists(BELMETRO.Common.FileHelper.startupPath + "\\Doc"))
                        Directory.CreateDirectory(BELMETRO.Common.FileHelper.startupPath + "\\Doc\\");
                    string FilePath = BELMETRO.Common.FileHelper.startupPath + "\\Doc\\" + FileEntity.ParentId + "\\" + FileEntity.Guid + "\\";
                    FileEntity.FilePath = FilePath + Path.GetFileName(FileEntity.FilePath);
                    ProjectBll.Update(FileEntity);
                    if (!Directory.Exists(FilePath))
                        Directory.CreateDirectory(FilePath);
                    // CreateFile writes the stored content to the rebuilt path, whose folder the
                    // check just above creates.
                    FileHelper.CreateFile(ContentEntity.Content, FileEntity.FilePath);
                    // InitForm raises this FileSize times already: one copy per call.
                    Print(FileEntity.FilePath);
                }
                else
                {
                    // InitForm raises this FileSize times already: one copy per call.
                    Print(FileEntity.FilePath);
                }
                return;
            }
        }

        public delegate void BatchPrintProcess(int count);

        /// <summary>
        /// Runs on Load. It builds the hidden AxCell between BeginInit and EndInit and adds it to
        /// Controls, so the ActiveX control is hosted before any sheet is read or printed.
        /// </summary>
        private void axCell1_Enter(object sender, EventArgs e)
        {
            cell = new AxCell();
            cell.BeginInit();
            this.Controls.Add(cell);
            cell.Login("TBCELL31", "TBCELL31", "TBCELL31");
            cell.LocalizeControl(2052);
            cell.EndInit();
            cell.Visible = false;
        }

        /// <summary>
        /// UseShellExecute with the Print verb hands the file to whatever application is associated
        /// with its extension. Start returns without waiting for printing, and any exception is
        /// shown as a warning instead of stopping the batch.
        /// </summary>
        public void Print(string wordfile)   //调用关联程序进行打印
        {
            try
            {
                Process p = new Process(); //声明一个进程对象，隐藏窗口
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; //窗口的类型
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = wordfile;      //要打印的文件
                p.StartInfo.Verb = "Print";        //打印动作
                p.Start();     //启动进程
            }
            catch (System.Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Marshals onto the UI thread with Invoke when called from another thread, then sets the
        /// label and repaints it immediately.
        /// </summary>
        private void SetLabel(string text)
        {
            if (lblMessage.InvokeRequired)
            {
                SetLabelCallback d = new SetLabelCallback(SetLabel);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                lblMessage.Text = text;
                lblMessage.Refresh();
            }
        }

        private void SetLabelB(string text)
        {
            if (lblFileCount.InvokeRequired)
            {
                SetLabelCallback d = new SetLabelCallback(SetLabelB);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                lblFileCount.Text = text;
                lblFileCount.Refresh();
            }
        }

        private void BatchPrintForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a handler that is no longer attached does nothing, so this has no effect
            // after Cancel has already unsubscribed it.
            PrintProcess -= BatchPrintForm_PrintProcess;
        }
    }
}
