// TEMPORARY (branch mainform): minimal declarations of what MainForm uses of the work area (branch
// workarea) and of the dialogs, delegates and event args (branch dialogs). The lead replaces this file
// with the real classes at merge; nothing here does any work.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50Lib;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        internal AxCell axCell2 = new AxCell();

        public event ProjectEventHandler newProjectEvent;
        public event ProjectEventHandler initialControlStatus;
        public event ProjectEventHandler MiniApp;
        public event ProjectEventHandler BuildMenu;
        public event SetMainFormHandle SetStatusLabel;
        public event ReportProcessInfo AutoBackupIsOK;
        public event DoneAfterCompleted AutoBackupIsCompleted;
        public event DoneAfterCompleted ChangeLayout;

        public int TotalFindFiles { get; }

        public bool CanUpProjectNode() => false;
        public bool CanDownProjectNode() => false;
        public bool IsEditCellActive() => false;
        public void ResgisteWebNavigae() { }
        public void RemovedWebNavigae() { }
        public void OpenDownloadForm() { }
        public void CloseDownloadForm() { }
        public void ExplandAll() { }
        public void CollopadAll() { }
        public void CopyProject() { }
        public void CheckAndSave() { }
        public void AutoCollect() { }
        public void menuItemFullModel(bool isFull) { }
        public void frm_ReplaceHander(MainForm mainForm, ReplaceEventArgs e) { }
        public List<global::AutoFillForm.RandomCell> GetSelectCell() => null;
        public void AutoFillCell(object sender, RandomCellEventArgs e) { }
        public void InitialFindList(List<TX_FileIndex> projectList, List<TX_FileIndex> templateList) { }
        public void buttonItemArticleInfo_Click(object sender, EventArgs e) { }
        public void buttonItemCollopad_Click(object sender, EventArgs e) { }
        public void buttonItemCommentInfo_Click(object sender, EventArgs e) { }
        public void buttonItemCommonInfo_Click(object sender, EventArgs e) { }
        public void buttonItemExpland_Click(object sender, EventArgs e) { }
        public void buttonItemReviewsInfo_Click(object sender, EventArgs e) { }
        public void buttonItemSysInfo_Click(object sender, EventArgs e) { }
        public void menuItemBasicSet_Click(object sender, EventArgs e) { }
        public void AddSiblingProject_Click(object sender, EventArgs e) { }
        public void AddSubClassProject_Click(object sender, EventArgs e) { }
        public void menuItemAddProjectFile_Click(object sender, EventArgs e) { }
        public void menuItemBatchprint_Click(object sender, EventArgs e) { }
        public void menuItemClearAll_Click(object sender, EventArgs e) { }
        public void menuItemClearFormat_Click(object sender, EventArgs e) { }
        public void menuItemClearFormula_Click(object sender, EventArgs e) { }
        public void menuItemClearText_Click(object sender, EventArgs e) { }
        public void menuItemColBestWidth_Click(object sender, EventArgs e) { }
        public void menuItemColWidth_Click(object sender, EventArgs e) { }
        public void menuItemCopyFile_Click(object sender, EventArgs e) { }
        public void menuItemCut_Click(object sender, EventArgs e) { }
        public void menuItemCut_Click_1(object sender, EventArgs e) { }
        public void menuItemDeleteProject_Click(object sender, EventArgs e) { }
        public void menuItemDown_Click(object sender, EventArgs e) { }
        public void menuItemExportDir_Click(object sender, EventArgs e) { }
        public void menuItemExportExcel_Click(object sender, EventArgs e) { }
        public void menuItemFormatCell_Click(object sender, EventArgs e) { }
        public void menuItemFormulaInput_Click(object sender, EventArgs e) { }
        public void menuItemImportDir_Click(object sender, EventArgs e) { }
        public void menuItemImportOtherFile_Click(object sender, EventArgs e) { }
        public void menuItemPageSet_Click(object sender, EventArgs e) { }
        public void menuItemPaste_Click(object sender, EventArgs e) { }
        public void menuItemPaste_Click_1(object sender, EventArgs e) { }
        public void menuItemProperty_Click(object sender, EventArgs e) { }
        public void menuItemRename_Click(object sender, EventArgs e) { }
        public void menuItemRowBestHeight_Click(object sender, EventArgs e) { }
        public void menuItemRowDelete_Click(object sender, EventArgs e) { }
        public void menuItemRowHeight_Click(object sender, EventArgs e) { }
        public void menuItemSaveSheet_Click(object sender, EventArgs e) { }
        public void menuItemSelectPaste_Click(object sender, EventArgs e) { }
        public void menuItemSheetAppend_Click(object sender, EventArgs e) { }
        public void menuItemSheetDelete_Click(object sender, EventArgs e) { }
        public void menuItemStandarStyle_Click(object sender, EventArgs e) { }
        public void menuItemStrendStyle_Click(object sender, EventArgs e) { }
        public void menuItemSwicthStyle_Click(object sender, EventArgs e) { }
        public void menuItemUp_Click(object sender, EventArgs e) { }
        public void newMenuItemBlank_Click(object sender, EventArgs e) { }
        public void toolBarButtonAppendCol_Click(object sender, EventArgs e) { }
        public void toolBarButtonAppendRow_Click(object sender, EventArgs e) { }
        public void toolBarButtonCalculateAll_Click(object sender, EventArgs e) { }
        public void toolBarButtonCopy_Click(object sender, EventArgs e) { }
        public void toolBarButtonDeleteCol_Click(object sender, EventArgs e) { }
        public void toolBarButtonDeleteRow_Click(object sender, EventArgs e) { }
        public void toolBarButtonHyperLink_Click(object sender, EventArgs e) { }
        public void toolBarButtonInsertCol_Click(object sender, EventArgs e) { }
        public void toolBarButtonInsertRow_Click(object sender, EventArgs e) { }
        public void toolBarButtonMergeCell_Click(object sender, EventArgs e) { }
        public void toolBarButtonPrintPreview_Click(object sender, EventArgs e) { }
        public void toolBarButtonPrint_Click(object sender, EventArgs e) { }
        public void toolBarButtonReadOnly_Click(object sender, EventArgs e) { }
        public void toolBarButtonRedo_Click(object sender, EventArgs e) { }
        public void toolBarButtonSheetSize_Click(object sender, EventArgs e) { }
        public void toolBarButtonUndo_Click(object sender, EventArgs e) { }
        public void toolStripMenuItemInsertCAD_Click(object sender, EventArgs e) { }
        public void toolStripMenuItemShotPicture_Click(object sender, EventArgs e) { }
    }
}
