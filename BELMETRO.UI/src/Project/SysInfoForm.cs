/*
 * Opens the project's system-information items, basic-info type 3, through BasicInfoItemsForm; the
 * parameterless constructor passes a null file and a null cell position.
 */
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 系统信息: the project's system-information items (BasicInfoType 3).
    /// </summary>
    public class SysInfoForm : BasicInfoItemsForm
    {
        public SysInfoForm()
            : this(null, null)
        {
        }

        public SysInfoForm(TX_ProjectFile projectFile, string position)
            : base("系统信息", 3, projectFile, position)
        {
        }
    }
}
