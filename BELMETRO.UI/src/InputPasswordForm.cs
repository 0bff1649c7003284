/*
 * Modal dialog that compares the typed password, trimmed, with the Password of the project passed
 * to the constructor. It closes with OK only on an exact match. The caller sets FrmLeft and FrmTop
 * before showing it, and the Load handler then moves the window there and fills in the project
 * name. Pressing Enter in the text box runs the same check as the confirm button.
 */
using System;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.DBUtility;


namespace BELMETRO.UI
{
    public partial class InputPasswordForm : Form
    {
        private readonly TX_ProjectDetail projectModel = new TX_ProjectDetail();
        private readonly BELMETRO.BLL.TX_ProjectDetail projectBll = new BELMETRO.BLL.TX_ProjectDetail();
        private int frmLeftValue;
        private int frmTopValut;


        public int FrmTop
        {
            get
            {
                return frmTopValut;
            }
            set
            {
                frmTopValut = value;
            }
        }


        public int FrmLeft
        {
            get
            {
                return frmLeftValue;
            }
            set
            {
                frmLeftValue = value;
            }
        }


        /// <summary>
        /// The passed project replaces the field's default instance, and the confirm and Load
        /// handlers read its Password and ProjectName.
        /// </summary>
        public InputPasswordForm(TX_ProjectDetail project)
        {
            InitializeComponent();

            projectModel = project;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonCofirm_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input shows a prompt and leaves DialogResult unset, so the
            // dialog stays open for another try.
            if (string.IsNullOrEmpty(txtpassword.Text.Trim()))
            {
                TBMessage.Show("请输入工程密码！", "提示");
                return;
            }

            // A mismatch shows an error and closes the dialog with Cancel, so each showing allows
            // one attempt.
            if (projectModel.Password != txtpassword.Text.Trim())
            {
                TBMessage.Show("工程密码错误！", "提示");
                DialogResult = DialogResult.Cancel;
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void InputPasswordForm_Load(object sender, EventArgs e)
        {
            // Both values are 0 if the caller never set them.
            this.Top = frmTopValut;
            this.Left = frmLeftValue;
            this.lblworkname.Text = projectModel.ProjectName;
        }

        private void txtpassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)//Enter键确定
            {
                buttonCofirm_Click(this, e);
            }
        }
    }
}
