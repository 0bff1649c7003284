using BELMETRO.Model;

namespace BELMETRO.Common
{
    /// <summary>
    /// 文件类型名称: the name shown for a TX_ProjectFile.FileType / TX_TemplateFile.FileTypeId value.
    /// </summary>
    public static class ConverToFileType
    {
        /// <summary>The flags in the order they name a file: the first one set wins.</summary>
        static readonly object[,] names =
        {
            { (int)FileType.专业节点, "专业节点" },
            { (int)FileType.DynamicUnion, "动态汇总表" },
            { (int)FileType.Collection, "集合" },
            { (int)AppFileType.INDEX, "索引" },
            { (int)AppFileType.ATTACHMENT, "附件" },
            { (int)AppFileType.PROJECT, "工程" },
            { (int)AppFileType.HEJI, "合计表" },
            { (int)AppFileType.XIAOJI, "小计表" },
            { (int)AppFileType.WORKBOOK, "表格" },
            { (int)FileType.Info, "信息表" },
            { (int)AppFileType.DOCUMENT, "文档" },
            { (int)AppFileType.TEMPLATE, "模板" },
            { (int)AppFileType.FOLDER, "目录" }
        };

        public static string GetFileType(int fileType)
        {
            for (int i = 0; i < names.GetLength(0); i++)
            {
                if ((fileType & (int)names[i, 0]) != 0)
                    return (string)names[i, 1];
            }
            return "文件";
        }
    }

    /// <summary>单元格输入方式 (AxCell Get/SetCellInput)</summary>
    public enum CellInputType
    {
        Input = 0,
        Readonly = 1
    }

    /// <summary>单元格日期格式 (AxCell GetCellDateStyle)</summary>
    public enum DataStyleEnum
    {
        Date = 1
    }

    /// <summary>工程树图标序号</summary>
    public enum TreeImageNodeIndex
    {
        Vol_Book_Closed = 3
    }
}
