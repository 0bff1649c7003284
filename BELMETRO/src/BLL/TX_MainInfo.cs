using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_MainInfo (程序设置, the program database DbHelperSQLite.AppDb)
    /// </summary>
    public class TX_MainInfo
    {
        private readonly ITX_MainInfo dal = new SQLiteDAL.TX_MainInfo();

        public Model.TX_MainInfo GetModel()
        {
            return dal.GetModel();
        }

        public void Update(Model.TX_MainInfo model)
        {
            dal.Update(model);
        }
    }
}
