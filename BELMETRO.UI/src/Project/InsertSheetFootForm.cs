/*
 * Asks for one line of caption text and hands it, trimmed, to the subscriber of insertSheetFoot,
 * wrapped as the only entry of a string array in NewSheetEvenArgs. Typing Return or Space in the
 * form acts as the OK button, and Escape acts as Cancel.
 */
using System;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    public partial class InsertSheetFootForm : StandardForm
    {
        public InsertSheetFootForm()
        {
            InitializeComponent();
        }

        private void InsertSheetFootForm_Load(object sender, EventArgs e)
        {
        }

        

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Text that is only whitespace is rejected, because it trims to empty. With no
            // subscriber, OK does nothing and the form stays open.
            if (string.IsNullOrEmpty(txtSheetFootName.Text.Trim()))
            {
                TBMessage.Waring(@"您没有输入任何图签文字.");
                return;
            }
            if (insertSheetFoot != null)
            {
                string[] st = new[] {txtSheetFootName.Text.Trim()};
                NewSheetEvenArgs arg = new NewSheetEvenArgs(st, null, false, false);
                insertSheetFoot(arg);
                // Setting DialogResult closes the form when it was opened with ShowDialog.
                DialogResult = DialogResult.OK;
            }
        }

        private void InsertSheetFootForm_Shown(object sender, EventArgs e)
        {
            txtSheetFootName.SelectAll();
            txtSheetFootName.Focus();
        }

        private void InsertSheetFootForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space) btnOk_Click(this, e);
            if (e.KeyCode == Keys.Escape) btnCancel_Click(this, e);
        }
    }
}
