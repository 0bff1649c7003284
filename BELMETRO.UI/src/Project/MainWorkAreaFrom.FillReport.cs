/*
 * Handles the main work area's tree navigation, spreadsheet copy and paste, report collecting and
 * filling, printing and the auto-fill range panel. Collect and fill run on a worker thread from
 * ProgressWorker while the button handler blocks in progressDialog.ShowDialog, and the worker ends
 * the dialog by posting Close through BeginInvoke. Filling loads the selected project file's
 * content into axCellOffscreen and reads the XML note on its first cell. It then loads each chosen
 * template into axCellBuffer, writes labelled cells, saves the result to a file and inserts that
 * file as a new sheet of axCell2. The auto-fill buttons share autoFillCell, startCell, endCell and
 * isEdit as pending-range state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Printing;

using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI;
using AxCELL50Lib;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// Wraps the node in a left-button click event with zero clicks and zero coordinates, so a
        /// caller that has only a TreeViewEventArgs reaches ExecuteUpTree_NodeMouseClick as if the
        /// node had been clicked; focus then moves to treeProjectFiles.
        /// </summary>
        private void tvBasicInfo_NodeMouseClick(object sender, TreeViewEventArgs e)
        {
            TreeNodeMouseClickEventArgs me = new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 0, 0, 0);
            this.ExecuteUpTree_NodeMouseClick(this, me);
            this.treeProjectFiles.Focus();
        }
        /// <summary>
        /// Same forwarding to DesignTree_NodeMouseClick. TreeView_KeyDown attaches this method to
        /// treeTemplateFiles.AfterSelect, so arrow-key moves reach it, and focus is put back on
        /// treeTemplateFiles.
        /// </summary>
        private void tvFile_NodeMouseClick(object sender, TreeViewEventArgs e)
        {
            TreeNodeMouseClickEventArgs me = new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 0, 0, 0);
            this.DesignTree_NodeMouseClick(this, me);
            this.treeTemplateFiles.Focus();
        }
        /// <summary>
        /// Same forwarding to tvw_flDir_NodeMouseClick; TreeView_KeyDown1 attaches it to
        /// treeOtherProjectFiles.AfterSelect.
        /// </summary>
        private void tvMainProject_NodeMouseClick(object sender, TreeViewEventArgs e)
        {
            TreeNodeMouseClickEventArgs me = new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 0, 0, 0);
            this.tvw_flDir_NodeMouseClick(this, me);
            this.treeOtherProjectFiles.Focus();
        }
        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Up))
            {
                // Removing before adding keeps exactly one subscription however often Up or Down
                // is pressed, since -= on a handler that is not attached does nothing. Once
                // attached, every later selection change in treeTemplateFiles, by key or
                // otherwise, goes through tvFile_NodeMouseClick.
                treeTemplateFiles.AfterSelect -= new TreeViewEventHandler(this.tvFile_NodeMouseClick);
                treeTemplateFiles.AfterSelect += new TreeViewEventHandler(this.tvFile_NodeMouseClick);
            }
        }
        private void TreeView_KeyDown1(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Up))
            {
                // Same single-subscription pattern for treeOtherProjectFiles and
                // tvMainProject_NodeMouseClick.
                treeOtherProjectFiles.AfterSelect -= new TreeViewEventHandler(this.tvMainProject_NodeMouseClick);
                treeOtherProjectFiles.AfterSelect += new TreeViewEventHandler(this.tvMainProject_NodeMouseClick);
            }
        }

        /// <summary>
        /// The selection is copied as text, tab between cells, a line per row. The true flag keeps
        /// the clipboard data after the application exits.
        /// </summary>
        private void AxCell1_OnCopyEvent(object sender, _DCell2000Events_OnCopyEvent e)
        {
            int FirstRow = 0, LastRow = 0, FirstCol = 0, LastCol = 0;
            // Here GetSelectRange fills first column, first row, last column and last row, in that
            // order, and the text is read from axCell2's current sheet.
            axCell2.GetSelectRange(ref FirstCol, ref FirstRow, ref LastCol, ref LastRow);
            // Rows and columns are inclusive ranges. With columns 1 to 2 and rows 3 to 4, Range(3,
            // 2) gives rows 3 and 4, each row joins cells 1 and 2 with a tab, and the rows are
            // joined by CRLF, giving a, tab, b, a line break, then c, tab, d.
            string value = string.Join("\r\n", Enumerable.Range(FirstRow, LastRow - FirstRow + 1).Select(r => string.Join("\t", Enumerable.Range(FirstCol, LastCol - FirstCol + 1).Select(c => axCell2.GetCellString2(c, r, axCell2.GetCurSheet())))));
            Clipboard.SetDataObject (value, true);
            e.approve = 0;
        }

        /// <summary>
        /// The whole clipboard text, tabs and line breaks included, goes as one string into the
        /// top-left cell of the selection on axCell2's current sheet, and the other cells of the
        /// range are not changed. Clipboard.GetText gives an empty string when the clipboard holds
        /// no text, and that empty string is what gets written.
        /// </summary>
        private void AxCell1_OnPasteEvent(object sender, _DCell2000Events_OnPasteEvent e)
        {
            int FirstRow = 0, LastRow = 0, FirstCol = 0, LastCol = 0;
            axCell2.GetSelectRange(ref FirstCol, ref FirstRow, ref LastCol, ref LastRow);
            string buffer = Clipboard.GetText();
            string str = buffer;
            axCell2.SetCellString(FirstCol, FirstRow,axCell2.GetCurSheet(), str);
            e.approve =0;
        }
        /// <summary>
        /// Of the changed row, every column except the changed one is checked, and each cell of
        /// type 4 is set to 0. Example: a change at column 2 of a four-column row checks columns 0,
        /// 1 and 3, so the changed cell keeps its value whatever its type.
        /// </summary>
        private void axCell2_CheckCellChanged(object sender, _DCell2000Events_CheckCellChangedEvent e)
        {

            int row = e.row;
            int col = e.col;
            int sheet = axCell2.GetCurSheet();
            int cols = axCell2.GetCols(sheet);
            for (int i = 0; i < cols; i++)
            {
                if (i == col)
                    continue;
                if (axCell2.GetCellType(i, row, sheet) == 4)
                    axCell2.SetCellDouble(i, row, sheet, 0);
            }

        }
        /// <summary>A worker for a job behind the progress dialog: an exception is shown as a warning and closes the dialog.</summary>
        private Thread ProgressWorker(Action work)
        {
            // The thread is only created here; callers start it and then block in ShowDialog. The
            // null-conditional call skips the close, without reading progressDialog.Close, when no
            // dialog exists, and BeginInvoke posts Close to the dialog's own thread.
            return new Thread(() => { try { work(); } catch (Exception ex) { TBMessage.Waring(ex.Message); this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close)); } });
        }

        /// <summary>
        /// The dialog object is reused between runs. The worker is started before ShowDialog, whose
        /// modal loop keeps the form responsive while AutoCollect works, and closing the dialog
        /// from the worker is what lets this handler return.
        /// </summary>
        private void btnAutoCollect_Click(object sender, EventArgs e)
        {
            if (progressDialog == null)
            {
                progressDialog = new ProgressDialog();
            }
            progressDialog.Text = "9527_NEW.tbfl_tbfl.AutoActive";
            Thread thread = ProgressWorker(this.AutoCollect);
            Control.CheckForIllegalCrossThreadCalls = false;
            thread.Start();
            this.progressDialog.ShowDialog();
        }
        /// <summary>
        /// Runs on the worker thread. Loads the selected project file's stored content into
        /// axCellOffscreen, reads the XML kept in the note of cell (0, 0) on sheet 0, and passes
        /// the second node of its NodeList, together with the tree node keyed by the file's Guid,
        /// to AddCollectFiles.
        /// </summary>
        public void AutoCollect()
        {
            TX_ProjectFile projectFile = this.treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;

            // A selected node whose Tag is not a TX_ProjectFile ends the job at once and closes
            // the dialog without a progress update.
            if (null == projectFile)
            {
                this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close));
                return;
            }
            // workingFileNode is shared with FillReport, which reads its Text and its Parent's
            // Text.
            this.workingFileNode = treeProjectFiles.SelectedNode;
            TX_ProjectFileContent m = projectContentBll.GetModel(projectFile.Guid, projectFile.ProjectId);
            axCellOffscreen.ReadFromBuffer(m.Content);
            string xml = axCellOffscreen.GetCellNote(0, 0, 0);

            if (!string.IsNullOrEmpty(xml))
            {
                XmlNodeList itemList = XmlHelper.GetNodeList(xml, "Common.CostingSummary.NodeList");

                // Count must exceed 1 because index 1 is the node used; the node at index 0 is not
                // read.
                if (itemList != null && itemList.Count > 1)
                {
                    XmlNode node = itemList[1];
                    if (CurrentProjectManager.GetModel() != null)
                    {
                        //获取当前节点
                        TreeNode[] curNode = treeProjectFiles.Nodes.Find(projectFile.Guid, true);
                        // Nodes.Find with true searches every level of the tree for nodes whose
                        // Name equals the key, so the tree nodes must be named with the file Guid.
                        if (curNode.Length > 0)
                        {
                            AddCollectFiles(node, curNode[0]);
                        }
                    }
                }
            }
            if (this.progressDialog != null)
            {
                this.progressDialog.UpdateProgress(100);
            }
            // InvokeRequired is true when this runs on a thread other than the dialog's, and only
            // then is the close posted.
            if ((this.progressDialog != null) && this.progressDialog.InvokeRequired)
            {
                this.progressDialog.BeginInvoke(new Action(delegate
                {
                    this.progressDialog.Close();
                }));
            }
        }

        private void btnFillReport_Click(object sender, EventArgs e)
        {
            // With no current project, nothing is started and no dialog is shown.
            if (CurrentProjectManager.GetModel() == null)
                return;
            // Any earlier buffer control is disposed and a new one is built, so each fill starts
            // from a fresh AxCell: after Dispose, IsDisposed is true and the branch runs. The new
            // control is added to the form and set up between BeginInit and EndInit.
            this.axCellBuffer?.Dispose();
            if (this.axCellBuffer == null || this.axCellBuffer.IsDisposed)
            {
                this.axCellBuffer = new AxCell();
                this.axCellBuffer.BeginInit();
                this.Controls.Add(this.axCellBuffer);
                this.axCellBuffer.Login("CAPTION_COMMON_110", "CAPTION_COMMON_109", "CAPTION_COMMON_103");
                this.axCellBuffer.LocalizeControl(2052);
                this.axCellBuffer.EndInit();
            }
            if (this.progressDialog == null)
            {
                this.progressDialog = new ProgressDialog();
            }
            this.progressDialog.Text = "口令";
            // Same start-then-ShowDialog pattern as btnAutoCollect_Click, with FillReport as the
            // job.
            Thread thread = ProgressWorker(this.FillReport);
            Control.CheckForIllegalCrossThreadCalls = false;
            thread.Start();
            this.progressDialog.ShowDialog();
        }
        /// <summary>
        /// Runs on the worker thread. It reads the selected project file's XML note and picks the
        /// templates named by its CountTemplateFileGuids attribute. For each template it writes
        /// names and the order id into labelled cells of axCellBuffer, records the template's cell
        /// positions as project file details, inserts the result as a new last sheet of axCell2 and
        /// writes the stored cell contents back. Finally the built full-name text goes into the
        /// cell labelled by summary, with control calls marshalled through Invoke where
        /// InvokeRequired says so.
        /// </summary>
        private void FillReport()
        {
            TX_ProjectFile m;
            TX_ProjectFileContent main;
            string xml;
            XmlNodeList itemList;
            XmlNode node;
            string[] templateFileGuids;
            List<TX_TemplateFile> fileList;
            ReportFileSetFrm frm;
            TX_TemplateFile model;
            string calcSettings;
            XmlNodeList templateNodeList;
            XmlNodeList projectNodeList;
            Dictionary<string, string> projectSettingDictionary;
            XmlNode projectSetting;
            Dictionary<string, string> templateSettingDictionary;
            string main1, summary, peoject, fullNameCell, orderIdCell;
            string sheetName;
            int serialNumber;
            List<TX_TemplateFileDetail> templateFileDetailList;
            List<TX_ProjectFileDetail> projectFileDetailList, fileDetailList;
            string positionNew;
            object buffer;
            int cur;
            string[] fileNames;
            Action cc, dd, ff, gg, hh;
            // fillReportTemplates is cleared so that a selection from an earlier run does not carry over.
            this.fillReportTemplates.Clear();
            m = this.treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;

            if (null == m)
            {
                this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close));
                return;
            }
            this.workingFileNode = treeProjectFiles.SelectedNode;
            main = projectContentBll.GetModel(m.Guid, m.ProjectId);
            axCellOffscreen.ReadFromBuffer(main.Content);
            xml = axCellOffscreen.GetCellNote(0, 0, 0);

            if (!string.IsNullOrEmpty(xml))
            {
                itemList = XmlHelper.GetNodeList(xml, "Common.CostingSummary.NodeList");

                if (itemList != null && itemList.Count > 1)
                {
                    node = itemList[1];
                    if (CurrentProjectManager.GetModel() != null)
                    {
                        // nodeAttributes copies fixed attributes of the second NodeList node under
                        // new keys; CodingOfFile, HProjectFullName, CountTemplateFileGuids and
                        // Binding are read later in this method.
                        Dictionary<string, string> nodeAttributes = new Dictionary<string, string>();
                        if (node.Attributes != null)
                        {
                            nodeAttributes.Add("CodingOfFile", node.Attributes["ResourceClassificationshow"].Value);//file编号
                            nodeAttributes.Add("HProjectFullName", node.Attributes["HProject"].Value);//TreeView节点上带的工程名称
                            nodeAttributes.Add("TemplateFileGuid", node.Attributes["TemplateFileGuid2"].Value);
                            nodeAttributes.Add("LectricEnergy", node.Attributes["StartNode"].Value);
                            nodeAttributes.Add("60HSemiyearlyMaintenance", node.Attributes["FinalRoutine"].Value);
                            nodeAttributes.Add("FaceCostInDollars", node.Attributes["Vent"].Value);
                            nodeAttributes.Add("RowerFactorLsq201", node.Attributes["Bulb"].Value);
                            nodeAttributes.Add("RowerFactorCx201", node.Attributes["Ph"].Value);
                            nodeAttributes.Add("CountTemplateFileGuids", node.Attributes["CountTemplateFileGuids"].Value);
                            nodeAttributes.Add("Binding", node.Attributes["Binding"].Value);
                        }

                        // The attribute is split on '+': a+b+c gives three GUIDs and the choice
                        // dialog, while a gives one GUID and a direct lookup.
                        templateFileGuids = nodeAttributes["CountTemplateFileGuids"].Split('+');

                        if (templateFileGuids.Length == 0)
                            return;
                        // More than one template GUID opens a choice dialog whose ReportFileSelect
                        // event replaces fillReportTemplates. Cancelling that dialog closes the progress dialog
                        // and stops the fill. A single GUID is added only if its template is
                        // found.
                        if (templateFileGuids.Length > 1)
                        {
                            // fileList holds one entry per GUID, in the attribute's order, and is
                            // what the choice dialog lists.
                            fileList = new List<TX_TemplateFile>();
                            foreach (string fileGuid in templateFileGuids)
                            {
                                model = this.FileBll.GetModel(fileGuid);
                                fileList.Add(model);
                            }

                            if (fileList.Count > 1)
                            {
                                frm = new ReportFileSetFrm(fileList);
                                frm.ReportFileSelect += new ReportFileHandler(this.frm_ReportListEvent);
                                // The dialog is created on the worker thread but shown through
                                // this.Invoke, so it runs modally on the form's thread while the
                                // worker waits for its result; frm_ReportListEvent fills
                                // fillReportTemplates from its ReportFileSelect event.
                                if ((DialogResult)this.Invoke(new Func<DialogResult>(frm.ShowDialog)) != DialogResult.OK)
                                {
                                    if (this.progressDialog != null)
                                    {
                                        this.progressDialog.UpdateProgress(100);
                                    }
                                    if ((this.progressDialog != null) && this.progressDialog.InvokeRequired)
                                    {
                                        this.progressDialog.BeginInvoke(new Action(delegate
                                        {
                                            this.progressDialog.Close();
                                        }));
                                    }
                                    return;
                                }
                            }
                        }
                        else if (templateFileGuids.Length == 1)
                        {
                            model = this.FileBll.GetModel(templateFileGuids[0]);

                            if (null != model)
                                this.fillReportTemplates.Add(model);
                        }

                        // An empty fillReportTemplates means no template was chosen or found, and nothing is
                        // filled.
                        if (this.fillReportTemplates.Count == 0)
                        {
                            this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close));
                            return;
                        }
                        // fullNameValue accumulates across all templates, while peoject and
                        // summary are taken once, from the first template that reaches the
                        // settings step. TryGetValue sets peoject to null when SummaryName is
                        // missing, which also stops later templates from setting it.
                        var orderid = m.OrderId;
                        string fullNameValue = "";
                        peoject = "";
                        summary = "";

                        foreach (TX_TemplateFile mm in this.fillReportTemplates)//写回数据
                        {
                            // The template content is loaded on axCellBuffer's thread, while the
                            // note of cell (0, 0) on sheet 0 is read straight from the worker; a
                            // template with an empty note is skipped.
                            this.axCellBuffer.Invoke(new Action(() => axCellBuffer.ReadFromBuffer(mm.Content)));
                            calcSettings = axCellBuffer.GetCellNote(0, 0, 0);
                            if (calcSettings == "")
                                continue;
                            templateNodeList = XmlHelper.GetNodeList(calcSettings, "CostingSummary.LoadSetting.NodeList");

                            // A template without a LoadSetting list ends the whole fill, templates
                            // after it included, and closes the dialog without the final progress
                            // update.
                            if (templateNodeList == null)
                            {
                                this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close));
                                return;
                            }
                            projectNodeList = XmlHelper.GetNodeList(calcSettings, "Node.ProjecLimit");
                            projectSettingDictionary = new Dictionary<string, string>();

                            // Only the second Node.ProjecLimit node is read, as with the NodeList
                            // above. Some values are stored under keys unlike their attribute
                            // names, such as Node.VPositon under Node.HPositon; the keys read
                            // below are xmlChecking, cprT4.PTR, SettingBost,
                            // Common.fill.SelectQueryContraCost, cprT4.Fxr and cprT4.CfaceView.
                            if (((projectNodeList != null) && (projectNodeList.Count > 1)))
                            {
                                projectSetting = projectNodeList[1];

                                if (projectSetting.Attributes != null)
                                {
                                    projectSettingDictionary.Add("Area", projectSetting.Attributes["Node.Area"].Value);
                                    projectSettingDictionary.Add("Node.HPositon", projectSetting.Attributes["Node.VPositon"].Value);
                                    projectSettingDictionary.Add("Node.Sheet", projectSetting.Attributes["Node.Sheet"].Value);
                                    projectSettingDictionary.Add("workBasicInfoo.NameReplaceEx", projectSetting.Attributes["workBasicInfoo.NameReplace"].Value);
                                    projectSettingDictionary.Add("workBasicInfoo.BasicDisc", projectSetting.Attributes["workBasicInfoo.BasicUseful"].Value);
                                    projectSettingDictionary.Add("SettingBod", projectSetting.Attributes["SettingBold"].Value);
                                    projectSettingDictionary.Add("SettingBoise", projectSetting.Attributes["SettingBn"].Value);
                                    projectSettingDictionary.Add("xmlChecking", projectSetting.Attributes["NameFile"].Value);
                                    projectSettingDictionary.Add("SettingBost", projectSetting.Attributes["SettingBost"].Value);
                                    projectSettingDictionary.Add("cprT4.PTR", projectSetting.Attributes["cprT4.PTR"].Value);
                                    projectSettingDictionary.Add("Common.fill.SelectQueryContraCost", projectSetting.Attributes["Common.fill.SelectQueryContraCost"].Value);
                                    projectSettingDictionary.Add("cprT4.Fxr", projectSetting.Attributes["cprT4.Fxr"].Value);
                                    projectSettingDictionary.Add("cprT4.CfaceView", projectSetting.Attributes["cprT4.CfaceView"].Value);
                                }
                            }
                            // An empty projectSettingDictionary skips all writing, sheet insertion
                            // and detail saving for this template.
                            if (projectSettingDictionary.Count != 0)
                            {
                                templateSettingDictionary = new Dictionary<string, string>();

                                // templateSettingDictionary maps BasicInfoType to BasicInfoId, and
                                // the first node of a type wins: nodes of type SummaryName with
                                // ids X and then Y leave X.
                                foreach (XmlNode templateSetting in templateNodeList)
                                {
                                    if (templateSetting.Attributes != null)
                                    {
                                        if (!templateSettingDictionary.ContainsKey(templateSetting.Attributes["BasicInfoType"].Value))
                                            templateSettingDictionary.Add(templateSetting.Attributes["BasicInfoType"].Value, templateSetting.Attributes["BasicInfoId"].Value);
                                    }

                                }

                                // rows, cols and sheet receive each label's position from
                                // LabelToCellEx and are captured by the lambdas below. Because
                                // Invoke waits for each lambda to finish before the next
                                // LabelToCellEx overwrites them, each write uses the position just
                                // looked up.
                                int rows = 0;
                                int cols = 0;
                                int sheet = 0;

                                // Four labels name the target cells: main1 takes the file node
                                // text plus the file code, peoject the parent node text,
                                // fullNameCell the full project name and orderIdCell the order id.
                                templateSettingDictionary.TryGetValue("PeojectFullName", out main1);

                                if (peoject == "")
                                {
                                    templateSettingDictionary.TryGetValue("SummaryName", out peoject);
                                    // summary is set only when peoject is first filled and the
                                    // template name contains TemSummary; later templates leave
                                    // both unchanged.
                                    if (mm.Name.Contains("TemSummary"))
                                        summary = peoject;
                                }
                                templateSettingDictionary.TryGetValue("CalcSetting", out fullNameCell);
                                templateSettingDictionary.TryGetValue("SheetIndex", out orderIdCell);
                                // Both branches make the same four writes. The first runs them
                                // directly when already on axCellBuffer's thread, and the second
                                // posts each one through Invoke, which is the case on the worker
                                // thread once the control has a handle.
                                if (!this.axCellBuffer.InvokeRequired)
                                {
                                    axCellBuffer.LabelToCellEx(main1, ref sheet, ref cols, ref rows);
                                    axCellBuffer.S(cols, rows, sheet,
                                        this.workingFileNode.Text + nodeAttributes["CodingOfFile"]);

                                    axCellBuffer.LabelToCellEx(peoject, ref sheet, ref cols, ref rows);
                                    axCellBuffer.S(cols, rows, sheet,
                                         this.workingFileNode.Parent.Text);



                                    axCellBuffer.LabelToCellEx(fullNameCell, ref sheet, ref cols, ref rows);
                                    axCellBuffer.S(cols, rows, sheet,
                                        nodeAttributes["HProjectFullName"]);
                                    axCellBuffer.SetCellAlign(cols, rows, sheet, 36);

                                    axCellBuffer.LabelToCellEx(orderIdCell, ref sheet, ref cols, ref rows);
                                    axCellBuffer.S(cols, rows, sheet,
                                        orderid.ToString("Common.fillorderid.cmbFormat"));
                                }

                                else
                                {
                                    axCellBuffer.LabelToCellEx(main1, ref sheet, ref cols, ref rows);
                                    cc = () =>
                                    {
                                        axCellBuffer.S(cols, rows, sheet,
                                            this.workingFileNode.Text + nodeAttributes["CodingOfFile"]);
                                        ;
                                    };
                                    this.axCellBuffer.Invoke(cc);
                                    axCellBuffer.LabelToCellEx(peoject, ref sheet, ref cols, ref rows);
                                    dd = () =>
                                    {
                                        axCellBuffer.S(cols, rows, sheet,
                                             this.workingFileNode.Parent.Text);
                                        ;
                                    };
                                    this.axCellBuffer.Invoke(dd);

                                    axCellBuffer.LabelToCellEx(fullNameCell, ref sheet, ref cols, ref rows);
                                    ff = () =>
                                    {
                                        axCellBuffer.S(cols, rows, sheet,
                                            nodeAttributes["HProjectFullName"]);
                                        ;
                                    };
                                    this.axCellBuffer.Invoke(ff);
                                    this.axCellBuffer.Invoke(new Action(() => axCellBuffer.SetCellAlign(cols, rows, sheet, 36)));


                                    axCellBuffer.LabelToCellEx(orderIdCell, ref sheet, ref cols, ref rows);
                                    gg = () =>
                                    {
                                        axCellBuffer.S(cols, rows, sheet,
                                            orderid.ToString("Common.fillorderid.cmbFormat"));
                                        ;
                                    };
                                    this.axCellBuffer.Invoke(gg);

                                }
                                // InsideName is set on the in-memory project file model from the
                                // Binding attribute, and each template sets the same value.
                                m.InsideName = nodeAttributes["Binding"];
                                // fullNameValue grows per template. An xmlChecking value
                                // containing Apparatus appends a fixed text, a template name
                                // containing Choose appends the parent node's text, and otherwise
                                // a space and the cprT4.PTR value are appended, so two plain
                                // templates with A and B give " A B".
                                if (projectSettingDictionary["xmlChecking"].Contains("Apparatus"))
                                    fullNameValue += "Common.FullName.Apparatus";
                                else if (mm.Name.Contains("Choose"))
                                    fullNameValue += this.workingFileNode.Parent.Text;
                                else
                                    fullNameValue = fullNameValue + " " + projectSettingDictionary["cprT4.PTR"];

                                // A sheet of axCell2 labelled with the SettingBost value is
                                // deleted before the new sheet goes in; GetSheetIndex gives -1
                                // when there is none.
                                serialNumber = this.axCell2.GetSheetIndex(projectSettingDictionary["SettingBost"]);
                                if (serialNumber != -1)
                                    this.axCell2.Invoke(new Action(() => this.axCell2.DeleteSheet(serialNumber, 1)));
                                // sheetName is the label of the template's first sheet, which the
                                // detail positions below refer to.
                                sheetName = this.axCellBuffer.GetSheetLabel(0);

                                // Single quotes are doubled so the Guids can sit inside the quoted
                                // filter strings.
                                templateFileDetailList = this.fileDetail.GetModelList("TemplateId = '" + mm.Guid.Replace("'", "''") + "'");
                                projectFileDetailList = this.ProjectDetailBll.GetModelList("ProjectFileGuid = '" + m.Guid.Replace("'", "''") + "'");
                                fileDetailList = new List<TX_ProjectFileDetail>();

                                if (templateFileDetailList.Count > 0)
                                {
                                    // Each template detail becomes a project detail whose Position
                                    // has every occurrence of the template sheet name replaced by
                                    // the Common.fill.SelectQueryContraCost value, so Sheet1!B3
                                    // with Cost becomes Cost!B3. A detail is kept only when no
                                    // existing project detail already has that Position, so
                                    // filling again with the same positions adds no duplicate
                                    // rows.
                                    foreach (TX_TemplateFileDetail fd in templateFileDetailList)
                                    {
                                        positionNew = fd.Position.Replace(sheetName, projectSettingDictionary["Common.fill.SelectQueryContraCost"]);
                                        TX_ProjectFileDetail detail = new TX_ProjectFileDetail();
                                        detail.ProjectFileGuid = m.Guid;
                                        detail.BasicInfoGuid = fd.BasicInfoId;
                                        detail.BasicInfoType = fd.BasicInfoType;
                                        detail.Dna = "";
                                        detail.Index = 0;
                                        detail.Position = positionNew;
                                        if (!projectFileDetailList.Exists(delegate (TX_ProjectFileDetail pd) { return pd.Position == detail.Position; }))
                                            fileDetailList.Add(detail);
                                    }
                                    this.ProjectDetailBll.AddList(fileDetailList);
                                }
                                buffer = null;
                                // The filled workbook is saved, with its password cleared, to one
                                // fixed file under FileHelper.startupPath, which each template
                                // overwrites in turn before it is inserted.
                                this.axCellBuffer.SaveToBuffer(ref buffer);
                                this.axCellBuffer.SetFilePassword("");
                                this.axCellBuffer.SaveFile(FileHelper.startupPath + "Filenamehhreshis.tem", 1);//file名称
                                this.axCellBuffer.closefile();

                                // cur is the sheet count before insertion, so the new sheet lands
                                // at the end: with three sheets it becomes index 3 and is then
                                // labelled with the cprT4.Fxr value.
                                cur = this.axCell2.GetTotalSheets();
                                this.axCell2.Invoke(new Action(() => this.axCell2.InsertSheetFromFileEx(FileHelper.startupPath + "Filenamehhreshis.tem", "", 0, 1, cur)));
                                this.axCell2.closefile();
                                this.axCell2.Invoke(new Action(() => this.axCell2.SetSheetLabel(cur, projectSettingDictionary["cprT4.Fxr"])));
                                // For a DisBound template, a summary such as Old!C5 splits into
                                // two parts and Old is replaced by the cprT4.CfaceView value,
                                // giving New!C5; a summary without exactly one '!' is left
                                // unchanged.
                                if (summary != "" && mm.Name.Contains("DisBound"))
                                {
                                    fileNames = summary.Split('!');
                                    if (fileNames.Length == 2)
                                        summary = summary.Replace(fileNames[0], projectSettingDictionary["cprT4.CfaceView"]);
                                }
                                // The saved cell contents of this project file are written into
                                // axCell2 at each stored label Position once the new sheet exists.
                                var posList = this.ProjectDetailBll.GetCellPositionList(m.Guid, CurrentProjectManager.GetModel().ProjectGuidId);

                                if (posList.Count > 0)
                                {
                                    for (int j = 0; j < posList.Count; j++)
                                    {
                                        if (!this.axCell2.InvokeRequired)
                                        {
                                            this.axCell2.LabelToCellEx(posList[j].Position, ref sheet, ref cols, ref rows);
                                            this.axCell2.S(cols, rows, sheet, posList[j].Content);
                                        }
                                        else
                                        {
                                            // x1 gives each lambda its own copy of the index,
                                            // since the for variable j is one variable shared by
                                            // all iterations.
                                            int x1 = j;//临时存放该数值
                                            this.axCell2.LabelToCellEx(posList[j].Position, ref sheet, ref cols, ref rows);
                                            hh = () =>
                                            {
                                                this.axCell2.S(cols, rows, sheet, posList[x1].Content);
                                            };
                                            this.axCell2.Invoke(hh);
                                        }
                                    }
                                }
                            }
                        }
                        int rowsEx = 0;
                        int colsEx = 0;
                        int sheetEx = 0;

                        // After all templates, fullNameValue is written once to the cell labelled
                        // by summary, on axCell2's thread when called from the worker.
                        if (!this.axCell2.InvokeRequired)
                        {
                            this.axCell2.LabelToCellEx(summary, ref sheetEx, ref colsEx, ref rowsEx);
                            this.axCell2.S(colsEx, rowsEx, sheetEx, fullNameValue);
                        }

                        else
                        {
                            this.axCell2.LabelToCellEx(summary, ref sheetEx, ref colsEx, ref rowsEx);
                            hh = () =>
                            {
                                this.axCell2.S(colsEx, rowsEx, sheetEx, fullNameValue);
                            };
                            this.axCell2.Invoke(hh);
                        }
                    }
                }
                if (this.progressDialog != null)
                {
                    this.progressDialog.UpdateProgress(100);
                }
                // Same close-by-BeginInvoke ending as AutoCollect; the outer else below closes the
                // dialog when the project file has no note.
                if ((this.progressDialog != null) && this.progressDialog.InvokeRequired)
                {
                    this.progressDialog.BeginInvoke(new Action(delegate
                    {
                        this.progressDialog.Close();
                    }));
                }
            }
            else
                this.progressDialog?.BeginInvoke(new Action(this.progressDialog.Close));
        }
        /// <summary>
        /// Replaces fillReportTemplates with the dialog's selection rather than adding to it. FillReport reads fillReportTemplates
        /// only after the dialog returns OK.
        /// </summary>
        private void frm_ReportListEvent(object sender, ReportFileEvenArgs e)
        {
            this.fillReportTemplates = e.TFS;
        }
        /// <summary>
        /// Collects the selected project file and its descendants whose FileType is 34865, in
        /// depth-first order, then runs AutoCollect on each one. Example: a matching P with
        /// matching children A and B, where A has a matching child A1, gives P, A, A1, B.
        /// </summary>
        private void btnCollectAll_Click(object sender, EventArgs e)
        {
            TX_ProjectFile m = this.treeProjectFiles.SelectedNode.Tag as TX_ProjectFile;

            if (null == m)
                return;
            List<TX_ProjectFile> fileList = new List<TX_ProjectFile>();
            if (m.FileType == 34865)
                fileList.Add(m);
            this.FindSubFiles(m, ref fileList);

            // An empty list shows a warning and starts nothing.
            if (fileList.Count == 0)
            {
                TBMessage.Waring(" NA_W.Q");
                return;
            }

            foreach (TX_ProjectFile p in fileList)
            {
                if (this.progressDialog == null)
                {
                    this.progressDialog = new ProgressDialog();
                }
                this.progressDialog.Text = "累计汇总";
                TreeNode[] nodeList = treeProjectFiles.Nodes.Find(p.Guid, true);
                // Each file must have a tree node keyed by its Guid. Selecting that node is how
                // the file reaches AutoCollect, which reads SelectedNode, and ShowDialog blocks
                // until that run closes the dialog, so the files are processed one at a time.
                TreeNode node = nodeList[0];
                this.treeProjectFiles.SelectedNode = node;
                Thread thread = ProgressWorker(this.AutoCollect);
                Control.CheckForIllegalCrossThreadCalls = false;
                thread.Start();
                this.progressDialog.ShowDialog();
            }
        }
        /// <summary>
        /// The recursion walks every child whatever its FileType, so a matching file below a
        /// non-matching one is still found; each level calls SetProjectDal(true) and then queries
        /// by ParentId and ProjectId.
        /// </summary>
        private void FindSubFiles(TX_ProjectFile projectFile, ref List<TX_ProjectFile> fileList)//递归寻找项目文件的子节点
        {
            this.ProjectBll.SetProjectDal(true);
            List<TX_ProjectFile> subFileList = ProjectBll.GetModelList("ParentId = '" + projectFile.Guid.Replace("'", "''") + "' AND ProjectId = '" + projectFile.ProjectId + "'");
            for (int i = 0; i < subFileList.Count; i++)
            {
                if (subFileList[i].FileType == 34865)
                    fileList.Add(subFileList[i]);
                this.FindSubFiles(subFileList[i], ref fileList);
            }
        }

        /// <summary>
        /// BeginInvoke posts PrintCurrentSheet to the form's thread and returns without waiting, so
        /// it can be called from any thread.
        /// </summary>
        public void ThreadPrint()
        {
            BeginInvoke(new ThreadStart(this.PrintCurrentSheet));
        }

        public void PrintCurrentSheet()
        {
            // axCellBuffer prints, after the handler returns, the sheet index that is current in axCell2.
            this.axCellBuffer.PrintSheet(1, axCell2.GetCurSheet());
            this.axCellBuffer.Focus();
        }

        /// <summary>
        /// Same posting pattern for PrintCurrentSheetForAxcell1.
        /// </summary>
        public void ThreadPrint1()
        {
            BeginInvoke(new ThreadStart(this.PrintCurrentSheetForAxcell1));
        }
        public void PrintCurrentSheetForAxcell1()
        {
            // axCell1 sets its print parameters before printing the sheet whose index is current
            // in axCell2, not in axCell1.
            axCell1.PrintPara(1, 1, 0, 1);
            this.axCell1.PrintSheet(1, axCell2.GetCurSheet());
            this.axCell1.Focus();
        }

        private void btnToggleFillPanel_Click(object sender, EventArgs e)
        {
            // Hiding docks the splitter at the bottom and lets panelEditArea fill the form, so the
            // edit area takes the freed space.
            if (this.panelAutoFill.Visible)
            {
                this.panelAutoFill.Visible = false;
                this.splitterAutoFill.Dock = DockStyle.Bottom;
                this.panelEditArea.Dock = DockStyle.Fill;
            }
            else
            {
                // With Dock Top, only the height from SetBounds is kept, 429 for panelEditArea. panelAutoFill is not
                // docked, so its bounds stand as given.
                this.panelAutoFill.SetBounds(0, 536, 979, 170);
                this.panelEditArea.SetBounds(0, 94, 979, 429);
                this.panelEditArea.Dock = DockStyle.Top;
                this.splitterAutoFill.Dock = DockStyle.Top;
                this.panelAutoFill.Visible = true;
            }
        }
        /// <summary>
        /// Null or empty gives false. Otherwise the result is true for a decimal such as -3.5 or
        /// .5, a fraction such as 3/4, or scientific notation such as 1.2e-3, and any other input
        /// is tried against the combined pattern f4.
        /// </summary>
        public bool IsDigit(string str)
        {
            if ((str == null) || (str == ""))
                return false;

            System.Text.RegularExpressions.Regex f1 = new System.Text.RegularExpressions.Regex(@"^[+-]?\d*[.]?\d*$");    //浮点数
            System.Text.RegularExpressions.Regex f2 = new System.Text.RegularExpressions.Regex(@"^[0-9]+/[0-9]+$");         //分数
            System.Text.RegularExpressions.Regex f3 = new System.Text.RegularExpressions.Regex(@"^([-+]?)([1-9]\d*|0)(\.\d+)?([eE]([-+]?([1-9]\d*|0)(\.\d+)?))?$"); //科学记数法
            string a1 = @"^-?[1-9]\d*$";    //整数
            string a2 = "^[1-9]d*$";        //正整数
            System.Text.RegularExpressions.Regex f4 = new System.Text.RegularExpressions.Regex(string.Concat(new string[] { "^-[1-9]d*$", a1, @"^((-\d+)|(0+))$", a2, @"^[1-9]\d*|0$" }));

            if (f1.IsMatch(str) || f2.IsMatch(str) || f3.IsMatch(str))
                return true;
            return f4.IsMatch(str);
        }

        /// <summary>
        /// Returns true at the first character Char.IsLetter accepts, which covers Unicode letters
        /// of any script: A12 gives true, 12.5 gives false, and an empty string gives false.
        /// </summary>
        public bool IsChar(string str)
        {
            foreach (char c in str)
            {
                if (Char.IsLetter(c))
                {
                    return true;
                }
            }
            return false;
        }
        private void btnSaveAutoFill_Click(object sender, EventArgs e)
        {
            // f1 and f2 end up true exactly when the start and end identifiers, respectively,
            // contain no letter.
            bool f1 = IsDigit(txtStartIdentifier.Text);
            if (IsChar(txtStartIdentifier.Text))
                f1 = false;
            else f1 = true;
            bool f2 = IsDigit(txtEndIdentifier.Text);
            if (IsChar(txtEndIdentifier.Text))
                f2 = false;
            else
                f2 = true;
            string startCellStr = txtStartIdentifier.Text.Trim();
            string endCellStr = txtEndIdentifier.Text.Trim();
            // Saving needs a pending range and both a start and an end cell; otherwise nothing
            // changes and isEdit stays as it was.
            if (!string.IsNullOrEmpty(autoFillCell) && !string.IsNullOrEmpty(startCell) && !string.IsNullOrEmpty(endCell))
            {
                int sheet = 0;
                int startRow = 0;
                int startCol = 0;
                int endRow = 0;
                int endCol = 0;

                axCell2.LabelToAreaEx(autoFillCell, ref sheet, ref startRow, ref startCol, ref endRow, ref endCol);

                // Each cell of the pending area gets background color -1, clearing the highlight
                // set when the range was picked.
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startCol; j <= endCol; j++)
                        axCell2.SetCellBackColor(i, j, sheet, -1);
                }
                // noteStr ties a note to the start column. If any cell at (i_col, startCol), for
                // i_col from 0 to the column count, already has that marker together with
                // ConstBod, a warning is shown and nothing is saved, though the highlight is
                // already cleared.
                string noteStr = "CommonG.orderidOfrange" + startCol.ToString();
                int cols = axCell2.GetCols(sheet);
                for (int i_col = 0; i_col <= cols; i_col++)
                {
                    string noteStr1 = axCell2.GetCellNote(i_col, startCol, sheet);
                    if (noteStr1.Contains(noteStr) && (noteStr1.Contains("ConstBod")))
                    {
                        TBMessage.Waring("Common.Activing");
                        return;
                    }
                }

                // Exactly one of the four patterns applies, chosen by f1 and f2; each joins
                // noteStr, the start and end identifiers (each used twice) and fixed marker text.
                // Example: start 12 and end A give f1 true and f2 false, so the second pattern is
                // used.
                string tempNote = "";
                if (f1)
                {
                    if (f2)
                        tempNote = noteStr + "cel_cell.Setting" + startCellStr + "Common.p.yq" + endCellStr + "Cell.Head" + startCellStr + "cel_cell.Cet" + endCellStr + "Gnl.PropertyOfitemNormal";
                }
                if (f1 && (!f2))
                    tempNote = noteStr + "pn5000L.PN5000L1.H" + startCellStr + "IB_N.SheetIndex1" + endCellStr + "common.cost12.Inc" + startCellStr + "SS001L.SS00100L1" + endCellStr + "Common.PropertyDefPageSize";
                if (!f1 && (!f2))
                    tempNote = noteStr + "Cell.SorceNoteS" + startCellStr + "AreaSetViewF.bottomtreeviewX1" + endCellStr + "UInterMain.SheetLabel" + startCellStr + "cel_cell.Work" + endCellStr + "wcs_wcs.Filec";
                if (!f1)
                {
                    if (f2)
                        tempNote = noteStr + "Common.YieldS" + startCellStr + "achm.achn1" + endCellStr + "AreaSetViewF.LevelTreeViewX1" + startCellStr + "holidayList.p.N01" + endCellStr + "cel_cell.Q";
                }
                // UpdateCellNote gets the start cell, end cell and marker before the new note is
                // put on the start cell.
                UpdateCellNote(startCell, endCell, noteStr);

                axCell2.SetCellNote(startRow, startCol, sheet, tempNote);
                string content = axCell2.GetCellNote(0, 0, sheet);
                if (content == "")
                {
                    XmlDocument doc = new XmlDocument();
                    if (File.Exists("0101.xml"))
                        doc.Load("d.BH1001.Xml");
                    axCell2.SetCellNote(0, 0, sheet, doc.InnerXml);
                }
                isEdit = false;
            }
        }
        /// <summary>
        /// Clears the pending range's highlight, resets all pending range state and inputs, and
        /// refreshes the buttons; saved notes are left as they are.
        /// </summary>
        private void btnCancelAutoFill_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(autoFillCell))
            {
                int sheet = 0;
                int startRow = 0;
                int startCol = 0;
                int endRow = 0;
                int endCol = 0;

                axCell2.LabelToAreaEx(autoFillCell, ref sheet, ref startRow, ref startCol, ref endRow, ref endCol);
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startCol; j <= endCol; j++)
                        axCell2.SetCellBackColor(i, j, sheet, -1);
                }
                isEdit = false;
            }
            startCell = "";
            endCell = "";
            autoFillCell = "";
            txtStartCell.Text = "";
            txtEndCell.Text = "";
            txtStartIdentifier.Text = "";
            txtEndIdentifier.Text = "";
            checkBoxPickStart.Checked = false;
            checkBoxPickEnd.Checked = false;
            isEdit = false;
            SetButtonDataWhenUpdateData();
        }
        /// <summary>
        /// Removes a saved auto-fill setting at the current selection. The start cell's note must
        /// carry the marker for its column; then that note, the highlight and every marked note at
        /// (i, startCol) not containing wHoli.txt-OFx-Orange are cleared. The pending state is
        /// reset whether or not anything was removed.
        /// </summary>
        private void btnDeleteAutoFill_Click(object sender, EventArgs e)
        {
            int startRow = 0;
            int startCol = 0;
            int endRow = 0;
            int endCol = 0;
            axCell2.GetSelectRange(ref startRow, ref startCol, ref endRow, ref endCol);
            int sheet = axCell2.GetCurSheet();
            string noteStr = axCell2.GetCellNote(startRow, startCol, sheet);
            if (noteStr.Contains("CommonG.orderidOfrange" + startCol))
            {
                axCell2.SetCellNote(startRow, startCol, sheet, "");
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startCol; j <= endCol; j++)
                        axCell2.SetCellBackColor(i, j, sheet, -1);
                }
                int cols = axCell2.GetCols(sheet);
                for (int i = 0; i <= cols; i++)
                {
                    string tempNoteStr = axCell2.GetCellNote(i, startCol, sheet);
                    if (tempNoteStr.Contains("CommonG.orderidOfrange" + startCol) && (!tempNoteStr.Contains("wHoli.txt-OFx-Orange")))
                        axCell2.SetCellNote(i, startCol, sheet, "");
                }
            }
            startCell = "";
            endCell = "";
            autoFillCell = "";
            txtStartCell.Text = "";
            txtEndCell.Text = "";
            txtStartIdentifier.Text = "";
            txtEndIdentifier.Text = "";
            checkBoxPickStart.Checked = false;
            checkBoxPickEnd.Checked = false;
            isEdit = false;
            SetButtonDataWhenUpdateData();
        }
        /// <summary>
        /// Marks the current selection as the pending range unless one is already pending, in which
        /// case only the check box and isEdit change. Each selected cell gets the palette index
        /// that FindColorIndex returns for GetRGBFromIndex(255, 0, 0), or keeps its color when that
        /// gives -1, and autoFillCell stores the area's label for the save and cancel handlers.
        /// </summary>
        private void btnSelectRange_Click(object sender, EventArgs e)
        {
            checkBoxPickStart.Checked = true;
            isEdit = true;
            if (string.IsNullOrEmpty(autoFillCell))
            {
                int startRow = 0;
                int startCol = 0;
                int endRow = 0;
                int endCol = 0;
                axCell2.GetSelectRange(ref startRow, ref startCol, ref endRow, ref endCol);
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startCol; j <= endCol; j++)
                    {
                        int colorIndex = axCell2.FindColorIndex(GetRGBFromIndex(255, 0, 0), 1);
                        if (colorIndex != -1)
                            axCell2.SetCellBackColor(i, j, axCell2.GetCurSheet(), colorIndex);
                    }
                }
                autoFillCell = axCell2.AreaToLabelEx(axCell2.GetCurSheet(), startRow, startCol, endRow, endCol);
            }
        }

        /// <summary>
        /// Same as range selection, but ticks checkBoxPickEnd. Both share autoFillCell, so only one range can
        /// be pending at a time.
        /// </summary>
        private void btnSelectQueryRange_Click(object sender, EventArgs e)
        {
            checkBoxPickEnd.Checked = true;
            isEdit = true;
            if (string.IsNullOrEmpty(autoFillCell))
            {
                int startRow = 0;
                int startCol = 0;
                int endRow = 0;
                int endCol = 0;
                axCell2.GetSelectRange(ref startRow, ref startCol, ref endRow, ref endCol);
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startCol; j <= endCol; j++)
                    {
                        int colorIndex = axCell2.FindColorIndex(GetRGBFromIndex(255, 0, 0), 1);
                        if (colorIndex != -1)
                            axCell2.SetCellBackColor(i, j, axCell2.GetCurSheet(), colorIndex);
                    }
                }
                autoFillCell = axCell2.AreaToLabelEx(axCell2.GetCurSheet(), startRow, startCol, endRow, endCol);
            }
        }
    }
}
