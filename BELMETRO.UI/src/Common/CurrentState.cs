using System.Collections.Generic;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>
    /// The program's state as the import form and the work area read and write it: each member
    /// reads or writes the one holder of that state.
    /// </summary>
    public static class CurrentState
    {
        static TreeNode clipNode;
        static bool clipIsCopy;

        /// <summary>当前工程</summary>
        public static TX_ProjectDetail GetCurrentProject() => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static void SetCurrentProject(TX_ProjectDetail project) => UserInfor.CurrentUserInfor.currentProjectInfor = project;

        /// <summary>当前工程数据库</summary>
        public static string GetProjectDb() => DbHelperSQLite.ProjectDb;

        public static void SetProjectDb(string path) => DbHelperSQLite.ProjectDb = path;

        /// <summary>模板数据库</summary>
        public static void SetTemplateDb(string path) => DbHelperSQLite.RepIndex = path;

        /// <summary>当前文件</summary>
        public static object GetCurrentSheetModel() => UserInfor.CurrentUserInfor.currentSheetModel;

        public static object GetTag() => UserInfor.CurrentUserInfor.currentSheetModel;

        /// <summary>工程列表</summary>
        public static List<TX_ProjectDetail> GetProjectList() => UserInfor.CurrentUserInfor.currentProjectList;

        public static void SetProjectList(List<TX_ProjectDetail> list) => UserInfor.CurrentUserInfor.currentProjectList = list;

        /// <summary>程序设置</summary>
        public static TX_MainInfo GetProjectSetting() => CommonMethod.CurrentProjectSetting;

        public static void SetProjectSetting(TX_MainInfo mainInfo) => CommonMethod.CurrentProjectSetting = mainInfo;

        /// <summary>加密锁版 (the dongle is open)</summary>
        public static bool cuw() => LicenseDB.GetSystemLicense().DongleOpen;

        /// <summary>用户角色</summary>
        public static string GetUserRole() => UserInfor.CurrentUserInfor.UserRole;

        /// <summary>授权地区</summary>
        public static List<string> cum() => LicenseDB.GetSystemLicense().AreaList;

        /// <summary>授权模块</summary>
        public static List<string> cup() => LicenseDB.GetSystemLicense().ModuleList;

        /// <summary>在线 (server) mode</summary>
        public static bool IsOnline() => StationConfig.onLine;

        /// <summary>Office 2010 look</summary>
        public static bool IsOffice2010Look() => AppHelper.Is2010AndUp();

        /// <summary>显示消息面板</summary>
        public static bool ShowMessagePanel() => PathHelper.ShowMessagePanel;

        /// <summary>导入文件的最大长度 (bytes)</summary>
        public static long GetMaxImportLength() => 50L * 1024 * 1024;

        /// <summary>The tree node cut or copied, and whether it was copied (then it is not in the tree yet).</summary>
        public static void SetClipboardNode(TreeNode node, bool isCopy)
        {
            clipNode = node;
            clipIsCopy = isCopy;
        }

        public static TreeNode GetClipboardNode() => clipNode;

        public static bool ClipboardNodeIsCopy() => clipIsCopy;
    }
}
