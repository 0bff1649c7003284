using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_BasicInfo:实体类(模板工程信息)
    /// </summary>
    [Serializable]
    public class TX_BasicInfo
    {
        #region Model
        public string Guid { set; get; }
        public string ParentId { set; get; }
        public string Name { set; get; }
        public string Content { set; get; }
        /// <summary>
        /// Takes the EnumBasicInfoType values, such as List (1).
        /// </summary>
        public int BasicInfoType { set; get; }
        public bool IsRoot { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }
        #endregion Model
    }
}
