using System.Collections.Generic;
using BELMETRO.UI;

namespace BELMETRO.Common
{
    /// <summary>
    /// 授权: the licence as the dongle gives it. The other licence names of the program read it.
    /// </summary>
    public static class LicenseDB
    {
        static readonly SystemLicense license = new SystemLicense();

        public static SystemLicense GetSystemLicense() => license;
    }

    /// <summary>
    /// The licence state: the dongle is open, the product registered on it, the areas and modules it
    /// grants and the edition name. With no dongle: not open, not registered, no areas or modules.
    /// </summary>
    public class SystemLicense
    {
        bool read;
        bool registered;
        List<string> areaList;
        List<string> moduleList;

        /// <summary>The dongle is present and open (its memory read once).</summary>
        public bool DongleOpen
        {
            get
            {
                if (!KeyHelper.IsOpen())
                    return false;
                if (!read)
                {
                    KeyHelper.OpenSoftKey();
                    read = true;
                }
                return true;
            }
        }

        /// <summary>Registered on the dongle: its flag byte is '1', or the key check found it; never without the dongle.</summary>
        public bool IsRegistered
        {
            get => DongleOpen && (registered || KeyHelper.GetIsReg() == "1");
            set => registered = value;
        }

        /// <summary>授权地区 the dongle grants.</summary>
        public List<string> AreaList
        {
            get => areaList ?? (DongleOpen ? areaList = KeyHelper.GetAreaList() : new List<string>());
            set => areaList = value;
        }

        /// <summary>授权模块 the dongle grants.</summary>
        public List<string> ModuleList
        {
            get => moduleList ?? (DongleOpen ? moduleList = KeyHelper.GetMoudleList() : new List<string>());
            set => moduleList = value;
        }

        /// <summary>版本名称 of the licensed edition.</summary>
        public string VersionName { get; set; } = string.Empty;

        /// <summary>A licensed function (menu or feature name) is allowed only on a registered product.</summary>
        public bool CheckAuth(string name) => !string.IsNullOrEmpty(name) && IsRegistered;
    }

    /// <summary>系统注册</summary>
    public static class SystemReg
    {
        public static bool GetIsReg() => LicenseDB.GetSystemLicense().IsRegistered;
    }

    public static class GloableVariable
    {
        /// <summary>工作区已解锁: only on a registered product.</summary>
        public static bool isUnLockWork() => LicenseDB.GetSystemLicense().IsRegistered;
    }

    public static class ClientInformation
    {
        /// <summary>受限客户端: an unregistered product.</summary>
        public static bool Restriction() => !LicenseDB.GetSystemLicense().IsRegistered;
    }

    public static class ProjectPermissionProperty
    {
        /// <summary>打印表格 is allowed on a registered product.</summary>
        public static bool PrintTableEnable => LicenseDB.GetSystemLicense().IsRegistered;
    }
}
