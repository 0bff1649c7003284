/*
 * Collects an image path, a placement style and horizontal and vertical alignment, then raises
 * InsertImageProcess with them and closes. OK is enabled only while the typed path names an
 * existing file, and it checks that path again when clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 插入图片: an image file and how it sits in the cell (style 5: floating over the sheet);
    /// OK hands them over through InsertImageProcess. OK waits for an existing file.
    /// </summary>
    public class InsertImageForm : Form
    {
        /// <summary>
        /// Maps a style combo index to the style code that is sent. The fifth entry, 浮动图片, sends 5,
        /// so 4 is never sent.
        /// </summary>
        private static readonly int[] Styles = { 0, 1, 2, 3, 5 };

        private TextBox txtFile;

        private ComboBox cmbStyle;

        private ComboBox cmbHalign;

        private ComboBox cmbValign;

        private Button btnOk;

        public event InsertImageHandler InsertImageProcess;

        public InsertImageForm()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "图片文件 (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif|所有文件 (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Checked again because the file can be removed after the box last changed. A missing
            // file leaves the dialog open.
            if (!File.Exists(txtFile.Text))
                return;
            if (InsertImageProcess != null)
                InsertImageProcess(new InsertImageEventArgs(Styles[cmbStyle.SelectedIndex], cmbHalign.SelectedIndex + 1, cmbValign.SelectedIndex + 1, txtFile.Text));
            DialogResult = DialogResult.OK;
        }

        private static ComboBox NewCombo(string name, int y, params object[] items)
        {
            ComboBox combo = new ComboBox { Name = name, Location = new Point(80, y), Size = new Size(120, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(items);
            // Every combo starts with a selection, so the Styles lookup and the +1 shifts never
            // see index -1.
            combo.SelectedIndex = 0;
            return combo;
        }

        private void InitializeComponent()
        {
            Label lblFile = new Label { Text = "图片文件", Location = new Point(12, 16), Size = new Size(64, 16) };
            txtFile = new TextBox { Name = "txtFile", Location = new Point(80, 12), Size = new Size(200, 21) };
            txtFile.TextChanged += (sender, e) => btnOk.Enabled = File.Exists(txtFile.Text);
            Button btnBrowse = new Button { Text = "浏览...", Location = new Point(286, 10), Size = new Size(64, 25) };
            btnBrowse.Click += btnBrowse_Click;
            cmbStyle = NewCombo("cmbStyle", 44, "原始大小", "拉伸", "按比例缩放", "平铺", "浮动图片");
            cmbHalign = NewCombo("cmbHalign", 72, "左对齐", "居中", "右对齐");
            cmbValign = NewCombo("cmbValign", 100, "顶端", "居中", "底端");
            Label lblStyle = new Label { Text = "样式", Location = new Point(12, 48), Size = new Size(64, 16) };
            Label lblHalign = new Label { Text = "水平对齐", Location = new Point(12, 76), Size = new Size(64, 16) };
            Label lblValign = new Label { Text = "垂直对齐", Location = new Point(12, 104), Size = new Size(64, 16) };
            btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(194, 136), Size = new Size(75, 25), Enabled = false };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(275, 136), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, lblStyle, cmbStyle, lblHalign, cmbHalign, lblValign, cmbValign, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(362, 174);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "插入图片";
        }
    }
}
