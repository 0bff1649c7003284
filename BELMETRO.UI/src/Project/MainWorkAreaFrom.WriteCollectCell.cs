/*
 * Builds summary reports for a project tree in a spreadsheet control and stores them as project
 * files. AddCollectFilesNew loads up to three report templates in turn into the shared
 * axCellBuffer control. For each one it reads the template's label map from the XML note in cell
 * (0,0,0), replays stored cell contents, hands the buffer to WriteCollect3, WriteCollect2 or
 * WriteCollect1 to write the rows, then saves the buffer bytes. The reports are chained: the
 * second report's Guid is the first one's ParentId, and the third report's Guid is the ParentId of
 * the report below it; their tree nodes are nested the same way. WriteCellValue fills cells with
 * generated numbers, and EscapeSqlText quotes values placed in the string filters given to
 * ProjectBll and ProjectDetailBll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    using DevComponents.DotNetBar;
    using ExpTreeLib;
    using Properties;

    /// <summary>
    /// 主界面：工作区界面，承担主要全部功能
    /// </summary>
    public partial class MainWorkAreaFrom
    {
        /// <summary>
        /// 【收集】文件新增打开关闭flag
        /// </summary>
        public void AddCollectFilesNew(Dictionary<string, TX_TemplateFile> fileList, TreeNode parentNode, TX_ProjectFile parentFile, Dictionary<string, string> nodeAttrs, TreeNode collect1)
        {
            // InitCell500 runs first. After it, every report below is loaded into and saved from
            // the single axCellBuffer control, so each report's steps must finish before the next
            // ReadFromBuffer replaces the control's content.
            InitCell500();
            // workingFileNode must carry a TX_ProjectFile in its Tag, because its InsideName is
            // set a few lines below without a null check.
            TX_ProjectFile currnetFile1 = workingFileNode.Tag as TX_ProjectFile;
            string child1 = "";
            string currentLinkGuid;
            // These placeholders have empty Text. A report that is not built leaves its
            // placeholder in place, and the later check on distributeFile2Node.Text uses that
            // empty text to tell whether the second report exists.
            TreeNode distributeFile1Node = new TreeNode();
            TreeNode distributeFile2Node = new TreeNode();
            TreeNode distributeFile3Node = new TreeNode();
            // file1OneGuid and file2OneGuid join the chain: each one is first the ParentId of one
            // report and then the Guid of the next. They stay empty when the report that would set
            // them is absent.
            string file1OneGuid = "";
            string file2OneGuid = "";
            // When the Cell attribute is non-empty, the working file's inside name comes from
            // EditCollect; with an empty Cell it comes from EditCollectDistribute.
            currnetFile1.InsideName = nodeAttrs["Cell"] != "" ? nodeAttrs["EditCollect"] : nodeAttrs["EditCollectDistribute"];
            if (fileList.ContainsKey("CollectReport1"))
            {
                axCellBuffer.ReadFromBuffer(fileList["CollectReport1"].Content);
                // The template stores its label map as XML in the note of cell (0,0,0). Each
                // CollectExports element maps a logical name, such as StartPoint or RoomName, to
                // the cell label that the Write methods look up.
                string noteXml1 = axCellBuffer.GetCellNote(0, 0, 0);
                XmlNodeList list = XmlHelper.GetNodeList(noteXml1, "CollectExports");
                Dictionary<string, string> allNotes1 = new Dictionary<string, string>();
                foreach (XmlNode xmlNo in list)
                {
                    // The first element with a given name wins. Later duplicates are skipped, so
                    // Add never throws on a repeated key.
                    if (xmlNo.Attributes != null && !allNotes1.ContainsKey(xmlNo.Attributes["name"].Value))
                    {
                        allNotes1.Add(xmlNo.Attributes["name"].Value, xmlNo.Attributes["note"].Value);
                    }
                }
                string guid1 = CreateGUID.GetGUID();
                // Copies the template's detail rows to the new file Guid. The positions read back
                // for that Guid are then written into the buffer, so stored cell values are in
                // place before the summary rows are written.
                ProjectDetailBll.CreateFileDetailByTemplate(fileList["CollectDetail1"].Guid, guid1, RunEnvironment.userProject.AreaId);
                int rows = 0;
                int cols = 0;
                int sheet = 0;
                var posList = ProjectDetailBll.GetCellPositionList(guid1, RunEnvironment.userProject.ProjectGuidId);
                if (posList.Count > 0)
                {
                    for (int i = 0; i < posList.Count; i++)
                    {
                        // LabelToCellEx turns the stored Position label into sheet, column and row
                        // by reference. Invoke waits for the delegate to finish, so the captured i
                        // and coordinates are still current when the write runs on the control's
                        // thread.
                        axCellBuffer.LabelToCellEx(posList[i].Position, ref sheet, ref cols, ref rows);
                        if (axCellBuffer.InvokeRequired)
                        {
                            axCellBuffer.Invoke(new Action(() => axCellBuffer.S(cols, rows, sheet, posList[i].Content)));
                        }
                        else
                        {
                            axCellBuffer.S(cols, rows, sheet, posList[i].Content);
                        }
                    }
                }
                // When a higher report follows, the first report gets a fresh parent Guid, which
                // becomes the Guid of the next report. When no higher report follows, the first
                // report hangs directly under parentFile.
                if (fileList.ContainsKey("CollectReport2") || fileList.ContainsKey("CollectReport3"))
                {
                    file1OneGuid = CreateGUID.GetGUID();
                }
                else
                {
                    file1OneGuid = parentFile.Guid;
                }
                // The same Cell test as above: a non-empty Cell picks EditCollectArea, otherwise
                // EditCollect.
                string name1 = nodeAttrs["Cell"] != "" ? nodeAttrs["EditCollectArea"] : nodeAttrs["EditCollect"];
                
                // Writes the working file's sibling rows. guid1 is passed so that any extra sheets
                // get their detail rows recorded under this new file.
                WriteCollect3(allNotes1, axCellBuffer, false, currnetFile1, guid1);
                child1 = nodeAttrs["EditCollectName"];
                // The new report links to the working node's parent through that node's tree Name.
                currentLinkGuid = workingFileNode.Parent.Name;
                if (currnetFile1 != null)
                {
                    // Gives the working file its own detail rows from the CollectDetailppp
                    // template.
                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["CollectDetailppp"].Guid, currnetFile1.Guid, RunEnvironment.userProject.AreaId);
                }
                // ModifyDate and CreateDate go through a string round trip of DateTime.Now, which
                // drops the sub-second part. AppType depends on CommonFun.IsUserCenterApp.
                TX_ProjectFile collectFile1 = new TX_ProjectFile
                {
                    Guid = guid1,
                    TemplateFileId = fileList["CollectReport1"].Guid,
                    Name = name1,
                    ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    IsDeleted = false,
                    FileType = fileList["CollectReport1"].FileTypeId,
                    CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    Comment = fileList["CollectReport1"].Comment,
                    ParentId = file1OneGuid,
                    ProjectId = RunEnvironment.userProject.ProjectGuidId,
                    OrderId = 0,
                    AppType = CommonFun.IsUserCenterApp() ? (int)DataBaseAppType.UserCenterApp : (int)DataBaseAppType.WorkBenchApp,
                    AreaId = RunEnvironment.userProject.AreaId,
                    ModuleId = RunEnvironment.userProject.ModuleId,
                    InsideName = child1,
                    LinkGuid = currentLinkGuid
                };
                object obj1 = null;
                // Saving must come after the Write call, because these bytes are what the content
                // table stores for the filled sheet.
                axCellBuffer.SaveToBuffer(ref obj1);
                TX_ProjectFileContent fileContentTab1 = new TX_ProjectFileContent
                {
                    Guid = collectFile1.Guid,
                    ProjectId = collectFile1.ProjectId,
                    Content = obj1 as byte[]
                };
                // The node's Name holds the file Guid, the same kind of value that is read from
                // Name for currentLinkGuid.
                TreeNode node  = new TreeNode(collectFile1.Name)
                {
                    Tag = collectFile1,
                    Name = collectFile1.Guid,
                    ImageIndex = 3,
                    SelectedImageIndex = 3,
                };
                distributeFile1Node = node;
                ImageSelected(collectFile1, distributeFile1Node);
                // The file row and its content row are stored only after the sheet is filled and
                // saved; both share collectFile1.Guid.
                ProjectBll.Add(collectFile1);
                projectContentBll.Add(fileContentTab1);
                // Only the outermost report is attached to parentNode. A lower report is nested
                // inside the node of the report above it instead.
                if (!fileList.ContainsKey("CollectReport2") && !fileList.ContainsKey("CollectReport3"))
                {
                    AddNodeSort(parentNode.Nodes, distributeFile1Node);
                }
                // Points the working file and its parent file at the new report through LinkGuid
                // and InsideName, persists both, and puts the objects back into the node Tags. If
                // either Tag is not a TX_ProjectFile, the method returns here and reports 2 and 3
                // are not built.
                if (workingFileNode != null && workingFileNode.Parent!=null)
                {
                    TX_ProjectFile current1 = workingFileNode.Tag as TX_ProjectFile;
                    TX_ProjectFile parent1 = workingFileNode.Parent.Tag as TX_ProjectFile;
                    if (current1 == null || parent1 == null)
                    {
                        return;
                    }
                    current1.LinkGuid = collectFile1.Guid;
                    current1.InsideName = child1;
                    parent1.LinkGuid = collectFile1.Guid;
                    parent1.InsideName = child1;
                    ProjectBll.Update(current1);
                    ProjectBll.Update(parent1);
                    workingFileNode.Tag = current1;
                    workingFileNode.Parent.Tag = parent1;
                }
            }
            if (fileList.ContainsKey("CollectReport2"))
            {
                // The load, label map and detail replay match the first report. Here the method
                // returns when GetNodeList gives null, before anything is stored for this report.
                axCellBuffer.ReadFromBuffer(fileList["CollectReport2"].Content);
                string noteXml2 = axCellBuffer.GetCellNote(0, 0, 0);
                XmlNodeList list = XmlHelper.GetNodeList(noteXml2, "CollectExports");
                Dictionary<string, string> allNodes2 = new Dictionary<string, string>();
                if (list == null)
                {
                    return;
                }
                foreach (XmlNode xmlNo in list)
                {
                    if (xmlNo.Attributes != null && !allNodes2.ContainsKey(xmlNo.Attributes["name"].Value))
                    {
                        allNodes2.Add(xmlNo.Attributes["name"].Value, xmlNo.Attributes["note"].Value);
                    }
                }
                // The second report takes the Guid that the first report used as its ParentId, so
                // the first report becomes its child. For example, with CollectReport1 and
                // CollectReport2 present, the first report's ParentId and the second report's Guid
                // both equal file1OneGuid.
                string guid2 = file1OneGuid;
                ProjectDetailBll.CreateFileDetailByTemplate(fileList["CollectDetail2"].Guid, guid2, RunEnvironment.userProject.AreaId);
                int rows = 0;
                int cols = 0;
                int sheet = 0;
                var posList = ProjectDetailBll.GetCellPositionList(guid2, RunEnvironment.userProject.ProjectGuidId);
                if (posList.Count > 0)
                {
                    for (int i = 0; i < posList.Count; i++)
                    {
                        axCellBuffer.LabelToCellEx(posList[i].Position, ref sheet, ref cols, ref rows);
                        if (axCellBuffer.InvokeRequired)
                        {
                            axCellBuffer.Invoke(new Action(() => axCellBuffer.S(cols, rows, sheet, posList[i].Content)));
                        }
                        else
                        {
                            axCellBuffer.S(cols, rows, sheet, posList[i].Content);
                        }
                    }
                }
                // The same parent choice as for the first report: use a fresh Guid if a third
                // report follows, otherwise parentFile.
                if (fileList.ContainsKey("CollectReport3"))
                {
                    file2OneGuid = CreateGUID.GetGUID();
                }
                else
                {
                    file2OneGuid = parentFile.Guid;
                }
                // The name and link come from the node three levels above the working node, so the
                // working node must have at least three ancestors.
                string name2 = workingFileNode.Parent.Parent.Parent.Text + "设计汇总表";

                // Writes a single row in create mode. The CollectName attribute goes in the room
                // column, and the ancestor's text goes in the note cell.
                WriteCollect2(allNodes2, axCellBuffer, workingFileNode.Parent.Parent.Parent.Text, nodeAttrs["CollectName"], false, currnetFile1, null);
                child1 = workingFileNode.Parent.Parent.Parent.Text;
                currentLinkGuid = workingFileNode.Parent.Parent.Parent.Name;

                TX_ProjectFile collectFile2 = new TX_ProjectFile
                {
                    Guid = guid2,
                    TemplateFileId = fileList["CollectReport2"].Guid,
                    Name = name2,
                    ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    IsDeleted = false,
                    FileType = fileList["CollectReport2"].FileTypeId,
                    CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                    Comment = fileList["CollectReport2"].Comment,
                    ParentId = file2OneGuid,
                    ProjectId = RunEnvironment.userProject.ProjectGuidId,
                    OrderId = 0,
                    AppType = CommonFun.IsUserCenterApp() ? (int)DataBaseAppType.UserCenterApp : (int)DataBaseAppType.WorkBenchApp,
                    AreaId = RunEnvironment.userProject.AreaId,
                    ModuleId = RunEnvironment.userProject.ModuleId,
                    InsideName = child1,
                    LinkGuid = currentLinkGuid
                };
                object obj2 = null;
                // Takes the filled second sheet as bytes, after WriteCollect2 and before the third
                // template is loaded.
                axCellBuffer.SaveToBuffer(ref obj2);
                TX_ProjectFileContent fileContentTab2 = new TX_ProjectFileContent
                {
                    Guid = collectFile2.Guid,
                    ProjectId = collectFile2.ProjectId,
                    Content = obj2 as byte[]
                };
                TreeNode node = new TreeNode(collectFile2.Name)
                {
                    Tag = collectFile2,
                    Name = collectFile2.Guid,
                    ImageIndex = 3,
                    SelectedImageIndex = 3,
                };
                distributeFile2Node = node;
                ImageSelected(collectFile2, distributeFile2Node);
                ProjectBll.Add(collectFile2);
                projectContentBll.Add(fileContentTab2);
                // Nests the first report's node under the second report's node, matching the
                // ParentId chain.
                AddNodeSort(distributeFile2Node.Nodes, distributeFile1Node);
                if (!fileList.ContainsKey("CollectReport3"))
                {
                    AddNodeSort(parentNode.Nodes, distributeFile2Node);
                }
            }
            if (fileList.ContainsKey("CollectReport3"))
                {
                    axCellBuffer.ReadFromBuffer(fileList["CollectReport3"].Content);
                    string noteXml3 = axCellBuffer.GetCellNote(0, 0, 0);
                    XmlNodeList list = XmlHelper.GetNodeList(noteXml3, "CollectExports");
                    Dictionary<string, string> allNodes3 = new Dictionary<string, string>();
                    foreach (XmlNode xmlNo in list)
                    {
                        if (xmlNo.Attributes != null && !allNodes3.ContainsKey(xmlNo.Attributes["name"].Value))
                        {
                            allNodes3.Add(xmlNo.Attributes["name"].Value, xmlNo.Attributes["note"].Value);
                        }
                    }
                    // The third report takes the Guid that the nearest lower report used as
                    // ParentId: file2OneGuid when the second report was built, otherwise
                    // file1OneGuid.
                    string guid3 = file2OneGuid == "" ? file1OneGuid : file2OneGuid;
                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["CollectDetail3"].Guid, guid3, RunEnvironment.userProject.AreaId);
                    int rows = 0;
                    int cols = 0;
                    int sheet = 0;
                    var posList = ProjectDetailBll.GetCellPositionList(guid3, RunEnvironment.userProject.ProjectGuidId);
                    if (posList.Count > 0)
                    {
                        for (int i = 0; i < posList.Count; i++)
                        {
                            axCellBuffer.LabelToCellEx(posList[i].Position, ref sheet, ref cols, ref rows);
                            if (axCellBuffer.InvokeRequired)
                            {
                                axCellBuffer.Invoke(new Action(() => axCellBuffer.S(cols, rows, sheet, posList[i].Content)));
                            }
                            else
                            {
                                axCellBuffer.S(cols, rows, sheet, posList[i].Content);
                            }
                        }
                    }
                    string name3 = collect1.Text + "设计汇总表";
                    // collectType 1 means a second report sits in between. collectType 2 means
                    // there is no second report; in that case WriteCollect1 in create mode writes
                    // the working file's InsideName in the room column instead of the name passed
                    // in.
                    int collectType = 1;
                    if (!fileList.ContainsKey("CollectReport2"))
                    {
                        collectType = 2;
                        WriteCollect1(allNodes3, axCellBuffer, collect1.Text, false, currnetFile1, collect1, collectType);
                    }
                    else
                    {
                        WriteCollect1(allNodes3, axCellBuffer, workingFileNode.Parent.Parent.Parent.Text, false, currnetFile1, collect1, collectType);
                    }
                    // The third report links to collect1 through its tree Name and always hangs
                    // directly under parentFile.
                    currentLinkGuid = collect1.Name;
                    // InsideName reuses child1, the value left by the last report built: the
                    // ancestor text after the second report, the EditCollectName attribute when
                    // only the first report ran, or empty.
                    TX_ProjectFile collectFile3 = new TX_ProjectFile
                    {
                        Guid = guid3,
                        TemplateFileId = fileList["CollectReport3"].Guid,
                        Name = name3,
                        ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                        IsDeleted = false,
                        FileType = fileList["CollectReport3"].FileTypeId,
                        CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                        Comment = fileList["CollectReport3"].Comment,
                        ParentId = parentFile.Guid,
                        ProjectId = RunEnvironment.userProject.ProjectGuidId,
                        OrderId = 0,
                        AppType = CommonFun.IsUserCenterApp() ? (int)DataBaseAppType.UserCenterApp : (int)DataBaseAppType.WorkBenchApp,
                        AreaId = RunEnvironment.userProject.AreaId,
                        ModuleId = RunEnvironment.userProject.ModuleId,
                        InsideName = child1,
                        LinkGuid = currentLinkGuid
                    };
                    object obj3 = null;
                    axCellBuffer.SaveToBuffer(ref obj3);
                    TX_ProjectFileContent fileContentTab3 = new TX_ProjectFileContent
                    {
                        Guid = collectFile3.Guid,
                        ProjectId = collectFile3.ProjectId,
                        Content = obj3 as byte[]
                    };
                    TreeNode node = new TreeNode(collectFile3.Name)
                    {
                        Tag = collectFile3,
                        Name = collectFile3.Guid,
                        ImageIndex = 3,
                        SelectedImageIndex = 3,
                    };
                    distributeFile3Node = node;
                    ImageSelected(collectFile3, distributeFile3Node);
                    ProjectBll.Add(collectFile3);
                    projectContentBll.Add(fileContentTab3);

                    // Empty Text shows that the second report was not built, so the first report's
                    // node is nested directly under the third.
                    if (distributeFile2Node.Text != "")
                    {
                        AddNodeSort(distributeFile3Node.Nodes, distributeFile2Node);
                    }
                    else {
                        AddNodeSort(distributeFile3Node.Nodes, distributeFile1Node);
                    }
                    AddNodeSort(parentNode.Nodes, distributeFile3Node);
                }
        }
        
        /// <summary>
        /// 【一级汇总】写一级汇总的excel
        /// </summary>
        public void WriteCollect1(Dictionary<string, string> allNodes, AxCell axcell, string childName, Boolean isUpdate, TX_ProjectFile currnetFile, TreeNode distributeFile1Node, int collectType)
        {
            // Every LabelToCellEx call overwrites curSheet, curCol and curRow. Each S call uses
            // the column and sheet of the label looked up just before it.
            int curRow = 0;
            int curCol = 0;
            int curSheet = 0;

            string distributeFile = "";
            // TryGetValue sets the out value to null when the key is absent, so the empty initial
            // values do not survive a missing entry.
            allNodes.TryGetValue("DistributeFile", out distributeFile);

            string distributeNote = "";
            allNodes.TryGetValue("DistributeNoteString", out distributeNote);

            string roomName = "";
            allNodes.TryGetValue("RoomName", out roomName);

            string specialityName = "";
            allNodes.TryGetValue("SpecialityName", out specialityName);
            // SpecialityName falls back to ProfessionName when it is missing or empty.
            if (string.IsNullOrEmpty(specialityName))
                allNodes.TryGetValue("ProfessionName", out specialityName);

            string startPoint = "";
            allNodes.TryGetValue("StartPoint", out startPoint);

            string countNum = "";
            allNodes.TryGetValue("CountNum", out countNum);

            string number = "";
            allNodes.TryGetValue("Number", out number);

            int nameRowFlag = 0;
            int dataRowFlag = 0;
            // Only the rows are used here. DistributeFile marks the first data row and StartPoint
            // the last, so their difference plus one is the sheet's row capacity. Example:
            // DistributeFile on row 5 and StartPoint on row 14 give 10 rows.
            axcell.LabelToCellEx(distributeFile, ref curSheet, ref curCol, ref dataRowFlag);
            axcell.LabelToCellEx(startPoint, ref curSheet, ref curCol, ref nameRowFlag);
            nameRowFlag = nameRowFlag - dataRowFlag + 1;

            // Update mode rewrites one row per child of the given node and stops once the row
            // capacity is reached. Create mode below writes a single row.
            if (isUpdate == true)
            {
                for (int j = 0; j < distributeFile1Node.Nodes.Count; j++)//nameRowFlag是初始行号
                {
                    if (j >= nameRowFlag) { break; }
                    TX_ProjectFile currnetTempFile = distributeFile1Node.Nodes[j].Tag as TX_ProjectFile;

                    if (currnetTempFile != null)
                    {
                        // collectType 1 counts the child's own files: non-deleted rows whose
                        // ParentId is the child's Guid and whose FileType has bit 32768 clear.
                        if (collectType == 1)
                        {
                            List<TX_ProjectFile> nextLevelStar = ProjectBll.GetModelList("ParentId='" + EscapeSqlText(currnetTempFile.Guid) + "' and isDeleted = 0 " + "and " + " FileType  &  32768 =0");//用来保存当前节点，

                            axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);
                            // Child j fills the data row dataRowFlag + j, so the first child lands
                            // on the DistributeFile row.
                            axcell.S(curCol, dataRowFlag + j, curSheet, nextLevelStar.Count.ToString());
                        }

                        if (collectType == 2)
                        {
                            // collectType 2 first follows the child's LinkGuid to its file in the
                            // current project and counts that file's children instead. If no
                            // linked file is found, the count cell is left unwritten.
                            TX_ProjectFile firstCurrentFile = ProjectBll.GetModelByGuidAndProject(currnetTempFile.LinkGuid, RunEnvironment.userProject.ProjectGuidId);
                            if (firstCurrentFile != null)
                            {
                                List<TX_ProjectFile> nextLevel = ProjectBll.GetModelList("ParentId='" + EscapeSqlText(firstCurrentFile.Guid) + "' and isDeleted = 0 " + "and " + " FileType  &  32768 =0");//用来保存当前节点，

                                axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);
                                axcell.S(curCol, dataRowFlag + j, curSheet, nextLevel.Count.ToString());
                            }
                        }
                        axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j, curSheet, (j + 1).ToString());

                        axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j, curSheet, currnetTempFile.InsideName);

                        // The count column gets a fixed text, not the computed total.
                        axcell.LabelToCellEx(countNum, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j, curSheet, "总计：1" + "卷");

                        // The note cell is written at its label's own row, not a data row, so
                        // every pass overwrites the same cell with the node's text. 36 is the
                        // alignment code used for every note written here.
                        axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, curRow, curSheet, distributeFile1Node.Text);
                        axcell.SetCellAlign(curCol, curRow, curSheet, 36);
                    }
                }
                return;
            }

            // Create mode writes one row at the first data row, numbered 1.
            axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet, "1");

            axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
            if (collectType == 2)
                axcell.S(curCol, dataRowFlag, curSheet, currnetFile.InsideName);
            if (collectType == 1)
                axcell.S(curCol, dataRowFlag, curSheet, childName);

            axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);
            // In create mode the speciality column holds fixed text instead of a computed count.
            axcell.S(curCol, dataRowFlag, curSheet, "1"+"卷");

            axcell.LabelToCellEx(countNum, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet, "总计：1" + "卷");

            // The note cell is skipped when no node is passed.
            if (distributeFile1Node != null)
            {
                axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);
                axcell.S(curCol, curRow, curSheet, distributeFile1Node.Text);
                axcell.SetCellAlign(curCol, curRow, curSheet, 36);
            }
        }

        /// <summary>
        /// 【套二级汇总】写套二级汇总
        /// </summary>
        public void WriteCollect2(Dictionary<string, string> allNodes, AxCell axcell, string name, string childName, Boolean isUpdate, TX_ProjectFile currnetFile, TreeNode distributeFile2Node)
        {
            // This uses the same label lookup and the same row capacity rule as WriteCollect1.
            int curRow = 0;
            int curCol = 0;
            int curSheet = 0;

            string distributeFile = "";
            allNodes.TryGetValue("DistributeFile", out distributeFile);

            string distributeNote = "";
            allNodes.TryGetValue("DistributeNoteString", out distributeNote);

            string roomName = "";
            allNodes.TryGetValue("RoomName", out roomName);

            string specialityName = "";
            allNodes.TryGetValue("SpecialityName", out specialityName);
            if (string.IsNullOrEmpty(specialityName))
                allNodes.TryGetValue("ProfessionName", out specialityName);

            string startPoint = "";
            allNodes.TryGetValue("StartPoint", out startPoint);

            string countNum = "";
            allNodes.TryGetValue("CountNum", out countNum);

            string number = "";
            allNodes.TryGetValue("Number", out number);

            int nameRowFlag = 0;
            int dataRowFlag = 0;
            axcell.LabelToCellEx(distributeFile, ref curSheet, ref curCol, ref dataRowFlag);
            axcell.LabelToCellEx(startPoint, ref curSheet, ref curCol, ref nameRowFlag);
            // Row capacity, for example 14 - 5 + 1 = 10 when StartPoint is on row 14 and
            // DistributeFile on row 5.
            nameRowFlag = nameRowFlag - dataRowFlag + 1;

            // Update mode writes one row per child of distributeFile2Node, up to the capacity. The
            // count is the number of non-deleted files with FileType bit 32768 clear whose
            // ParentId is the child's LinkGuid rather than its Guid. The room column shows the
            // child's Name.
            if (isUpdate == true)
            {
                for (int j = 0; j < distributeFile2Node.Nodes.Count; j++)
                {
                    if (j >= nameRowFlag) { break; }                    
                        TX_ProjectFile currnetTempFile = distributeFile2Node.Nodes[j].Tag as TX_ProjectFile;

                        if (currnetTempFile != null)
                        {
                            List<TX_ProjectFile> nextLevel = ProjectBll.GetModelList("ParentId='" + EscapeSqlText(currnetTempFile.LinkGuid) + "' and isDeleted = 0 " + "and " + " FileType  &  32768 =0");//保存当前节点

                            axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
                            axcell.S(curCol, dataRowFlag + j, curSheet, (j + 1).ToString());

                            axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
                            axcell.S(curCol, dataRowFlag + j, curSheet, currnetTempFile.Name);

                            axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);
                            axcell.S(curCol, dataRowFlag + j, curSheet, nextLevel.Count.ToString());

                            axcell.LabelToCellEx(countNum, ref curSheet, ref curCol, ref curRow);
                            axcell.S(curCol, dataRowFlag + j, curSheet, "总计：1"+"卷");

                            axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);
                            // Every pass writes the same note cell with name.
                            axcell.S(curCol, curRow, curSheet, name);
                            axcell.SetCellAlign(curCol, curRow, curSheet, 36);                        
                    }
                }
                return;
            }

            // Create mode writes a single row with childName in the room column and name in the
            // note cell.
            axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet, "1");

            axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet, childName);


            axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet,"1"+"卷");

            axcell.LabelToCellEx(countNum, ref curSheet, ref curCol, ref curRow);
            axcell.S(curCol, dataRowFlag, curSheet, "总计：1" + "卷");

            axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);//这三句用于写文件夹名称
            axcell.S(curCol, curRow, curSheet, name);
            axcell.SetCellAlign(curCol, curRow, curSheet, 36);
        }

        /// <summary>
        /// 【三级汇总】写三级汇总
        /// </summary>
        public void WriteCollect3(Dictionary<string, string> allNodes, AxCell axcell, Boolean isUpdate, TX_ProjectFile currnetFile, string distributeFile3)
        {
            // The page loops below reuse these coordinates, and LabelToCellEx overwrites them.
            int curRow = 0;
            int curCol = 0;
            int curSheet = 0;
            #region 根据当前文件获取父节点下的卷
            // Lists currnetFile's siblings: non-deleted files that share its ParentId and have
            // FileType bit 32768 clear. Each one becomes one numbered row.
            List<TX_ProjectFile> fileList = ProjectBll.GetModelList("ParentId='" + EscapeSqlText(currnetFile.ParentId) + "' and isDeleted = 0 " + "and " + " FileType  &  32768 =0");
            // Walks backwards so that a removal does not shift indexes not yet visited.
            for (int i = fileList.Count - 1; i >= 0; i--)
            {

                if ((fileList[i].FileType & 32768) != 0)
                {
                    fileList.Remove(fileList[i]);
                }
            }

            #endregion

            string distributeFile = "";
            allNodes.TryGetValue("DistributeFile", out distributeFile);

            string roomName = "";
            allNodes.TryGetValue("RoomName", out roomName);

            string startPoint = "";
            allNodes.TryGetValue("StartPoint", out startPoint);

            string specialityName = "";
            allNodes.TryGetValue("SpecialityName", out specialityName);
            if (string.IsNullOrEmpty(specialityName))
                allNodes.TryGetValue("ProfessionName", out specialityName);
                
            string unitName = "";
            allNodes.TryGetValue("UnitName", out unitName);

            string distributeNote = "";
            allNodes.TryGetValue("DistributeNoteString", out distributeNote);

            string number = "";
            allNodes.TryGetValue("Number", out number);

            int nameRowFlag = 0;
            int dataRowFlag = 0;
            axcell.LabelToCellEx(distributeFile, ref curSheet, ref curCol, ref dataRowFlag);
            axcell.LabelToCellEx(startPoint, ref curSheet, ref curCol, ref nameRowFlag);
            // Capacity example: DistributeFile on row 5 and StartPoint on row 14 hold 10 files per
            // sheet.
            nameRowFlag = nameRowFlag - dataRowFlag + 1;//dataRowFlag到nameRowFlag一行

            // All files fit on the first sheet, one row each. The speciality cell sits at its
            // label's row and is rewritten on each pass with i + 1, so it ends as the file count;
            // with 3 files it ends as 3.
            if (nameRowFlag >= fileList.Count)
            {
                for (int i = 0; i < fileList.Count; i++)
                {
                    if (i >= nameRowFlag) { break; }
                    axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
                    axcell.S(curCol, dataRowFlag + i, curSheet, (i + 1).ToString());

                    axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
                    axcell.S(curCol, dataRowFlag + i, curSheet, fileList[i].Name);

                    axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);//这三句用于写专业名称
                    axcell.S(curCol, curRow, curSheet, (i + 1).ToString());

                    axcell.LabelToCellEx(unitName, ref curSheet, ref curCol, ref curRow);//这三句用于写单位
                    axcell.S(curCol, dataRowFlag + i, curSheet, "卷");

                    axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);//这三句用于写根目录名
                    axcell.S(curCol, curRow, curSheet, currnetFile.InsideName);
                    axcell.SetCellAlign(curCol, curRow, curSheet, 36);
                }
                return;
            }

            // More files than rows. This divides by the capacity, so the StartPoint row must be
            // below the DistributeFile row. Example: 25 files with 10 rows give tableNum 2, so
            // three pages in all.
            int tableNum = fileList.Count / nameRowFlag;
            int sheetCount = axcell.GetTotalSheets();//获得excel总共的表格数

            // Sheets are added only when the workbook has fewer than tableNum + 1. In that case
            // one sheet is inserted at the end for each extra page, and the current sheet is
            // copied into it.
            if (tableNum > 0 && sheetCount < (tableNum + 1))
            {
                // Read once: the rows each pass adds for its new sheet are not copied again.
                List<TX_ProjectFileDetail> detailModels = ProjectDetailBll.GetModelList("ProjectFileGuid='" + EscapeSqlText(distributeFile3) + "'");
                for (int i = 0; i < tableNum; i++)
                {
                    // Re-read on each pass, because the previous pass added a sheet; the new sheet
                    // goes at index sheetCount, after all the others.
                    sheetCount = axcell.GetTotalSheets();
                    curSheet = axcell.GetCurSheet();
                    int count = 1;
                    axcell.InsertSheet(sheetCount, count);
                    if (detailModels.Count > 0)
                    {
                        TX_ProjectFileDetail detailModel = detailModels[0];
                        // When stored positions carry a sheet prefix, the part of each detail's
                        // position before the last '!' is replaced with the new sheet's label, and
                        // the rows are stored again under the new sheet.
                        if (detailModel.Position.Contains("Sheet"))
                        {
                            string[] fds = detailModel.Position.Split('!');
                            string labelName = axcell.GetSheetLabel(sheetCount);
                            detailModels.ForEach(model => model.Position = labelName + model.Position.Substring(model.Position.LastIndexOf('!')));
                            ProjectDetailBll.AddList(detailModels);

                        }
                        
                    }
                    // count is 1, so this copies the current sheet into the one sheet just
                    // inserted at index sheetCount.
                    for (int j = sheetCount; j < sheetCount + count; j++)
                    {
                        axcell.CopySheet(j, curSheet);
                    }

                }
            }
            // Pass 0 writes the first capacity rows on the label's sheet. Pass i writes files from
            // i*capacity to the next page boundary, or to the end of the list on the last pass, on
            // sheet index i. With 25 files and 10 rows the passes cover 0-9, 10-19 and 20-24; with
            // 20 files the last pass has start 20 and count 20 and writes nothing.
            for (int i = 0; i <= tableNum; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < nameRowFlag; j++)
                    {
                        axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j, curSheet, (j + 1).ToString());

                        axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j, curSheet, fileList[j].Name);

                        axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);//这三句用于写专业名称
                        // Every page shows the total file count in the speciality cell, not the
                        // count on that page.
                        axcell.S(curCol, curRow, curSheet, fileList.Count.ToString());

                        axcell.LabelToCellEx(unitName, ref curSheet, ref curCol, ref curRow);//这三句用于写单位
                        axcell.S(curCol, dataRowFlag + j, curSheet, "卷");

                        axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, curRow, curSheet, currnetFile.InsideName);
                        axcell.SetCellAlign(curCol, curRow, curSheet, 36);

                    }
                }
                else
                {
                    int count = 0;
                    int start = i * nameRowFlag;
                    if (i == tableNum)
                    {
                        count = fileList.Count;
                    }
                    else
                    {
                        count = (i + 1) * nameRowFlag;
                    }
                    // j counts from 1, so dataRowFlag + j - 1 starts again at the first data row
                    // on each page, while the number column keeps the running index k + 1.
                    int j = 0;
                    for (int k = start; k < count; k++)
                    {
                        j++;
                        axcell.LabelToCellEx(number, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j - 1, i, (k + 1).ToString());

                        axcell.LabelToCellEx(roomName, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, dataRowFlag + j - 1, i, fileList[k].Name);

                        axcell.LabelToCellEx(specialityName, ref curSheet, ref curCol, ref curRow);//这三句用于写专业名称
                        axcell.S(curCol, curRow, i, fileList.Count.ToString());

                        axcell.LabelToCellEx(unitName, ref curSheet, ref curCol, ref curRow);//这三句用于写单位
                        axcell.S(curCol, dataRowFlag + j - 1, i, "卷");

                        axcell.LabelToCellEx(distributeNote, ref curSheet, ref curCol, ref curRow);
                        axcell.S(curCol, curRow, i, currnetFile.InsideName);
                        axcell.SetCellAlign(curCol, curRow, i, 36);
                    }
                }

            }
        }

        /// <summary>
        /// 写数据到Excel的单元格总
        /// </summary>
        private void WriteCellValue(string[] cells, Boolean isFloat, float minValue, float deviationValue, float maxValue, bool isNeedRandom, bool isUnique, int decimalLength, AxCell SelectPart, int count, AutoFillConfigFrm.AutoFillCfg config, List<string> selectRange)
        {           

            // LabelToCellEx overwrites col, row and sheet for each label.
            int col = 0;
            int row = 0;
            int sheet = 0;
            foreach (string pos in cells)
            {
                // Each cell gets its own RandomNumFrom call. When isFloat is false the result must
                // print as integer text, because Convert.ToInt32 parses the string.
                string value = isFloat ? RandomNumFrom(minValue, deviationValue, isFloat, isNeedRandom, isUnique, decimalLength).ToString() : Convert.ToInt32(RandomNumFrom(minValue, deviationValue, isFloat, isNeedRandom, isUnique, decimalLength).ToString()).ToString();
            
                SelectPart.LabelToCellEx(pos, ref sheet, ref col, ref row);
                // A cell is written when there is no config, when the config's selection type is
                // not CurrentCells, or when its "col,row" key is in selectRange. For example,
                // column 3, row 7 needs "3,7".
                if (config == null || config.SelectType != AutoFillConfigFrm.SelectType.CurrentCells || selectRange.Contains(col.ToString() + "," + row.ToString()))
                {
                    SelectPart.S(col, row, sheet, value);
                    SelectPart.SetCellAlign(col, row, sheet, 36);
                    SelectPart.SetCellTextStyle(col, row, sheet, 1);
                    // First-pass cells get image index -1; cells picked in the second pass get the
                    // index count instead.
                    SelectPart.SetCellImage(col, row, sheet, -1, 2, 2, 2);
                }
             
            }
            // The second pass runs for float values, or when rounding maxValue does not give
            // deviationValue. For example, integers with deviationValue 10 and maxValue 10 skip
            // it.
            if (isFloat || Math.Round(maxValue) != deviationValue)
            {
                double cellvalueRandomCount = 0;

                // With a config there is an even chance of overriding a share of cells set by
                // PercentValue, and otherwise none. Without a config, a coin toss picks 20% or 10%
                // of the cells: 6 or 3 draws for 30 cells.
                if (config != null)
                {
                    int fill = new Random(Guid.NewGuid().GetHashCode()).Next(0, 2);
                    if (fill == 1)
                        cellvalueRandomCount = cells.Length * ((double)(1 - config.PercentValue / 100));
                }
                else
                {
                    int fill = new Random(Guid.NewGuid().GetHashCode()).Next(0, 2);
                    if (fill == 1)
                        cellvalueRandomCount = cells.Length * 0.2;
                    else
                        cellvalueRandomCount = cells.Length * 0.1;
                }

                // The count is a double and the loop runs while i is below it, so a fractional
                // count rounds up: 2.5 gives three draws. randomCellPicker draws indexes with
                // replacement, so one cell can be overwritten more than once.
                for (int i = 0; i < cellvalueRandomCount; i++)
                {
                    int num = randomCellPicker.Next(0, cells.Length);
                    // Override values come from RandomNumFrom1 over deviationValue and maxValue,
                    // with the same integer parsing as the first pass.
                    float value = RandomNumFrom1(deviationValue, maxValue, isFloat, isUnique, decimalLength);
                    string value2 = isFloat ? value.ToString() : Convert.ToInt32(value.ToString()).ToString();
                    SelectPart.LabelToCellEx(cells[num], ref sheet, ref col, ref row);
                    if (config == null || config.SelectType != AutoFillConfigFrm.SelectType.CurrentCells || selectRange.Contains(col.ToString() + "," + row.ToString()))
                    {
                        SelectPart.S(col, row, sheet, value2);
                        SelectPart.SetCellAlign(col, row, sheet, 36);
                        SelectPart.SetCellTextStyle(col, row, sheet, 1);

                        SelectPart.SetCellImage(col, row, sheet, count, 2, 2, 2);
                        
                    }
                }
            }
        }

        /// <summary>
        /// 转义查询条件中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted literal in the filter
            // strings built above. null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
        
    }
}
