/*
 * Collects one or more sheet names and raises them to listeners as a NewSheetEvenArgs. The
 * parameterless constructor keeps a multiline box, one name per line, and hides the template
 * controls. The project-file constructor switches to a single name, looks up that file's template
 * by TemplateFileId, and loads the template content into a temporary AxCell only to list its sheet
 * labels. On OK the trimmed names, the auto-fill choice, the template and the sheet index go to
 * whichever of appendSheets and AddNewSheet are subscribed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 新建表格: the names of the files to add (one a line, starting from sheetName) and whether to
    /// auto-fill them. Made with a project file, it adds one file from that file's template: it
    /// names the template (PerpareFile) and the template sheet chosen (SheetIndex).
    /// </summary>
    public class NewSheetFile : Form
    {
        private readonly TX_ProjectFile projectFile;

        private readonly TX_TemplateFile template;

        private TextBox txtNames;

        private CheckBox chkAutoFill;

        private ComboBox cmbSheet;

        private Label lblTemplate;

        private Label lblNames;

        private Button btnOk;

        public event NewSheetHandler appendSheets;

        public event NewSheetHandler AddNewSheet;

        public NewSheetFile()
        {
            InitializeComponent();
            // Without a project file there is no template to describe or sheet to choose.
            lblTemplate.Visible = cmbSheet.Visible = false;
        }

        public NewSheetFile(TX_ProjectFile projectFile)
        {
            this.projectFile = projectFile;
            InitializeComponent();
            txtNames.Multiline = false;
            lblNames.Text = "名称";
            // A null project file leaves the template null, so OK then skips the missing-template
            // check.
            if (projectFile == null)
                return;
            txtNames.Text = projectFile.Name;
            template = new BELMETRO.BLL.TX_TemplateFile().GetModel(projectFile.TemplateFileId);
            lblTemplate.Text = "模板：" + (template == null ? "无" : template.Name);
            if (template == null)
                return;
            // The AxCell is disposed when the block ends, and combo position i holds the label of
            // template sheet i.
            using (AxCELL50Lib.AxCell cell = new AxCELL50Lib.AxCell())
            {
                cell.ReadFromBuffer(template.Content);
                for (int i = 0; i < cell.GetTotalSheets(); i++)
                    cmbSheet.Items.Add(cell.GetSheetLabel(i));
            }
            if (cmbSheet.Items.Count > 0)
                cmbSheet.SelectedIndex = 0;
        }

        public string sheetName
        {
            get { return txtNames.Text; }
            set { txtNames.Text = value; }
        }

        private string[] Names()
        {
            // Blank and whitespace-only lines are skipped, so the lines " A ", "" and "B" give the
            // names "A" and "B".
            return txtNames.Lines.Select(n => n.Trim()).Where(n => n.Length > 0).ToArray();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string[] names = Names();
            if (names.Length == 0)
                return;
            // A project file whose template was not found cannot be copied, so the dialog stays
            // open after the warning.
            if (projectFile != null && template == null)
            {
                TBMessage.Waring("找不到该文件的模板，不能新建。");
                return;
            }
            // SheetIndex falls back to 0 when no sheet is selected (SelectedIndex -1), and
            // FileName is the first name even when several are given.
            NewSheetEvenArgs args = new NewSheetEvenArgs(names, projectFile, false, chkAutoFill.Checked)
            {
                PerpareFile = template,
                SheetIndex = Math.Max(0, cmbSheet.SelectedIndex),
                FileName = names[0]
            };
            // Both events get the same args object, appendSheets first.
            if (appendSheets != null)
                appendSheets(args);
            if (AddNewSheet != null)
                AddNewSheet(args);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblTemplate = new Label { Location = new Point(12, 10), Size = new Size(276, 16) };
            lblNames = new Label { Text = "名称（每行一个）", Location = new Point(12, 32), Size = new Size(276, 16) };
            txtNames = new TextBox { Name = "txtNames", Location = new Point(12, 52), Size = new Size(276, 90), Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            cmbSheet = new ComboBox { Name = "cmbSheet", Location = new Point(12, 150), Size = new Size(276, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            chkAutoFill = new CheckBox { Name = "chkAutoFill", Text = "自动填充", Location = new Point(12, 180), AutoSize = true };
            btnOk = new Button { Name = "btnOk", Text = "确定", Location = new Point(132, 208), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            txtNames.TextChanged += (sender, e) => btnOk.Enabled = Names().Length > 0;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(213, 208), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { lblTemplate, lblNames, txtNames, cmbSheet, chkAutoFill, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(300, 245);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "新建表格";
        }
    }
}
