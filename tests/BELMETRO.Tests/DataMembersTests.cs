/*
 * Each test inserts its own pre_ucenter_members row in the constructor and deletes it again in
 * Dispose. xUnit creates a new instance for every test, so each test gets a fresh row. The tests
 * then read that row back through DAL.Members.
 */
using System;
using BELMETRO.DBUtility;
using MySql.Data.MySqlClient;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>Against MariaDB on 127.0.0.1 (DbHelperMySQL.ConnectionString), table from BELMETRO/sql/ucenter.sql.</summary>
    public class DataMembersTests : IDisposable
    {
        readonly DAL.Members dal = new DAL.Members();
        /// <summary>
        /// The name is "t" plus 20 hex characters. Rows from other runs, or from rows left over
        /// after a failed cleanup, cannot match it.
        /// </summary>
        readonly string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 20);
        readonly int uid;

        public DataMembersTests()
        {
            using (MySqlConnection c = new MySqlConnection(DbHelperMySQL.ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("insert into pre_ucenter_members (username, password, email, salt) values (@n, 'pw', 'a@b.c', 's1'); select last_insert_id()", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("@n", name);
                // last_insert_id() runs on the same connection as the insert, so it returns this
                // row's auto-increment uid.
                uid = Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public void Dispose()
        {
            using (MySqlConnection c = new MySqlConnection(DbHelperMySQL.ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("delete from pre_ucenter_members where uid=@u", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("@u", uid);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void GetModelByName()
        {
            Model.pre_ucenter_members m = dal.GetModelByName(name);
            Assert.Equal(uid, m.uid);
            Assert.Equal("s1", m.salt);
            // Appending "x" makes a name that no row has, so the lookup must return null instead
            // of a partial match.
            Assert.Null(dal.GetModelByName(name + "x"));
        }

        [Fact]
        public void GetListAndMaxId()
        {
            Assert.Single(dal.GetList("username='" + name + "'").Tables[0].Rows);
            // This passes only if GetMaxId returns a value above every existing uid, including the
            // one just inserted.
            Assert.True(dal.GetMaxId() > uid);
        }
    }
}
