/*
 * An owner-drawn combo box that shows each entry as an optional picture from an ImageList followed
 * by its text. Item heights and drawing come from the same routine, DrawItemHelper, so measured
 * and painted layouts match. OnMeasureItem calls it with measureOnly set and an origin of (0,0);
 * OnDrawItem calls it at the item's bounds. ImageComboBoxItem entries supply their text through
 * ItemData and their picture through ImageIndex, while any other object is shown by ToString with
 * no picture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

namespace ControlLibrary
{
    using System.Drawing.Imaging;

    public class ImageComboBox : ComboBox
    {
        private const int offsetImage = 1;
        private const int offsetTitle = 2;
        private const int offsetItemTop = 0;
        private const int offsetItemBottom = 0;

        private ImageList imageList = new ImageList();
        private StringFormat format = null;
        private ImageAttributes imageAttr = null;

        /// <summary>
        /// Gets or sets the ImageList object containing the images shown in this control
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DrawMode DrawMode
        {
            // The setter ignores its value, so the draw mode stays at the OwnerDrawVariable set in
            // the constructor.
            set { }
            get { return base.DrawMode; }
        }

        protected StringFormat Format
        {
            get
            {
                // Created once and reused for every measure and draw, so wrapping and ellipsis
                // trimming are the same in both passes.
                if (format == null)
                {
                    format = new StringFormat(StringFormatFlags.NoClip |
                        StringFormatFlags.MeasureTrailingSpaces);
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisWord;
                }

                return format;
            }
        }

        protected ImageAttributes ImageAttributes
        {
            get
            {
                // The color key is read from the image list present at first use and is kept
                // afterwards, even if ImageList is later replaced.
                if (imageAttr == null)
                {
                    Color c1 = imageList.TransparentColor;
                    Color c2 = imageList.TransparentColor;
                    imageAttr = new ImageAttributes();
                    imageAttr.SetColorKey(c1, c2, ColorAdjustType.Default);
                }
                return imageAttr;
            }
        }

        public ImageComboBox() :
            base()
        {
            // Variable owner drawing makes the base control ask for each item's height, so rows
            // can grow to fit a tall image or wrapped text.
            base.DrawMode = DrawMode.OwnerDrawVariable;
            // Lets the base control read ItemData as the display text of ImageComboBoxItem
            // entries.
            DisplayMember = "ItemData";
        }

        private int DrawItemHelper(EventArgs e, Graphics g, object obj,
            Point itemLocation, Color foreColor, bool measureOnly)
        {
            Rectangle r;
            // This is null during measuring, because MeasureItemEventArgs is not a
            // DrawItemEventArgs, so it is used only when measureOnly is false.
            DrawItemEventArgs dr = e as DrawItemEventArgs;

            ImageComboBoxItem item = obj as ImageComboBoxItem;
            string itemName = item != null ? Convert.ToString(item.ItemData) : obj.ToString();
            int imageIndex = item != null ? item.ImageIndex : -1;

            // Set up brushes
            using (Brush b = new SolidBrush(foreColor))
            {
                // Draw background if not measuring text
                if (!measureOnly)
                    dr.DrawBackground();

                // Display the image and text
                int width = ClientSize.Width;
                SizeF size = g.MeasureString(itemName, this.Font, width, Format);
                int height = (int)size.Height;
                // A picture is used only when the index falls inside the list; otherwise the text
                // gets the full client width.
                if (imageList != null && imageIndex >= 0 &&
                    imageList.Images.Count > imageIndex)
                {
                    width = ClientSize.Width - offsetImage - imageList.ImageSize.Width - offsetTitle;
                    size = g.MeasureString(itemName, this.Font, width, Format);
                    // Example: a 16-pixel-high image with text measured at 13.2 gives Ceiling 14,
                    // then Max(16, 14) = 16.
                    height = (int)Math.Max(imageList.ImageSize.Height, (int)Math.Ceiling(size.Height));
                    r = new Rectangle(itemLocation.X + offsetImage, itemLocation.Y,
                        imageList.ImageSize.Width, imageList.ImageSize.Height);

                    // Draw image
                    if (!measureOnly && imageIndex >= 0)
                        g.DrawImage(imageList.Images[imageIndex], r, 0, 0,
                            imageList.ImageSize.Width, imageList.ImageSize.Height, System.Drawing.GraphicsUnit.Pixel,
                            ImageAttributes);
                }
                else
                {
                    r = new Rectangle(itemLocation, new Size(0, 0));
                }

                // Draw text
                r.X += r.Width + offsetTitle;
                r.Width = width;
                r.Height = height;
                if (!measureOnly)
                    g.DrawString(itemName, this.Font, b, r, Format);

                // Draw focus rectangle
                if (!measureOnly)
                    dr.DrawFocusRectangle();
            }

            // r.Y always equals itemLocation.Y, so this returns the computed row height.
            return r.Bottom - itemLocation.Y;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Drawing can be requested with index -1, for example when nothing is selected; then
            // only the base handler runs.
            if (e.Index >= 0 && Items.Count > 0 && e.Index < Items.Count)
            {
                Graphics g = e.Graphics;
                object obj = Items[e.Index];
                DrawItemHelper(e, g, obj, e.Bounds.Location,
                    e.ForeColor, false);
            }
            base.OnDrawItem(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (e.Index >= 0 && Items.Count > 0 && e.Index < Items.Count)
            {
                Graphics g = e.Graphics;
                object obj = Items[e.Index];
                // The control's own ForeColor is passed because nothing is painted when only
                // measuring.
                e.ItemHeight = DrawItemHelper(e, g, obj, new Point(0, 0),
                    ForeColor, true);
            }
            base.OnMeasureItem(e);
        }
    }

    /// <summary>
    /// Pairs a display value with an image index. The parameterless form keeps null data and index
    /// -1, so it shows empty text with no picture.
    /// </summary>
    public class ImageComboBoxItem
    {
        private object itemData = null;
        private int imageIndex = -1;

        public object ItemData { get { return itemData; } }
        public int ImageIndex { get { return imageIndex; } }

        public ImageComboBoxItem(object itemData, int imageIndex)
        {
            this.itemData = itemData;
            this.imageIndex = imageIndex;
        }

        public ImageComboBoxItem()
        {
        }
    }
}
