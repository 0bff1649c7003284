using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.GDI
{

    /// <summary>Windows ImageCombo命名空间
    /// <para>通用ImageCombo集合</para>
    /// </summary>
    public class ImageCombo : ComboBox
    {
        private System.Windows.Forms.ImageList _ImageList;
        private System.ComponentModel.IContainer components;

        #region //公共属性
        /// <summary>ComboboxDrawItemEventArgs类绘图用到
        /// <para>使用范围：本类绘图用到。</para>
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return _ImageList;
            }
            // ImageSize is read on every drawing path, so this must not be set to null while items
            // are displayed.
            set
            {
                _ImageList = value;
            }
        }

        #endregion
        /// <summary>ImageCombo类初始值设置
        /// <para>使用范围：对AxImageCombo进行设置.</para>
        /// </summary>
        public ImageCombo()
        {
            // ImageList starts empty with the default 16x16 ImageSize, so all text is offset by 16
            // pixels until a list is assigned.
            _ImageList = new ImageList();

            // We use OwnerDraw so we must set this property
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        #region //事件

        #region // 方法：图形绘制方法
        /// <summary>CuotomCombobox重写图形绘制源程序
        /// <para>：CuotomCombobox重写图形绘制源程序.</para>
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Background and focus are drawn first so the image and text paint on top of them.
            e.DrawBackground();
            e.DrawFocusRectangle();

            if (e.Index < 0)
            {
                // This is the case where you have not set the Text property of the
                // ComboBox. (Value displayed if Text property not set).
                e.Graphics.DrawString(this.Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + ImageList.ImageSize.Width, e.Bounds.Top);
            }
            else
            {
                // The current item is an ImageComboItem so we must get that item using the Items
                // property. We use that item as our source for drawing the ImageComboBox.
                if (Items[e.Index].GetType() == typeof(ImageComboItem))
                {
                    // Reached only when the item's runtime type is exactly ImageComboItem. A
                    // subclass is drawn by the ToString branch below.
                    ImageComboItem combo_item = (ImageComboItem)Items[e.Index];

                    // First we draw the text of the current item using the specified fore color.
                    // If this color is Transparent then the fore color of the ImageComboItem
                    // will be set as the fore color of the ComboBox.
                    Color the_color = (combo_item.ForeColor != Color.FromKnownColor(KnownColor.Transparent)
                        ? combo_item.ForeColor
                        : e.ForeColor);

                    // This code just determines whether we want the Bold font.
                    // We have this option in the ImageComboItem structure.
                    Font the_font = (combo_item.Mark
                        ? new Font(e.Font, FontStyle.Bold)
                        : e.Font);

                    // If we have specified an Image Index then we draw the image first, using the
                    // ImageList component.
                    if (combo_item.ImageIndex != -1)
                    {
                        // Draws at the row's top-left corner at the list's image size. An
                        // ImageIndex of -1 means the item has no image.
                        ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, combo_item.ImageIndex);

                        // This code draws the text of the current ComboBox item if we are displaying images.
                        e.Graphics.DrawString(combo_item.Text, the_font, new SolidBrush(the_color), e.Bounds.Left + ImageList.ImageSize.Width, e.Bounds.Top);
                    }

                    else
                    {
                        // This code draws the text of the current ComboBox item if we are not displaying
                        // images.
                        e.Graphics.DrawString(combo_item.Text, the_font, new SolidBrush(the_color), e.Bounds.Left + ImageList.ImageSize.Width, e.Bounds.Top);
                    }
                }

                // This draws a string representation of any objects you have inserted into the ComboBox.
                else
                    e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + ImageList.ImageSize.Width, e.Bounds.Top);
            }

            // Call the base method to raise the DrawItem event for code added to the event.
            base.OnDrawItem(e);
        }
        #endregion

        #region 资源回收
        /// <summary>类析构函数
        /// <para>释放类内部组件所占用的非托管类资源.</para>
        /// </summary>
        /// <param name="disposing">释放类内部组件所占用的非托管类资源.</param>
        /// <returns>void.</returns>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region // 类初始化： 创建实例
        /// <summary>类初始化： 创建实例
        /// <para>使用范围： 实例类的时候。</para>
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion
        #endregion

    }


}
