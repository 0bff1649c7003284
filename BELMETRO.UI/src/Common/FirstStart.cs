using System.IO;
using System.Text;
using BELMETRO.DBUtility;

namespace BELMETRO.Common
{
    /// <summary>
    /// 首次启动: makes, from the schema, the databases the program copies or lists when they are
    /// missing (the empty project NewProjectForm copies, one template), the project list folder and
    /// the special characters InsertSpecialCharForm offers (one category a line: name^^characters).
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
            // The template in use until NewProjectForm picks one (a project opened from the list reads its examples there).
            if (DbHelperSQLite.RepIndex == "")
                DbHelperSQLite.RepIndex = Directory.GetFiles(templates, "*.db")[0];
            if (!File.Exists(FileHelper.specharPath))
            {
                Directory.CreateDirectory(FileHelper.specharPath.Substring(0, FileHelper.specharPath.LastIndexOfAny(new[] { '\\', '/' })));
                File.WriteAllText(FileHelper.specharPath, "数学^^±×÷≈≠≤≥∞√∑∏∫∠⊥∥△○□\r\n单位^^℃‰㎡㎥㎜㎝㎞㎏Ω°′″\r\n"
                    + "希腊字母^^αβγδεζηθλμνξπρστφχψω\r\n序号^^①②③④⑤⑥⑦⑧⑨⑩ⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩ\r\n", Encoding.Default);
            }
        }
    }
}
