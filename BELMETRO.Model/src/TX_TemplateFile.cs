using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_TemplateFile:实体类(模板文件)
    /// </summary>
    [Serializable]
    public class TX_TemplateFile
    {
        #region Model
        public string Guid { set; get; }
        public string ParentId { set; get; }
        public string Name { set; get; }
        public string Comment { set; get; }
        public string FilePath { set; get; }
        public string Extensions { set; get; }
        public string BasicInfoId { set; get; }
        /// <summary>
        /// The template's file bytes; ExpUtil.GetTemplateFileContent returns them too.
        /// </summary>
        public byte[] Content { set; get; }
        /// <summary>
        /// Holds FileType flag bits.
        /// </summary>
        public int FileTypeId { set; get; }
        public int OrderId { set; get; }
        public int FileSize { set; get; }
        public int TypeOlType { set; get; }
        public int AreaId { set; get; }
        public int ModuleId { set; get; }
        public bool IsLeaf { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }

        /// <summary>
        /// Returns Name, so a list or combo box with no DisplayMember shows the template by its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion Model
    }
}
