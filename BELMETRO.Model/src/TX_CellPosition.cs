using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_CellPosition:单元格地址和其对应的工程信息内容
    /// </summary>
    [Serializable]
    public class TX_CellPosition
    {
        #region Model
        /// <summary>
        /// Position is the cell address, and Content is the project-information text for that cell.
        /// </summary>
        public string Position { set; get; }
        public string Content { set; get; }
        public int Index { set; get; }
        public int BasicTypeId { set; get; }
        public string DNA { set; get; }
        #endregion Model
    }
}
