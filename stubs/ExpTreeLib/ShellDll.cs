// Stand-in for ExpTreeLib.ShellDll (the Windows shell API wrappers): file finding over the file system,
// renaming through IShellFolder.SetNameOf; menus, context-menu commands and the clipboard do nothing here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ExpTreeLib.ShellDll
{
    /// <summary>
    /// CreatePopupMenu in Win32 returns a new menu handle; this stub always returns IntPtr.Zero,
    /// which is what Win32 returns when it fails.
    /// </summary>
    public static class ShellAPI
    {
        public static readonly Guid IID_IContextMenu = new Guid("000214e4-0000-0000-c000-000000000046");

        public enum CSIDL { MYDOCUMENTS = 0x000c }

        public enum SHGDN { NORMAL = 0 }

        public struct MENUITEMINFO
        {
            public int fMask;
            public IntPtr hSubMenu;
            public string dwTypeData;

            public MENUITEMINFO(string text)
            {
                fMask = 0;
                hSubMenu = IntPtr.Zero;
                dwTypeData = text;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CMInvokeCommandInfoEx
        {
            public int cbSize;
            public int fMask;
            public IntPtr lpVerb;
            public int nShow;
            public IntPtr lpVerbW;
            public Point ptInvoke;
        }

        public class W32Find_Data
        {
            public int dwFileAttributes;
            public string cFileName;

            public W32Find_Data(string folder)
            {
            }

            public string Name => cFileName;
        }

        public class SafeFindHandle
        {
            internal IEnumerator<string> Entries;

            public bool IsInvalid => Entries == null;

            public void Close()
            {
                Entries = null;
            }
        }

        // fileName is "<folder>\*"; like Windows, "." and ".." come first.
        public static SafeFindHandle FindFirstFile(string fileName, W32Find_Data data)
        {
            string folder = fileName.TrimEnd('*').TrimEnd('\\', '/');
            SafeFindHandle h = new SafeFindHandle();
            try
            {
                h.Entries = new[] { ".", ".." }.Concat(Directory.GetFileSystemEntries(folder).Select(Path.GetFileName)).Select(n => Path.Combine(folder, n)).GetEnumerator();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return h;
            }
            FindNextFile(h, data);
            return h;
        }

        public static bool FindNextFile(SafeFindHandle hFind, W32Find_Data data)
        {
            if (hFind.Entries == null || !hFind.Entries.MoveNext())
                return false;
            data.cFileName = Path.GetFileName(hFind.Entries.Current);
            data.dwFileAttributes = (int) CShItem.AttributesOf(hFind.Entries.Current);
            return true;
        }

        public static IntPtr CreatePopupMenu()
        {
            return IntPtr.Zero;
        }

        public static bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem)
        {
            // Win32 AppendMenu adds the item and returns nonzero on success; this stub adds
            // nothing and always returns false.
            return false;
        }

        public static bool InsertMenuItem(IntPtr hMenu, int uItem, bool fByPosition, ref MENUITEMINFO mii)
        {
            return false;
        }

        public static int GetMenuItemCount(int hMenu)
        {
            return 0;
        }

        public static bool DestroyMenu(IntPtr hMenu)
        {
            return true;
        }

        public static int TrackPopupMenuEx(IntPtr hMenu, int uFlags, int x, int y, IntPtr hwnd, IntPtr lptpm)
        {
            // Win32 TrackPopupMenuEx shows the menu and tracks the user's choice; this stub shows
            // nothing, ignores its flags and always returns 0.
            return 0;
        }
    }

    public static class ShellHelper
    {
        public static string szToString(byte[] buf, int start, int length)
        {
            int end = Array.IndexOf(buf, (byte) 0, start, length);
            return Encoding.Default.GetString(buf, start, (end < 0 ? start + length : end) - start);
        }

        public static DragDropEffects CanDropClipboard(CShItem item)
        {
            return DragDropEffects.None;
        }
    }

    public interface IShellFolder
    {
        int SetNameOf(int hwnd, IntPtr pidl, string pszName, ShellAPI.SHGDN uFlags, ref IntPtr ppidlOut);

        int GetUIObjectOf(IntPtr hwndOwner, int cidl, IntPtr[] apidl, ref Guid riid, ref int rgfReserved, ref IntPtr ppv);
    }

    public interface IContextMenu
    {
        int InvokeCommand(ref ShellAPI.CMInvokeCommandInfoEx info);

        int GetCommandString(int idcmd, int uflags, int reserved, byte[] commandString, int cch);
    }

    public interface IContextMenu2 : IContextMenu
    {
        int HandleMenuMsg(int uMsg, IntPtr wParam, IntPtr lParam);
    }

    public interface IContextMenu3 : IContextMenu2
    {
        int HandleMenuMsg2(int uMsg, IntPtr wParam, IntPtr lParam, IntPtr plResult);
    }

    // A folder's IShellFolder: SetNameOf renames the child item; GetUIObjectOf hands out a context menu that does nothing.
    internal class ShellFolder : IShellFolder
    {
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int) 0x80004005);
        private readonly CShItem owner;

        internal ShellFolder(CShItem owner)
        {
            this.owner = owner;
        }

        public int SetNameOf(int hwnd, IntPtr pidl, string pszName, ShellAPI.SHGDN uFlags, ref IntPtr ppidlOut)
        {
            CShItem item = owner.AllItems().Find(i => i.PIDL == pidl);
            if (item == null || !item.CanRename || !item.Rename(pszName))
                return E_FAIL;
            ppidlOut = item.PIDL;
            return S_OK;
        }

        public int GetUIObjectOf(IntPtr hwndOwner, int cidl, IntPtr[] apidl, ref Guid riid, ref int rgfReserved, ref IntPtr ppv)
        {
            // A real IShellFolder.GetUIObjectOf returns the interface that riid asks for, built
            // for the items in apidl; this stub ignores riid and apidl and always returns a
            // context menu whose commands do nothing.
            ppv = Marshal.GetIUnknownForObject(new NoContextMenu());
            return S_OK;
        }
    }

    internal class NoContextMenu : IContextMenu
    {
        public int InvokeCommand(ref ShellAPI.CMInvokeCommandInfoEx info)
        {
            return 0;
        }

        public int GetCommandString(int idcmd, int uflags, int reserved, byte[] commandString, int cch)
        {
            return 0;
        }
    }
}
