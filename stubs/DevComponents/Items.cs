// Stand-in for the DotNetBar UI suite: bar items (buttons, labels, progress, containers, dock tabs).
// Each item draws itself as a WinForms ToolStripItem in a bar or menu, or as a Label in an ItemPanel,
// and pushes later changes of Text/Enabled/Checked/Visible/SubItems to what is on screen.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    internal interface IItemHost
    {
        void ItemsChanged();
        void ItemShown(BaseItem item);
    }

    public class ItemList : Collection<BaseItem>
    {
        internal readonly IItemHost Host;

        internal ItemList(IItemHost host)
        {
            Host = host;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                base.InsertItem(Count, Attach(item));
            Host.ItemsChanged();
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, Attach(item));
            Host.ItemsChanged();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            this[index].Owner = null;
            base.SetItem(index, Attach(item));
            Host.ItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Host.ItemsChanged();
        }

        protected override void ClearItems()
        {
            foreach (BaseItem item in this)
                item.Owner = null;
            base.ClearItems();
            Host.ItemsChanged();
        }

        private BaseItem Attach(BaseItem item)
        {
            if (item.Owner != null && item.Owner != this)
                item.Owner.Remove(item);
            item.Owner = this;
            return item;
        }

        // Puts the items into a strip or drop-down as ToolStripItems (menu: drop-down menu items).
        internal static void Fill(ToolStripItemCollection target, ItemList items, bool menu)
        {
            target.Clear();
            foreach (BaseItem item in items)
            {
                item.separator = null;
                if (item.BeginGroup && target.Count > 0)
                {
                    item.separator = new ToolStripSeparator();
                    target.Add(item.separator);
                }
                item.view = item.CreateView(menu);
                if (item.view is ToolStripDropDownItem dropDown)
                    Fill(dropDown.DropDownItems, item.SubItems, true);
                target.Add(item.view);
                item.RefreshView();
            }
        }
    }

    public class BaseItem : Component, IItemHost
    {
        private string text = "";
        private string tooltip;
        private bool visible = true;
        private bool enabled = true;
        private bool beginGroup;
        internal string superTip;
        internal ToolStripItem view;
        internal ToolStripSeparator separator;
        internal Control control;
        internal ItemList Owner;

        public BaseItem()
        {
            SubItems = new ItemList(this);
        }

        public ItemList SubItems { get; }
        public string Name { get; set; }
        public string GlobalName { get; set; }
        public string Category { get; set; }
        public object Tag { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }

        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                Relayout();
            }
        }

        public string Tooltip
        {
            get => tooltip;
            set { tooltip = value; RefreshView(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; RefreshView(); }
        }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                Relayout();
                Owner?.Host.ItemShown(this);
            }
        }

        public bool BeginGroup
        {
            get => beginGroup;
            set { beginGroup = value; Owner?.Host.ItemsChanged(); }
        }

        public Size Size => view != null ? view.Size : control != null ? control.Size : Size.Empty;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        internal virtual void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseDoubleClick() => DoubleClick?.Invoke(this, EventArgs.Empty);
        internal void RaiseMouseEnter() => MouseEnter?.Invoke(this, EventArgs.Empty);
        internal void RaiseMouseLeave() => MouseLeave?.Invoke(this, EventArgs.Empty);

        internal Bar HostBar
        {
            get
            {
                IItemHost host = Owner?.Host;
                return host as Bar ?? (host as BaseItem)?.HostBar;
            }
        }

        internal virtual ToolStripItem CreateView(bool menu)
        {
            ToolStripItem label = new ToolStripLabel();
            label.Click += (s, e) => RaiseClick();
            return label;
        }

        internal virtual void ApplyView(ToolStripItem v)
        {
            v.Text = text;
            v.Enabled = enabled;
            v.ToolTipText = tooltip ?? superTip;
        }

        internal virtual Control CreateControl()
        {
            return new Label { AutoSize = true };
        }

        internal virtual void ApplyControl(Control c)
        {
            c.Text = text;
            c.Enabled = enabled;
        }

        internal void RefreshView()
        {
            if (view != null)
            {
                ApplyView(view);
                view.Available = visible;
            }
            if (separator != null)
                separator.Available = visible;
            if (control != null)
                ApplyControl(control);
        }

        // Mono's tool strips don't lay out again when an item's size changes.
        internal void Relayout()
        {
            RefreshView();
            view?.Owner?.PerformLayout();
        }

        void IItemHost.ItemsChanged() => SubItemsChanged();

        void IItemHost.ItemShown(BaseItem item)
        {
            (Owner?.Host as ItemPanel)?.LayoutItems();
        }

        internal virtual void SubItemsChanged()
        {
            if (view is ToolStripDropDownItem dropDown)
                ItemList.Fill(dropDown.DropDownItems, SubItems, true);
            else if (view != null && SubItems.Count > 0)
                Owner?.Host.ItemsChanged();
        }
    }

    public class ButtonItem : BaseItem
    {
        internal static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;
        private bool isChecked;
        private Image image;
        private Icon icon;
        private Image iconImage;
        private eButtonStyle buttonStyle;
        private eImagePosition imagePosition;

        public ButtonItem()
        {
        }

        public ButtonItem(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public bool AutoCollapseOnClick { get; set; } = true;
        /// <summary>
        /// ColorTable, PopupAnimation and PopupWidth are only stored and change nothing on screen.
        /// In DotNetBar they set the button's colours, the opening animation of its pop-up and the
        /// pop-up's width.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        /// <summary>
        /// ImageIndex is only stored. DotNetBar draws the image at this index of the owner's
        /// ImageList, but this stub shows only Image or Icon.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public string OptionGroup { get; set; }
        public ePopupAnimation PopupAnimation { get; set; }
        public int PopupWidth { get; set; }

        internal Image ShownImage => image ?? iconImage;

        public bool Checked
        {
            get => isChecked;
            set { isChecked = value; RefreshView(); }
        }

        public Image Image
        {
            get => image;
            set { image = value; Relayout(); }
        }

        public Icon Icon
        {
            get => icon;
            set
            {
                icon = value;
                iconImage = value?.ToBitmap();
                Relayout();
            }
        }

        public eButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set { buttonStyle = value; Relayout(); }
        }

        public eImagePosition ImagePosition
        {
            get => imagePosition;
            set { imagePosition = value; Relayout(); }
        }

        // Shows the sub-items as a pop-up menu at screen point (x, y).
        public void Popup(int x, int y)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ItemList.Fill(menu.Items, SubItems, true);
            menu.Show(new Point(x, y));
        }

        internal override void RaiseClick()
        {
            if (!string.IsNullOrEmpty(OptionGroup) && Owner != null)
            {
                foreach (BaseItem item in Owner)
                {
                    if (item is ButtonItem button && button.OptionGroup == OptionGroup)
                        button.Checked = button == this;
                }
            }
            base.RaiseClick();
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            if (menu)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Click += (s, e) => RaiseClick();
                return item;
            }
            if (SubItems.Count > 0)
            {
                ToolStripSplitButton split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => RaiseClick();
                return split;
            }
            ToolStripButton button = new ToolStripButton();
            button.Click += (s, e) => RaiseClick();
            return button;
        }

        internal override void ApplyView(ToolStripItem v)
        {
            base.ApplyView(v);
            Image shown = ShownImage;
            v.Image = shown;
            if (v is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = isChecked;
                return;
            }
            if (v is ToolStripButton button)
                button.Checked = isChecked;
            // Mono lays out image-above-text strip items as text only, so there the image goes beside the text.
            v.TextImageRelation = imagePosition == eImagePosition.Top && !OnMono ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            v.DisplayStyle = shown == null || buttonStyle == eButtonStyle.ImageAndText || Text.Length == 0
                ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
        }

        internal override Control CreateControl()
        {
            return new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(4), Cursor = Cursors.Hand };
        }

        internal override void ApplyControl(Control c)
        {
            base.ApplyControl(c);
            bool lit = isChecked || (Owner?.Host as ItemPanel)?.SelectedItem == this;
            c.BackColor = lit ? SystemColors.Highlight : Color.Transparent;
            c.ForeColor = lit ? SystemColors.HighlightText : SystemColors.ControlText;
        }
    }

    public class LabelItem : BaseItem
    {
        private Color backColor;
        private eBorderType borderType;
        private Font font;
        private int width;
        private int height;
        private bool stretch;

        /// <summary>
        /// DividerStyle and SingleLineColor are only stored. In DotNetBar they draw the label as a
        /// divider with a single line of that colour under it.
        /// </summary>
        public bool DividerStyle { get; set; }
        public Color SingleLineColor { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Center;

        public Color BackColor
        {
            get => backColor;
            set { backColor = value; RefreshView(); }
        }

        public eBorderType BorderType
        {
            get => borderType;
            set { borderType = value; RefreshView(); }
        }

        public Font Font
        {
            get => font;
            set { font = value; Relayout(); }
        }

        public int Width
        {
            get => width;
            set { width = value; Relayout(); }
        }

        public int Height
        {
            get => height;
            set { height = value; Relayout(); }
        }

        public bool Stretch
        {
            get => stretch;
            set { stretch = value; Relayout(); }
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            ToolStripStatusLabel label = new ToolStripStatusLabel();
            label.Click += (s, e) => RaiseClick();
            label.DoubleClick += (s, e) => RaiseDoubleClick();
            return label;
        }

        internal override void ApplyView(ToolStripItem v)
        {
            base.ApplyView(v);
            if (font != null)
                v.Font = font;
            if (!backColor.IsEmpty)
                v.BackColor = backColor;
            v.Padding = new Padding(PaddingLeft, 0, PaddingRight, 0);
            v.TextAlign = Align(TextAlignment, TextLineAlignment);
            if (width > 0)
            {
                v.AutoSize = false;
                v.Width = width;
                if (height > 0)
                    v.Height = height;
            }
            ToolStripStatusLabel label = (ToolStripStatusLabel)v;
            label.BorderSides = borderType == eBorderType.None ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
            label.BorderStyle = borderType == eBorderType.Raised ? Border3DStyle.Raised : Border3DStyle.Etched;
        }

        internal override void ApplyControl(Control c)
        {
            base.ApplyControl(c);
            if (font != null)
                c.Font = font;
            c.BackColor = backColor.IsEmpty ? Color.Transparent : backColor;
            c.Padding = new Padding(PaddingLeft, 0, PaddingRight, 0);
            ((Label)c).BorderStyle = borderType == eBorderType.None ? BorderStyle.None : BorderStyle.FixedSingle;
        }

        private static ContentAlignment Align(StringAlignment h, StringAlignment v)
        {
            int col = h == StringAlignment.Near ? 0 : h == StringAlignment.Center ? 1 : 2;
            int row = v == StringAlignment.Near ? 0 : v == StringAlignment.Center ? 1 : 2;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class ProgressBarItem : BaseItem
    {
        private int value;
        private int maximum = 100;

        /// <summary>
        /// BackStyle, ChunkColor, ChunkColor2 and ChunkGradientAngle are never applied to the
        /// ToolStripProgressBar. DotNetBar uses them to paint the bar's background and the gradient
        /// of its chunk.
        /// </summary>
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public Color ChunkColor { get; set; }
        public Color ChunkColor2 { get; set; }
        public float ChunkGradientAngle { get; set; }
        public bool RecentlyUsed { get; set; }

        public int Value
        {
            get => value;
            set { this.value = value; RefreshView(); }
        }

        public int Maximum
        {
            get => maximum;
            set { maximum = value; RefreshView(); }
        }

        internal override ToolStripItem CreateView(bool menu) => new ToolStripProgressBar();

        internal override void ApplyView(ToolStripItem v)
        {
            v.Enabled = Enabled;
            ToolStripProgressBar bar = (ToolStripProgressBar)v;
            bar.Maximum = Math.Max(maximum, 0);
            bar.Value = Math.Max(0, Math.Min(value, bar.Maximum));
        }
    }

    public class ItemContainer : BaseItem
    {
        /// <summary>
        /// BackgroundStyle and TitleStyle are never applied to the Panel. In DotNetBar they style
        /// the container's background and title.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public bool MultiLine { get; set; }

        internal override Control CreateControl() => new Panel { BackColor = Color.Transparent };

        internal override void SubItemsChanged()
        {
            Owner?.Host.ItemsChanged();
        }

        // Places the sub-item labels left to right, wrapping at width when MultiLine.
        internal Size LayoutChildren(int width)
        {
            int x = 0, y = 0, row = 0, right = 0;
            foreach (BaseItem item in SubItems)
            {
                Control c = item.control;
                if (c == null)
                    continue;
                c.Visible = item.Visible;
                if (!item.Visible)
                    continue;
                Size s = c.GetPreferredSize(Size.Empty);
                if (MultiLine && x > 0 && x + s.Width > width)
                {
                    x = 0;
                    y += row;
                    row = 0;
                }
                c.SetBounds(x, y, s.Width, s.Height);
                x += s.Width;
                row = Math.Max(row, s.Height);
                right = Math.Max(right, x);
            }
            return new Size(Math.Max(width, right), y + row);
        }
    }

    // One tab of a docked Bar; the Bar shows the selected item's Control.
    public class DockContainerItem : BaseItem
    {
        internal bool selected;
        private Control content;

        public Control Control
        {
            get => content;
            set { content = value; Owner?.Host.ItemsChanged(); }
        }

        public bool Selected
        {
            get => selected;
            set
            {
                selected = value;
                if (value && Owner != null)
                {
                    foreach (BaseItem item in Owner)
                    {
                        if (item is DockContainerItem other && other != this)
                            other.selected = false;
                    }
                }
                (Owner?.Host as Bar)?.UpdateDock();
            }
        }

        public bool InvokeRequired => Target != null && Target.InvokeRequired;

        public object Invoke(Delegate method) => Target != null ? Target.Invoke(method) : method.DynamicInvoke();

        private Control Target => content ?? Owner?.Host as Control;

        internal override ToolStripItem CreateView(bool menu)
        {
            ToolStripButton tab = new ToolStripButton();
            tab.Click += (s, e) =>
            {
                Bar bar = HostBar;
                if (bar != null)
                    bar.AutoHide = false;
                Selected = true;
                RaiseClick();
            };
            return tab;
        }

        internal override void ApplyView(ToolStripItem v)
        {
            base.ApplyView(v);
            ((ToolStripButton)v).Checked = selected;
        }
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;

        public override string ToString() => Text ?? string.Empty;
    }
}
