using System.Drawing;

namespace BELMETRO.UI.GDI
{
    /// <summary>
    /// An item of ImageCombo: its text, image (-1 = none), colour (Transparent = the combo's), bold mark and tag.
    /// </summary>
    public class ImageComboItem
    {
        public ImageComboItem()
        {
            ImageIndex = -1;
            ForeColor = Color.Transparent;
        }

        public string Text { get; set; }

        public int ImageIndex { get; set; }

        public Color ForeColor { get; set; }

        public bool Mark { get; set; }

        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
