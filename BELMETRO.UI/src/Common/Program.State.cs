using System.Collections.Generic;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>The program's state under the names ManagerProjectForm uses; read and written in the one holders.</summary>
    internal static partial class Program
    {
        /// <summary>工程数据访问 (ModifyProjectDetailOpenDate)</summary>
        public static readonly BELMETRO.BLL.TX_ProjectDetail currentDal = new BELMETRO.BLL.TX_ProjectDetail();

        public static readonly ConfigInfo configInfo = new ConfigInfo();

        public static string currentProjectDB
        {
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        public static TX_ProjectDetail currentProject
        {
            get => UserInfor.CurrentUserInfor.currentProjectInfor;
            set => UserInfor.CurrentUserInfor.currentProjectInfor = value;
        }

        public static List<TX_ProjectDetail> nowDataList
        {
            get => UserInfor.CurrentUserInfor.currentProjectList;
            set => UserInfor.CurrentUserInfor.currentProjectList = value;
        }

        /// <summary>The licensed edition's package (套餐) and its areas and modules.</summary>
        public class ConfigInfo
        {
            /// <summary>Projects are checked against the licence in the dongle edition.</summary>
            public bool IsCheckVersion() => LicenseDB.GetSystemLicense().DongleOpen;

            public string GetTaoE() => LicenseDB.GetSystemLicense().VersionName;

            public List<string> GetXZMoudleargess() => LicenseDB.GetSystemLicense().AreaList;

            public List<string> GetXZMoudlemodule() => LicenseDB.GetSystemLicense().ModuleList;
        }
    }
}
