/*
 * Wraps a few native Windows calls so the program still runs where they are missing. ImageHelper
 * asks the shell for an extension's icon and type name, and falls back to a generic icon and a
 * name built from the extension. IconUtils forwards to ImageHelper and drops the name. AppHelper
 * reads the registry to tell whether Word's current version number is 14 or higher. DragHelper
 * sends the image-list drag calls through one wrapper that turns a missing library or entry point
 * into success. The P/Invoke paths catch only DllNotFoundException and
 * EntryPointNotFoundException, so other errors still reach the caller.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace BELMETRO.Common
{
    /// <summary>
    /// 文件图标: the shell's icon and type name for a file extension; where the shell is absent (Mono
    /// off Windows) a plain document icon and the extension's name.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// The layout is sequential with Unicode strings, matching the shell's wide structure; the
        /// two strings are fixed inline buffers of 260 and 80 characters, so Marshal.SizeOf covers
        /// them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SHGetFileInfo(string path, uint attributes, ref SHFILEINFO info, uint size, uint flags);

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr icon);

        const uint Normal = 0x80, IconFlag = 0x100, TypeName = 0x400, SmallIcon = 0x1, LinkOverlay = 0x8000, UseAttributes = 0x10;

        internal static Icon GetIcon(string ext, bool small, bool linkOverlay, out string description)
        {
            // Normalises the extension so "txt", ".txt" and "..txt" all become ".txt"; null or
            // empty gives ".".
            ext = "." + (ext ?? string.Empty).TrimStart('.');
            // This default, such as "TXT 文件", stays unless the shell returns a non-empty type
            // name.
            description = ext.TrimStart('.').ToUpper() + " 文件";
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                uint flags = IconFlag | TypeName | UseAttributes | (small ? SmallIcon : 0) | (linkOverlay ? LinkOverlay : 0);
                // With UseAttributes and the Normal attribute, the shell answers from the
                // extension alone, so no file of that name needs to exist.
                if (SHGetFileInfo(ext, Normal, ref info, (uint)Marshal.SizeOf(info), flags) != IntPtr.Zero && info.hIcon != IntPtr.Zero)
                {
                    // FromHandle does not take ownership of the handle, so a clone is made before
                    // DestroyIcon frees the shell's copy.
                    Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
                    DestroyIcon(info.hIcon);
                    if (!string.IsNullOrEmpty(info.szTypeName))
                        description = info.szTypeName;
                    return icon;
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }
            // Reached when the shell returns nothing, gives no icon, or its library or entry point
            // is missing; the size is 16 or 32 pixels to match the request.
            return new Icon(SystemIcons.WinLogo, small ? new Size(16, 16) : new Size(32, 32));
        }

        /// <summary>
        /// The extension is looked up twice, once for each size; description comes from the second
        /// call, and both calls derive it from the same extension.
        /// </summary>
        public static void GetExtsIconAndDescription(string ext, out Icon smallIcon, out Icon largeIcon, out string description)
        {
            smallIcon = GetIcon(ext, true, false, out description);
            largeIcon = GetIcon(ext, false, false, out description);
        }
    }

    public static class IconUtils
    {
        public static Icon GetIconForFileExtension(string ext, bool small, bool linkOverlay)
        {
            string description;
            return ImageHelper.GetIcon(ext, small, linkOverlay, out description);
        }
    }

    public static class AppHelper
    {
        /// <summary>Office 2010 or later is installed (the program then takes its 2010 look).</summary>
        public static bool Is2010AndUp()
        {
            try
            {
                // A missing key gives null, so the ?. leaves version null and the method returns
                // false.
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer"))
                {
                    string version = key?.GetValue(null) as string;
                    int major;
                    // Takes the digits after the last dot; for example "Word.Application.16" gives
                    // 16, which is at least 14, so true. Text with no dot is parsed whole, and
                    // non-numeric text gives false.
                    return version != null && int.TryParse(version.Substring(version.LastIndexOf('.') + 1), out major) && major >= 14;
                }
            }
            catch (Exception)
            {
                // Any registry failure counts as not installed.
                return false;
            }
        }
    }

    /// <summary>拖动图像: the common controls' image-list drag calls; where they are absent, no-ops that report success, so the drag goes on without its picture.</summary>
    public static class DragHelper
    {
        [DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag")]
        static extern bool BeginDrag(IntPtr imageList, int image, int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag")]
        static extern void EndDrag();

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter")]
        static extern bool DragEnter(IntPtr window, int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave")]
        static extern bool DragLeave(IntPtr window);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove")]
        static extern bool DragMove(int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragShowNolock")]
        static extern bool DragShowNolock(bool show);

        /// <summary>
        /// Returns the native result. Only a missing DLL or entry point is swallowed, and that
        /// reports true so callers carry on without the drag picture; other exceptions propagate.
        /// </summary>
        static bool Call(Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return true;
            }
        }

        public static bool ImageList_BeginDrag(IntPtr imageList, int image, int x, int y)
        {
            return Call(() => BeginDrag(imageList, image, x, y));
        }

        public static void ImageList_EndDrag()
        {
            // EndDrag returns nothing, so the lambda returns true only to fit Call's signature.
            Call(() => { EndDrag(); return true; });
        }

        public static bool ImageList_DragEnter(IntPtr window, int x, int y)
        {
            return Call(() => DragEnter(window, x, y));
        }

        public static bool ImageList_DragLeave(IntPtr window)
        {
            return Call(() => DragLeave(window));
        }

        public static bool ImageList_DragMove(int x, int y)
        {
            return Call(() => DragMove(x, y));
        }

        public static bool ImageList_DragShowNolock(bool show)
        {
            return Call(() => DragShowNolock(show));
        }
    }
}
