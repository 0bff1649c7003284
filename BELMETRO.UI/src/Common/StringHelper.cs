namespace BELMETRO.Common
{
    /// <summary>
    /// 字符串资源: the program's message texts and fixed names.
    /// </summary>
    public static class StringHelper
    {
        public enum StringName
        {
            setOrNotToAppear,
            BatRemoveAppearPath,
            message_noauth,
            mdbFile,
            FileDefaultExt_Mdb,
            PleaseSelectCorrectDb,
            DbDefaultPath,
            CoverExistOrNotDb,
            DbUpLoadSuccessd
        }

        public static string Get_String(StringName name)
        {
            switch (name)
            {
                case StringName.setOrNotToAppear: return "是否在下次启动时重新出现单位法选人界面？(程序将退出)";
                case StringName.BatRemoveAppearPath: return @"\system\RemoveAppear.bat";
                case StringName.message_noauth: return "当前用户无此权限，请联系系统管理员！";
                case StringName.mdbFile: return "模板库文件(*.db)|*.db";
                case StringName.FileDefaultExt_Mdb: return "db";
                case StringName.PleaseSelectCorrectDb: return "请选择正确的模板库文件！";
                // the folder of FileHelper.templatePath, under the program folder
                case StringName.DbDefaultPath: return @"\File\FixedProcessFile\";
                case StringName.CoverExistOrNotDb: return "模板库已存在，是否覆盖？";
                case StringName.DbUpLoadSuccessd: return "模板库上传成功！";
                default: return string.Empty;
            }
        }
    }

    /// <summary>常量参数</summary>
    public static class ConstParms
    {
        /// <summary>Where-clause of the project files that hold a sheet (FileType bit 0x800).</summary>
        public const string ProjectDwg = "(FileType & 2048) <> 0 and IsDeleted = 0";

        /// <summary>The text that stands for "empty" in a replace.</summary>
        public const string Null_String = "";
    }
}
