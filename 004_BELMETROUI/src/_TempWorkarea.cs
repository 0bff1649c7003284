// TEMPORARY (branch workarea): minimal declarations of what MainWorkAreaFrom uses of the forms and types
// that the helpers on branches `waforms` and `dialogs` are writing (and of MainForm). The lead replaces
// this file with the real ones at merge.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.UI.Event;

namespace BELMETRO.UI
{
    public partial class MainForm : Form
    {
    }

    // waforms
    public delegate void dAssessmentAddSheet(string ver, object param, object template, string name);

    public delegate void CallBackForm(string ver, object param, object template, string name);

    // dialogs
    public enum ReplaceType { Selected, Current, AllSheets, CurrentProject, CurrentProjectAllFile, All }

    public class ReplaceEventArgs : EventArgs
    {
        public ReplaceType ReplaceType { get; set; }
        public string FindContent { get; set; }
        public string ReplaceContent { get; set; }
        public int FindType { get; set; }
        public bool IsMatch { get; set; }
        public bool IsCellMatch { get; set; }
        public bool IsReadonlyMatch { get; set; }
        public List<TX_ProjectFile> SearchFiles { get; set; }
        public int OrderIndex { get; set; }
    }

    public class NewSheetEvenArgs : EventArgs
    {
        public NewSheetEvenArgs(string[] sheetsName, TX_ProjectFile projectFile, bool isModify, bool isAutoFill)
        {
            SheetsName = sheetsName;
            ProjectFile = projectFile;
            IsModify = isModify;
            IsAutoFill = isAutoFill;
        }

        public string[] SheetsName { get; }
        public TX_ProjectFile ProjectFile { get; }
        public bool IsModify { get; }
        public bool IsAutoFill { get; }
        public TX_TemplateFile PerpareFile { get; set; }
        public int SheetIndex { get; set; }
        public string FileName { get; set; }
        public TreeNode treenode { get; set; }
    }

    public class BatchPrintForm : Form
    {
        public BatchPrintForm(List<TX_ProjectFile> fileList) { }
    }

    public class ReportFileSetFrm : Form
    {
        public ReportFileSetFrm(List<TX_TemplateFile> tfs) { }
        public event ReportFileHandler ReportFileSelect;
    }

    public class RenameTemplateFrm : Form
    {
        public TX_TemplateFile templateFile;
        public RenameTemplateFrm(TX_TemplateFile tf) { templateFile = tf; }
    }

    public class DownLoadProgress : Form
    {
        public DownLoadProgress(string URL, string filePath, string filename) { }
    }
}

namespace BELMETRO.UI.Project
{
    // waforms
    public class NewSheetFile : Form
    {
        public NewSheetFile() { }
        public NewSheetFile(TX_ProjectFile file) { }
        public string sheetName;
        public event NewSheetHandler appendSheets;
        public event NewSheetHandler AddNewSheet;
    }

    public class ProgressDialog : Form
    {
        public Label l1 = new Label();
        public ProgressBar progressTest = new ProgressBar();
        public RichTextBox WarningTitle1 = new RichTextBox();
        public Button btn_OK = new Button();
        public Button btn_Cancel = new Button();
        public void UpdateProgress(int value) { }
    }

    public class dialogWidth : Form
    {
        public ComboBox comboBox1 = new ComboBox();
        public TextBox textBox1 = new TextBox();
        public dialogWidth(int pixel, int mm) { }
    }

    public class dialogPaste : Form
    {
        public RadioButton radioButtonAll = new RadioButton(), radioButtonFormula = new RadioButton(), radioButtonText = new RadioButton();
        public CheckBox checkBoxJumpBlank = new CheckBox(), checkBoxSameSize = new CheckBox();
    }

    public class dialogSheetLabel : Form
    {
        public TextBox textBox1 = new TextBox();
    }

    public class dialogSheetProtect : Form
    {
        public TextBox textBox1 = new TextBox(), textBox2 = new TextBox();
    }

    public class dialogSheetUnProtect : Form
    {
        public TextBox textBox1 = new TextBox();
    }

    public class dialogSheetInsert : Form
    {
        public RadioButton radioButtonBlank = new RadioButton(), radioButtonCurrent = new RadioButton(), radioButtonFile = new RadioButton();
        public NumericUpDown numericUpDown1 = new NumericUpDown();
        public string m_strFileName;
    }

    public class dialogSheetDelete : Form
    {
        public NumericUpDown numericUpDown1 = new NumericUpDown(), numericUpDown2 = new NumericUpDown();
    }

    public class dialogNote : Form
    {
        public RichTextBox richTextBox1 = new RichTextBox();
        public Label label1 = new Label();
    }

    public class InsertImageForm : Form
    {
        public event InsertImageHandler InsertImageProcess;
    }

