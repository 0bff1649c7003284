using System.Collections.Generic;
using System.Windows.Forms;
using BELMETRO.DBUtility;
using BELMETRO.Model;

namespace BELMETRO.Common
{
    /// <summary>
    /// 当前用户信息: the program's session state. It holds the current project, the shown sheet's
    /// model and the project list; the other names of these read and write them here. The current
    /// project database path is DbHelperSQLite.ProjectDb.
    /// </summary>
    public class UserInfor
    {
        public static readonly UserInfor CurrentUserInfor = new UserInfor();

        /// <summary>当前工程</summary>
        public TX_ProjectDetail currentProjectInfor { get; set; }

        /// <summary>当前表格的文件 (TX_ProjectFile or TX_TemplateFile)</summary>
        public object currentSheetModel { get; set; }

        /// <summary>工程列表</summary>
        public List<TX_ProjectDetail> currentProjectList { get; set; } = new List<TX_ProjectDetail>();

        /// <summary>当前工程数据库</summary>
        public string currentProjectPath
        {
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        public object currentCellCellSheet { get; set; }

        public string currentSheetName { get; set; }

        public Form currentMainWorkArea { get; set; }

        public bool childForm { get; set; }

        public UserConfigInfo userConfigInfo { get; } = new UserConfigInfo();

        /// <summary>运行环境 (dev, debug or release, from Options.xml)</summary>
        public string RunEnvironmentName { get; private set; } = "release";

        /// <summary>用户角色 (Admin, SuperAdmin, ChangeUser ...)</summary>
        public string UserRole { get; set; } = string.Empty;

        /// <summary>用户级别 (省, 市 or 县)</summary>
        public string GetProjectLevel { get; set; } = string.Empty;

        /// <summary>The compiling target and state set by UserCompile.</summary>
        public object CompileTarget { get; private set; }

        public bool IsCompiling { get; private set; }

        public void SetRunEnvironment(string environment) => RunEnvironmentName = environment;

        public void UserCompile(object target, bool compiling)
        {
            CompileTarget = target;
            IsCompiling = compiling;
        }

        /// <summary>正式版: a registered product.</summary>
        public bool IsOffcial => LicenseDB.GetSystemLicense().IsRegistered;

        /// <summary>The licensed menus need the registered product and an open project.</summary>
        public bool CanUseMenuBar() => IsOffcial && currentProjectInfor != null;

        public string GetProjectDetailEditWang => GetProjectLevel;

        public List<string> GetAreaId => LicenseDB.GetSystemLicense().AreaList;

        public List<string> GetModuleId => LicenseDB.GetSystemLicense().ModuleList;

        public string UserGuidId => FileHelper.sysUserName;

        public bool IsAdmin => UserRole == "Admin" || UserRole == "SuperAdmin";

        public TX_ProjectDetail CurrentAppProject => currentProjectInfor;

        public class UserConfigInfo
        {
            /// <summary>显示在线交流</summary>
            public bool IsShowCommunication { get; set; }
        }
    }
}
