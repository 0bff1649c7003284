namespace BELMETRO.Model
{
    /// <summary>
    /// 用于资料综合搜索
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// 全部
        /// </summary>
        All,
        /// <summary>
        /// 施工
        /// </summary>
        ShiGong,
        /// <summary>
        /// 监理
        /// </summary>
        JianLi,
        /// <summary>
        /// 建设
        /// </summary>
        JianShe,
        /// <summary>
        /// 档案
        /// </summary>
        DangAn,
        /// <summary>
        /// 监督
        /// </summary>
        JianDu,
        // The report types of the export dialog (ExportDirFrm)
        ZBMX,
        TBMX,
        FBTZ,
        GCJS,
        HGB
    }

    /// <summary>
    /// 文件导出类型
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// 导出目录和其下的文件
        /// </summary>
        DirAndFile,
        /// <summary>
        /// 只导出目录
        /// </summary>
        Dir,
        /// <summary>
        /// 只导出文件
        /// </summary>
        File,
        // The ways of the export dialog (ExportDirFrm): without subjects, by accounting subject, both
        NoSubject,
        Accounting,
        Complex
    }

    /// <summary>
    /// 替换类型
    /// </summary>
    public enum ReplaceType
    {
        /// <summary>
        /// 定位下一个
        /// </summary>
        FindNext,
        /// <summary>
        /// 普通替换
        /// </summary>
        ReplaceNormal,
        /// <summary>
        /// 替换当前工作表
        /// </summary>
        ReplaceCurrentSheet,
        /// <summary>
        /// 替换当前文件
        /// </summary>
        ReplaceCurrentFile,
        /// <summary>
        /// 替换目录开始
        /// </summary>
        ReplaceDir,
        /// <summary>
        /// 替换全部文件
        /// </summary>
        ReplaceAll,
        // The work area's names of the same six modes
        Selected = FindNext,
        Current = ReplaceNormal,
        AllSheets = ReplaceCurrentSheet,
        CurrentProject = ReplaceCurrentFile,
        CurrentProjectAllFile = ReplaceDir,
        All = ReplaceAll
    }
}
