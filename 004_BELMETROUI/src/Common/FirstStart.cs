using System.IO;
using BELMETRO.DBUtility;

namespace BELMETRO.Common
{
    /// <summary>
    /// 首次启动: makes, from the schema, the databases the program copies or lists when they are
    /// missing (the empty project NewProjectForm copies, one template) and the project list folder.
    /// </summary>
    public static class FirstStart
    {
        public static void Prepare()
        {
            Directory.CreateDirectory(FileHelper.startupPath + @"\myProjectFile");
            Directory.CreateDirectory(FileHelper.startupPath + @"\userdata");
            string empty = FileHelper.startupPath + @"\userdata\template";
            if (!File.Exists(empty))
                DbHelperSQLite.CreateDatabase(empty);
            string templates = FileHelper.startupPath + @"\File\FixedProcessFile";
            Directory.CreateDirectory(templates);
            if (Directory.GetFiles(templates, "*.db").Length == 0)
                DbHelperSQLite.CreateDatabase(templates + @"\标准工程.db", true);
        }
    }
}