    public class InsertSignForm : Form
    {
        public string SelectFile() => null;
        public string UserName() => null;
        public string Password() => null;
    }

    public class ProjectLinkForm : Form
    {
        public ProjectLinkForm(TX_ProjectBasicInfo basicInfo, string position, TX_ProjectFile file) { }
        public event BasicInfoEventHandler LocateBasicInfo;
        public event UpdateBasicInfoEventHandler UpdateBasicInfo;
        public event UpdateBasicInfoEventHandler UpdateAllBasicInfo;
    }

    public class DateTimePickFrm : Form
    {
        public DateTimePickFrm(string position) { }
        public event BasicInfoEventHandler LocateBasicInfo;
    }

    public class FilePropertyForm : Form
    {
        public event NewSheetHandler UpdateSheet;
    }

    public class TemplateFilePropertyFrm : Form
    {
    }

    public class RenameForm : Form
    {
        public RenameForm(TX_ProjectFile file) { }
        public event NewSheetHandler RenameSheet;
        public event NewSheetHandler CopyProjectSheet;
    }

    public class ContentSetFrm : Form
    {
        public ContentSetFrm(TX_ProjectBasicInfo basicInfo, TX_ProjectFileDetail detail) { }
        public event BasicInfoEventHandler LocateBasicInfo;
    }

    public class MultiContentSetFrm : Form
    {
        public MultiContentSetFrm(TX_ProjectBasicInfo basicInfo, TX_ProjectFileDetail detail) { }
        public event BasicInfoEventHandler LocateBasicInfo;
    }

    public class CADControlFrm : Form
    {
        public Rectangle SelectRectanle { get; set; }
        public event InsertImageHandler InsertImageProcess;
    }

    public class SysInfoForm : Form
    {
        public SysInfoForm() { }
        public SysInfoForm(TX_ProjectFile file, string position) { }
        public event UpdateBasicInfoEventHandler UpdateSysInfo;
    }

    public class CommentInfoFrm : Form
    {
        public CommentInfoFrm() { }
        public CommentInfoFrm(TX_ProjectFile file, string position) { }
        public event UpdateBasicInfoEventHandler UpdateSysInfo;
        public event ProjectEventHandler UpdateAllBasicInfo;
    }

    public class ReviewsInfoFrm : Form
    {
        public ReviewsInfoFrm() { }
        public ReviewsInfoFrm(TX_ProjectFile file, string position) { }
        public event UpdateBasicInfoEventHandler UpdateSysInfo;
    }

    // dialogs
    public class AutoFillConfigFrm : Form
    {
        public enum SelectType { CurrentCells }

        public class AutoFillCfg
        {
            public SelectType SelectType { get; set; }
            public string ImagePath { get; set; }
            public decimal PercentValue { get; set; }
        }

        public event AutoFillEventHandler LoadAutoFillConfig;
    }

    public class InputAutoFillParam : Form
    {
        public class AutoFillParams
        {
            public string Key { get; set; }
            public string Value { get; set; }
            public List<string> Position { get; set; }
            public string MaxValue { get; set; }
            public string MinValue { get; set; }
            public string MainKey { get; set; }
            public List<string> CellArea { get; set; }
            public string ParasArea { get; set; }
        }

        public InputAutoFillParam(List<AutoFillParams> fParams) { }
        public event UpdateAutoParamsEventHandler UpdateParams;
    }

    public class ProjectInfoSetForm : Form
    {
        public ProjectInfoSetForm() { }
        public ProjectInfoSetForm(TX_ProjectBasicInfo pbi, string position) { }
        public event BasicInfoEventHandler LocateBasicInfo;
        public event ProjectEventHandler UpdateAllBasicInfo;
    }

    public class CommonInfoFrm : Form
    {
        public CommonInfoFrm() { }
        public CommonInfoFrm(TX_ProjectFile pf, string position) { }
        public event ProjectEventHandler UpdateAllBasicInfo;
        public event UpdateBasicInfoEventHandler UpdateSysInfo;
    }

    public class ArticleInfoFrm : Form
    {
    }

    public class dialogHeight : Form
    {
        public ComboBox comboBox1 = new ComboBox();
        public TextBox textBox1 = new TextBox();
        public dialogHeight(int pixel, int mm) { }
    }

    public class dialogSheetSize : Form
    {
        public NumericUpDown numericUpDownCol = new NumericUpDown(), numericUpDownRow = new NumericUpDown();
    }
}

namespace CaptureImageTool
{
    using BELMETRO.UI;

    // waforms
    public class CaptureImageFrm : Form
    {
        public Rectangle SelectRectanle { get; set; }
        public event InsertImageHandler InsertImageProcess;
        public event ProjectEventHandler GetSelectRectangle;
    }
}
