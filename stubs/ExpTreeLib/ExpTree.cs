// Stand-in for ExpTreeLib's ExpTree control: a TreeView of the folders under the Desktop (CShItem), loaded
// as nodes are expanded; selecting a node raises ExpTreeNodeSelected, renaming a node renames the folder.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExpTreeLib
{
    public class ExpTree : TreeView
    {
        /// <summary>
        /// StartDir has only Desktop, and Fill always roots the tree at the Desktop whatever
        /// StartUpDirectory holds. ExpTreeLib's enum also names other special folders to start
        /// from.
        /// </summary>
        public enum StartDir { Desktop }

        public delegate void ExpTreeNodeSelectedEventHandler(string SelPath, CShItem Item);

        public event ExpTreeNodeSelectedEventHandler ExpTreeNodeSelected;

        private bool showHiddenFolders;
        private StartDir startUpDirectory;

        public ExpTree()
        {
            HideSelection = false;
            ImageList = SystemImageListManager.SmallImages;
            Fill();
        }

        public bool ShowHiddenFolders
        {
            get { return showHiddenFolders; }
            set { showHiddenFolders = value; Fill(); }
        }

        public StartDir StartUpDirectory
        {
            get { return startUpDirectory; }
            set { startUpDirectory = value; Fill(); }
        }

        public bool AllowFolderRename
        {
            get { return LabelEdit; }
            set { LabelEdit = value; }
        }

        public CShItem RootItem => Nodes.Count > 0 ? (CShItem) Nodes[0].Tag : null;

        public bool ExpandANode(CShItem item, bool selectIt)
        {
            Stack<CShItem> chain = new Stack<CShItem>();
            for (CShItem i = item; i != null && i != RootItem; i = i.Parent)
                chain.Push(i);
            TreeNode node = Nodes[0];
            while (node != null && chain.Count > 0)
            {
                CShItem next = chain.Pop();
                LoadChildren(node);
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((CShItem) n.Tag).Path == next.Path);
            }
            if (node == null)
                return false;
            node.Expand();
            if (selectIt)
                SelectedNode = node;
            return true;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            LoadChildren(e.Node);
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            CShItem item = (CShItem) e.Node.Tag;
            ExpTreeNodeSelected?.Invoke(item.Path, item);
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            e.CancelEdit = !((CShItem) e.Node.Tag).CanRename;
            base.OnBeforeLabelEdit(e);
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (e.Label == null)
                return;
            if (((CShItem) e.Node.Tag).Rename(e.Label))
            {
                e.Node.Nodes.Clear();
                e.Node.Nodes.Add(new TreeNode());
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        private void Fill()
        {
            Nodes.Clear();
            TreeNode root = MakeNode(CShItem.GetDeskTop());
            Nodes.Add(root);
            LoadChildren(root);
            root.Expand();
        }

        private TreeNode MakeNode(CShItem item)
        {
            TreeNode node = new TreeNode(item.DisplayName, item.IconIndexNormal, item.IconIndexNormal) { Tag = item };
            node.Nodes.Add(new TreeNode());
            return node;
        }

        // A node not yet loaded holds one empty node, so that it shows as expandable.
        private void LoadChildren(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            foreach (CShItem child in ((CShItem) node.Tag).AllItems())
            {
                if (child.IsFolder && (showHiddenFolders || !child.IsHidden))
                    node.Nodes.Add(MakeNode(child));
            }
        }
    }
}
