// Stand-in for ExpTreeLib's list-view helpers: drag/drop wrappers, the system image list (a small own
// ImageList), the clipboard verbs, the column sorter and the Windows shell context menu (does nothing here).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ExpTreeLib.ShellDll;

namespace ExpTreeLib
{
    public class CDragWrapper
    {
        /// <summary>
        /// Both wrappers ignore the list view and hook no drag or drop events. The ExpTreeLib ones
        /// add shell drag and drop to it.
        /// </summary>
        public CDragWrapper(ListView listView)
        {
        }
    }

    public class ClvDropWrapper
    {
        public ClvDropWrapper(ListView listView)
        {
        }
    }

    public static class SystemImageListManager
    {
        internal static readonly ImageList SmallImages = Make(16);
        private static readonly ImageList largeImages = Make(32);

        public static void SetListViewImageList(ListView listView, bool forLargeIcons, bool forceUpdate)
        {
            if (forLargeIcons)
                listView.LargeImageList = largeImages;
            else
                listView.SmallImageList = SmallImages;
        }

        public static int GetIconIndex(CShItem item, bool getOpenIcon, bool getSelectedIcon)
        {
            return item.IconIndexNormal;
        }

        // 0 folder, 1 file, 2 disk.
        private static ImageList Make(int size)
        {
            ImageList list = new ImageList { ImageSize = new Size(size, size), ColorDepth = ColorDepth.Depth32Bit };
            foreach (Color color in new[] { Color.Goldenrod, Color.White, Color.SlateGray })
            {
                Bitmap b = new Bitmap(size, size);
                using (Graphics g = Graphics.FromImage(b))
                {
                    Rectangle r = new Rectangle(1, size / 5, size - 3, size * 3 / 4);
                    g.FillRectangle(new SolidBrush(color), r);
                    g.DrawRectangle(Pens.DimGray, r);
                }
                list.Images.Add(b);
            }
            return list;
        }
    }

    public static class CClipboardHelper
    {
        public const string CFS_PASTE = "paste";
        public const string CFS_PASTESC = "pastelink";
        public const string CFS_PROPS = "properties";
    }

    public class LVColSorter : IComparer
    {
        /// <summary>
        /// The list view is ignored, and Compare always orders by item, folders first and then by
        /// name. It does not sort by the clicked column.
        /// </summary>
        public LVColSorter(ListView listView)
        {
        }

        public int Compare(object x, object y)
        {
            return new CShItem.TagComparer().Compare(x, y);
        }
    }

    public class WindowsContextMenu
    {
        public IContextMenu winMenu;
        public IContextMenu2 winMenu2;
        public IContextMenu3 winMenu3;
        public IContextMenu newMenu;
        public IContextMenu2 newMenu2;
        public IntPtr newMenuPtr;

        public bool ShowMenu(IntPtr hwnd, CShItem[] items, Point pt, bool allowRename, out ShellAPI.CMInvokeCommandInfoEx cmi)
        {
            cmi = default(ShellAPI.CMInvokeCommandInfoEx);
            return false;
        }

        public void InvokeCommand(IContextMenu menu, uint cmd, string parentDir, Point pt)
        {
        }

        public bool SetUpNewMenu(CShItem item, IntPtr hMenu, int pos)
        {
            return false;
        }

        public void ReleaseMenu()
        {
            winMenu = null;
            winMenu2 = null;
            winMenu3 = null;
        }

        public void ReleaseNewMenu()
        {
            newMenu = null;
            newMenu2 = null;
            newMenuPtr = IntPtr.Zero;
        }
    }
}
