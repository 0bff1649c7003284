/*
 * Extends PaintEventArgs with three read-only mouse states used to paint an up/down button pair:
 * whether the mouse is over it, whether it is pressed, and whether it is in the up button.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

namespace BELMETRO.UI
{
    public class UpDownButtonPaintEventArgs:PaintEventArgs
    {
        private readonly bool _2mouseInUpButton;
        private readonly bool _2mouseOver;
        private readonly bool _2mousePress;
        /// <summary>
        /// The graphics and clip rectangle go to the base PaintEventArgs. The three flags are fixed
        /// here, since their fields are readonly and the properties have only getters.
        /// </summary>
        public UpDownButtonPaintEventArgs(System.Drawing.Graphics graphics, Rectangle clipRect, bool mouseOver, bool mousePress, bool mouseInUpButton)
            : base(graphics, clipRect)
        {
            this._2mouseOver = mouseOver;
            this._2mousePress = mousePress;
            this._2mouseInUpButton = mouseInUpButton;
        }
        public bool MouseOver
        {
            get
            {
                return this._2mouseOver;
            }
        }

        public bool MousePress
        {
            get
            {
                return this._2mousePress;
            }
        }

        public bool MouseInUpButton
        {
            get
            {
                return this._2mouseInUpButton;
            }
        }
    }
}
