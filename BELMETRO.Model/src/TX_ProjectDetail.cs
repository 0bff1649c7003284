using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectDetail:实体类(工程)
    /// </summary>
    [Serializable]
    public class TX_ProjectDetail
    {
        #region Model
        public string ProjectGuidId { set; get; }
        public string ProjectName { set; get; }
        public string FilePath { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }
        public int FileCount { set; get; }
        /// <summary>
        /// When set, ClondForm asks for the password through InputPasswordForm before it copies the
        /// project file.
        /// </summary>
        public bool IsEncrypt { set; get; }
        public string Password { set; get; }
        public string Comment { set; get; }
        public string DKey { set; get; }
        public int AreaId { set; get; }
        public int ModuleId { set; get; }
        public int AppType { set; get; }
        public bool IsDeleted { set; get; }

        /// <summary>按 CreateDate 排序</summary>
        public class CreateDateComparer : IComparer<TX_ProjectDetail>
        {
            /// <summary>
            /// Sorts oldest first and throws if either item is null. Equal dates keep no set order
            /// under List.Sort.
            /// </summary>
            public int Compare(TX_ProjectDetail x, TX_ProjectDetail y)
            {
                return x.CreateDate.CompareTo(y.CreateDate);
            }
        }
        #endregion Model
    }
}
