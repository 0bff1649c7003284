using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_BasicInfoExtern:实体类(模板扩展信息)
    /// </summary>
    [Serializable]
    public class TX_BasicInfoExtern
    {
        #region Model
        /// <summary>
        /// Unlike TX_BasicInfo, this has no parent, type or dates, only a keyed name and content.
        /// </summary>
        public string Guid { set; get; }
        public string Name { set; get; }
        public string Content { set; get; }
        #endregion Model
    }
}
