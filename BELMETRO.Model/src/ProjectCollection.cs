using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// 工程导出数据 (a project's records, saved to a file as one object)
    /// </summary>
    [Serializable]
    public class ProjectCollection
    {
        public TX_ProjectDetail ProjectDetail { set; get; }
        public List<TX_ProjectBasicInfo> BasicInfos { set; get; }
        public List<TX_ProjectFile> ProjectFiles { set; get; }
        public List<TX_ProjectFileDetail> ProjectFileDetail { set; get; }
    }

    /// <summary>
    /// 工程目录导出数据 (a folder of files with their contents and cell links)
    /// </summary>
    [Serializable]
    public class ProjectFileCollection
    {
        public TX_ProjectFile ParentProjectFile { set; get; }
        public TX_ProjectFileContent ParentProjectFileContent { set; get; }
        public List<TX_ProjectFileDetail> ParentFileDetails { set; get; }
        public List<TX_ProjectFile> ProjectFiles { set; get; } = new List<TX_ProjectFile>();
        public List<TX_ProjectFileContent> ProjectContents { set; get; } = new List<TX_ProjectFileContent>();
        public List<TX_ProjectFileDetail> ProjectFileDetails { set; get; } = new List<TX_ProjectFileDetail>();
        public List<TX_ProjectBasicInfo> ProjectBasicInfos { set; get; } = new List<TX_ProjectBasicInfo>();
    }
}
