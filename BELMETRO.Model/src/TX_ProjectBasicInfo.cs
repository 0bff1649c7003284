using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectBasicInfo:实体类(工程信息)
    /// </summary>
    [Serializable]
    public class TX_ProjectBasicInfo
    {
        #region Model
        public string Guid { set; get; }
        public string ProjectFileId { set; get; }
        public string ParentId { set; get; }
        public string Name { set; get; }
        public string Content { set; get; }
        public string Code { set; get; }
        public string Dna { set; get; }
        public string HardCoding { set; get; }
        public int BasicInfoType { set; get; }
        public int OrderId { set; get; }
        public bool IsRoot { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }

        /// <summary>
        /// Equality is by Guid alone, so copies with different content count as one entry in sets
        /// and dictionaries. Two rows with a null Guid are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TX_ProjectBasicInfo other = obj as TX_ProjectBasicInfo;
            return other != null && other.Guid == Guid;
        }

        /// <summary>
        /// Hashes only Guid, to match Equals. A null Guid gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Guid == null ? 0 : Guid.GetHashCode();
        }

        /// <summary>按 OrderId 排序</summary>
        public class CreateOrderComparer : IComparer<TX_ProjectBasicInfo>
        {
            /// <summary>
            /// Throws if x or y is null. List.Sort is unstable, so rows with equal OrderIds keep no
            /// set order.
            /// </summary>
            public int Compare(TX_ProjectBasicInfo x, TX_ProjectBasicInfo y)
            {
                return x.OrderId.CompareTo(y.OrderId);
            }
        }
        #endregion Model
    }
}
