using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问类:TX_ProjectFileContent (a file's sheets, key Guid + ProjectId)
    /// </summary>
    public class TX_ProjectFileContent : TableDal<Model.TX_ProjectFileContent>, ITX_ProjectFileContent
    {
        public TX_ProjectFileContent() : base("TX_ProjectFileContent", "Guid,ProjectId")
        {
        }
    }
}
