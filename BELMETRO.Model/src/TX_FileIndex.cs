using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_FileIndex:实体类(文件索引)
    /// </summary>
    [Serializable]
    public class TX_FileIndex
    {
        #region Model
        public string FileGuid { set; get; }
        public string FileName { set; get; }
        /// <summary>
        /// Holds AppFileType flag bits, so test it with a bitwise and rather than equality.
        /// </summary>
        public int FileType { set; get; }
        public string DBPath { set; get; }
        public int IsTemplate { set; get; }
        public string TemplateRootId { set; get; }
        #endregion Model
    }
}
