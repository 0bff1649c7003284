/*
 * A dialog for building a string of special characters, which callers read back through
 * SpecialChar. On load, LoadCategories reads a text file at FileHelper.specharPath with one
 * category per line and stores each category's characters in charLists. It also adds one button
 * per category to charsPanel. Picking a category calls ShowChars, which refills charItemContainer
 * with one label per character. Double-clicking a label appends that character to txtInput, and OK
 * copies txtInput into specialChar.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    public class InsertSpecialCharForm : Form
    {
        public List<string> charList;
        /// <summary>
        /// Maps each category name (the first field of a line) to all of that line's characters
        /// joined into one string.
        /// </summary>
        public Dictionary<string, string> charLists;
        public int formHeight;
        public int formWidth;
        public DataTable showCharsTabel;
        private string specialChar;
        private System.ComponentModel.IContainer components;
        private LabelItem labelItem2;
        private ButtonItem btSpecialChar;
        private ButtonItem btLowerTitle;
        private ButtonItem btChineseTitle;
        private PanelEx panelEx1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInput;
        private GroupPanel groupPanel1;
        private GroupPanel groupPanel2;
        private ItemPanel specCharsPanel;
        private ExpandableSplitter expandableSplitter1;
        private ItemPanel charsPanel;
        private ItemContainer charItemContainer;
        private ButtonX btnOk;
        private ButtonX btnCancel;
        private ButtonX btnGetFilePath;

        public InsertSpecialCharForm()
        {
            charList = new List<string>();
            charLists = new Dictionary<string, string>();
            showCharsTabel = new DataTable();
            InitializeComponent();
            // Starts as Cancel so that closing by any route other than OK reports Cancel.
            DialogResult = DialogResult.Cancel;
        }

        public string SpecialChar
        {
            get => specialChar;
            set => specialChar = value;
        }

        private void InsertSpecialCharForm_Load(object sender, EventArgs e)
        {
            LoadCategories();
            charsPanel.SelectedIndex = 0;
            formWidth = this.Width;
            formHeight = this.Height;
        }

        private void LoadCategories()
        {
            StringBuilder stringBuilder = new StringBuilder();
            charsPanel.BeginUpdate();
            string[] separator1 = new string[1] { "\r\n" };
            string[] separator2 = new string[1] { "^^" };
            // Splitting on "\r\n" with RemoveEmptyEntries skips blank lines, but a file using bare
            // "\n" line endings would be read as a single category.
            string[] strArray = File.ReadAllText(FileHelper.specharPath, Encoding.Default).Split(separator1, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < strArray.Length; ++index)
            {
                // For example, "Arrows^^←→^^↑" splits into ["Arrows", "←→", "↑"], which gives the
                // category "Arrows" the characters "←→↑".
                string[] sourceArray = strArray[index].Split(separator2, StringSplitOptions.RemoveEmptyEntries);
                // The builder is emptied for each line, so a category gets only its own fields.
                stringBuilder.Remove(0, stringBuilder.Length);
                ButtonItem buttonItem = new ButtonItem(sourceArray[0], sourceArray[0])
                {
                    ColorTable = eButtonColor.Flat
                };
                buttonItem.Click += new EventHandler(CategoryItem_Click);
                // All category buttons share one option group.
                buttonItem.OptionGroup = "categroys";
                charsPanel.Items.Add(buttonItem);
                for (int index2 = 1; index2 < sourceArray.Length; ++index2)
                    stringBuilder.Append(sourceArray[index2]);

                // Dictionary.Add throws on a duplicate key, so two lines with the same first field
                // stop loading with an exception.
                charLists.Add(sourceArray[0], stringBuilder.ToString());
                // The first category is shown and selected straight away, so the character area
                // isn't empty on open.
                if (index == 0)
                {
                    ShowChars(buttonItem.Name);
                    charsPanel.SelectedItem = buttonItem;
                }
            }
            charsPanel.EndUpdate();
        }

        private void CategoryItem_Click(object sender, EventArgs e)
        {
            // Uses the panel's current selection rather than sender.
            ButtonItem selectedItem = charsPanel.SelectedItem as ButtonItem;
            if (selectedItem != null)
                ShowChars(selectedItem.Name);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            specialChar = txtInput.Text;
            DialogResult = DialogResult.OK;
        }

        private void ShowChars(string category)
        {
            specCharsPanel.BeginUpdate();
            string str = charLists[category];
            int length = str.Length;
            // Drops the previous category's labels before adding the new ones.
            charItemContainer.SubItems.Clear();
            // The string indexer yields UTF-16 code units, so a character outside the BMP becomes
            // two separate labels.
            for (int index = 0; index <= length - 1; ++index)
            {
                LabelItem labelItem = new LabelItem();
                labelItem.Text = str[index].ToString();
                charItemContainer.SubItems.Add(labelItem);
                labelItem.Font = new Font("楷体", 20f);
                labelItem.BorderType = eBorderType.Etched;
                labelItem.MouseEnter += new EventHandler(CharItem_MouseEnter);
                labelItem.MouseLeave += new EventHandler(CharItem_MouseLeave);
                labelItem.DoubleClick += new EventHandler(CharItem_DoubleClick);
            }
            specCharsPanel.EndUpdate();
        }

        private void CharItem_DoubleClick(object sender, EventArgs e)
        {
            LabelItem labelItem = sender as LabelItem;
            // Appends at the end of the text wherever the caret is, then gives the box focus so
            // typing can continue.
            txtInput.Text = txtInput.Text + labelItem.Text;
            txtInput.Select();
        }

        private void CharItem_MouseLeave(object sender, EventArgs e)
        {
            LabelItem labelItem = sender as LabelItem;
            if (labelItem != null)
                labelItem.BackColor = Color.White;
        }

        /// <summary>
        /// Grey on hover and white on leave give a simple highlight for the label under the
        /// pointer.
        /// </summary>
        private void CharItem_MouseEnter(object sender, EventArgs e)
        {
            LabelItem labelItem = sender as LabelItem;
            if (labelItem != null)
                labelItem.BackColor = Color.Gray;
        }

        /// <summary>
        /// This works for any focused control because KeyPreview is set to true in
        /// InitializeComponent.
        /// </summary>
        private void InsertSpecialCharForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                Close();
        }

        /// <summary>
        /// Passes a fixed path under FileHelper.startupPath to TBMessage.StartTargetFile.
        /// </summary>
        private void btnGetFilePath_Click(object sender, EventArgs e) => TBMessage.StartTargetFile(FileHelper.startupPath + "\\OtherSetting\\特殊符号录入.txt");

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three docked areas: the header panel with btnGetFilePath, groupPanel1 with
        /// charsPanel left of the splitter and specCharsPanel filling the rest, and groupPanel2 at
        /// the bottom with txtInput, OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertSpecialCharForm));
            labelItem2 = new LabelItem();
            btSpecialChar = new ButtonItem();
            btLowerTitle = new ButtonItem();
            btChineseTitle = new ButtonItem();
            panelEx1 = new PanelEx();
            label2 = new System.Windows.Forms.Label();
            txtInput = new System.Windows.Forms.TextBox();
            groupPanel1 = new GroupPanel();
            specCharsPanel = new ItemPanel();
            charItemContainer = new ItemContainer();
            expandableSplitter1 = new ExpandableSplitter();
            charsPanel = new ItemPanel();
            groupPanel2 = new GroupPanel();
            btnCancel = new ButtonX();
            btnOk = new ButtonX();
            btnGetFilePath = new ButtonX();
            panelEx1.SuspendLayout();
            groupPanel1.SuspendLayout();
            groupPanel2.SuspendLayout();
            SuspendLayout();
            labelItem2.BorderType = eBorderType.Raised;
            labelItem2.Font = new Font("微软雅黑", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            labelItem2.Name = "LabelItem2";
            labelItem2.Text = "首次醒目标识：输入";
            btSpecialChar.ButtonStyle = eButtonStyle.ImageAndText;
            btSpecialChar.Image = (Image)resources.GetObject("bt特殊符号录入.Image");
            btSpecialChar.Name = "bt特殊符号录入";
            btSpecialChar.OptionGroup = "charSet";
            btSpecialChar.SubItems.AddRange(new BaseItem[1]
            {
      btLowerTitle
            });
            btSpecialChar.Text = "特殊符";
            btLowerTitle.ButtonStyle = eButtonStyle.ImageAndText;
            btLowerTitle.Checked = true;
            btLowerTitle.Image = (Image)resources.GetObject("bt小写标题文本.Image");
            btLowerTitle.Name = "bt小写标题文本";
            btLowerTitle.OptionGroup = "charSet";
            btLowerTitle.SubItems.AddRange(new BaseItem[1]
            {
      btChineseTitle
            });
            btLowerTitle.Text = "小写标题";
            btChineseTitle.ButtonStyle = eButtonStyle.ImageAndText;
            btChineseTitle.Image = (Image)resources.GetObject("bt汉字标题文本.Image");
            btChineseTitle.Name = "bt汉字标题文本";
            btChineseTitle.OptionGroup = "charSet";
            btChineseTitle.Text = "汉字标题";
            panelEx1.CanvasColor = SystemColors.Control;
            panelEx1.Controls.Add(btnGetFilePath);
            panelEx1.Dock = DockStyle.Top;
            panelEx1.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelEx1.Location = new Point(0, 0);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new Size(654, 34);
            panelEx1.Style.BackColor1.Color = Color.FromArgb(95, 136, 215);
            panelEx1.Style.BackColor2.Color = Color.FromArgb(67, 108, 191);
            panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.Style.MarginLeft = 8;
            panelEx1.TabIndex = 1;
            panelEx1.Text = "   特殊字符";
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Location = new Point(3, 12);
            label2.Name = "label2";
            label2.Size = new Size(59, 17);
            label2.TabIndex = 9;
            label2.Text = "特殊符号";
            txtInput.Font = new Font("微软雅黑", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtInput.Location = new Point(68, 4);
            txtInput.Name = "txtInput";
            txtInput.Size = new Size(393, 33);
            txtInput.TabIndex = 8;
            groupPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            groupPanel1.CanvasColor = SystemColors.Control;
            groupPanel1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupPanel1.Controls.Add(specCharsPanel);
            groupPanel1.Controls.Add(expandableSplitter1);
            groupPanel1.Controls.Add(charsPanel);
            groupPanel1.Location = new Point(3, 40);
            groupPanel1.Name = "groupPanel1";
            groupPanel1.Size = new Size(654, 326);
            groupPanel1.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupPanel1.Style.BackColorGradientAngle = 90;
            groupPanel1.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupPanel1.Style.BorderBottom = eStyleBorderType.Solid;
            groupPanel1.Style.BorderBottomWidth = 1;
            groupPanel1.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupPanel1.Style.BorderLeft = eStyleBorderType.Solid;
            groupPanel1.Style.BorderLeftWidth = 1;
            groupPanel1.Style.BorderRight = eStyleBorderType.Solid;
            groupPanel1.Style.BorderRightWidth = 1;
            groupPanel1.Style.BorderTop = eStyleBorderType.Solid;
            groupPanel1.Style.BorderTopWidth = 1;
            groupPanel1.Style.CornerDiameter = 4;
            groupPanel1.Style.CornerType = eCornerType.Rounded;
            groupPanel1.Style.TextAlignment = eStyleTextAlignment.Center;
            groupPanel1.Style.TextColorSchemePart = eColorSchemePart.ItemText;
            groupPanel1.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupPanel1.StyleMouseDown.CornerType = eCornerType.Square;
            groupPanel1.StyleMouseOver.CornerType = eCornerType.Square;
            groupPanel1.TabIndex = 12;
            specCharsPanel.AutoScroll = true;
            specCharsPanel.BackgroundStyle.Class = "ItemPanelBackground";
            specCharsPanel.BackgroundStyle.CornerType = eCornerType.Square;
            specCharsPanel.ContainerControlProcessDialogKey = true;
            specCharsPanel.Dock = DockStyle.Fill;
            specCharsPanel.Items.AddRange(new BaseItem[1]
            {
      charItemContainer
            });
            specCharsPanel.LayoutOrientation = eOrientation.Vertical;
            specCharsPanel.Location = new Point(206, 0);
            specCharsPanel.Name = "spechars_panel";
            specCharsPanel.Size = new Size(442, 320);
            specCharsPanel.Style = eDotNetBarStyle.VS2005;
            specCharsPanel.TabIndex = 2;
            specCharsPanel.Text = "itemPanel2";
            charItemContainer.BackgroundStyle.CornerType = eCornerType.Square;
            charItemContainer.MultiLine = true;
            charItemContainer.Name = "tsc";
            charItemContainer.TitleStyle.CornerType = eCornerType.Square;
            expandableSplitter1.BackColor2 = Color.FromArgb(101, 147, 207);
            expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            expandableSplitter1.ExpandFillColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.CheckBoxText;
            expandableSplitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.CheckBoxText;
            expandableSplitter1.GripLightColor = Color.FromArgb(227, 239, 255);
            expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarDockedBorder;
            expandableSplitter1.HotBackColor = Color.FromArgb(252, 151, 61);
            expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 184, 94);
            expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            expandableSplitter1.HotExpandFillColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.CheckBoxText;
            expandableSplitter1.HotGripDarkColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotGripLightColor = Color.FromArgb(227, 239, 255);
            expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarDockedBorder;
            expandableSplitter1.Location = new Point(200, 0);
            expandableSplitter1.Name = "expandableSplitter1";
            expandableSplitter1.Size = new Size(6, 320);
            expandableSplitter1.Style = eSplitterStyle.Office2007;
            expandableSplitter1.TabIndex = 1;
            expandableSplitter1.TabStop = false;
            charsPanel.AutoScroll = true;
            charsPanel.BackColor = Color.White;
            charsPanel.BackgroundStyle.CornerType = eCornerType.Square;
            charsPanel.ContainerControlProcessDialogKey = true;
            charsPanel.Dock = DockStyle.Left;
            charsPanel.Font = new Font("楷体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            charsPanel.LayoutOrientation = eOrientation.Vertical;
            charsPanel.Location = new Point(0, 0);
            charsPanel.Name = "chars_panel";
            charsPanel.Size = new Size(200, 320);
            charsPanel.Style = eDotNetBarStyle.VS2005;
            charsPanel.TabIndex = 0;
            charsPanel.Text = "itemPanel1";
            groupPanel2.CanvasColor = SystemColors.Control;
            groupPanel2.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupPanel2.Controls.Add(btnCancel);
            groupPanel2.Controls.Add(btnOk);
            groupPanel2.Controls.Add(label2);
            groupPanel2.Controls.Add(txtInput);
            groupPanel2.Dock = DockStyle.Bottom;
            groupPanel2.Location = new Point(0, 365);
            groupPanel2.Name = "groupPanel2";
            groupPanel2.Size = new Size(654, 45);
            groupPanel2.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupPanel2.Style.BackColorGradientAngle = 90;
            groupPanel2.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupPanel2.Style.BorderBottom = eStyleBorderType.Solid;
            groupPanel2.Style.BorderBottomWidth = 1;
            groupPanel2.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupPanel2.Style.BorderLeft = eStyleBorderType.Solid;
            groupPanel2.Style.BorderLeftWidth = 1;
            groupPanel2.Style.BorderRight = eStyleBorderType.Solid;
            groupPanel2.Style.BorderRightWidth = 1;
            groupPanel2.Style.BorderTop = eStyleBorderType.Solid;
            groupPanel2.Style.BorderTopWidth = 1;
            groupPanel2.Style.CornerDiameter = 4;
            groupPanel2.Style.CornerType = eCornerType.Rounded;
            groupPanel2.Style.TextAlignment = eStyleTextAlignment.Center;
            groupPanel2.Style.TextColorSchemePart = eColorSchemePart.ItemText;
            groupPanel2.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupPanel2.StyleMouseDown.CornerType = eCornerType.Square;
            groupPanel2.StyleMouseOver.CornerType = eCornerType.Square;
            groupPanel2.TabIndex = 13;
            btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnCancel.ColorTable = eButtonColor.Office2007WithBackground;
            btnCancel.Location = new Point(562, 10);
            btnCancel.Name = "btn_cancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.Style = eDotNetBarStyle.Metro;
            btnCancel.TabIndex = 11;
            btnCancel.Text = "取消";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnOk.ColorTable = eButtonColor.Office2007WithBackground;
            btnOk.Location = new Point(478, 11);
            btnOk.Name = "btn_ok";
            btnOk.Size = new Size(75, 23);
            btnOk.Style = eDotNetBarStyle.Metro;
            btnOk.TabIndex = 10;
            btnOk.Text = "确定";
            btnOk.Click += new EventHandler(btnOk_Click);
            btnGetFilePath.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnGetFilePath.ColorTable = eButtonColor.Office2007WithBackground;
            btnGetFilePath.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnGetFilePath.Location = new Point(537, 8);
            btnGetFilePath.Name = "btnGetFilePath";
            btnGetFilePath.Size = new Size(105, 23);
            btnGetFilePath.Style = eDotNetBarStyle.Metro;
            btnGetFilePath.TabIndex = 12;
            btnGetFilePath.Text = "打开配置文件";
            btnGetFilePath.Click += new EventHandler(btnGetFilePath_Click);
            ClientSize = new Size(654, 410);
            Controls.Add(groupPanel2);
            Controls.Add(groupPanel1);
            Controls.Add(panelEx1);
            DoubleBuffered = true;
            Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputSpecialCharForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "特殊字符录入";
            Load += new EventHandler(InsertSpecialCharForm_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(InsertSpecialCharForm_KeyDown);
            panelEx1.ResumeLayout(false);
            groupPanel1.ResumeLayout(false);
            groupPanel2.ResumeLayout(false);
            groupPanel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
