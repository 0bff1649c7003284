using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// The current project's basic-info items (all, or those of one BasicInfoType) as a tree, with
    /// the selected item's content beside it; an edited content is saved when another item is
    /// chosen or the form closes. The forms built on it add their buttons.
    /// </summary>
    public class BasicInfoTreeForm : Form
    {
        protected readonly BELMETRO.BLL.TX_ProjectBasicInfo pbiBll = new BELMETRO.BLL.TX_ProjectBasicInfo();

        /// <summary>The BasicInfoType shown, or -1 for all.</summary>
        protected readonly int category;

        /// <summary>The item selected when the form opens.</summary>
        protected string selectGuid;

        protected TreeView tree;

        protected RichTextBox rtbContent;

        protected Label lblInfo;

        private FlowLayoutPanel buttons;

        protected BasicInfoTreeForm(string title, int category)
        {
            this.category = category;
            InitializeComponent();
            Text = title;
        }

        protected TX_ProjectBasicInfo Selected
        {
            get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as TX_ProjectBasicInfo; }
        }

        protected Button AddButton(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            buttons.Controls.Add(button);
            return button;
        }

        /// <summary>Writes the shown content into the selected item when it was changed.</summary>
        protected void SaveSelected()
        {
            TX_ProjectBasicInfo info = Selected;
            if (info == null || (info.Content ?? string.Empty) == rtbContent.Text)
                return;
            info.Content = rtbContent.Text;
            info.ModifyDate = DateTime.Now;
            pbiBll.Update(info);
        }

        protected TreeNode NewNode(TX_ProjectBasicInfo info)
        {
            return new TreeNode(info.Name) { Name = info.Guid, Tag = info };
        }

        private void BasicInfoTreeForm_Load(object sender, EventArgs e)
        {
            string projectId = Global.GetInstance().ProjectGuidId;
            List<TX_ProjectBasicInfo> items = pbiBll.GetModelList(string.Empty)
                .FindAll(b => b.ProjectFileId == projectId && (category < 0 || b.BasicInfoType == category));
            items.Sort(new TX_ProjectBasicInfo.CreateOrderComparer());
            HashSet<string> guids = new HashSet<string>(items.Select(b => b.Guid));
            Dictionary<string, TreeNode> nodes = items.ToDictionary(b => b.Guid, NewNode);
            foreach (TX_ProjectBasicInfo info in items)
            {
                if (!string.IsNullOrEmpty(info.ParentId) && guids.Contains(info.ParentId) && info.ParentId != info.Guid)
                    nodes[info.ParentId].Nodes.Add(nodes[info.Guid]);
                else
                    tree.Nodes.Add(nodes[info.Guid]);
            }
            tree.ExpandAll();
            if (selectGuid != null && nodes.ContainsKey(selectGuid))
                tree.SelectedNode = nodes[selectGuid];
            else if (tree.Nodes.Count > 0)
                tree.SelectedNode = tree.Nodes[0];
        }

        private void InitializeComponent()
        {
            lblInfo = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
            tree = new TreeView { Name = "tree", Dock = DockStyle.Left, Width = 240, HideSelection = false };
            tree.BeforeSelect += (sender, e) => SaveSelected();
            tree.AfterSelect += (sender, e) => rtbContent.Text = Selected == null ? string.Empty : Selected.Content ?? string.Empty;
            Splitter splitter = new Splitter { Dock = DockStyle.Left };
            rtbContent = new RichTextBox { Name = "rtbContent", Dock = DockStyle.Fill };
            buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            Controls.AddRange(new Control[] { rtbContent, splitter, tree, buttons, lblInfo });
            ClientSize = new Size(640, 420);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += BasicInfoTreeForm_Load;
            FormClosing += (sender, e) => SaveSelected();
        }
    }
}
