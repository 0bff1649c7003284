using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectFileDetail:实体类(单元格与工程信息的关联)
    /// </summary>
    [Serializable]
    public class TX_ProjectFileDetail
    {
        #region Model
        public int Id { set; get; }
        public string ProjectFileGuid { set; get; }
        public string BasicInfoGuid { set; get; }
        /// <summary>
        /// Position names the cell, and BasicInfoGuid names the project-information row linked to
        /// it.
        /// </summary>
        public string Position { set; get; }
        public int BasicInfoType { set; get; }
        public string Dna { set; get; }
        public int Index { set; get; }
        #endregion Model
    }
}
