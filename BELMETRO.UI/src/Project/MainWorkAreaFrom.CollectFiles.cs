using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.DBUtility;
using System.Xml;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.Text;
using DevComponents.AdvTree;
using Microsoft.Scripting.Hosting;
using BELMETRO.Common;
using AxCELL50Lib;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : System.Windows.Forms.Form
    {
        private void UpdateProject(TreeNode node, bool updateChilds)
        {
            if (BELMETRO.Common.ClientInformation.Restriction())
            {
                return;
            }
            ProjectBll.SetProjectDal(true);
            projectContentBll.SetProjectDal(true);
            // Nodes whose Tag is not a TX_ProjectFile, including a null Tag, are left untouched.
            if (node.Tag as BELMETRO.Model.TX_ProjectFile != null)
            {
                BELMETRO.Model.TX_ProjectFile projectFile = node.Tag as BELMETRO.Model.TX_ProjectFile;
                // The content row is keyed by the file's Guid and the current user's
                // ProjectGuidId. The same object is updated at the end, so its Content is replaced
                // in place.
                TX_ProjectFileContent projectContent = projectContentBll.GetModel(projectFile.Guid, PageManager.CurrentUser().ProjectGuidId);
                axCellOffscreen.ReadFromBuffer(projectContent.Content);
                axCellOffscreen.EnableUndo(0);
                // The note on cell 0,0 of sheet 0 holds the workbook's XML, and its GroupList
                // nodes drive the collect step below. It is read before any value is passed to the
                // workbook.
                string cellNote = axCellOffscreen.GetCellNote(0, 0, 0);

                // The current project file is set before FillBaseDataToCell and AddCollectFiles
                // run below.
                PageManager.CurrentProjectFile(projectFile);

                // An empty randomFillParams means there is no set of random fills to replay, so stored cell
                // positions are applied instead. A non-empty randomFillParams comes from UpdateAllFillValue,
                // which clears it and refills it on each run.
                if (randomFillParams.Count == 0)
                {
                    // These are the stored positions for this file. Only entries with BasicTypeId
                    // 1, 2 or 3 are applied, and all others are skipped.
                    List<TX_CellPosition> cellPositions = ProjectDetailBll.GetCellPositionList(projectFile.Guid, projectFile.ProjectId);
                    if (cellPositions.Count > 0)
                    {
                        for (int i = 0; i < cellPositions.Count; i++)
                        {
                            if (cellPositions[i].BasicTypeId == 1 || cellPositions[i].BasicTypeId == 2 || cellPositions[i].BasicTypeId == 3)
                            {
                                int row = 0, col = 0, sheet = 0;
                                // Content may hold several values joined by "@|@", and empty
                                // pieces are dropped. Example: "A@|@B@|@C" gives three values, and
                                // Index 1 selects "B".
                                var values = cellPositions[i].Content.Split(new string[] { "@|@" }, StringSplitOptions.RemoveEmptyEntries);
                                // For DNA "5", the file name is passed for the cell given in
                                // sheet, column, row form, even when Content is empty. The value
                                // step below may then use the same cell afterwards.
                                if (cellPositions[i].DNA == "5")
                                {
                                    // A position in this form is three parts joined by the \x0001
                                    // character: sheet, column and row. For example,
                                    // "0\x00013\x00015" gives sheet 0, column 3 and row 5. Any
                                    // other part count is ignored.
                                    if (cellPositions[i].Position.Contains(new StringBuilder(1).Append('\x0001').ToString()))
                                    {
                                        string[] points = cellPositions[i].Position.Split(new Char[] { '\x0001' });
                                        if (points.Length == 3)
                                        {
                                            sheet = int.Parse(points[0]);
                                            col = int.Parse(points[1]);
                                            row = int.Parse(points[2]);
                                            axCellOffscreen.S(col, row, sheet, projectFile.Name);
                                        }
                                    }
                                }
                                // Entries with no value left after the split are skipped.
                                // Otherwise the position is read in one of three forms, checked in
                                // this order.
                                if (values.Length != 0)
                                {
                                    if (cellPositions[i].Position.Contains(new StringBuilder(1).Append('\x0001').ToString()))
                                    {
                                        string[] points = cellPositions[i].Position.Split(new Char[] { '\x0001' });
                                        if (points.Length == 3)
                                        {
                                            sheet = int.Parse(points[0]);
                                            col = int.Parse(points[1]);
                                            row = int.Parse(points[2]);
                                            // When Content splits into one piece, the whole
                                            // Content string is passed, not the piece. With
                                            // several pieces, Index picks one and must lie within
                                            // the piece count. DNA "9" passes the file name
                                            // instead of any value.
                                            if (cellPositions[i].DNA != "9")
                                                axCellOffscreen.S(col, row, sheet, values.Length == 1 ? cellPositions[i].Content : values[cellPositions[i].Index]);
                                            else
                                                axCellOffscreen.S(col, row, sheet, projectFile.Name);
                                        }
                                    }
                                    else if (cellPositions[i].Position.Contains("@#@"))
                                    {
                                        // A label containing "@#@" is resolved by LabelToCellEx
                                        // into sheet, column and row.
                                        axCellOffscreen.LabelToCellEx(cellPositions[i].Position, ref sheet, ref col, ref row);
                                        axCellOffscreen.S(col, row, sheet, values.Length == 1 ? cellPositions[i].Content : values[cellPositions[i].Index]);
                                    }
                                    else
                                    {
                                        // A plain label gives only a column and a row, so the
                                        // control's current sheet is used.
                                        axCellOffscreen.LabelToCell(cellPositions[i].Position, ref col, ref row);
                                        axCellOffscreen.S(col, row, axCellOffscreen.GetCurSheet(), values.Length == 1 ? cellPositions[i].Content : values[cellPositions[i].Index]);
                                    }
                                }
                            }
                        }
                        // Progress reaches 80 here only when stored positions were found.
                        if (progressDialog != null)
                            progressDialog.UpdateProgress(80);
                    }

                    //更新组合关系
                    if (!string.IsNullOrEmpty(cellNote))
                    {
                        // The node list is indexed at 1, so the second GroupList node is the one
                        // passed on.
                        XmlNodeList groupnodes = BELMETRO.Common.XmlHelper.GetNodeList(cellNote, "GroupList");
                        XmlNode groupnode = groupnodes[1];
                        // FillBaseDataToCell works on the same offscreen workbook before the
                        // collect step, so whatever it sets is part of what is saved below.
                        FillBaseDataToCell(axCellOffscreen, projectFile);
                        // The collect step needs both collect mode on the current base info and a
                        // non-null current collect info.
                        if (PageManager.CurrentBaseInfo().IsCollect && PageManager.CurrentCollectInfo() != null)
                            AddCollectFiles(groupnode, node);
                    }
                }
                else
                {
                    // This branch replays the fills that UpdateAllFillValue recorded onto this
                    // workbook, passing null for the config and range arguments.
                    if (progressDialog != null)
                        progressDialog.UpdateProgress(80);
                    foreach (var item in randomFillParams)
                    {
                        WriteCellValue(item.CellArea, item.IsFloat, item.Start, item.End, item.End2, item.IsLessStart, item.IsLessEnd, item.DecCount, axCellOffscreen, item.ImageIndex, null, null);
                    }

                    //更新组合关系
                    XmlNodeList groupnodes = BELMETRO.Common.XmlHelper.GetNodeList(cellNote, "GroupList");
                    XmlNode groupnode = groupnodes[1];
                    FillBaseDataToCell(axCellOffscreen, projectFile);
                    if (PageManager.CurrentBaseInfo().IsCollect && PageManager.CurrentCollectInfo() != null)
                        AddCollectFiles(groupnode, node);
                    if (progressDialog != null)
                        progressDialog.UpdateProgress(85);
                }
                object objVal = null;
                // The workbook is saved to bytes and written back into the content row loaded at
                // the start. The as-cast gives null if the control returns anything other than a
                // byte array.
                axCellOffscreen.SaveToBuffer(ref objVal);
                projectContent.Content = objVal as byte[];
                projectContentBll.Update(projectContent);

                if (progressDialog != null)
                    progressDialog.UpdateProgress(100);
            }
        }

        /// <summary>
        /// 更新批量填充
        /// </summary>
        /// <param name="xmString">项目形色XML信息</param>
        /// <param name="axCell">要批量填充的单元格对象</param>
        /// <param name="isCollect">是否集合</param>
        /// <param name="afc">批量填充配置文件</param>
        /// <param name="selectRange">批量更新图表范围</param>
        /// <returns></returns>
        public int UpdateAllFillValue(string xmString, AxCell axCell, bool isCollect, AutoFillConfigFrm.AutoFillCfg afc, List<string> selectRange)
        {
            // When restricted, it returns 0 and leaves randomFillParams as it was.
            if (BELMETRO.Common.ClientInformation.Restriction())
            {
                return 0;
            }
            // randomFillParams is rebuilt from scratch so that UpdateProject replays only this run's fills.
            randomFillParams.Clear();
            // With no config, the default image in defaultFillImagePath is used.
            int imageIndex = axCell.AddImage(afc == null ? defaultFillImagePath : afc.ImagePath);
            // isFloat is declared outside the loop and is set through ref by RandomHelper for each
            // node.
            bool isFloat = false;
            Dictionary<string, string> subParameters = new Dictionary<string, string>();
            // ProjectProperty holds ';'-separated entries of the form "name,label,default". An
            // entry "p,L,5" maps parameter p to the value read at label L, or to "5" when that
            // cell is empty or reads "空".
            string paramers = BELMETRO.Common.XmlHelper.ReadXML(xmString, "ProjectProperty", "ProjectProperty");
            string[] paramertsArray = paramers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (progressDialog != null)
                progressDialog.UpdateProgress(35);

            // Each BatchUpdateEntryCells node lists its target cells in the Cell attribute,
            // separated by ';', and names its parameter group in KeyName.
            XmlNodeList nodelist = BELMETRO.Common.XmlHelper.GetNodeList(xmString, "BatchUpdateEntryCells");

            int n = 0;
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                if (node.Attributes == null) continue;

                // Cell and KeyName are read without null checks, so a node lacking either
                // attribute throws.
                string cells = node.Attributes["Cell"].Value;
                string[] cellArr = cells.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (string.IsNullOrEmpty(cells)) continue;
                string key = node.Attributes["KeyName"].Value;
                // Nodes keyed "参数" or with an empty key are skipped.
                if (key == "参数" || key == "") continue;

                float s = 0, l = 0;
                int decCount = 0;
                bool islessstart = false, islessend = false;
                if (cellArr.Length == 0) continue;
                // subParameters is rebuilt for each node, because the sheet and merge checks below
                // depend on that node's first target cell.
                subParameters.Clear();
                foreach (string v in paramertsArray)
                {
                    string[] vi = v.Split(new char[] { ',' });
                    string v1 = string.Empty, v2 = string.Empty;
                    if (vi.Length != 3) continue;

                    // For "@#@" labels, a parameter counts only when its cell is on the same sheet
                    // as the node's first target cell and the two merge lookups return the same
                    // second output (c equal to c3). Otherwise the entry is skipped for this node.
                    if (v.Contains("@#@"))
                    {
                        int rows = 0, cols = 0, sheet = 0;
                        axCell2.LabelToCellEx(vi[1], ref sheet, ref cols, ref rows);
                        int csheet = 0, ccols = 0, crows = 0;
                        axCell2.LabelToCellEx(cellArr[0], ref csheet, ref ccols, ref crows);
                        if (sheet != csheet) continue;
                        // SetCurSheet on axCell2 comes before the merge lookups, which take no
                        // sheet argument.
                        axCell2.SetCurSheet(sheet);
                        int r = 0, c = 0;
                        int r2 = 0, c2 = 0;
                        axCell2.GetMergeRange(cols, rows, ref r, ref c, ref r2, ref c2);

                        int r3 = 0, c3 = 0, r4 = 0, c4 = 0;

                        axCell2.GetMergeRange(ccols, crows, ref r3, ref c3, ref r4, ref c4);
                        if (c != c3) continue;

                        v2 = axCell2.GetCellString(cols, rows, sheet);

                        v1 = vi[0];

                        // The first entry with a given name wins, and later duplicates are
                        // ignored.
                        if (subParameters.ContainsKey(v1)) continue;

                        // An empty cell, or one reading "空", falls back to the entry's third part.
                        subParameters.Add(v1, string.IsNullOrEmpty(v2) || v2 == "空" || v2 == "" ? vi[2] : v2);
                    }
                    else
                    {

                        // Labels without "@#@" skip the sheet and merge checks, so they apply to
                        // every node.
                        int r = 0;
                        int col = 0, row = 0;
                        axCell2.LabelToCellEx(vi[1], ref col, ref row, ref r);
                        v2 = axCell2.GetCellString(row, r, col);

                        v1 = vi[0];

                        if (!subParameters.ContainsKey(v1))
                            subParameters.Add(v1, string.IsNullOrEmpty(v2) || v2 == "空" || v2 == "" ? vi[2] : v2);
                    }
                }
                // RandomHelper sets the bounds s and l, isFloat, the two boundary flags and
                // decCount from the key and the collected parameters. A value of -999 in either
                // bound, or s greater than l, means no fill for this node.
                RandomHelper(key, subParameters, ref s, ref l, ref isFloat, ref islessstart, ref islessend, axCell, ref decCount);
                if (s != -999 && l != -999 && s <= l)
                {
                    // End2 extends the range past l by half its width. For example, s = 10 and l =
                    // 20 give 20 + 10 × 0.5 = 25.
                    var mip = (float)(l + (l - s) * 0.5);
                    // Each written range is also recorded, so UpdateProject can replay it on the
                    // offscreen workbook with the same bounds, flags and image.
                    randomFillParams.Add(new BELMETRO.Model.RandomParams()
                    {
                        Key = key,
                        CellArea = cellArr,
                        Start = s,
                        End = l,
                        End2 = mip,
                        DecCount = decCount,
                        IsFloat = isFloat,
                        IsLessEnd = islessend,
                        IsLessStart = islessstart,
                        ImageIndex = imageIndex
                    });
                    // This call receives afc and selectRange, which the replay in UpdateProject
                    // passes as null.
                    WriteCellValue(cellArr, isFloat, s, l, mip, islessstart, islessend, decCount, axCell, imageIndex, afc, selectRange);
                    n = n + 1;
                }
            }

            // Progress is 35 plus the node count, and it switches to 90 above 65 nodes. For
            // example, 20 nodes give 55 and 70 nodes give 90.
            if (progressDialog != null)
                if (nodelist.Count > 65)
                    progressDialog.UpdateProgress(90);
                else
                    progressDialog.UpdateProgress(35 + nodelist.Count);
            // n counts the nodes whose range passed the check and was written.
            return n;
        }

        /// <summary>
        /// linknode is the GroupList node taken from a project file's note, and currentnode is that
        /// file's tree node.
        /// </summary>
        private void AddCollectFiles(XmlNode linknode, TreeNode currentnode)
        {
            if (BELMETRO.Common.ClientInformation.Restriction())
            {
                return;
            }
            // Any exception, such as one from a missing attribute or a lookup returning null, is
            // shown as a warning and not passed on. Records stored before it remain stored.
            try
            {
                Dictionary<string, string> nodeAttributes = new Dictionary<string, string>();
                if (linknode.Attributes != null)
                {
                    // All eight attributes must exist; a missing one throws inside the try.
                    nodeAttributes.Add("InsideNode", linknode.Attributes["InsideNode"].Value);
                    nodeAttributes.Add("OutsideNode", linknode.Attributes["OutsideNode"].Value);
                    nodeAttributes.Add("MidGrannyNode", linknode.Attributes["MidGrannyNode"].Value);
                    nodeAttributes.Add("InsideFileNode", linknode.Attributes["InsideFileNode"].Value);
                    nodeAttributes.Add("InsideDrawFileNode", linknode.Attributes["InsideDrawFileNode"].Value);
                    nodeAttributes.Add("BigGrannyNode", linknode.Attributes["BigGrannyNode"].Value);
                    nodeAttributes.Add("SuitKind", linknode.Attributes["SuitKind"].Value);
                    nodeAttributes.Add("MidNode", linknode.Attributes["MidNode"].Value);

                    if (progressDialog != null)
                        progressDialog.UpdateProgress(60);

                    //找到从哪个子样扩展出来
                    TX_TemplateFile model = FileBll.GetModel(nodeAttributes["InsideNode"]);
                    // The InsideNode template starts the chain. Its parent is the outer template,
                    // and the outer template's ParentId is the Guid of the project file that this
                    // group belongs to.
                    if (model == null) return;
                    Dictionary<string, TX_TemplateFile> templateFiles = new Dictionary<string, TX_TemplateFile>() { { "Inside", model } };
                    TX_TemplateFile outsideModel = FileBll.GetModel(model.ParentId);
                    //获取本体项目
                    TX_ProjectFile projectfileModel = ProjectBll.GetModel(outsideModel.ParentId, PageManager.CurrentUser().ProjectGuidId);
                    // The project file's tree node is found by Guid at any depth. If it is not in
                    // the tree, nothing is added.
                    TreeNode[] collectfilenodes = treeProjectFiles.Nodes.Find(projectfileModel.Guid, true);
                    if (collectfilenodes.Length == 0) return;
                    TreeNode projectfilenode = collectfilenodes[0];
                    // Single quotes in ParentId are doubled before it is placed in the quoted
                    // filter strings below, and a null ParentId becomes an empty string.
                    string parentIdFilter = (model.ParentId ?? string.Empty).Replace("'", "''");
                    //查找当前样的内参数子样
                    List<BELMETRO.Model.TX_TemplateFile> DataNodelist = FileBll.GetModelList("ParentId='" + parentIdFilter + "' and DataType='JuLei'");
                    // When currentnode has a great-grandparent, the JuLei template with TypeOlType
                    // 128 whose name equals that ancestor's text becomes "Path". Otherwise, or
                    // when nothing matches, the first JuLei template is used, and with no JuLei
                    // templates there is no "Path" entry.
                    if (DataNodelist.Count > 0)
                        if (currentnode.Parent != null && currentnode.Parent.Parent != null && currentnode.Parent.Parent.Parent != null)
                        {
                            BELMETRO.Model.TX_TemplateFile datamodel = DataNodelist.Find((TX_TemplateFile f) => { return f.TypeOlType == 128 && f.Name == currentnode.Parent.Parent.Parent.Text; });
                            if (datamodel != null)
                                templateFiles.Add("Path", datamodel);
                            else
                                templateFiles.Add("Path", DataNodelist[0]);
                        }
                        else
                            templateFiles.Add("Path", DataNodelist[0]);

                    //查找当前样的输入参数子样
                    DataNodelist = FileBll.GetModelList("ParentId='" + parentIdFilter + "' and DataType='ShuRu'");
                    // Only the first ShuRu template is kept, as "Input".
                    if (DataNodelist.Count > 0)
                        templateFiles.Add("Input", DataNodelist[0]);
                    #region 添加项目文件

                    // ContainsKey looks only at direct children of the project file node, matched
                    // by Name. The new outer file reuses the outer template's Guid, which is the
                    // key checked here.
                    if (!projectfilenode.Nodes.ContainsKey(outsideModel.Guid))
                    {
                        //添加项目文件
                        BELMETRO.Model.TX_ProjectFile project = new BELMETRO.Model.TX_ProjectFile();
                        project.Guid = outsideModel.Guid;
                        project.TemplateFileId = outsideModel.Guid;
                        project.Name = outsideModel.Name;
                        project.ModifyDate = Convert.ToDateTime(DateTime.Now.ToString());
                        project.IsDeleted = false;
                        project.FileType = 2097152;
                        project.CreateDate = Convert.ToDateTime(DateTime.Now.ToString());
                        project.Comment = outsideModel.Comment;
                        project.ParentId = projectfileModel.Guid;
                        project.ProjectId = PageManager.CurrentUser().ProjectGuidId;
                        project.OrderId = 99999;
                        project.AppType = PageManager.IsCad64Bit() ? 1 : 0;
                        project.AreaId = PageManager.CurrentUser().AreaId;
                        project.ModuleId = PageManager.CurrentUser().ModuleId;

                        //添加项目文件内容
                        TX_ProjectFileContent projectFileContent = new TX_ProjectFileContent();
                        projectFileContent.Guid = project.Guid;
                        projectFileContent.ProjectId = project.ProjectId;
                        // The content is the outer template's bytes as they are, with nothing
                        // written into them.
                        projectFileContent.Content = outsideModel.Content;

                        TreeNode node = new TreeNode(project.Name);
                        node.Tag = project;
                        node.Name = project.Guid;

                        ImageSelected(project, node);

                        // The file record and its content row are stored before the node is
                        // attached and before AddCollectFilesNew runs with the new record.
                        ProjectBll.Add(project);
                        projectContentBll.Add(projectFileContent);

                        AddLeafNode(projectfilenode.Nodes, node);
                        //添加其模板
                        AddCollectFilesNew(templateFiles, node, project, nodeAttributes, projectfilenode);

                        if (progressDialog != null)
                            progressDialog.UpdateProgress(85);
                    }
                    else
                    {
                        // Find searches every level under projectfilenode. ContainsKey above
                        // already found a direct child with this key, so index 0 exists.
                        TreeNode CollectNode = projectfilenode.Nodes.Find(outsideModel.Guid, true)[0];
                        if (CollectNode != null)
                        {
                            // The existing node's Tag is passed as the project file; the as-cast
                            // gives null if the Tag holds something else.
                            BELMETRO.Model.TX_ProjectFile pfile = CollectNode.Tag as BELMETRO.Model.TX_ProjectFile;
                            AddCollectFilesNew(templateFiles, CollectNode, pfile, nodeAttributes, projectfilenode);
                            if (progressDialog != null)
                                progressDialog.UpdateProgress(85);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            { TBMessage.Waring(ex.Message); }
        }

        /// <summary>
        /// Builds a result file from the template, plus a group file and a summary file when the
        /// group does not exist yet. The records are stored, and the nodes are placed under workingFileNode's
        /// great-grandparent.
        /// </summary>
        private void AddCollectFilesNew(BELMETRO.Model.TX_TemplateFile model, Dictionary<string, string> nodeAttributes)
        {
            if (BELMETRO.Common.ClientInformation.Restriction())
            {
                return;
            }
            // A template with no ParentId is ignored, since the group record's ParentId and the
            // summary record's Guid are both built from it.
            if (model.ParentId == null) return;
            // A record keyed by the template's Guid plus "_001" is the group for this template. If
            // it exists, the new result is ordered after the value GetMaxOrderByProjectFile
            // returns: 3 gives OrderId 4 and "4" in the order-number cell, while with no group, 0
            // gives 1.
            BELMETRO.Model.TX_ProjectFile orderModel = this.ProjectBll.GetModelByGuidAndProject(model.Guid + "_001", PageManager.CurrentUser().ProjectGuidId);
            int orderid = 0;
            if (orderModel != null)
                orderid = ProjectBll.GetMaxOrderByProjectFile(orderModel.Guid, orderModel.ProjectId);
            // The template's content is loaded into axCellBuffer, the control that InitCell500
            // creates.
            axCellBuffer.ReadFromBuffer(model.Content);

            string cellNote = axCellBuffer.GetCellNote(0, 0, 0);
            XmlNodeList nodelist = BELMETRO.Common.XmlHelper.GetNodeList(cellNote, "CategoryNode");
            Dictionary<string, string> nodenamevalue = new Dictionary<string, string>();
            // CategoryNode entries map a PreNode name to a label held in postnode, and the first
            // entry for each name is kept.
            foreach (XmlNode node in nodelist)
            {
                if (node.Attributes != null)
                    if (!nodenamevalue.ContainsKey(node.Attributes["PreNode"].Value))
                        nodenamevalue.Add(node.Attributes["PreNode"].Value, node.Attributes["postnode"].Value);
            }
            int rows = 0, cols = 0, sheet = 0;
            string masterP, unitP, unitprojectP, orderNmuberP = null;
            // Names that are not present leave their label null.
            nodenamevalue.TryGetValue("MainProject", out masterP);
            nodenamevalue.TryGetValue("UnitProject", out unitP);
            nodenamevalue.TryGetValue("UnitEngineering", out unitprojectP);
            nodenamevalue.TryGetValue("OrderNumber", out orderNmuberP);
            // Off the control's thread, labels are still resolved here, but each S call goes
            // through Invoke. Invoke waits for the call to finish, so each lambda sees cols, rows
            // and sheet as just set.
            if (!axCellBuffer.InvokeRequired)
            {
                axCellBuffer.LabelToCellEx(masterP, ref sheet, ref cols, ref rows);
                // The four values passed are workingFileNode's text plus MidNode, its parent's
                // text, SuitKind and orderid + 1, so workingFileNode and its parent must be set.
                axCellBuffer.S(cols, rows, sheet, workingFileNode.Text + nodeAttributes["MidNode"]);
                axCellBuffer.LabelToCellEx(unitP, ref sheet, ref cols, ref rows);
                axCellBuffer.S(cols, rows, sheet, workingFileNode.Parent.Text);
                axCellBuffer.LabelToCellEx(unitprojectP, ref sheet, ref cols, ref rows);
                axCellBuffer.S(cols, rows, sheet, nodeAttributes["SuitKind"]);
                axCellBuffer.LabelToCellEx(orderNmuberP, ref sheet, ref cols, ref rows);
                axCellBuffer.S(cols, rows, sheet, (orderid + 1).ToString());
            }
            else
            {
                axCellBuffer.LabelToCellEx(masterP, ref sheet, ref cols, ref rows);
                axCellBuffer.Invoke(new Action(() => { axCellBuffer.S(cols, rows, sheet, workingFileNode.Text + nodeAttributes["MidNode"]); }));
                axCellBuffer.LabelToCellEx(unitP, ref sheet, ref cols, ref rows);
                axCellBuffer.Invoke(new Action(() => { axCellBuffer.S(cols, rows, sheet, workingFileNode.Parent.Text); }));
                axCellBuffer.LabelToCellEx(unitprojectP, ref sheet, ref cols, ref rows);
                axCellBuffer.Invoke(new Action(() => { axCellBuffer.S(cols, rows, sheet, nodeAttributes["SuitKind"]); }));
                axCellBuffer.LabelToCellEx(orderNmuberP, ref sheet, ref cols, ref rows);
                axCellBuffer.Invoke(new Action(() => { axCellBuffer.S(cols, rows, sheet, (orderid + 1).ToString()); }));
            }
            // A fresh Guid identifies the result file. Details are created for it from the
            // template, and its cell positions are then read back.
            string fileguid = BELMETRO.Common.CreateGUID.GetGUID();

            ProjectDetailBll.CreateFileDetailByTemplate(model.Guid, fileguid, PageManager.CurrentAreaId());
            List<TX_CellPosition> cellPositions = ProjectDetailBll.GetCellPositionList(fileguid, PageManager.CurrentUser().ProjectGuidId);
            if (cellPositions.Count > 0)
            {
                // One delegate is reused. It captures i, cols, rows and sheet as variables, and
                // because Invoke runs it to completion before the loop moves on, each call uses
                // the current iteration's values.
                Action action = null;
                for (int i = 0; i < cellPositions.Count; i++)
                {
                    // Every position here is resolved with LabelToCellEx, whatever its form.
                    axCellBuffer.LabelToCellEx(cellPositions[i].Position, ref sheet, ref cols, ref rows);
                    if (!axCellBuffer.InvokeRequired)
                    {
                        axCellBuffer.S(cols, rows, sheet, cellPositions[i].Content);
                    }
                    else
                    {
                        if (action == null)
                            action = () =>
                            {
                                axCellBuffer.S(cols, rows, sheet, cellPositions[i].Content);
                            };
                        axCellBuffer.Invoke(action);
                    }
                }
            }
            object objVal = null;
            // The saved bytes include the four header values and the detail contents passed above.
            axCellBuffer.SaveToBuffer(ref objVal);
            // The result file is marked by setting bit 16 on the template's file type. Its name is
            // workingFileNode's text, then BigGrannyNode, then "成果".
            BELMETRO.Model.TX_ProjectFile dist = new TX_ProjectFile()
            {
                Guid = fileguid,
                TemplateFileId = model.Guid,
                Name = workingFileNode.Text + nodeAttributes["BigGrannyNode"] + "成果",
                ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                IsDeleted = false,
                FileType = model.FileTypeId | 16,
                CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                Comment = model.Comment,
                ParentId = model.Guid + "_auto",
                ProjectId = PageManager.CurrentUser().ProjectGuidId,
                OrderId = orderid + 1,
                AppType = PageManager.IsCad64Bit() ? 1 : 0,
                AreaId = PageManager.CurrentUser().AreaId,
                ModuleId = PageManager.CurrentUser().ModuleId
            };

            TX_ProjectFileContent projectFileContent = new TX_ProjectFileContent();
            projectFileContent.Guid = dist.Guid;
            projectFileContent.Content = objVal as byte[];
            projectFileContent.ProjectId = dist.ProjectId;

            this.ProjectBll.SetProjectDal(true);
            this.projectContentBll.SetProjectDal(true);

            // The result record and its content row are stored before the working node is linked
            // to them.
            ProjectBll.Add(dist);
            projectContentBll.Add(projectFileContent);

            // The working file's record gets InsideDrawFileNode as its InsideName and the result's
            // Guid as its AttachGuid, and the updated object is put back on the node. If its Tag
            // is not a TX_ProjectFile, the method returns after the result is stored but before
            // any tree node is added.
            if (workingFileNode != null && workingFileNode.Parent != null)
            {
                BELMETRO.Model.TX_ProjectFile filemodel = workingFileNode.Tag as BELMETRO.Model.TX_ProjectFile;
                if (filemodel == null)
                {
                    return;
                }
                filemodel.InsideName = nodeAttributes["InsideDrawFileNode"];
                filemodel.AttachGuid = dist.Guid;
                ProjectBll.Update(filemodel);
                workingFileNode.Tag = filemodel;
            }
            var cnode = new TreeNode(dist.Name);
            cnode.Tag = dist;
            cnode.ImageIndex = 4;
            cnode.Name = dist.Guid;
            ImageSelected(dist, cnode);

            ProjectDetailBll.CreateFileDetailByTemplate(model.Guid, dist.Guid, PageManager.CurrentAreaId());

            // With an existing group, the result node goes under the group's tree node. If that
            // node is not in the tree, the stored result gets no node.
            if (orderModel != null)
            {
                foundProjectFileNode = null;
                var nodes = this.treeProjectFiles.Nodes.Find(orderModel.Guid, true);
                if (nodes.Length == 0 || nodes[0] == null)
                {
                    return;
                }
                AddLeafNode(nodes[0].Nodes, cnode);
                return;
            }

            //添加组对象
            BELMETRO.Model.TX_ProjectFile orderfile = new BELMETRO.Model.TX_ProjectFile()
            {
                Guid = model.Guid + "_001",
                TemplateFileId = model.Guid + "_001",
                Name = model.Name,
                ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                IsDeleted = false,
                FileType = 0x6000000,
                CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                Comment = model.Comment,
                ParentId = model.ParentId + "_Auto",
                ProjectId = PageManager.CurrentUser().ProjectGuidId,
                OrderId = model.OrderId,
                AppType = PageManager.IsCad64Bit() ? 1 : 0,
                AreaId = PageManager.CurrentUser().AreaId,
                ModuleId = PageManager.CurrentUser().ModuleId
            };
            orderModel = orderfile;

            // The group's content row holds the template's original bytes, not the filled buffer.
            TX_ProjectFileContent Content = new TX_ProjectFileContent();
            Content.Guid = model.Guid + "_001";
            Content.Content = model.Content;
            Content.ProjectId = dist.ProjectId;

            this.projectContentBll.SetProjectDal(true);
            this.projectContentBll.Add(Content);
            this.ProjectBll.SetProjectDal(true);
            this.ProjectBll.Add(orderfile);

            // Details are created from the template for the group record as well.
            ProjectDetailBll.CreateFileDetailByTemplate(model.Guid, orderfile.Guid, PageManager.CurrentAreaId());


            TreeNode OrderNode = new TreeNode(orderfile.Name);
            OrderNode.Tag = orderfile;
            OrderNode.Name = orderfile.Guid;
            ImageSelected(orderfile, OrderNode);

            // The new branch nests as summary, then group, then result.
            OrderNode.Nodes.Add(cnode);

            // workingFileNode must have a great-grandparent here. Its Name becomes the summary's
            // ParentId, and its Nodes receive the summary.
            TreeNode unitPNode = workingFileNode.Parent.Parent.Parent;

            // The summary file gets only a file record here; no content row is added. It sits
            // under workingFileNode's great-grandparent and orders right after the template.
            BELMETRO.Model.TX_ProjectFile finalorderfile = new BELMETRO.Model.TX_ProjectFile()
            {
                Guid = model.ParentId + "_001",
                TemplateFileId = model.ParentId,
                Name = "概算汇总",
                ModifyDate = Convert.ToDateTime(DateTime.Now.ToString()),
                IsDeleted = false,
                FileType = 0x100010,
                CreateDate = Convert.ToDateTime(DateTime.Now.ToString()),
                Comment = model.Comment,
                ParentId = unitPNode.Name,
                ProjectId = PageManager.CurrentUser().ProjectGuidId,
                OrderId = model.OrderId + 1,
                AppType = PageManager.IsCad64Bit() ? 1 : 0,
                AreaId = PageManager.CurrentUser().AreaId,
                ModuleId = PageManager.CurrentUser().ModuleId
            };

            this.ProjectBll.Add(finalorderfile);
            TreeNode finalOrderNode = new TreeNode(finalorderfile.Name);
            finalOrderNode.Tag = finalorderfile;
            finalOrderNode.Name = finalorderfile.Guid;
            ImageSelected(finalorderfile, finalOrderNode);
            finalOrderNode.Nodes.Add(OrderNode);
            // AddLeafNode places the summary node, which carries the whole new branch.
            AddLeafNode(unitPNode.Nodes, finalOrderNode);
        }

        /// <summary>
        /// Creates axCellBuffer only when it is missing or disposed, so repeated calls reuse a live
        /// control. The control is added to the form's Controls between BeginInit and EndInit and
        /// logged in afterwards.
        /// </summary>
        private void InitCell500()
        {
            if (axCellBuffer == null || this.axCellBuffer.IsDisposed)
            {
                this.axCellBuffer = new AxCell();
                this.axCellBuffer.BeginInit();
                this.Controls.Add(this.axCellBuffer);
                this.axCellBuffer.EndInit();
                this.axCellBuffer.Login("税工", "python", "cell5link");
            }
        }

        /// <summary>
        /// Disposes axCellBuffer but keeps the reference, so InitCell500 sees IsDisposed and builds
        /// a new control.
        /// </summary>
        private void DisposeCell500()
        {
            if (axCellBuffer != null)
                axCellBuffer.Dispose();
        }
    }
}
