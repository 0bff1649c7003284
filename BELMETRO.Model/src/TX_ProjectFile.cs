using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectFile:实体类(工程文件)
    /// </summary>
    [Serializable]
    public class TX_ProjectFile
    {
        #region Model
        public string Guid { set; get; }
        public string ProjectId { set; get; }
        public string ParentId { set; get; }
        public string Name { set; get; }
        public string InsideName { set; get; }
        public string LinkGuid { set; get; }
        public string AttachGuid { set; get; }
        public string TemplateFileId { set; get; }
        public string BasicInfoId { set; get; }
        public string Comment { set; get; }
        public string FilePath { set; get; }
        public string Extensions { set; get; }
        public string NodePath { set; get; }
        /// <summary>
        /// Holds AppFileType and FileType bits together; for example, BasicInfoType.工程文件 is 0x11.
        /// </summary>
        public int FileType { set; get; }
        public int OrderId { set; get; }
        /// <summary>
        /// Takes AppType.NONC (0) or AppType.COLL (1).
        /// </summary>
        public int AppType { set; get; }
        public int FileSize { set; get; }
        public int AreaId { set; get; }
        public int ModuleId { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }

        /// <summary>
        /// Copies every field. All of them are strings or value types, so the copy shares nothing
        /// that can be changed.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>按 OrderId 排序</summary>
        public class CreateOrderComparer : IComparer<TX_ProjectFile>
        {
            /// <summary>
            /// Throws on a null item. Ties keep no set order under List.Sort.
            /// </summary>
            public int Compare(TX_ProjectFile x, TX_ProjectFile y)
            {
                return x.OrderId.CompareTo(y.OrderId);
            }
        }
        #endregion Model
    }
}
