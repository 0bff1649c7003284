// Stand-in for the DotNetBar UI suite: the AdvTree tree control, a WinForms TreeView whose nodes
// are Node objects; clicks, selection and in-place renames raise the tree's own events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eSelectionStyle { FullRowSelect, HighlightCells }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    /// <summary>
    /// Carries no data in this stub, whereas DotNetBar's CellEditEventArgs tells handlers which
    /// cell was edited and gives its new text.
    /// </summary>
    public class CellEditEventArgs : EventArgs
    {
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class Cell
    {
        public ElementStyle StyleNormal { get; set; }
    }

    public class NodeCollection
    {
        private readonly TreeNodeCollection nodes;
        private readonly Node owner;
        private readonly AdvTree tree;

        internal NodeCollection(TreeNodeCollection nodes, Node owner, AdvTree tree)
        {
            this.nodes = nodes;
            this.owner = owner;
            this.tree = tree;
        }

        public int Count => nodes.Count;

        public void Add(Node node)
        {
            nodes.Add(node);
            (tree ?? owner.TreeView as AdvTree)?.ApplyImages(node);
        }

        public void Remove(Node node) => nodes.Remove(node);

        public Node[] Find(string key, bool searchAllChildren) => Array.ConvertAll(nodes.Find(key, searchAllChildren), n => (Node)n);
    }

    public class Node : TreeNode
    {
        private Image image;

        public Node()
        {
            Nodes = new NodeCollection(base.Nodes, this, null);
        }

        public new NodeCollection Nodes { get; }
        public new Node Parent => base.Parent as Node;
        /// <summary>
        /// Starts empty here, whereas a DotNetBar node's Cells always hold the node's own cell
        /// first.
        /// </summary>
        public List<Cell> Cells { get; } = new List<Cell>();

        public Image Image
        {
            get => image;
            set
            {
                image = value;
                (TreeView as AdvTree)?.ApplyImages(this);
            }
        }

        public bool Expanded
        {
            get => IsExpanded;
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public void CollapseAll() => Collapse(false);

        public new void BeginEdit()
        {
            if (TreeView is AdvTree tree)
                tree.LabelEdit = true;
            base.BeginEdit();
        }

        public new void EndEdit(bool cancel)
        {
            if (!(TreeView is AdvTree tree && tree.finishingEdit))
                base.EndEdit(cancel);
        }
    }

    public class AdvTree : TreeView, ISupportInitialize
    {
        private bool cellEdit;
        private ImageList images;
        private readonly Dictionary<Image, int> imageIndex = new Dictionary<Image, int>();
        internal bool finishingEdit;
        private bool reselect;

        public AdvTree()
        {
            Nodes = new NodeCollection(base.Nodes, null, this);
        }

        public new NodeCollection Nodes { get; }

        public new Node SelectedNode
        {
            get => base.SelectedNode as Node;
            set => base.SelectedNode = value;
        }

        public bool CellEdit
        {
            get => cellEdit;
            set
            {
                cellEdit = value;
                if (!finishingEdit)
                    LabelEdit = value;
            }
        }

        /// <summary>
        /// These style, connector, selection, drag-and-drop, grid-line and scroll-bar settings are
        /// only stored: nothing in this stub draws or acts on them, while the DotNetBar tree uses
        /// them for painting, dragging and scrolling.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CellStyleSelected { get; set; }
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();
        public NodeConnector NodesConnector { get; set; }
        public eSelectionStyle SelectionBoxStyle { get; set; }
        public bool SelectionPerCell { get; set; }
        public bool DragDropEnabled { get; set; }
        public bool DragDropNodeCopyEnabled { get; set; }
        public bool GridRowLines { get; set; }
        public bool HScrollBarVisible { get; set; }

        public event TreeNodeMouseEventHandler NodeClick;
        public event AdvTreeNodeCancelEventHandler BeforeNodeSelect;
        public event CellEditEventHandler AfterCellEditComplete;
        public event EventHandler SelectedIndexChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // A click selects the node (unless BeforeNodeSelect cancels) before NodeClick runs.
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (base.SelectedNode != e.Node)
                base.SelectedNode = e.Node;
            if (e.Node is Node node)
                NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.X, e.Y, 0));
        }

        // Mono selects an already selected node again after a click; that raises no events here.
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            reselect = e.Node == base.SelectedNode;
            if (reselect)
                return;
            AdvTreeNodeCancelEventArgs args = new AdvTreeNodeCancelEventArgs(e.Node as Node) { Cancel = e.Cancel };
            BeforeNodeSelect?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!reselect)
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            reselect = false;
        }

        // The new text is in place before AfterCellEditComplete runs, as its handlers read Node.Text.
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (!e.CancelEdit)
            {
                if (e.Label != null)
                    e.Node.Text = e.Label;
                finishingEdit = true;
                try
                {
                    AfterCellEditComplete?.Invoke(this, new CellEditEventArgs());
                }
                finally
                {
                    finishingEdit = false;
                }
            }
            BeginInvokeIfCreated(() => LabelEdit = cellEdit);
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }

        // Puts each node's Image into the tree's image list (slot 0 stays blank for nodes without one).
        internal void ApplyImages(Node node)
        {
            if (node.Image != null)
            {
                if (images == null)
                {
                    images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
                    images.Images.Add(new Bitmap(16, 16));
                    ImageList = images;
                }
                if (!imageIndex.TryGetValue(node.Image, out int index))
                {
                    index = images.Images.Count;
                    images.Images.Add(node.Image);
                    imageIndex[node.Image] = index;
                }
                node.ImageIndex = node.SelectedImageIndex = index;
            }
            foreach (TreeNode child in ((TreeNode)node).Nodes)
            {
                if (child is Node inner)
                    ApplyImages(inner);
            }
        }
    }
}
