// Stand-in for the DotNetBar UI suite: its plain controls, each the matching WinForms control
// (button, label, gradient panel, tab control, collapsible splitter, text boxes, grid, line, combo).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// ColorTable and Style are only stored and never read, so this button draws as a plain
    /// WinForms Button, while DotNetBar's ButtonX renders itself with its color table and style.
    /// </summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class LabelX : Label
    {
        private eBorderType borderType;
        private eBorderSide borderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Top | eBorderSide.Bottom;

        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// BackgroundStyle is never read here, so its colors and borders leave the label unpainted,
        /// unlike DotNetBar, where LabelX draws its background from this style.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get => TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center
                : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near;
            set => TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter
                : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }

        public eBorderType BorderType
        {
            get => borderType;
            set { borderType = value; Invalidate(); }
        }

        public eBorderSide BorderSide
        {
            get => borderSide;
            set { borderSide = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderType != eBorderType.None)
                Borders.Draw(e.Graphics, ClientRectangle, borderSide, SystemColors.ControlDark);
        }
    }

    internal static class Borders
    {
        internal static void Draw(Graphics g, Rectangle r, eBorderSide sides, Color color)
        {
            using (Pen pen = new Pen(color))
            {
                int right = r.Right - 1, bottom = r.Bottom - 1;
                if ((sides & eBorderSide.Left) != 0)
                    g.DrawLine(pen, r.Left, r.Top, r.Left, bottom);
                if ((sides & eBorderSide.Right) != 0)
                    g.DrawLine(pen, right, r.Top, right, bottom);
                if ((sides & eBorderSide.Top) != 0)
                    g.DrawLine(pen, r.Left, r.Top, right, r.Top);
                if ((sides & eBorderSide.Bottom) != 0)
                    g.DrawLine(pen, r.Left, bottom, right, bottom);
            }
        }
    }

    // A panel filled with a gradient that shows its Text as a caption.
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public PanelStyle Style { get; } = new PanelStyle();
        public Color CanvasColor { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color from = Style.BackColor1.Color, to = Style.BackColor2.Color;
            if (from.IsEmpty || Width <= 0 || Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, from, to.IsEmpty ? from : to, Style.GradientAngle))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Style.Border != eBorderType.None)
            {
                Color border = Style.BorderColor.Color;
                Borders.Draw(e.Graphics, ClientRectangle, Style.BorderSide, border.IsEmpty ? SystemColors.ControlDark : border);
            }
            if (string.IsNullOrEmpty(Text))
                return;
            Color back = Style.BackColor1.Color.IsEmpty ? BackColor : Style.BackColor1.Color;
            Color fore = !Style.ForeColor.Color.IsEmpty ? Style.ForeColor.Color : back.R * 0.299 + back.G * 0.587 + back.B * 0.114 < 150 ? Color.White : ForeColor;
            Rectangle r = new Rectangle(Style.MarginLeft, 0, Math.Max(Width - Style.MarginLeft, 0), Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class TabControlPanel : PanelEx
    {
        public TabItem TabItem { get; set; }
    }

    public class TabItem : Component
    {
        private string text = "";
        private Control attached;
        internal TabControl tabControl;
        internal ToolStripButton button;

        public TabItem()
        {
        }

        public TabItem(IContainer container)
        {
            container.Add(this);
        }

        public string Name { get; set; }

        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                if (button != null)
                    button.Text = text;
            }
        }

        public Control AttachedControl
        {
            get => attached;
            set { attached = value; tabControl?.ShowSelected(); }
        }
    }

    public class TabList : Collection<TabItem>
    {
        private readonly TabControl owner;

        internal TabList(TabControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TabItem item)
        {
            item.tabControl = owner;
            base.InsertItem(index, item);
            owner.RebuildHeader();
        }

        protected override void RemoveItem(int index)
        {
            this[index].tabControl = null;
            base.RemoveItem(index);
            owner.RebuildHeader();
        }
    }

    // Tabs in a strip on top; the selected tab's AttachedControl shows, the others hide.
    public class TabControl : Control, ISupportInitialize
    {
        private readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private int selectedIndex;

        public TabControl()
        {
            Tabs = new TabList(this);
            Controls.Add(header);
        }

        public TabList Tabs { get; }
        public Font SelectedTabFont { get; set; }
        /// <summary>
        /// CanReorderTabs and TabLayoutType are only stored: tabs here are fixed toolstrip buttons
        /// that cannot be dragged to a new order, unlike DotNetBar's TabControl, which lets the
        /// user reorder tabs when this is set.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }

        public int SelectedTabIndex
        {
            get => selectedIndex;
            set { selectedIndex = value; ShowSelected(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowSelected();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            header.SendToBack();
        }

        internal void RebuildHeader()
        {
            header.Items.Clear();
            for (int i = 0; i < Tabs.Count; i++)
            {
                int index = i;
                ToolStripButton button = new ToolStripButton(Tabs[i].Text);
                button.Click += (s, e) => SelectedTabIndex = index;
                Tabs[i].button = button;
                header.Items.Add(button);
            }
            ShowSelected();
        }

        internal void ShowSelected()
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                TabItem tab = Tabs[i];
                bool shown = i == selectedIndex;
                if (tab.button != null)
                {
                    tab.button.Checked = shown;
                    tab.button.Font = shown && SelectedTabFont != null ? SelectedTabFont : header.Font;
                }
                if (tab.AttachedControl != null)
                {
                    tab.AttachedControl.Visible = shown;
                    if (shown)
                        tab.AttachedControl.BringToFront();
                }
            }
        }
    }

    // A splitter that hides/shows its ExpandableControl on double click.
    public class ExpandableSplitter : Splitter
    {
        /// <summary>
        /// All the color and scheme-part properties below are only stored, so this splitter paints
        /// as a plain WinForms Splitter, while DotNetBar's ExpandableSplitter draws its background,
        /// grip and expand button with them.
        /// </summary>
        public Control ExpandableControl { get; set; }
        public bool ExpandActionDoubleClick { get; set; }
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public Color ExpandFillColor { get; set; }
        public Color ExpandLineColor { get; set; }
        public Color GripDarkColor { get; set; }
        public Color GripLightColor { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public Color HotExpandFillColor { get; set; }
        public Color HotExpandLineColor { get; set; }
        public Color HotGripDarkColor { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Clicks == 2 && ExpandActionDoubleClick && ExpandableControl != null)
            {
                ExpandableControl.Visible = !ExpandableControl.Visible;
                return;
            }
            base.OnMouseDown(e);
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class GroupPanel : Panel
    {
        public GroupPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        /// <summary>
        /// StyleMouseDown and StyleMouseOver are never read, and of Style only the border types and
        /// BorderColor are used, for a one-pixel frame, whereas DotNetBar's GroupPanel paints its
        /// background, corners and caption from these styles.
        /// </summary>
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Style.HasBorder)
                Borders.Draw(e.Graphics, ClientRectangle, eBorderSide.Left | eBorderSide.Right | eBorderSide.Top | eBorderSide.Bottom,
                    Style.BorderColor.IsEmpty ? SystemColors.ControlDark : Style.BorderColor);
        }
    }

    public class RichTextBoxEx : RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    public class DataGridViewX : DataGridView
    {
    }

    public class ComboBoxEx : ComboBox
    {
    }

    // A horizontal (or, when taller than wide, vertical) line in ForeColor.
    public class Line : Control
    {
        public Line()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                if (Width >= Height)
                    e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
                else
                    e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
            }
        }
    }
}
