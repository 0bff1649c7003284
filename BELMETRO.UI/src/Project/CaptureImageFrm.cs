/*
 * Lets the user drag a borderless, translucent, topmost window over the screen and saves the
 * screen pixels under it as a BMP. Each time the window is activated it raises GetSelectRectangle,
 * and the handler sets SelectRectanle from the current cell. Mouse down records a grab point, and
 * a left-button move shifts the window by the mouse's change. A double click or the 截取 menu item
 * runs CaptureScreen, which hides the window, captures and saves the image, raises
 * InsertImageProcess with the file path, and closes the window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.UI;

namespace CaptureImageTool
{
    /// <summary>
    /// 截图: a see-through frame of the cell's size that the user drags over the screen. Activating it
    /// asks the work area for the current cell's size (GetSelectRectangle); a double click (or 截取)
    /// copies the screen under it to template\截图专用.bmp and hands that over (InsertImageProcess).
    /// </summary>
    public class CaptureImageFrm : Form
    {
        private Point dragStart;

        public event InsertImageHandler InsertImageProcess;

        public event ProjectEventHandler GetSelectRectangle;

        public CaptureImageFrm()
        {
            InitializeComponent();
        }

        /// <summary>Before it is shown this places the frame; once shown, only its size follows.</summary>
        public Rectangle SelectRectanle
        {
            get { return Bounds; }
            set
            {
                if (Visible)
                    Size = value.Size;
                else
                    Bounds = value;
            }
        }

        private void CaptureScreen()
        {
            // The bounds are read before hiding, while they still describe the visible frame.
            Rectangle area = Bounds;
            // The window is hidden and pending messages are processed, then there is a short wait.
            // This lets the screen under the window repaint, so the translucent frame is not
            // copied into the image.
            Hide();
            Application.DoEvents();
            Thread.Sleep(100);
            string path = FileHelper.startupPath + "\\template\\截图专用.bmp";
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                using (FileStream file = File.Create(path))
                    bitmap.Save(file, ImageFormat.Bmp);
            }
            if (InsertImageProcess != null)
                InsertImageProcess(new InsertImageEventArgs(2, 2, 1, path));
            Close();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Raised on every activation, not only the first, so the size is requested again
            // whenever the window regains focus.
            if (GetSelectRectangle != null)
                GetSelectRectangle(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width-1 and Height-1 keep the right and bottom edges inside the client area.
            e.Graphics.DrawRectangle(Pens.Red, 0, 0, Width - 1, Height - 1);
        }

        private void InitializeComponent()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("截取", null, (sender, e) => CaptureScreen());
            menu.Items.Add("关闭", null, (sender, e) => Close());
            ContextMenuStrip = menu;
            DoubleClick += (sender, e) => CaptureScreen();
            BackColor = Color.LightSkyBlue;
            FormBorderStyle = FormBorderStyle.None;
            MinimumSize = new Size(8, 8);
            Opacity = 0.4;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Text = "截图";
        }
    }
}
