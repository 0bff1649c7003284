/*
 * Adds or refreshes project file records under the project tree for the selected node, filling
 * spreadsheet templates and saving the results. The template keys in fileList pick one of three
 * key-set cases: all three templates, only ExitedBreakOneForm, or ExitedBreakConstructionList with
 * ExitedBreakOneForm but no _GC. Each case either refreshes records found through GetModelByLinkId
 * or creates a TX_ProjectFile with its TX_ProjectFileContent, adds a tree node and saves both.
 * Every template pass reuses the one cell_selected control: load bytes, collect FixedFlag
 * Name/Range pairs from the cell note, apply stored cell positions, run a WriteCollect method,
 * then save the buffer back. The selected node seleectedMianQiNode and its ancestors supply link
 * keys and names, and its Tag record is relinked and persisted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using System.Xml;
using BELMETRO.Model;
using BELMETRO.Common;
using System.Data.SqlClient;
using BELMETRO.DBUtility;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// 文件添加操作
        /// </summary>
        /// <param name="fileList">文件模版列表</param>
        /// <param name="b">选中节点有父节点</param>
        /// <param name="c">父节点</param>
        /// <param name="nodeAttrs">选中节点属性</param>
        /// <param name="e">选中节点或者爷爷节点</param>
        private void AddNodeTree(Dictionary<string, TX_TemplateFile> fileList, TreeNode b, TX_ProjectFile c, 
            Dictionary<string, string> nodeAttrs, TreeNode e)
        {
            TX_ProjectFile project_file = seleectedMianQiNode.Tag as TX_ProjectFile;
            // Returns before any change when the Tag is not a TX_ProjectFile. The InsideName set
            // next uses chooseSelectFeeType when chooseSelectedposition is empty and
            // chooseSelectedfeetype otherwise; for example, a position of "" with SelectFeeType
            // "A" gives "A". All three keys must be in nodeAttrs, or the indexer throws.
            if (project_file == null) return;
            //项目管理
            project_file.InsideName = nodeAttrs["chooseSelectedposition"] == "" ? nodeAttrs["chooseSelectFeeType"] : nodeAttrs["chooseSelectedfeetype"];
            //判断乙方采集下有四个模板,则可以添加
            if (fileList.ContainsKey("ExitedBreakConstructionList")
                && fileList.ContainsKey("ExitedBreakConstructionList_GC")
                && fileList.ContainsKey("ExitedBreakOneForm"))
            {
                //获取采集节点
                var collectFileModel = ProjectBll.GetModelByLinkId(seleectedMianQiNode.Parent.Parent.Parent.Parent.Name, CommonMethod.ProjectSection().ProjectGuidId);
                // Nodes.Find with true searches every level for a node whose Name is the GUID, and
                // [0] takes the first match, so the collect record must already exist and have a
                // node. The link keys come from ancestors: the fourth ancestor's Name for the
                // collect file, the third for the exit file and the parent for the detail file.
                var collectFileNode = treeProjectFiles.Nodes.Find(collectFileModel.Guid, true)[0];
                var exitFileModel = ProjectBll.GetModelByLinkId(seleectedMianQiNode.Parent.Parent.Parent.Name, CommonMethod.ProjectSection().ProjectGuidId);
                // A null exitFileModel means nothing is linked to the third ancestor yet; that
                // case is handled by AddCollectFilesNew in the else branch below.
                if (exitFileModel != null)
                {
                    var exitFileModeldetail = ProjectBll.GetModelByLinkId
                        (seleectedMianQiNode.Parent.Name, CommonMethod.ProjectSection().ProjectGuidId);
                    // No record is linked to the parent node's Name yet, so a new file is built
                    // from the ExitedBreakConstructionList template under the exit file, and the
                    // exit file is refilled from the _GC template. The else branch refreshes the
                    // linked file instead.
                    if (exitFileModeldetail == null)
                    {
                        // The exit file's node is where the new file node is attached and is also
                        // passed to WriteCollect2 later.
                        TreeNode exitFileNode = treeProjectFiles.Nodes.Find(exitFileModel.Guid, true)[0];
                        string entName = "";
                        string unitName = "";
                        // Loads the template bytes into the shared cell control; later note reads,
                        // cell writes and SaveToBuffer act on this content until the next
                        // ReadFromBuffer.
                        cell_selected.ReadFromBuffer(fileList["ExitedBreakConstructionList"].Content);
                        string cellNote = cell_selected.GetCellNote(0, 0, 0);
                        // The fill flags are read as FixedFilling/FixedFlag elements from the note
                        // on cell (0,0,0) of the loaded template.
                        XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                        Dictionary<string, string> dicRange = new Dictionary<string, string>();
                        foreach (XmlNode nd in flagNodeList)
                        {
                            // Maps each flag Name to its Range. When two flags share a Name, only
                            // the first is kept, because later ones fail the ContainsKey test.
                            // Nodes with no attribute collection are skipped.
                            if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                                dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                        }
                        //获取一级模板GUID,并复制封面，目录，标签
                        string guid = CreateGUID.GetGUID();

                        // CreateFileDetailByTemplate runs with the template GUID and the new GUID
                        // before GetCellPositionList is queried with that same new GUID.
                        ProjectDetailBll.CreateFileDetailByTemplate(fileList["ExitedBreakConstructionList"].Guid, guid, CommonMethod.CurrentYear());
                        //遍历查找需要替换的标签
                        int x = 0;
                        // x, y and z are reused by every position loop in this branch; each
                        // LabelToCellEx call overwrites all three before S reads them.
                        int y = 0;
                        int z = 0;
                        ////本次登记表所有需要替换的标签
                        List<TX_CellPosition> cellPosList =
                        ProjectDetailBll.GetCellPositionList(guid, CommonMethod.ProjectSection().ProjectGuidId);
                        if (cellPosList.Count > 0)
                        {
                            for (int i = 0; i < cellPosList.Count; i++)
                            {
                                // LabelToCellEx fills its refs in the order z, y, x, and S
                                // receives them as y, x, z, so the first value returned becomes
                                // S's third argument. The later loops keep the same mapping with
                                // sheet, cols and rows.
                                cell_selected.LabelToCellEx(cellPosList[i].Position, ref z, ref y, ref x);
                                cell_selected.S(y, x, z, cellPosList[i].Content);
                            }
                        }
                        // WriteCollect3 gets the flag ranges, the cell control, true, the selected
                        // record and the new GUID. It runs after the position values are placed
                        // and before the buffer is saved.
                        WriteCollect3(dicRange, cell_selected, true, project_file, guid);
                        // entName is the third ancestor's Text and unitName the parent's Name;
                        // they are stored as InsideName and LinkGuid of the new record.
                        entName = seleectedMianQiNode.Parent.Parent.Parent.Text;
                        unitName = seleectedMianQiNode.Parent.Name;

                        //创建建筑施工提取单一级模板
                        object exitFileobj1 = null;
                        // Saves the current cell content into an object. The as-cast below leaves
                        // Content null if that object is not a byte array.
                        cell_selected.SaveToBuffer(ref exitFileobj1);
                        // The new record hangs under the exit file through ParentId and is named
                        // with the same rule as InsideName at the top. Both dates go through a
                        // second-precision string, which drops fractions: 10:15:30.742 is stored
                        // as 10:15:30. AppType is 1 when Privilege() is true, else 0.
                        TX_ProjectFile buildingModel1 = new TX_ProjectFile
                        {
                            Guid = guid,
                            TemplateFileId = fileList["ExitedBreakConstructionList"].Guid,
                            Name = nodeAttrs["chooseSelectedposition"] == "" ? nodeAttrs["chooseSelectFeeType"] : nodeAttrs["chooseSelectedfeetype"],
                            ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            IsDeleted = false,
                            FileType = fileList["ExitedBreakConstructionList"].FileTypeId,
                            CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            Comment = fileList["ExitedBreakConstructionList"].Comment,
                            ParentId = exitFileModel.Guid,
                            ProjectId = CommonMethod.ProjectSection().ProjectGuidId,
                            OrderId = 0,
                            AppType = CommonMethod.Privilege() ? 1 : 0,
                            AreaId = CommonMethod.ProjectSection().AreaId,
                            ModuleId = CommonMethod.ProjectSection().ModuleId,
                            InsideName = entName,    //在项目管理节点上记录工程名称和标的名称以便后面的循环取数.
                            LinkGuid = unitName
                        };
                        // The content record shares the file's Guid and ProjectId, which is the
                        // pair projectContentBll.GetModel is called with elsewhere in this method.
                        TX_ProjectFileContent fileContent1 = new TX_ProjectFileContent
                        {
                            Guid = buildingModel1.Guid,
                            ProjectId = buildingModel1.ProjectId,
                            Content = exitFileobj1 as byte[]
                        };

                        // The node's Name is the GUID so that Nodes.Find(guid, true) can locate
                        // it, as the lookups in this method do. Tag holds the record that later
                        // code casts back to TX_ProjectFile.
                        TreeNode fileNode1 = new TreeNode(buildingModel1.Name);
                        //给树节点加标记--文件名
                        fileNode1.Tag = buildingModel1;

                        //给树节点命名,用于查找
                        fileNode1.Name = buildingModel1.Guid;
                        ImageSelected(buildingModel1, fileNode1);      //挂接标签
                        AddProjectNode(exitFileNode.Nodes, fileNode1);
                        // The node is attached before the records are saved, so if Add fails, the
                        // node stays in the tree without a stored record.
                        ProjectBll.Add(buildingModel1);
                        projectContentBll.Add(fileContent1);

                        // Points the selected record at the new file through LinkGuid, saves it
                        // and puts it back on the node Tag so the node and the store hold the same
                        // values.
                        if (seleectedMianQiNode != null)
                        {
                            project_file.LinkGuid = buildingModel1.Guid;
                            ProjectBll.Update(project_file);
                            seleectedMianQiNode.Tag = project_file;
                        }
                        //模板表数据批量插入
                        cell_selected.ResetContent();
                        cell_selected.ReadFromBuffer(fileList["ExitedBreakConstructionList_GC"].Content);
                        string cellNote2 = cell_selected.GetCellNote(0, 0, 0);
                        XmlNodeList flagNodeList2 = XmlHelper.GetNodeList(cellNote2, @"FixedFilling/FixedFlag");
                        Dictionary<string, string> dicRange2 = new Dictionary<string, string>();
                        foreach (XmlNode nd in flagNodeList2)
                        {
                            if (nd.Attributes != null && !dicRange2.ContainsKey(nd.Attributes["Name"].Value))
                                dicRange2.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                        }
                        ////本次登记表所有需要替换的标签
                        List<TX_CellPosition> cellPosList2 =
                        ProjectDetailBll.GetCellPositionList(exitFileModel.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                        // Positions come from the exit file's GUID, not the new one, because this
                        // buffer is saved into the exit file's content below.
                        if (cellPosList2.Count > 0)
                        {
                            for (int i = 0; i < cellPosList2.Count; i++)
                            {
                                cell_selected.LabelToCellEx(cellPosList2[i].Position, ref z, ref y, ref x);
                                cell_selected.S(y, x, z, cellPosList2[i].Content);
                            }
                        }
                        // WriteCollect2 gets the third ancestor's Text, the raw
                        // chooseSelectedfeetype value (not the position-based choice), true, the
                        // selected record and the exit file node.
                        WriteCollect2(dicRange2, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text, nodeAttrs["chooseSelectedfeetype"], true, project_file, exitFileNode);
                        ////更新表中content到数据库   
                        var updateFileContent = projectContentBll.GetModel(exitFileModel.Guid, exitFileModel.ProjectId);
                        // Overwrites the exit file's stored content with the filled _GC template.
                        // GetModel must return a row for that file, or setting Content throws.
                        object exitFileobj2 = null;
                        cell_selected.SaveToBuffer(ref exitFileobj2);
                        updateFileContent.Content = exitFileobj2 as byte[];
                        projectContentBll.Update(updateFileContent);
                    }
                    else //说明子节点已经添加过了
                    {
                        //更新采集表
                        //获取采集表，再更新采集表模板 
                        //获取本次汇总表                       
                        var exitFileData = projectContentBll.GetModel(exitFileModeldetail.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                        // In the existing-file case, the detail file's stored content, not a
                        // template, is loaded, so its current cells are in the buffer when
                        // WriteCollect3 runs.
                        TreeNode exitTreeFileNode = treeProjectFiles.Nodes.Find(exitFileModel.Guid, true)[0];
                        //因为用一个cell控件,读取完后需要拷贝资料,否则第1不起作用
                        cell_selected.ResetContent();
                        cell_selected.ReadFromBuffer(exitFileData.Content);
                        string cellNote = cell_selected.GetCellNote(0, 0, 0);
                        XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                        // With no flag list, the method returns here, before any record in this
                        // branch has been written.
                        if (flagNodeList == null) return;
                        Dictionary<string, string> dicRange = new Dictionary<string, string>();
                        foreach (XmlNode nd in flagNodeList)
                        {
                            if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                                dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                        }
                        // WriteCollect3 gets the existing detail GUID instead of a new one.
                        WriteCollect3(dicRange, cell_selected, true, project_file, exitFileModeldetail.Guid);
                        object obj = null;
                        cell_selected.SaveToBuffer(ref obj);
                        exitFileData.Content = obj as byte[];
                        projectContentBll.Update(exitFileData);

                        //更新定义节点关系
                        if (seleectedMianQiNode != null)
                        {
                            // The selected record is linked to the existing detail file rather
                            // than to a new one, then saved and put back on the Tag.
                            string selectedModelGuid = exitFileModeldetail.Guid;
                            project_file.LinkGuid = selectedModelGuid;
                            ProjectBll.Update(project_file);
                            seleectedMianQiNode.Tag = project_file;
                        }

                        //更新汇总表(二级模板)
                        cell_selected.ResetContent();
                        // The _GC template is reloaded from fileList, not from the exit file's
                        // stored content, so the exit file is rebuilt from the template each time.
                        cell_selected.ReadFromBuffer(fileList["ExitedBreakConstructionList_GC"].Content);
                        string cellNote2 = cell_selected.GetCellNote(0, 0, 0);
                        XmlNodeList flagNodeList2 = XmlHelper.GetNodeList(cellNote2, @"FixedFilling/FixedFlag");
                        //当前选中标的
                        Dictionary<string, string> dicRange2 = new Dictionary<string, string>();
                        foreach (XmlNode nd in flagNodeList2)
                        {
                            if (nd.Attributes != null && !dicRange2.ContainsKey(nd.Attributes["Name"].Value))
                                dicRange2.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                        }
                        // Here WriteCollect2 runs before the stored positions are applied, the
                        // reverse of the order in the new-file branch above.
                        WriteCollect2(dicRange2, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text, nodeAttrs["chooseSelectedfeetype"], true, project_file, exitTreeFileNode);
                        int x = 0;
                        int y = 0;
                        int z = 0;
                        ////本次登记表所有需要替换的标签
                        List<TX_CellPosition> cellPosList =
                        ProjectDetailBll.GetCellPositionList(exitFileModel.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                        if (cellPosList.Count > 0)
                        {
                            for (int i = 0; i < cellPosList.Count; i++)
                            {
                                cell_selected.LabelToCellEx(cellPosList[i].Position, ref z, ref y, ref x);
                                cell_selected.S(y, x, z, cellPosList[i].Content);
                            }
                        }
                        // Saves the rebuilt buffer as the exit file's content.
                        var updateFileContent = projectContentBll.GetModel(exitFileModel.Guid, exitFileModel.ProjectId);
                        object exitFileobj2 = null;
                        cell_selected.SaveToBuffer(ref exitFileobj2);
                        updateFileContent.Content = exitFileobj2 as byte[];
                        projectContentBll.Update(updateFileContent);
                        //更新封面
                        cell_selected.ResetContent();
                        // A third pass fills the ExitedBreakOneForm template for the collect node
                        // and saves it into the collect file record found at the start.
                        cell_selected.ReadFromBuffer(fileList["ExitedBreakOneForm"].Content);
                        string cellNote3 = cell_selected.GetCellNote(0, 0, 0);
                        XmlNodeList flagNodeList3 = XmlHelper.GetNodeList(cellNote3, @"FixedFilling/FixedFlag");
                        //当前选中标的
                        Dictionary<string, string> dicRange3 = new Dictionary<string, string>();

                        foreach (XmlNode nd in flagNodeList3)
                        {
                            if (nd.Attributes != null && !dicRange3.ContainsKey(nd.Attributes["Name"].Value))
                                dicRange3.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                        }
                        // WriteCollect1 gets the collect tree node and the value 1. The calls in
                        // the last case, which pass collectNode, use 2.
                        WriteCollect1(dicRange3, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text, true, project_file, collectFileNode, 1);

                        //更新封面2
                        cellPosList = ProjectDetailBll.GetCellPositionList(collectFileModel.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                        // cellPosList now holds the collect file's positions. z, y and x still
                        // carry earlier values, but each LabelToCellEx call replaces them.
                        if (cellPosList.Count > 0)
                        {
                            for (int i = 0; i < cellPosList.Count; i++)
                            {
                                cell_selected.LabelToCellEx(cellPosList[i].Position, ref z, ref y, ref x);
                                cell_selected.S(y, x, z, cellPosList[i].Content);
                            }
                        }
                        // Replaces the collect file's stored content with this buffer.
                        var updateFileContent1 = projectContentBll.GetModel(collectFileModel.Guid, collectFileModel.ProjectId);
                        object exitFileobj3 = null;
                        cell_selected.SaveToBuffer(ref exitFileobj3);
                        updateFileContent1.Content = exitFileobj3 as byte[];
                        projectContentBll.Update(updateFileContent1);
                    }
                }
                else  //项目管理节点下没有,附录节点不应存在
                {
                    // Takes the ConstructionList template before AddCollectFilesNew runs. The _FL
                    // entry is then removed from the caller's dictionary, so the caller no longer
                    // sees it; Remove just returns false when the key is absent.
                    var fileListTemp = fileList["ExitedBreakConstructionList"];
                    fileList.Remove("ExitedBreakConstructionList_FL");
                    //项目管理节点下没有,新增定义节点,将定义节点挂在附录定义节点下
                    AddCollectFilesNew(fileList, collectFileNode, collectFileModel, nodeAttrs, b);

                    //向封面和管理范围表的资料指标中添加数据
                    cell_selected.ResetContent();
                    // After AddCollectFilesNew, the ConstructionList template fills the collect
                    // file through WriteCollect1 with 1 and b is not used again. The result is
                    // saved into the collect file's content.
                    cell_selected.ReadFromBuffer(fileListTemp.Content);
                    string cellNote = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList)
                    {
                        if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    WriteCollect1(dicRange, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text
                        , true, project_file, collectFileNode, 1);
                    var updateFileContent = projectContentBll.GetModel(collectFileModel.Guid, collectFileModel.ProjectId);
                    object exitFileobj2 = null;
                    cell_selected.SaveToBuffer(ref exitFileobj2);
                    updateFileContent.Content = exitFileobj2 as byte[];
                    projectContentBll.Update(updateFileContent);
                }
            }

            //以下代码为修改标的名称执行的代码，将原来的方法略作修改作为标的的修改
            if (!fileList.ContainsKey("ExitedBreakConstructionList")
                 && !fileList.ContainsKey("ExitedBreakConstructionList_GC")
                 && fileList.ContainsKey("ExitedBreakOneForm"))
            {
                //获取采集节点
                var model = ProjectBll.GetModelByLinkId(seleectedMianQiNode.Parent.Name, CommonMethod.ProjectSection().ProjectGuidId);
                // Runs only when fileList has ExitedBreakOneForm without the other two keys. A
                // record linked to the parent node's Name is refreshed in place; without one, a
                // new file is built from the ExitedBreakOneForm template and its node is added
                // under b.
                if (model != null)
                {
                    //更新采集表
                    //获取采集表，再更新采集表模板 
                    //获取本次汇总表                       
                    var exitFileData = projectContentBll.GetModel(model.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                    //因为用一个cell控件,读取完后需要拷贝资料,否则第1次不起作用
                    cell_selected.ResetContent();
                    // The linked record's stored content is refilled by WriteCollect3 with that
                    // record's GUID and saved back.
                    cell_selected.ReadFromBuffer(exitFileData.Content);
                    string cellNote = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList)
                    {
                        if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    WriteCollect3(dicRange, cell_selected, true, project_file, model.Guid);
                    object obj = null;
                    cell_selected.SaveToBuffer(ref obj);
                    exitFileData.Content = obj as byte[];
                    projectContentBll.Update(exitFileData);

                    //更新定义节点关系
                    if (seleectedMianQiNode != null)
                    {
                        // Links the selected record to the existing file, saves it and refreshes
                        // the node Tag.
                        string selectedModelGuid = model.Guid;
                        project_file.LinkGuid = selectedModelGuid;
                        ProjectBll.Update(project_file);
                        seleectedMianQiNode.Tag = project_file;
                    }
                }
                else
                {
                    #region 结束效率问题，用以区别本能已经优化的代码和历史代码

                    string entName = "";
                    string unitName = "";
                    var posList = new List<TX_CellPosition>();
                    int rows = 0;
                    int cols = 0;
                    int sheet = 0;
                    // New-file path: the ExitedBreakOneForm template is loaded, filled with the
                    // new GUID's positions and WriteCollect3, and saved as a new record.
                    cell_selected.ReadFromBuffer(fileList["ExitedBreakOneForm"].Content);
                    string cellNote = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList)
                    {
                        if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    TreeNode parentNode = new TreeNode();

                    //获取一级模板GUID,并复制封面，目录，标签
                    string guid = CreateGUID.GetGUID();


                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["ExitedBreakOneForm"].Guid, guid, CommonMethod.CurrentYear());

                    //本次登记表所有需要替换的标签
                    posList = ProjectDetailBll.GetCellPositionList(guid, CommonMethod.ProjectSection().ProjectGuidId);
                    if (posList.Count > 0)
                    {
                        Action actionx = null;
                        for (int j = 0; j < posList.Count; j++)
                        {
                            // LabelToCellEx fills sheet, cols and rows, and S receives them as
                            // cols, rows, sheet. This is the same mapping as the z/y/x loops.
                            cell_selected.LabelToCellEx(posList[j].Position, ref sheet, ref cols, ref rows);
                            // When the code runs off the control's thread, the write goes through
                            // Invoke. Invoke blocks until the delegate finishes, so the captured
                            // j, cols, rows and sheet still hold this iteration's values when S
                            // reads them.
                            if (cell_selected.InvokeRequired)
                            {
                                var tempPosList = posList;
                                cell_selected.Invoke(actionx = new Action(() =>
                                {
                                    cell_selected.S(cols, rows, sheet, tempPosList[j].Content);
                                }));
                            }
                            else
                            {
                                cell_selected.S(cols, rows, sheet, posList[j].Content);
                            }
                        }
                    }
                    // strEntName uses the same rule as InsideName at the top and names both the
                    // new record and its tree node.
                    string strEntName = nodeAttrs["chooseSelectedposition"] == "" ? nodeAttrs["chooseSelectFeeType"] : nodeAttrs["chooseSelectedfeetype"];
                    // WriteCollect3 is passed false here, where the refresh paths pass true.
                    WriteCollect3(dicRange, cell_selected, false, project_file, guid);
                    // In this path, entName comes from nodeAttrs["EntName"] rather than from an
                    // ancestor's Text, so that key must be present.
                    entName = nodeAttrs["EntName"];
                    unitName = seleectedMianQiNode.Parent.Name;




                    //创建附录定义
                    object exitFileobj1 = null;
                    // The buffer is saved before the second CreateFileDetailByTemplate call, which
                    // targets project_file.Guid instead of the new GUID.
                    cell_selected.SaveToBuffer(ref exitFileobj1);

                    //获取GUID
                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["ExitedBreakOneForm"].Guid, project_file.Guid, CommonMethod.CurrentYear());
                    // ParentId is taken from c, while the node is added under b.Nodes below, so c
                    // must be non-null.
                    TX_ProjectFile buildingModel1 = new TX_ProjectFile
                    {
                        Guid = guid,
                        TemplateFileId = fileList["ExitedBreakOneForm"].Guid,
                        Name = strEntName,
                        ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        IsDeleted = false,
                        FileType = fileList["ExitedBreakOneForm"].FileTypeId,
                        CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        Comment = fileList["ExitedBreakOneForm"].Comment,
                        ParentId = c.Guid,
                        ProjectId = CommonMethod.ProjectSection().ProjectGuidId,
                        OrderId = 0,
                        AppType = CommonMethod.Privilege() ? 1 : 0,
                        AreaId = CommonMethod.ProjectSection().AreaId,
                        ModuleId = CommonMethod.ProjectSection().ModuleId,
                        InsideName = entName,    //在项目管理节点上记录工程名称和标的名称以便后面的循环取数.
                        LinkGuid = unitName,
                    };
                    TX_ProjectFileContent fileContent1 = new TX_ProjectFileContent
                    {
                        Guid = buildingModel1.Guid,
                        ProjectId = buildingModel1.ProjectId,
                        Content = exitFileobj1 as byte[]
                    };

                    // Image indexes are set to 3 on the node before ImageSelected is called with
                    // it.
                    TreeNode fileNode1 = new TreeNode(buildingModel1.Name)
                    {
                        Tag = buildingModel1,
                        Name = buildingModel1.Guid,
                        ImageIndex = 3,
                        SelectedImageIndex = 3
                    };

                    parentNode = fileNode1;
                    ImageSelected(buildingModel1, parentNode);      //挂接标签
                    // Here the records are saved before the node is added under b, the reverse of
                    // the order in the first case.
                    ProjectBll.Add(buildingModel1);
                    projectContentBll.Add(fileContent1);

                    AddProjectNode(b.Nodes, parentNode);
                    if (seleectedMianQiNode != null && seleectedMianQiNode.Parent != null)
                    {
                        var selectedModel = seleectedMianQiNode.Tag as TX_ProjectFile;
                        var selectedParentModel = seleectedMianQiNode.Parent.Tag as TX_ProjectFile;
                        // If the parent node's Tag is not a TX_ProjectFile, the method returns
                        // here. By then the new file, its content and its node already exist, and
                        // neither link record is changed.
                        if (selectedParentModel == null) return;
                        // The selected record and its parent's record both get the new file's GUID
                        // as LinkGuid and entName as InsideName. Both are saved and put back on
                        // their node Tags.
                        selectedModel.LinkGuid = buildingModel1.Guid;
                        selectedModel.InsideName = entName;
                        selectedParentModel.LinkGuid = buildingModel1.Guid;
                        selectedParentModel.InsideName = entName;
                        ProjectBll.Update(selectedModel);
                        ProjectBll.Update(selectedParentModel);
                        seleectedMianQiNode.Tag = selectedModel;
                        //加载到定义节点的Parent上也需要修改Tag参数
                        seleectedMianQiNode.Parent.Tag = selectedParentModel;
                    }
                    #endregion
                }
            }

            if (fileList.ContainsKey("ExitedBreakConstructionList")
                && !fileList.ContainsKey("ExitedBreakConstructionList_GC")
                && fileList.ContainsKey("ExitedBreakOneForm"))
            {
                //新附录采集和附录定义放在项目管理节点
                //采集和定义节点放在附录节点中,只需生成附录采集
                var collectModel = ProjectBll.GetModelByLinkId(seleectedMianQiNode.Parent.Name, CommonMethod.ProjectSection().ProjectGuidId);
                // Runs when fileList has ExitedBreakConstructionList and ExitedBreakOneForm but no
                // _GC. collectModel is linked to the parent node's Name and model to e's Name;
                // model must exist, because its node is looked up at once.
                var model = ProjectBll.GetModelByLinkId(e.Name, CommonMethod.ProjectSection().ProjectGuidId);
                TreeNode collectNode = treeProjectFiles.Nodes.Find(model.Guid, true)[0];
                //获取采集节点,查找修改数据
                if (collectModel != null)
                {
                    // An existing collect record is refilled from its stored content through
                    // WriteCollect3, and the selected record is linked to it.
                    var exitFileData = projectContentBll.GetModel(collectModel.Guid, CommonMethod.ProjectSection().ProjectGuidId);
                    //因为用一个cell控件,读取完后需要拷贝资料,否则第1次不起作用
                    cell_selected.ResetContent();
                    cell_selected.ReadFromBuffer(exitFileData.Content);
                    string cellNote = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList)
                    {
                        if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    WriteCollect3(dicRange, cell_selected, true, project_file, collectModel.Guid);
                    object obj = null;
                    cell_selected.SaveToBuffer(ref obj);
                    exitFileData.Content = obj as byte[];
                    projectContentBll.Update(exitFileData);

                    //更新定义节点关系
                    if (seleectedMianQiNode != null)
                    {
                        string selectedModelGuid = collectModel.Guid;
                        project_file.LinkGuid = selectedModelGuid;
                        ProjectBll.Update(project_file);
                        seleectedMianQiNode.Tag = project_file;
                    }

                    // Same _FL removal as above. The ConstructionList template is then filled by
                    // WriteCollect1 with collectNode and 2, and saved as model's content.
                    var fileListTemp = fileList["ExitedBreakConstructionList"];
                    fileList.Remove("ExitedBreakConstructionList_FL");
                    cell_selected.ResetContent();
                    cell_selected.ReadFromBuffer(fileListTemp.Content);
                    string cellNote3 = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList3 = XmlHelper.GetNodeList(cellNote3, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange3 = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList3)
                    {
                        if (nd.Attributes != null && !dicRange3.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange3.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    WriteCollect1(dicRange3, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text, true, project_file, collectNode, 2);
                    ////更新表中content到数据库   
                    var updateFileContent = projectContentBll.GetModel(model.Guid, model.ProjectId);
                    object exitFileobj2 = null;
                    cell_selected.SaveToBuffer(ref exitFileobj2);
                    updateFileContent.Content = exitFileobj2 as byte[];
                    projectContentBll.Update(updateFileContent);
                }
                else  //没有附录采集
                {
                    #region 结束效率问题，用以区别本能已经优化的代码和历史代码
                    // No linked collect record: a new one is created from the ExitedBreakOneForm
                    // template under model and attached under collectNode. Then model's content is
                    // rebuilt as in the branch above.
                    string entName = "";
                    string unitName = "";
                    string strEntName = "";
                    var posList = new List<TX_CellPosition>();
                    int rows = 0;
                    int cols = 0;
                    int sheet = 0;
                    TreeNode collectFileNode = new TreeNode();
                    cell_selected.ReadFromBuffer(fileList["ExitedBreakOneForm"].Content);
                    string cellNote = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList = XmlHelper.GetNodeList(cellNote, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList)
                    {
                        if (nd.Attributes != null && !dicRange.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    //获取一级模板GUID,并复制封面，目录，标签
                    string guid = CreateGUID.GetGUID();

                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["ExitedBreakOneForm"].Guid, guid, CommonMethod.CurrentYear());

                    //本次登记表所有需要替换的标签
                    posList = ProjectDetailBll.GetCellPositionList(guid, CommonMethod.ProjectSection().ProjectGuidId);
                    if (posList.Count > 0)
                    {
                        Action actionx = null;
                        for (int j = 0; j < posList.Count; j++)
                        {
                            cell_selected.LabelToCellEx(posList[j].Position, ref sheet, ref cols, ref rows);
                            // Same synchronous Invoke pattern as in the rename case. Invoke
                            // returns only after S has run, so the captured loop variables have
                            // not advanced.
                            if (cell_selected.InvokeRequired)
                            {
                                var tempPosList = posList;
                                cell_selected.Invoke(actionx = new Action(() =>
                                {
                                    cell_selected.S(cols, rows, sheet, tempPosList[j].Content);
                                }));
                            }
                            else
                            {
                                cell_selected.S(cols, rows, sheet, posList[j].Content);
                            }
                        }
                    }
                    strEntName = nodeAttrs["chooseSelectedposition"] == "" ? nodeAttrs["chooseSelectFeeType"] : nodeAttrs["chooseSelectedfeetype"];
                    WriteCollect3(dicRange, cell_selected, false, project_file, guid);
                    entName = nodeAttrs["EntName"];
                    unitName = seleectedMianQiNode.Parent.Name;

                    // The second CreateFileDetailByTemplate call targets the selected record's
                    // GUID, as in the rename case. Here the buffer is saved after this call rather
                    // than before it.
                    ProjectDetailBll.CreateFileDetailByTemplate(fileList["ExitedBreakOneForm"].Guid, project_file.Guid,
                    CommonMethod.CurrentYear());
                    // ParentId is model.Guid, the record linked to e, and the node is added under
                    // collectNode, which was found with that same GUID.
                    TX_ProjectFile buildingModel1 = new TX_ProjectFile
                    {
                        Guid = guid,
                        TemplateFileId = fileList["ExitedBreakOneForm"].Guid,
                        Name = strEntName,
                        ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        IsDeleted = false,
                        FileType = fileList["ExitedBreakOneForm"].FileTypeId,
                        CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        Comment = fileList["ExitedBreakOneForm"].Comment,
                        ParentId = model.Guid,
                        ProjectId = CommonMethod.ProjectSection().ProjectGuidId,
                        OrderId = 0,
                        AppType = CommonMethod.Privilege() ? 1 : 0,
                        AreaId = CommonMethod.ProjectSection().AreaId,
                        ModuleId = CommonMethod.ProjectSection().ModuleId,
                        InsideName = entName,    //在项目管理节点上记录工程名称和标的名称以便后面的循环取数.
                        LinkGuid = unitName,
                    };
                    object exitFileobj1 = null;
                    cell_selected.SaveToBuffer(ref exitFileobj1);
                    TX_ProjectFileContent fileContent1 = new TX_ProjectFileContent
                    {
                        Guid = buildingModel1.Guid,
                        ProjectId = buildingModel1.ProjectId,
                        Content = exitFileobj1 as byte[]
                    };

                    TreeNode fileNode1 = new TreeNode(buildingModel1.Name)
                    {
                        Tag = buildingModel1,
                        Name = buildingModel1.Guid,
                        ImageIndex = 3,
                        SelectedImageIndex = 3
                    };

                    collectFileNode = fileNode1;
                    ImageSelected(buildingModel1, collectFileNode);      //挂接标签
                    ProjectBll.Add(buildingModel1);
                    projectContentBll.Add(fileContent1);
                    // The records are saved before the node is attached, as in the rename case.
                    AddProjectNode(collectNode.Nodes, collectFileNode);
                    if (seleectedMianQiNode != null && seleectedMianQiNode.Parent != null)
                    {
                        var modelselectcollcet = seleectedMianQiNode.Tag as TX_ProjectFile;
                        var modelselectcollcetparent = seleectedMianQiNode.Parent.Tag as TX_ProjectFile;
                        // Returning here also skips the template pass that follows, so model's
                        // content is not rebuilt when the parent Tag is not a TX_ProjectFile.
                        if (modelselectcollcetparent == null) return;
                        modelselectcollcet.LinkGuid = buildingModel1.Guid;
                        modelselectcollcet.InsideName = entName;
                        modelselectcollcetparent.LinkGuid = buildingModel1.Guid;
                        modelselectcollcetparent.InsideName = entName;
                        ProjectBll.Update(modelselectcollcet);
                        ProjectBll.Update(modelselectcollcetparent);
                        seleectedMianQiNode.Tag = modelselectcollcet;
                        //加载到定义节点的Parent上也需要修改Tag参数
                        seleectedMianQiNode.Parent.Tag = modelselectcollcetparent;
                    }
                    #endregion
                    // Runs after the new record is in place. It rebuilds model's content from the
                    // ConstructionList template through WriteCollect1 with 2, matching the branch
                    // with an existing collect record.
                    var fileListTemp = fileList["ExitedBreakConstructionList"];
                    fileList.Remove("ExitedBreakConstructionList_FL");
                    cell_selected.ResetContent();
                    cell_selected.ReadFromBuffer(fileListTemp.Content);
                    string cellNote3 = cell_selected.GetCellNote(0, 0, 0);
                    XmlNodeList flagNodeList3 = XmlHelper.GetNodeList(cellNote3, @"FixedFilling/FixedFlag");
                    Dictionary<string, string> dicRange3 = new Dictionary<string, string>();
                    foreach (XmlNode nd in flagNodeList3)
                    {
                        if (nd.Attributes != null && !dicRange3.ContainsKey(nd.Attributes["Name"].Value))
                            dicRange3.Add(nd.Attributes["Name"].Value, nd.Attributes["Range"].Value);
                    }
                    WriteCollect1(dicRange3, cell_selected, seleectedMianQiNode.Parent.Parent.Parent.Text,
                        true, project_file, collectNode, 2);
                    ////更新表中content到数据库   
                    var updateFileContent = projectContentBll.GetModel(model.Guid, model.ProjectId);
                    object exitFileobj2 = null;
                    cell_selected.SaveToBuffer(ref exitFileobj2);
                    updateFileContent.Content = exitFileobj2 as byte[];
                    // Writes the rebuilt buffer as model's stored content; GetModel must have
                    // returned a row for model, or the Content assignment above throws.
                    projectContentBll.Update(updateFileContent);
                }
            }
        }
    }
}
