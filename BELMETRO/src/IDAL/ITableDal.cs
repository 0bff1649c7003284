/*
 * Declares the generic CRUD contract that the TableDal<T> subclasses fulfil. IsProject picks the
 * database in TableDal's default Db, and GetModel and Delete take key values in key-column order.
 */
using System.Collections.Generic;
using System.Data;

namespace BELMETRO.IDAL
{
    /// <summary>
    /// 接口层: the CRUD set shared by the tables (SQLiteDAL.TableDal)
    /// </summary>
    public interface ITableDal<T>
    {
        bool IsProject { get; set; }
        DataSet GetList(string strWhere);
        List<T> GetModelList(string strWhere);
        int GetRecordCount(string strWhere);
        T GetModel(params object[] keyValues);
        bool Add(T model);
        bool Update(T model);
        bool Delete(params object[] keyValues);
        void AddList(IEnumerable<T> models);
        void AddList(DataTable table);
    }
}
