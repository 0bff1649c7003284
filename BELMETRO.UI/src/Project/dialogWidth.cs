/*
 * Offers a width in two units from values given to the constructor; picking a unit overwrites the
 * text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 列宽: shows a column width in 0.1 mm (index 0) or pixels (index 1); the caller reads comboBox1
    /// and textBox1 after OK. OK waits for a whole number.
    /// </summary>
    public class dialogWidth : Form
    {
        private readonly int widthPixel;

        private readonly int widthMm;

        private Button btnOk;

        public ComboBox comboBox1;

        public TextBox textBox1;

        public dialogWidth(int pixel, int mm)
        {
            widthPixel = pixel;
            widthMm = mm;
            InitializeComponent();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 shows the pixel value and any other index the 0.1 mm one; until a unit is
            // picked this does not run, the box stays empty and OK stays disabled.
            textBox1.Text = (comboBox1.SelectedIndex == 1 ? widthPixel : widthMm).ToString();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            int width;
            // Accepts whole numbers from zero up: "12" enables OK, while "1.5" or "-3" disables
            // it.
            btnOk.Enabled = int.TryParse(textBox1.Text, out width) && width >= 0;
        }

        private void InitializeComponent()
        {
            Label lblValue = new Label { Text = "列宽", Location = new Point(16, 18), Size = new Size(40, 16) };
            Label lblUnit = new Label { Text = "单位", Location = new Point(16, 50), Size = new Size(40, 16) };
            textBox1 = new TextBox { Location = new Point(64, 14), Size = new Size(96, 21) };
            textBox1.TextChanged += textBox1_TextChanged;
            comboBox1 = new ComboBox { Location = new Point(64, 46), Size = new Size(96, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox1.Items.AddRange(new object[] { "0.1毫米", "像素" });
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(176, 12), Size = new Size(72, 23), Enabled = false };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(176, 44), Size = new Size(72, 23) };
            Controls.AddRange(new Control[] { lblValue, lblUnit, textBox1, comboBox1, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(262, 82);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "列宽";
        }
    }
}
