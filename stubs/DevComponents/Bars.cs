// Stand-in for the DotNetBar UI suite: Bar (menu bar, tool bar, status bar or tabbed dock bar),
// the layout manager, ItemPanel and tool tips, built on WinForms MenuStrip/ToolStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevComponents.DotNetBar
{
    public class Bar : Control, ISupportInitialize, IItemHost
    {
        private ToolStrip strip;
        private bool initializing;
        private bool menuBar;
        private bool autoHide;
        private bool stretching;
        private eBarType barType;
        private Size expandedSize;

        public Bar()
        {
            Items = new ItemList(this);
        }

        public ItemList Items { get; }
        public ImageList Images { get; set; }
        /// <summary>
        /// The style, colors, anti-aliasing, docking permissions, dock line, padding, spacing,
        /// stretch and border settings are only stored in this stub, while DotNetBar uses them to
        /// paint the bar and to let users drag, dock and float it, none of which this stub can do.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }
        public BarColors ColorScheme { get; } = new BarColors();
        public bool AntiAlias { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanMove { get; set; }
        public bool DisplayMoreItemsOnMenu { get; set; }
        public bool LockDockPosition { get; set; }
        public bool Stretch { get; set; }
        public int DockLine { get; set; }
        public int ItemSpacing { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public eDockSide DockSide { get; set; }
        public eBorderType DockedBorderStyle { get; set; }

        public eBarType BarType
        {
            get => barType;
            set { barType = value; Rebuild(); }
        }

        public bool MenuBar
        {
            get => menuBar;
            set { menuBar = value; Rebuild(); }
        }

        // Folds the bar down to its strip of tabs/buttons (a column of them when docked at a side);
        // showing a tab unfolds it again.
        public bool AutoHide
        {
            get => autoHide;
            set
            {
                if (autoHide == value)
                    return;
                autoHide = value;
                bool side = Dock == DockStyle.Left || Dock == DockStyle.Right;
                if (value)
                    expandedSize = Size;
                if (strip != null)
                {
                    strip.LayoutStyle = value && side ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
                    strip.Dock = value && side ? DockStyle.Fill : DockStyle.Top;
                }
                foreach (Control c in Controls)
                {
                    if (c != strip)
                        c.Visible = !value;
                }
                if (value && side)
                    Width = strip == null ? 0 : strip.Items.Cast<ToolStripItem>().Where(i => i.Available)
                        .Select(i => i.GetPreferredSize(Size.Empty).Width + i.Margin.Horizontal).DefaultIfEmpty(0).Max() + 4;
                else if (value)
                    Height = strip != null && Items.Count > 0 ? strip.Height : 0;
                else if (!expandedSize.IsEmpty)
                    Size = expandedSize;
                if (HasDockItems)
                    UpdateDock();
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Rebuild();
        }

        void IItemHost.ItemsChanged() => Rebuild();

        void IItemHost.ItemShown(BaseItem item)
        {
            if (item is DockContainerItem)
                UpdateDock();
        }

        // The strip docks first (last in Controls), so content docked Fill goes below it.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            strip?.SendToBack();
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            Rebuild();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (strip != null)
                strip.Font = Font;
        }

        private bool HasDockItems => Items.OfType<DockContainerItem>().Any();

        private void Rebuild()
        {
            if (initializing)
                return;
            bool docking = HasDockItems;
            Type kind = !docking && (menuBar || barType == eBarType.MenuBar) ? typeof(MenuStrip) : typeof(ToolStrip);
            if (strip == null || strip.GetType() != kind)
            {
                if (strip != null)
                {
                    Controls.Remove(strip);
                    strip.Dispose();
                }
                strip = (ToolStrip)Activator.CreateInstance(kind);
                strip.Dock = DockStyle.Top;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Font = Font;
                strip.SizeChanged += (s, e) => FitHeight();
                strip.Layout += (s, e) => StretchItems();
                Controls.Add(strip);
            }
            if (!(strip is MenuStrip))
            {
                // Tool bar images show at their own size (up to 48 pixels); the strip is made tall enough.
                List<ButtonItem> pictured = Items.OfType<ButtonItem>().Where(b => b.ShownImage != null).ToList();
                int side = Math.Min(pictured.Select(b => Math.Max(b.ShownImage.Width, b.ShownImage.Height)).DefaultIfEmpty(16).Max(), 48);
                bool above = !ButtonItem.OnMono && pictured.Any(b => b.ImagePosition == eImagePosition.Top);
                strip.ImageScalingSize = new Size(side, side);
                strip.AutoSize = false;
                strip.Height = Math.Max(25, side + 9 + (above ? Font.Height + 4 : 0));
                // Items that don't fit go on to a next row (Mono paints overflowed items over the first ones).
                if (!docking && !Items.OfType<LabelItem>().Any(l => l.Stretch))
                {
                    strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                    strip.AutoSize = true;
                }
            }
            ItemList.Fill(strip.Items, Items, strip is MenuStrip);
            strip.Visible = Items.Count > 0;
            strip.PerformLayout();
            if (docking)
            {
                foreach (DockContainerItem item in Items.OfType<DockContainerItem>())
                {
                    if (item.Control != null && !Controls.Contains(item.Control))
                    {
                        item.Control.Dock = DockStyle.Fill;
                        Controls.Add(item.Control);
                    }
                }
                UpdateDock();
            }
            FitHeight();
        }

        private void FitHeight()
        {
            if (strip == null || Items.Count == 0 || HasDockItems || Dock == DockStyle.Fill || Dock == DockStyle.Left || Dock == DockStyle.Right)
                return;
            Height = strip.Height;
        }

        // A LabelItem with Stretch takes the room the other items leave.
        private void StretchItems()
        {
            LabelItem wide = Items.OfType<LabelItem>().FirstOrDefault(l => l.Stretch && l.Visible && l.view != null);
            if (wide == null || stretching)
                return;
            int used = wide.view.Margin.Horizontal + strip.Padding.Horizontal + 2;
            foreach (ToolStripItem item in strip.Items)
            {
                if (item != wide.view && item.Available)
                    used += item.Width + item.Margin.Horizontal;
            }
            int width = Math.Max(strip.DisplayRectangle.Width - used - 4, 20);
            if (wide.view.Width == width)
                return;
            stretching = true;
            wide.view.AutoSize = false;
            wide.view.Width = width;
            stretching = false;
        }

        internal void UpdateDock()
        {
            List<DockContainerItem> tabs = Items.OfType<DockContainerItem>().ToList();
            DockContainerItem shown = tabs.FirstOrDefault(t => t.selected && t.Visible) ?? tabs.FirstOrDefault(t => t.Visible);
            foreach (DockContainerItem tab in tabs)
            {
                tab.selected = tab == shown;
                if (tab.Control != null)
                    tab.Control.Visible = tab == shown && !autoHide;
                tab.RefreshView();
            }
            shown?.Control?.BringToFront();
        }
    }

    // Saves and restores which bars show, where they dock, their size and their selected tab.
    public class DotNetBarManager : Component
    {
        public DotNetBarManager()
        {
        }

        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>
        /// Writes its own small XML with each named bar's visibility, Dock, size and selected tab,
        /// whereas DotNetBar's layout also records floating bars and their positions, which bars
        /// here cannot have.
        /// </summary>
        public void SaveLayout(string fileName)
        {
            XElement root = new XElement("Layout");
            foreach (Bar bar in Bars(ParentForm))
            {
                DockContainerItem tab = bar.Items.OfType<DockContainerItem>().FirstOrDefault(t => t.Selected);
                root.Add(new XElement("Bar",
                    new XAttribute("Name", bar.Name),
                    new XAttribute("Visible", bar.Visible),
                    new XAttribute("Dock", bar.Dock),
                    new XAttribute("Width", bar.Width),
                    new XAttribute("Height", bar.Height),
                    new XAttribute("Selected", tab?.Name ?? "")));
            }
            root.Save(fileName);
        }

        public void LoadLayout(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            List<Bar> bars = Bars(ParentForm).ToList();
            foreach (XElement e in XElement.Load(fileName).Elements("Bar"))
            {
                Bar bar = bars.FirstOrDefault(b => b.Name == (string)e.Attribute("Name"));
                if (bar == null)
                    continue;
                if (Enum.TryParse((string)e.Attribute("Dock"), out DockStyle dock))
                    bar.Dock = dock;
                bar.Size = new Size((int?)e.Attribute("Width") ?? bar.Width, (int?)e.Attribute("Height") ?? bar.Height);
                bar.Visible = (bool?)e.Attribute("Visible") ?? bar.Visible;
                DockContainerItem tab = bar.Items.OfType<DockContainerItem>().FirstOrDefault(t => t.Name == (string)e.Attribute("Selected"));
                if (tab != null)
                    tab.Selected = true;
            }
        }

        private static IEnumerable<Bar> Bars(Control parent)
        {
            if (parent == null)
                yield break;
            foreach (Control c in parent.Controls)
            {
                if (c is Bar bar && !string.IsNullOrEmpty(bar.Name))
                    yield return bar;
                foreach (Bar inner in Bars(c))
                    yield return inner;
            }
        }
    }

    // A scrolling panel of items: a list of buttons (one selected) or rows of labels.
    public class ItemPanel : Panel, IItemHost
    {
        private int updating;
        private BaseItem selected;
        private eOrientation orientation;

        public ItemPanel()
        {
            Items = new ItemList(this);
            BackColor = SystemColors.Window;
        }

        public ItemList Items { get; }
        /// <summary>
        /// Background style, dialog-key handling and Style are only stored here, whereas
        /// DotNetBar's ItemPanel applies them.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public eOrientation LayoutOrientation
        {
            get => orientation;
            set { orientation = value; LayoutItems(); }
        }

        public BaseItem SelectedItem
        {
            get => selected;
            set
            {
                BaseItem old = selected;
                selected = value;
                old?.RefreshView();
                value?.RefreshView();
            }
        }

        public int SelectedIndex
        {
            get => selected == null ? -1 : Items.IndexOf(selected);
            set => SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null;
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                Rebuild();
        }

        void IItemHost.ItemsChanged() => Rebuild();

        void IItemHost.ItemShown(BaseItem item) => LayoutItems();

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            LayoutItems();
        }

        private void Rebuild()
        {
            if (updating > 0)
                return;
            SuspendLayout();
            Control[] old = Controls.Cast<Control>().ToArray();
            Controls.Clear();
            foreach (Control c in old)
                c.Dispose();
            foreach (BaseItem item in Items)
                Controls.Add(Build(item));
            ResumeLayout(false);
            LayoutItems();
        }

        private Control Build(BaseItem item)
        {
            Control c = item.CreateControl();
            item.control = c;
            if (item is ItemContainer)
            {
                foreach (BaseItem sub in item.SubItems)
                    c.Controls.Add(Build(sub));
            }
            c.Click += (s, e) =>
            {
                if (item is ButtonItem && item.Owner == Items)
                    SelectedItem = item;
                item.RaiseClick();
            };
            c.DoubleClick += (s, e) => item.RaiseDoubleClick();
            c.MouseEnter += (s, e) => item.RaiseMouseEnter();
            c.MouseLeave += (s, e) => item.RaiseMouseLeave();
            item.RefreshView();
            return c;
        }

        internal void LayoutItems()
        {
            bool vertical = orientation == eOrientation.Vertical;
            int width = Math.Max(ClientSize.Width - (vertical ? SystemInformation.VerticalScrollBarWidth : 0), 1);
            Point origin = AutoScrollPosition;
            int x = 0, y = 0;
            foreach (BaseItem item in Items)
            {
                Control c = item.control;
                if (c == null)
                    continue;
                c.Visible = item.Visible;
                if (!item.Visible)
                    continue;
                Size s = item is ItemContainer box ? box.LayoutChildren(width) : c.GetPreferredSize(Size.Empty);
                if (vertical)
                {
                    c.SetBounds(origin.X, origin.Y + y, width, s.Height);
                    y += s.Height;
                }
                else
                {
                    c.SetBounds(origin.X + x, origin.Y, s.Width, s.Height);
                    x += s.Width;
                }
            }
            AutoScrollMinSize = vertical ? new Size(0, y) : new Size(x, 0);
        }
    }

    public class SuperTooltipInfo
    {
        /// <summary>
        /// Keeps only the header and body text and drops the footer, the images and the color (and,
        /// in the overload below, the header-image, footer-image and custom-size arguments),
        /// whereas DotNetBar's super tooltip shows all of these.
        /// </summary>
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            BodyText = bodyText;
        }

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color,
            bool showHeaderImage, bool showFooterImage, Size customSize)
            : this(headerText, footerText, bodyText, bodyImage, footerImage, color)
        {
        }

        internal string HeaderText { get; }
        internal string BodyText { get; }
    }

    public class SuperTooltip : Component
    {
        /// <summary>
        /// Only stored: nothing in this stub reads it, whereas DotNetBar draws its tooltips in this
        /// font.
        /// </summary>
        public Font DefaultFont { get; set; }

        public void SetSuperTooltip(BaseItem item, SuperTooltipInfo info)
        {
            item.superTip = info == null ? null
                : string.IsNullOrEmpty(info.BodyText) ? info.HeaderText : info.HeaderText + "\n" + info.BodyText;
            item.RefreshView();
        }
    }
}
