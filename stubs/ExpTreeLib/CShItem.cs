// Stand-in for ExpTreeLib's CShItem (a shell namespace item) and ShellItemUpdateEventArgs: here an item is a
// folder or file of the file system; the Desktop holds the home folder, the drives and the desktop folder's items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ExpTreeLib.ShellDll;

namespace ExpTreeLib
{
    public class CShItem : IComparable
    {
        public enum CShItemUpdateType { Created, Deleted, Renamed, MediaChange, IconChange, UpdateDir }

        public delegate void CShItemUpdateEventHandler(object sender, ShellItemUpdateEventArgs e);

        public static event CShItemUpdateEventHandler CShItemUpdate;

        private static int lastPidl;
        private static readonly CShItem desktop = new CShItem(null, Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory))
            ? Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), true, false, true);
        private readonly bool isFixed;
        private List<CShItem> items;
        private IShellFolder folder;

        private CShItem(CShItem parent, string path, bool isFolder, bool isDisk, bool isFixed)
        {
            Parent = parent;
            Path = path;
            IsFolder = isFolder;
            IsDisk = isDisk;
            this.isFixed = isFixed;
            // PIDL is a per-item counter value, not a pointer to a shell item ID list, so it
            // cannot be passed to Windows shell functions.
            PIDL = new IntPtr(Interlocked.Increment(ref lastPidl));
        }

        public CShItem Parent { get; }
        public string Path { get; private set; }
        public bool IsFolder { get; }
        public bool IsDisk { get; }
        /// <summary>
        /// IsFileSystem is always true here, while ExpTreeLib reports false for virtual shell
        /// items.
        /// </summary>
        public bool IsFileSystem => true;
        public IntPtr PIDL { get; }
        public ShellAPI.W32Find_Data W32Data { get; set; }
        public string DisplayName => this == desktop ? "Desktop" : System.IO.Path.GetFileName(Path) is string n && n.Length > 0 ? n : Path;
        public string Name => DisplayName;
        public string TypeName => IsDisk ? "Disk" : IsFolder ? "Folder" : System.IO.Path.GetExtension(Path).TrimStart('.').ToUpper() + " File";
        public FileAttributes Attributes => AttributesOf(Path);
        public long Length => IsFolder ? 0L : new FileInfo(Path).Length;
        public DateTime LastWriteTime => File.GetLastWriteTime(Path);
        public DateTime CreationTime => File.GetCreationTime(Path);
        public bool CanRename => !isFixed;
        public bool CanDelete => !isFixed;
        public int IconIndexNormal => IsDisk ? 2 : IsFolder ? 0 : 1;
        public IShellFolder Folder => folder ?? (folder = new ShellFolder(this));
        /// <summary>
        /// IsVista is always false, while ExpTreeLib reports whether Windows is Vista or later.
        /// </summary>
        public static bool IsVista => false;
        internal bool IsHidden => (Attributes & FileAttributes.Hidden) != 0;

        public static CShItem GetDeskTop()
        {
            return desktop;
        }

        /// <summary>
        /// The CSIDL is ignored: the result is always the documents folder. ExpTreeLib returns the
        /// special folder that the id names.
        /// </summary>
        public static CShItem GetCShItem(ShellAPI.CSIDL id)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return desktop.AllItems().Find(i => i.Path == path) ?? new CShItem(desktop, path, true, false, true);
        }

        /// <summary>
        /// Gives the pointer back unchanged. The shell's ILFindLastID returns a pointer to the last
        /// item ID in the list.
        /// </summary>
        public static IntPtr ILFindLastID(IntPtr pidl)
        {
            return pidl;
        }

        public ArrayList GetItems()
        {
            return new ArrayList(AllItems().FindAll(i => !i.IsHidden));
        }

        /// <summary>
        /// Both flags are ignored, and the whole child cache is dropped.
        /// </summary>
        public void ClearItems(bool clearFolders, bool clearFiles)
        {
            items = null;
        }

        public void ResetIconIndex()
        {
        }

        public int CompareTo(object obj)
        {
            CShItem other = (CShItem) obj;
            if (IsFolder != other.IsFolder)
                return IsFolder ? -1 : 1;
            return string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }

        internal List<CShItem> AllItems()
        {
            if (items != null || !IsFolder)
                return items ?? new List<CShItem>();
            List<CShItem> list = new List<CShItem>();
            if (this == desktop)
            {
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                if (home != Path)
                    list.Add(new CShItem(this, home, true, false, true));
                foreach (string drive in Directory.GetLogicalDrives())
                    list.Add(new CShItem(this, drive, true, true, true));
            }
            try
            {
                foreach (FileSystemInfo info in new DirectoryInfo(Path).EnumerateFileSystemInfos())
                    list.Add(new CShItem(this, info.FullName, info is DirectoryInfo, false, false));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }
            list.Sort();
            return items = list;
        }

        internal bool Rename(string newName)
        {
            try
            {
                string target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName);
                if (IsFolder)
                    Directory.Move(Path, target);
                else
                    File.Move(Path, target);
                Path = target;
                items = null;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return false;
            }
            CShItemUpdate?.Invoke(Parent, new ShellItemUpdateEventArgs(this, CShItemUpdateType.Renamed));
            return true;
        }

        internal static FileAttributes AttributesOf(string path)
        {
            try
            {
                return File.GetAttributes(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return FileAttributes.Normal;
            }
        }

        public class TagComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((CShItem) ((ListViewItem) x).Tag).CompareTo(((ListViewItem) y).Tag);
            }
        }
    }

    public class ShellItemUpdateEventArgs : EventArgs
    {
        public ShellItemUpdateEventArgs(CShItem item, CShItem.CShItemUpdateType updateType)
        {
            Item = item;
            UpdateType = updateType;
        }

        public CShItem Item { get; }
        public CShItem.CShItemUpdateType UpdateType { get; }
    }
}
