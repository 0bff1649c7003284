/*
 * Each name here forwards its getter and setter to a shared holder, so a value written under any
 * name is read back under all the others. Most members keep no state of their own.
 * StationConfig.onLine, SystemFlag's level, PathHelper's two auto-properties, Global's single
 * instance and CommonMethod's cached program setting are the exceptions. Licence reads go through
 * SystemLicense, so any member that reads IsRegistered or DongleOpen asks KeyHelper whether the
 * dongle is open. SaveProject acts only when a work area is stored or an MDI child is active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETRO.DBUtility;
using BELMETRO.Model;

// The program names its session state under many names. Each class here reads and writes the one
// holder: the current project, the shown file and the project list in UserInfor.CurrentUserInfor;
// the current project database in DbHelperSQLite.ProjectDb (the other project's in ProjectIndex,
// the template's in RepIndex); the licence in LicenseDB.GetSystemLicense().
namespace BELMETRO.Common
{
    /// <summary>站点配置</summary>
    public static class StationConfig
    {
        /// <summary>在线报送模式</summary>
        public static bool onLine;

        /// <summary>站点文件的位置: under the program folder, or (the ones MainForm's helpFolder prefixes) file names.</summary>
        public static class StationUp
        {
            /// <summary>
            /// These full paths are built from FileHelper.startupPath when the class is
            /// initialized, so they do not follow a later change of that path.
            /// </summary>
            public static readonly string UserManualFilePath = FileHelper.startupPath + @"\help\用户手册.doc";
            public static readonly string StationUpConfigFilePath = FileHelper.startupPath + @"\help\站点代码表WB.xls";
            public static readonly string StationUpConfigDetailFilePath = FileHelper.startupPath + @"\help\站点代码表DXWB.xls";
            public const string StationUpManageFilePath = "站点表管理WB.htm";
            public const string StationUpFileTableDetailMan = "站点表管理DXWB.htm";
            public const string StationUpFileName = "站点文件命名.htm";
            public const string StationUpURLFilePath = "上传地址修改方法.htm";
            public const string SampleProjectFilePath = "示例下载.htm";
            public const string StationUpCADFilePath = "CAD插入说明.htm";
            /// <summary>
            /// UploadFilePath has no leading or trailing backslash, while the Send values begin and
            /// end with one, so the Send values can be appended straight to a folder path.
            /// </summary>
            public const string UploadFilePath = "Upload";
            // The send job checks, makes and writes one folder under these three names.
            public const string TempFilePath = @"\Send\";
            public const string PrintFilePath = @"\Send\";
            public const string StationFormatFilePath = @"\Send\";
        }

        /// <summary>
        /// Gives the same answer as SystemLicense.IsRegistered: false whenever the dongle is not
        /// open, whatever was set on the licence.
        /// </summary>
        public static bool IsRegistered() => LicenseDB.GetSystemLicense().IsRegistered;

        /// <summary>
        /// Showing the weather uses the same registration check; no separate licence flag is read.
        /// </summary>
        public static bool allowShowWeather() => LicenseDB.GetSystemLicense().IsRegistered;

        /// <summary>The print settings are the sheet control's own (PrintPara); the station keeps none to set up.</summary>
        public static void InitPrintSetting()
        {
        }

        /// <summary>
        /// Returns the holder's list itself, not a copy, so adding or removing through it changes
        /// the project list that every other name sees.
        /// </summary>
        public static List<TX_ProjectDetail> GetTreeProject() => UserInfor.CurrentUserInfor.currentProjectList;

        public static TX_ProjectDetail GetCurrentProject() => UserInfor.CurrentUserInfor.currentProjectInfor;

        /// <summary>Writes the open sheet of the work area showing the project at path back to that project.</summary>
        public static void SaveProject(string path)
        {
            // A stored work area is used first. Only when none is stored is the active MDI child
            // of the active form used, and both can be null when no form is active.
            Form area = UserInfor.CurrentUserInfor.currentMainWorkArea ?? Form.ActiveForm?.ActiveMdiChild;
            // The path must match the current project's FilePath, ignoring case, so A.db against
            // a.db saves. A request for B.db, or any request when no project is open, returns
            // without saving.
            if (area == null || !string.Equals(path, UserInfor.CurrentUserInfor.currentProjectInfor?.FilePath, StringComparison.OrdinalIgnoreCase))
                return;
            // MainWorkAreaFrom.CheckAndSave: the work-area type is compiled later in this part.
            area.GetType().GetMethod("CheckAndSave", Type.EmptyTypes)?.Invoke(area, null);
        }
    }

    /// <summary>
    /// Global is a single shared instance over the same holder.
    /// </summary>
    public class Global
    {
        static readonly Global instance = new Global();

        public static Global GetInstance() => instance;

        public static TX_ProjectDetail SelectedProjectInfo => UserInfor.CurrentUserInfor.currentProjectInfor;

        /// <summary>
        /// The null-conditional read gives null rather than throwing when no project is open.
        /// </summary>
        public string ProjectGuidId => UserInfor.CurrentUserInfor.currentProjectInfor?.ProjectGuidId;
    }

    public static class TBGlobal
    {
        /// <summary>
        /// One ProjectHelper serves the whole program. PathHelper.CustomTemplatePath reads its
        /// TemplateItem, so a template set here is seen there.
        /// </summary>
        public static readonly ProjectHelper projectHelper = new ProjectHelper();

        /// <summary>The current project database.</summary>
        public static string Repdb
        {
            // Repdb names the current project database; the template database is
            // DbHelperSQLite.RepIndex.
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        public static string workVersion => LicenseDB.GetSystemLicense().VersionName;

        /// <summary>
        /// Once the licence has cached a list, these return that same object, so an edit through
        /// them changes the licence. Before that, with no dongle open, each read returns a new
        /// empty list and edits to it are not kept.
        /// </summary>
        public static List<string> moudleList => LicenseDB.GetSystemLicense().ModuleList;

        public static List<string> areaidlist => LicenseDB.GetSystemLicense().AreaList;
    }

    /// <summary>新建工程的工程与模板</summary>
    public class ProjectHelper
    {
        /// <summary>The template the project is made from (its FilePath is the template database).</summary>
        public TX_TemplateFile TemplateItem { get; set; }

        /// <summary>The project another is made from (its database is DbHelperSQLite.ProjectIndex).</summary>
        public TX_ProjectDetail SourceProjectItem { get; set; }

        /// <summary>The project just made: it becomes the current project.</summary>
        public TX_ProjectDetail ProjectItem
        {
            get => UserInfor.CurrentUserInfor.currentProjectInfor;
            // The chained assignment runs right to left: PathHelper.NewProjectPath is set first,
            // then the current project, and both hold the same object. The getter reads only the
            // current project, so opening another project later changes ProjectItem but leaves
            // NewProjectPath unchanged.
            set => UserInfor.CurrentUserInfor.currentProjectInfor = PathHelper.NewProjectPath = value;
        }

        /// <summary>
        /// This is the holder's live project list, exposed only as IEnumerable.
        /// </summary>
        public IEnumerable<TX_ProjectDetail> GetLocalProjectFiles() => UserInfor.CurrentUserInfor.currentProjectList;
    }

    public static class ProjectUtils
    {
        public static TX_ProjectDetail CurrentProject => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static UserInfor CurrentUser => UserInfor.CurrentUserInfor;

        /// <summary>The current project's area (named by its code).</summary>
        public static AreaInfo CurrentArea => new AreaInfo { Name = Convert.ToString(CurrentProject?.AreaId) };

        /// <summary>
        /// Reads what PreSelectTreeNodeFile writes: the shown sheet's model slot. Other names can
        /// also put a TX_TemplateFile there, so a reader must check its type.
        /// </summary>
        public static object PreSelectNodeFile => UserInfor.CurrentUserInfor.currentSheetModel;

        public static void PreSelectTreeNodeFile(TX_ProjectFile file) => UserInfor.CurrentUserInfor.currentSheetModel = file;

        /// <summary>企业版: the dongle edition.</summary>
        public static bool IsEnterpriseInformation() => LicenseDB.GetSystemLicense().DongleOpen;

        /// <summary>
        /// Switches only the current project database path; the current project object is left as
        /// it was.
        /// </summary>
        public static void ProjectDb(string path) => DbHelperSQLite.ProjectDb = path;

        /// <summary>Redraws the project tree, from any thread.</summary>
        public static void ProjectFileRefresh(TreeView tree)
        {
            // A missing or disposed tree is skipped, because BeginInvoke or Refresh on a disposed
            // control throws.
            if (tree == null || tree.IsDisposed)
                return;
            // BeginInvoke queues the redraw on the tree's UI thread and returns at once, so the
            // calling worker does not wait for the repaint.
            if (tree.InvokeRequired)
                tree.BeginInvoke(new MethodInvoker(tree.Refresh));
            else
                tree.Refresh();
        }

        /// <summary>
        /// AreaInfo carries only a name; CurrentArea fills it with the current project's area code
        /// converted to text.
        /// </summary>
        public class AreaInfo
        {
            public string Name { get; set; }
        }
    }

    public static class PubConstant
    {
        public static string ProjectGuidId => UserInfor.CurrentUserInfor.currentProjectInfor?.ProjectGuidId;

        /// <summary>
        /// True while a current project is set through any of the names that write the shared
        /// holder.
        /// </summary>
        public static bool HasProject => UserInfor.CurrentUserInfor.currentProjectInfor != null;
    }

    public static class PageManager
    {
        public static TX_ProjectDetail CurrentUser() => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static void CurrentProjectFile(TX_ProjectFile file) => UserInfor.CurrentUserInfor.currentSheetModel = file;

        /// <summary>
        /// Shares CommonMethod's cached setting, so both return the same object.
        /// </summary>
        public static TX_MainInfo CurrentBaseInfo() => CommonMethod.CurrentProjectSetting;

        public static TX_ProjectDetail CurrentCollectInfo() => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static bool IsCad64Bit() => LicenseDB.GetSystemLicense().DongleOpen;

        public static string CurrentAreaId() => Convert.ToString(UserInfor.CurrentUserInfor.currentProjectInfor?.AreaId);
    }

    public static class GGlobals
    {
        public static object CurrentProjcetFile
        {
            get => UserInfor.CurrentUserInfor.currentSheetModel;
            set => UserInfor.CurrentUserInfor.currentSheetModel = value;
        }
    }

    /// <summary>
    /// Several members here hold project or template objects rather than paths. The string members
    /// other than AppPath all name databases through DbHelperSQLite.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>显示消息面板</summary>
        public static bool ShowMessagePanel { get; set; }

        /// <summary>The project last made by NewProjectForm.</summary>
        public static TX_ProjectDetail NewProjectPath { get; set; }

        public static TX_ProjectDetail CurrentProjectPath => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static TX_TemplateFile CustomTemplatePath => TBGlobal.projectHelper.TemplateItem;

        /// <summary>
        /// CurrentTemplateFile is write-only. It puts a template in the shown-sheet slot, where
        /// readers such as CommonMethod.SelectedProject get it back as object.
        /// </summary>
        public static TX_TemplateFile CurrentTemplateFile
        {
            set => UserInfor.CurrentUserInfor.currentSheetModel = value;
        }

        /// <summary>
        /// ProjectDbPath and ProjectPath read and write the same value, DbHelperSQLite.ProjectDb.
        /// </summary>
        public static string ProjectDbPath
        {
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        public static string ProjectPath
        {
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        /// <summary>
        /// TemplatePath is the template database in use; FirstStart sets it to the first template
        /// found when it is empty.
        /// </summary>
        public static string TemplatePath
        {
            get => DbHelperSQLite.RepIndex;
            set => DbHelperSQLite.RepIndex = value;
        }

        public static string AppPath => FileHelper.startupPath;
    }

    /// <summary>
    /// MainModel also writes the licence. Setting IsRegistered to true changes nothing while the
    /// dongle is not open, because the getter still requires DongleOpen.
    /// </summary>
    public static class MainModel
    {
        public static TX_ProjectDetail ProjectDetailSelect
        {
            get => UserInfor.CurrentUserInfor.currentProjectInfor;
            set => UserInfor.CurrentUserInfor.currentProjectInfor = value;
        }

        public static object ProjectFileSelect
        {
            get => UserInfor.CurrentUserInfor.currentSheetModel;
            set => UserInfor.CurrentUserInfor.currentSheetModel = value;
        }

        public static string ProjectFilePath
        {
            get => DbHelperSQLite.ProjectDb;
            set => DbHelperSQLite.ProjectDb = value;
        }

        public static bool IsRegistered
        {
            get => LicenseDB.GetSystemLicense().IsRegistered;
            set => LicenseDB.GetSystemLicense().IsRegistered = value;
        }

        /// <summary>
        /// The edition name is stored text, empty until something sets it; no shown member reads it
        /// from the dongle.
        /// </summary>
        public static string VersionName
        {
            get => LicenseDB.GetSystemLicense().VersionName;
            set => LicenseDB.GetSystemLicense().VersionName = value;
        }

        /// <summary>
        /// Setting a list replaces the licence's cached list. Setting null makes the next read ask
        /// the dongle again.
        /// </summary>
        public static List<string> AreaList
        {
            get => LicenseDB.GetSystemLicense().AreaList;
            set => LicenseDB.GetSystemLicense().AreaList = value;
        }

        public static List<string> ModuleList
        {
            get => LicenseDB.GetSystemLicense().ModuleList;
            set => LicenseDB.GetSystemLicense().ModuleList = value;
        }
    }

    public static class Session
    {
        public static readonly SessionContext Context = new SessionContext();

        /// <summary>
        /// IsSaasMode reads StationConfig.onLine on every call, so a change of mode is seen at
        /// once.
        /// </summary>
        public class SessionContext
        {
            public UserInfor CurrentUser => UserInfor.CurrentUserInfor;

            /// <summary>服务器 (online) mode.</summary>
            public bool IsSaasMode() => StationConfig.onLine;
        }
    }

    public static class RunEnvironment
    {
        public static TX_ProjectDetail userProject => UserInfor.CurrentUserInfor.currentProjectInfor;
    }

    public static class CurrentProjectManager
    {
        public static TX_ProjectDetail GetModel() => UserInfor.CurrentUserInfor.currentProjectInfor;
    }

    public static class SystemFlag
    {
        /// <summary>
        /// Starts empty and holds whatever the last SetUiLevel call gave; the value is not checked.
        /// </summary>
        static string uiLevel = string.Empty;

        public static void SetUiLevel(string level) => uiLevel = level;

        public static string GetUiLevel() => uiLevel;
    }

    public static class CommonMethod
    {
        /// <summary>
        /// Holds the cached program setting. Assigning null through CurrentProjectSetting makes the
        /// next read load it from the database again.
        /// </summary>
        static TX_MainInfo setting;

        /// <summary>Separator of the values kept together in one cell content.</summary>
        public const string DISPART = "\u0002";

        /// <summary>程序设置 (TX_MainInfo), read from the program database on first use.</summary>
        public static TX_MainInfo CurrentProjectSetting
        {
            get => setting ?? (setting = new BELMETRO.BLL.TX_MainInfo().GetModel());
            set => setting = value;
        }

        public static TX_ProjectDetail ProjectSection() => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static TX_ProjectDetail ProjDataRow => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static TX_ProjectDetail CurrentProject => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static object SelectedProject
        {
            get => UserInfor.CurrentUserInfor.currentSheetModel;
            set => UserInfor.CurrentUserInfor.currentSheetModel = value;
        }

        /// <summary>The other project's database, read after SetProjectDal(false).</summary>
        public static string SelectedProjFilePath
        {
            // Write-only: it sets DbHelperSQLite.ProjectIndex and leaves ProjectDb unchanged.
            set => DbHelperSQLite.ProjectIndex = value;
        }

        /// <summary>
        /// Loads the setting first if it is not cached, so the first call can read the program
        /// database.
        /// </summary>
        public static bool IsCollect => CurrentProjectSetting.IsCollect;

        public static string CurrentYear() => DateTime.Now.Year.ToString();

        /// <summary>
        /// Privilege, like IsUserCenterApp below, depends on the dongle being open, not on
        /// registration.
        /// </summary>
        public static bool Privilege() => LicenseDB.GetSystemLicense().DongleOpen;
    }

    public static class CommonFun
    {
        public static bool IsUserCenterApp() => LicenseDB.GetSystemLicense().DongleOpen;
    }

    public static class PubInfo
    {
        public static bool CheckRegister() => LicenseDB.GetSystemLicense().IsRegistered;

        public static bool IsPassedRegister() => LicenseDB.GetSystemLicense().IsRegistered;

        public static string GetCurrentVersionNew() => LicenseDB.GetSystemLicense().VersionName;

        public static TX_ProjectDetail GetCurrentProject() => UserInfor.CurrentUserInfor.currentProjectInfor;

        public static IEnumerable<TX_ProjectDetail> GetProjectDetailList() => UserInfor.CurrentUserInfor.currentProjectList;

        public static void LoadProject(string path) => DbHelperSQLite.ProjectDb = path;

        public static string GetFilePath() => DbHelperSQLite.ProjectDb;

        /// <summary>
        /// GetProDirList returns the licence's AreaList, and GetAreaDirList returns its ModuleList.
        /// </summary>
        public static List<string> GetProDirList() => LicenseDB.GetSystemLicense().AreaList;

        public static List<string> GetAreaDirList() => LicenseDB.GetSystemLicense().ModuleList;
    }

    /// <summary>The templates of the template database (DbHelperSQLite.RepIndex).</summary>
    public static class ExpUtil
    {
        /// <summary>All templates, or those the where-clause text of filter selects.</summary>
        public static List<TX_TemplateFile> GetTemplateFileList(object filter) => new BELMETRO.BLL.TX_TemplateFile().GetModelList(Convert.ToString(filter));

        /// <summary>
        /// Gives null when GetModel returns null, instead of throwing here.
        /// </summary>
        public static byte[] GetTemplateFileContent(string guid) => new BELMETRO.BLL.TX_TemplateFile().GetModel(guid)?.Content;
    }

    public class ControlDataGridView_Pbag
    {
        /// <summary>
        /// CurrentData reads the shared holder, so every instance would see the same file.
        /// </summary>
        public static readonly ControlDataGridView_Pbag Instance = new ControlDataGridView_Pbag();

        /// <summary>The selected file.</summary>
        public object CurrentData => UserInfor.CurrentUserInfor.currentSheetModel;
    }
}

namespace BELMETRO.UI.WorkArea
{
    using BELMETRO.Common;

    /// <summary>
    /// Gives the work area's names for the same shared state: the shown sheet's model, the dongle
    /// check and the current project.
    /// </summary>
    public static class AppCmn
    {
        public static object CmnUserInfo => UserInfor.CurrentUserInfor.currentSheetModel;

        public static bool HasEditAppType() => LicenseDB.GetSystemLicense().DongleOpen;

        public static TX_ProjectDetail GetWorkEditArea() => UserInfor.CurrentUserInfor.currentProjectInfor;
    }
}
