using System;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_MainInfo:实体类(程序设置)
    /// </summary>
    [Serializable]
    public class TX_MainInfo
    {
        #region Model
        public bool IsAutoBackup { set; get; }
        public int AutoBackupTime { set; get; }
        public bool IsAutoFill { set; get; }
        public bool IsShowWelcome { set; get; }
        public bool IsAutoSaveFile { set; get; }
        /// <summary>
        /// CommonMethod.IsCollect reads this flag from the settings that are loaded once and then
        /// cached.
        /// </summary>
        public bool IsCollect { set; get; }
        #endregion Model
    }
}
