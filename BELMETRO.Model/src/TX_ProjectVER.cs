/*
 * Serializable data holder for two strings, DEV_VER and VER, each a plain get/set property over
 * its own private field with no checks.
 */
using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectVER:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class TX_ProjectVER
    {
        /// <summary>
        /// Both strings stay null until a caller assigns them.
        /// </summary>
        public TX_ProjectVER()
        { }
        #region Model
        private string _dev_ver;
        private string _ver;
        public string DEV_VER
        {
            set { _dev_ver = value; }
            get { return _dev_ver; }
        }
        public string VER
        {
            set { _ver = value; }
            get { return _ver; }
        }
        #endregion Model
    }
}
