using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_TemplateFileDetail:实体类(模板单元格关联)
    /// </summary>
    [Serializable]
    public class TX_TemplateFileDetail
    {
        #region Model
        public string TemplateId { set; get; }
        public string BasicInfoId { set; get; }
        /// <summary>
        /// Links a template cell at Position to a template-information row, as TX_ProjectFileDetail
        /// does for projects.
        /// </summary>
        public string Position { set; get; }
        public int BasicInfoType { set; get; }
        #endregion Model
    }
}
