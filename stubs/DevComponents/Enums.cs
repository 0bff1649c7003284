// Stand-in for the DotNetBar UI suite: the enums and style objects its callers set.
// Style values are kept as plain properties; they change nothing that matters.
using System;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eBarType { Toolbar, MenuBar }
    [Flags]
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8 }
    public enum eBorderType { None, SingleLine, Etched, Raised }
    public enum eButtonColor { Blue, BlueWithBackground, Flat, MagentaWithBackground, Office2007WithBackground, OrangeWithBackground }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eColorSchemePart
    {
        None, BarBackground, BarCaptionForeColor, BarDockedBorder, CheckBoxText, ItemPressedBackground, ItemPressedBackground2,
        ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText
    }
    public enum eCornerType { Square, Rounded }
    public enum eDockSide { None, Top }
    public enum eDotNetBarStyle { Office2003, VS2005, Office2007, StyleManagerControlled, Metro }
    public enum eImagePosition { Left, Top }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }
    public enum eOrientation { Horizontal, Vertical }
    public enum ePopupAnimation { SystemDefault }
    public enum eSplitterStyle { Office2007 }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eTabLayoutType { FixedWithNavigationBox }
    public enum eTooltipColor { System }

    public class ElementStyle
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public Color BorderColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public Color TextColor { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public bool WordWrap { get; set; }

        /// <summary>
        /// HasBorder is all this stub reads of an ElementStyle's border settings: any side not None
        /// turns on a full frame, so per-side choice, widths, corner type and diameter are ignored,
        /// where DotNetBar draws each side and corner as set.
        /// </summary>
        internal bool HasBorder => BorderBottom != eStyleBorderType.None || BorderLeft != eStyleBorderType.None
            || BorderRight != eStyleBorderType.None || BorderTop != eStyleBorderType.None;
    }

    public class StyleColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class PanelStyle
    {
        public StyleColor BackColor1 { get; } = new StyleColor();
        public StyleColor BackColor2 { get; } = new StyleColor();
        public StyleColor ForeColor { get; } = new StyleColor();
        public StyleColor BorderColor { get; } = new StyleColor();
        public int GradientAngle { get; set; }
        public int MarginLeft { get; set; }
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; } = eBorderSide.Left | eBorderSide.Right | eBorderSide.Top | eBorderSide.Bottom;
    }

    public class BarColors
    {
        public Color BarBackground { get; set; } = SystemColors.Control;
    }
}
