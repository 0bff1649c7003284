using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectBasicInfoExtern:实体类(工程扩展信息)
    /// </summary>
    [Serializable]
    public class TX_ProjectBasicInfoExtern
    {
        #region Model
        /// <summary>
        /// Same shape as TX_BasicInfoExtern, but for the project rather than the template.
        /// </summary>
        public string Guid { set; get; }
        public string Name { set; get; }
        public string Content { set; get; }
        #endregion Model
    }
}
