using System;
namespace BELMETRO.Model
{
    /// <summary>工程文件类型标志 (TX_ProjectFile.FileType, TX_FileIndex.FileType)</summary>
    [Flags]
    public enum AppFileType
    {
        FOLDER = 0x1,
        DOCUMENT = 0x2,
        ATTACHMENT = 0x4,
        TEMPLATE = 0x8,
        PROJECT = 0x10,
        BASIC = 0x20,
        INDEX = 0x40,
        WORKBOOK = 0x800,
        RELATED = 0x1000,
        ZhuChao = 0x2000,
        ZhuangSheng = 0x4000,
        XIAOJI = 0x10000,
        HEJI = 0x20000,
        FuSheng = 0x40000
    }

    /// <summary>模板/工程文件类型标志 (TX_TemplateFile.FileTypeId, TX_ProjectFile.FileType)</summary>
    [Flags]
    public enum FileType
    {
        /// <summary>
        /// These bits fall between and above the AppFileType bits without overlapping any of them,
        /// so both enums can be or-ed into one FileType int.
        /// </summary>
        Info = 0x100,
        Source = 0x200,
        App = 0x400,
        Collection = 0x200000,
        DynamicUnion = 0x400000,
        Integrity = 0x800000,
        专业节点 = 0x1000000
    }

    /// <summary>文档类型 (compared with TX_ProjectFile.FileType)</summary>
    public enum FileDocType : long
    {
        /// <summary>
        /// These are the same bits as AppFileType.DOCUMENT (0x2) and WORKBOOK (0x800), so either
        /// enum tests the same bit of TX_ProjectFile.FileType.
        /// </summary>
        DesignDetail = 0x2,
        CALCBOOK = 0x800
    }

    /// <summary>工程文件 FileType 值</summary>
    public static class BasicInfoType
    {
        /// <summary>
        /// 0x10 | 0x1 = 0x11, that is 17. Any other bit changes the value, so a test by equality
        /// needs exactly these two bits.
        /// </summary>
        public const int 工程文件 = (int)(AppFileType.PROJECT | AppFileType.FOLDER);
    }

    /// <summary>工程信息 BasicInfoType 值</summary>
    public static class EnumBasicInfoType
    {
        public const int List = 1;
    }

    /// <summary>TX_ProjectFile.AppType 值</summary>
    public static class AppType
    {
        public const int NONC = 0;
        public const int COLL = 1;
    }

    public enum DataBaseAppType
    {
        WorkBenchApp = 0,
        UserCenterApp = 1
    }

    public enum ProjectFileAppType
    {
        Unit = 0,
        Partition = 1
    }
}
