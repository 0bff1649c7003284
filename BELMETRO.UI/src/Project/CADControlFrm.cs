// The drawing a CAD system would show here is that outside system's part. This plain stand-in view
// opens an image file in its place; the user moves the frame (SelectRectanle's size) over it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 插入CAD图: 插入 cuts the framed part of the drawing to template\CAD.bmp and hands it over through
    /// InsertImageProcess.
    /// </summary>
    public class CADControlFrm : Form
    {
        /// <summary>
        /// The frame starts at 100×60 at the top-left. The picture box auto-sizes to the image, so
        /// the image is drawn unscaled at its origin. Its coordinates are therefore image pixels,
        /// and btnInsert_Click uses them directly as the source rectangle.
        /// </summary>
        private Rectangle frame = new Rectangle(0, 0, 100, 60);

        /// <summary>
        /// Where inside the frame the mouse took hold, so that dragging moves the frame with the
        /// cursor instead of snapping its corner to it.
        /// </summary>
        private Point dragOffset;

        private PictureBox picture;

        private Button btnInsert;

        public event InsertImageHandler InsertImageProcess;

        public CADControlFrm()
        {
            InitializeComponent();
        }

        public Rectangle SelectRectanle
        {
            get { return frame; }
            // Only the size is taken and the current location is kept. Each side is clamped to at
            // least 1, so a value of 0×-5 gives a 1×1 frame.
            set
            {
                frame.Size = new Size(Math.Max(1, value.Width), Math.Max(1, value.Height));
                picture.Invalidate();
            }
        }

        /// <summary>Shows a drawing (an image file) in the view.</summary>
        private void OpenDrawing(string path)
        {
            // The previous copy is disposed before it is replaced, because this form owns every
            // image it puts into the box.
            if (picture.Image != null)
                picture.Image.Dispose();
            // Drawing into a new Bitmap lets the file image be disposed at once, so the file on
            // disk is not kept locked.
            using (Image image = Image.FromFile(path))
                picture.Image = new Bitmap(image);
            // Insert stays disabled until here, because btnInsert_Click reads picture.Image
            // without checking it.
            btnInsert.Enabled = true;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "图形文件 (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenDrawing(dialog.FileName);
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // The frame is clipped to the image. For example, a frame at (550,350) sized 100×60 on
            // a 600×400 image gives (550,350,50,50), and a frame wholly outside the image gives an
            // empty rectangle, so nothing is written.
            Rectangle part = Rectangle.Intersect(frame, new Rectangle(Point.Empty, picture.Image.Size));
            if (part.IsEmpty)
                return;
            string path = FileHelper.startupPath + "\\template\\CAD.bmp";
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(part.Width, part.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.DrawImage(picture.Image, new Rectangle(Point.Empty, part.Size), part, GraphicsUnit.Pixel);
                using (FileStream file = File.Create(path))
                    bitmap.Save(file, ImageFormat.Bmp);
            }
            if (InsertImageProcess != null)
                InsertImageProcess(new InsertImageEventArgs(2, 2, 1, path));
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private void picture_MouseDown(object sender, MouseEventArgs e)
        {
            // A press inside the frame keeps the grab point. A press outside centres the frame on
            // the cursor: with a 100×60 frame, a press at (300,200) gives offset (50,30) and
            // location (250,170).
            dragOffset = frame.Contains(e.Location) ? new Point(e.X - frame.X, e.Y - frame.Y) : new Point(frame.Width / 2, frame.Height / 2);
            // Applies the move at once, so a left click places the frame without waiting for
            // motion.
            picture_MouseMove(sender, e);
        }

        private void picture_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            frame.Location = new Point(e.X - dragOffset.X, e.Y - dragOffset.Y);
            picture.Invalidate();
        }

        private void picture_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Red) { DashStyle = DashStyle.Dash })
                e.Graphics.DrawRectangle(pen, frame);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && picture.Image != null)
                picture.Image.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, MinimumSize = new Size(600, 400), BackColor = Color.White };
            picture.MouseDown += picture_MouseDown;
            picture.MouseMove += picture_MouseMove;
            picture.Paint += picture_Paint;
            Panel view = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            view.Controls.Add(picture);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel, AutoSize = true };
            btnInsert = new Button { Name = "btnInsert", Text = "插入", AutoSize = true, Enabled = false };
            btnInsert.Click += btnInsert_Click;
            Button btnOpen = new Button { Text = "打开图形...", AutoSize = true };
            btnOpen.Click += btnOpen_Click;
            buttons.Controls.AddRange(new Control[] { btnClose, btnInsert, btnOpen });
            Controls.AddRange(new Control[] { view, buttons });
            CancelButton = btnClose;
            ClientSize = new Size(640, 480);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "插入CAD图";
        }
    }
}
