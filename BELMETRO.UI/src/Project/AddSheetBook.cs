using System;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 添加表格: adds one project file made from a template (or from another project file) under the selected
    /// file, with the template's content, and shows it in the project tree. Runs on a worker thread.
    /// </summary>
    public class AddSheetBook
    {
        public string ProjectGuid { get; set; }
        public object BookTemplate { get; set; }
        public int SheetIndex { get; set; }
        public int SheetCount { get; set; }
        public BELMETRO.BLL.TX_ProjectFile ProjectBll { get; set; }
        public BELMETRO.BLL.TX_ProjectFileContent ProjectContentBll { get; set; }
        public BELMETRO.BLL.TX_ProjectFileDetail ProjectDetailBll { get; set; }
        public FileType FileType { get; set; }
        public TX_ProjectFile ProjectFileSelect { get; set; }
        public TreeView EventView { get; set; }
        public AddSheetParam Param { get; set; }

        public void Sheet(string ver, object param, object template, string name)
        {
            TX_ProjectFile parent = ProjectFileSelect;
            TX_TemplateFile fromTemplate = template as TX_TemplateFile;
            TX_ProjectFile fromFile = template as TX_ProjectFile;
            if (parent == null || (fromTemplate == null && fromFile == null))
                return;
            TX_ProjectFile file = new TX_ProjectFile
            {
                Guid = CreateGUID.GetGUID(),
                ProjectId = ProjectGuid,
                ParentId = parent.Guid,
                Name = string.IsNullOrEmpty(name) ? (fromTemplate != null ? fromTemplate.Name : fromFile.Name) : name,
                TemplateFileId = fromTemplate != null ? fromTemplate.Guid : fromFile.TemplateFileId,
                FileType = fromTemplate != null ? fromTemplate.FileTypeId : fromFile.FileType,
                Comment = fromTemplate != null ? fromTemplate.Comment : fromFile.Comment,
                OrderId = ProjectBll.GetMaxOrderByProjectFile(parent.Guid, ProjectGuid) + 1,
                AreaId = parent.AreaId,
                ModuleId = parent.ModuleId,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now
            };
            byte[] content = fromTemplate != null ? fromTemplate.Content : ProjectContentBll.GetModel(fromFile.Guid, fromFile.ProjectId)?.Content;
            ProjectBll.Add(file);
            ProjectContentBll.Add(new TX_ProjectFileContent { Guid = file.Guid, ProjectId = file.ProjectId, Content = content });
            if (fromTemplate != null)
                ProjectDetailBll.CreateFileDetailByTemplate(fromTemplate.Guid, file.Guid, null);
            else
                ProjectDetailBll.CreateFileDetailByProject(fromFile.Guid, file.Guid);
            if (EventView == null)
                return;
            MethodInvoker show = () =>
            {
                TreeNode[] parents = EventView.Nodes.Find(parent.Guid, true);
                if (parents.Length > 0)
                    parents[0].Nodes.Add(new TreeNode(file.Name) { Name = file.Guid, Tag = file, ImageIndex = 1, SelectedImageIndex = 1 });
            };
            if (EventView.InvokeRequired)
                EventView.Invoke(show);
            else
                show();
        }
    }

    /// <summary>批量导入的表格: the template and the name of the file to add.</summary>
    public class AddSheetParam
    {
        public string TemplateId { get; set; }
        public string ProjectName { get; set; }
    }

    public static class ProjectFileBllExtensions
    {
        /// <summary>
        /// 快速添加表格: one file per name under the file of e, with the prepared template's content (or a
        /// blank sheet). progress gets (0, 0, "", text) for status, (1, percent, "", "") for progress and
        /// (2, 0, warning, "") for warnings. Gives the last file added (null when none).
        /// </summary>
        public static Tuple<TX_ProjectFile, int> AddProjectFile(this BELMETRO.BLL.TX_ProjectFile bll, NewSheetEvenArgs e, Action<int, int, string, string> progress)
        {
            BELMETRO.BLL.TX_ProjectFileContent contentBll = new BELMETRO.BLL.TX_ProjectFileContent();
            TX_ProjectFile parent = e.ProjectFile;
            TX_ProjectFile last = null;
            if (parent == null || e.SheetsName == null)
                return Tuple.Create(last, 0);
            int done = 0;
            foreach (string name in e.SheetsName)
            {
                if (string.IsNullOrEmpty(name))
                {
                    progress(2, 0, "表格名称为空。\r\n", "");
                    continue;
                }
                progress(0, 0, "", name);
                last = new TX_ProjectFile
                {
                    Guid = CreateGUID.GetGUID(),
                    ProjectId = parent.ProjectId,
                    ParentId = parent.Guid,
                    Name = name,
                    TemplateFileId = e.PerpareFile != null ? e.PerpareFile.Guid : parent.TemplateFileId,
                    FileType = e.PerpareFile != null ? e.PerpareFile.FileTypeId : (int)(AppFileType.WORKBOOK | AppFileType.DOCUMENT),
                    OrderId = bll.GetMaxOrderByProjectFile(parent.Guid, parent.ProjectId) + 1,
                    AreaId = parent.AreaId,
                    ModuleId = parent.ModuleId,
                    CreateDate = DateTime.Now,
                    ModifyDate = DateTime.Now
                };
                bll.Add(last);
                contentBll.Add(new TX_ProjectFileContent { Guid = last.Guid, ProjectId = last.ProjectId, Content = e.PerpareFile?.Content });
                done++;
                progress(1, done * 100 / e.SheetsName.Length, "", "");
            }
            return Tuple.Create(last, done);
        }
    }
}
