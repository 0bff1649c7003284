/*
 * Serializable data holder for one member record with twelve fields, each exposed by a get/set
 * property that stores and returns the value unchanged, with no validation or conversion between
 * fields.
 */
using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// pre_ucenter_members:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class pre_ucenter_members
    {
        /// <summary>
        /// Strings start null and ints start at zero, so an unfilled object can't be told apart
        /// from one deliberately set to zero.
        /// </summary>
        public pre_ucenter_members()
        { }
        #region Model
        private int _uid;
        private string _username;
        private string _password;
        private string _email;
        private string _myid;
        private string _myidkey;
        private string _regip;
        /// <summary>
        /// regdate is held as an int rather than a DateTime, so any conversion to a time value has
        /// to happen outside this class.
        /// </summary>
        private int _regdate;
        /// <summary>
        /// lastloginip is an int while regip is a string, so copying a value between them needs an
        /// explicit conversion.
        /// </summary>
        private int _lastloginip;
        private int _lastlogintime;
        /// <summary>
        /// salt is stored next to password, but this class computes nothing from either and keeps
        /// exactly what it is given.
        /// </summary>
        private string _salt;
        private string _secques;
        public int uid
        {
            set { _uid = value; }
            get { return _uid; }
        }
        public string username
        {
            set { _username = value; }
            get { return _username; }
        }
        public string password
        {
            set { _password = value; }
            get { return _password; }
        }
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string myid
        {
            set { _myid = value; }
            get { return _myid; }
        }
        public string myidkey
        {
            set { _myidkey = value; }
            get { return _myidkey; }
        }
        public string regip
        {
            set { _regip = value; }
            get { return _regip; }
        }
        public int regdate
        {
            set { _regdate = value; }
            get { return _regdate; }
        }
        public int lastloginip
        {
            set { _lastloginip = value; }
            get { return _lastloginip; }
        }
        public int lastlogintime
        {
            set { _lastlogintime = value; }
            get { return _lastlogintime; }
        }
        public string salt
        {
            set { _salt = value; }
            get { return _salt; }
        }
        public string secques
        {
            set { _secques = value; }
            get { return _secques; }
        }
        #endregion Model
    }
}
