/*
 * Shows the program's settings in a dialog and writes the user's changes back. The constructor
 * fetches the current settings record and the Load handler copies its flags and backup interval
 * into the controls. The OK handler copies the controls back into the same record before saving
 * it. Cancel changes nothing, so the record stays as loaded.
 */
using BELMETRO.BLL;
using BELMETRO.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    /// <summary>
    /// Settings dialog: it edits the mainInfo record and, on OK, saves it through the BLL and
    /// passes it to CurrentState.SetProjectSetting.
    /// </summary>
    public class AppConfigForm : StandardForm
    {
        /// <summary>
        /// Used only by the OK handler, to save the edited record.
        /// </summary>
        private readonly BELMETRO.BLL.TX_MainInfo mainInfoBll;

        /// <summary>
        /// Load reads this one record and OK writes to it, so both handlers work on the same
        /// object.
        /// </summary>
        private readonly BELMETRO.Model.TX_MainInfo mainInfo;

        private int frmLeft;

        private int frmTop;

        private IContainer components;

        private CheckBox chkShowWelcome;

        private CheckBox chkAutoBackup;

        private CheckBox chkAutoSaveFile;

        private NumericUpDown numBackupTime;

        private Label lblMinutes;

        private Button btnCancel;

        private Button btnOk;

        private CheckBox chkAutoFill;

        /// <summary>
        /// Load copies this value and FrmLeft onto the form's Top and Left, so set them before the
        /// form loads.
        /// </summary>
        public int FrmTop
        {
            get
            {
                return this.frmTop;
            }
            set
            {
                this.frmTop = value;
            }
        }

        public int FrmLeft
        {
            get
            {
                return this.frmLeft;
            }
            set
            {
                this.frmLeft = value;
            }
        }

        public AppConfigForm()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.mainInfoBll = new BELMETRO.BLL.TX_MainInfo();
            this.mainInfo = new BELMETRO.Model.TX_MainInfo();
            this.InitializeComponent();
            // Replaces the blank record created above with the one from CurrentState.GetProjectSetting, so the dialog
            // shows and edits that one.
            this.mainInfo = CurrentState.GetProjectSetting();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult closes the form. The controls' values are
            // dropped because nothing is copied into the record.
            base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.mainInfo.IsAutoBackup = this.chkAutoBackup.Checked;
            // The decimal value goes through its string form to an int. For example, 5m becomes
            // "5" and then 5.
            this.mainInfo.AutoBackupTime = Convert.ToInt32(this.numBackupTime.Value.ToString());
            this.mainInfo.IsAutoFill = this.chkAutoFill.Checked;
            this.mainInfo.IsShowWelcome = this.chkShowWelcome.Checked;
            this.mainInfo.IsAutoSaveFile = this.chkAutoSaveFile.Checked;
            // The record is saved first and then passed on. The dialog reports OK only if both
            // calls return without throwing.
            this.mainInfoBll.Update(this.mainInfo);
            CurrentState.SetProjectSetting(this.mainInfo);
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void AppConfigForm_Load(object sender, EventArgs e)
        {
            // The caller must set FrmTop and FrmLeft before showing the dialog. If they are never
            // set, the form opens at 0, 0.
            base.Top = this.frmTop;
            base.Left = this.frmLeft;
            this.chkAutoSaveFile.Checked = this.mainInfo.IsAutoSaveFile;
            this.chkAutoFill.Checked = this.mainInfo.IsAutoFill;
            this.chkShowWelcome.Checked = this.mainInfo.IsShowWelcome;
            this.chkAutoBackup.Checked = this.mainInfo.IsAutoBackup;
            // This throws ArgumentOutOfRangeException if the stored interval is outside
            // Minimum-Maximum, which is left at the default 0-100.
            this.numBackupTime.Value = (decimal)this.mainInfo.AutoBackupTime;
            // The interval can be edited only while auto-backup is checked.
            // chkAutoBackup_CheckedChanged keeps this in step afterwards.
            this.numBackupTime.Enabled = this.chkAutoBackup.Checked;
        }

        /// <summary>
        /// Wired to the auto-backup box, so the interval box turns on or off whenever that box is
        /// ticked or cleared.
        /// </summary>
        private void chkAutoBackup_CheckedChanged(object sender, EventArgs e)
        {
            this.numBackupTime.Enabled = this.chkAutoBackup.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting state of the controls: auto-fill and auto-save checked, an interval of
        /// 5, and the welcome and auto-save boxes disabled so the user can't change them. Load then
        /// overwrites the checked states and the interval from the record. This method also
        /// connects the Load, CheckedChanged and Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            if (k.dl.esn(2068))
            {
                this.chkShowWelcome = new CheckBox();
                this.chkAutoBackup = new CheckBox();
                this.chkAutoSaveFile = new CheckBox();
                this.numBackupTime = new NumericUpDown();
                this.lblMinutes = new Label();
                this.btnCancel = new Button();
                this.btnOk = new Button();
                this.chkAutoFill = new CheckBox();
                this.numBackupTime.BeginInit();
                base.SuspendLayout();
                this.chkShowWelcome.AutoSize = true;
                this.chkShowWelcome.Enabled = false;
                this.chkShowWelcome.Location = new Point(13, 113);
                this.chkShowWelcome.Name = k.dl.esp(26556);
                this.chkShowWelcome.Size = new Size(132, 16);
                this.chkShowWelcome.TabIndex = 0;
                this.chkShowWelcome.Text = k.dl.esp(26560);
                this.chkShowWelcome.UseVisualStyleBackColor = true;
                this.chkAutoBackup.AutoSize = true;
                this.chkAutoBackup.Location = new Point(13, 57);
                this.chkAutoBackup.Name = k.dl.esp(26564);
                this.chkAutoBackup.Size = new Size(102, 16);
                this.chkAutoBackup.TabIndex = 2;
                this.chkAutoBackup.Text = k.dl.esp(26568);
                this.chkAutoBackup.UseVisualStyleBackColor = true;
                this.chkAutoBackup.CheckedChanged += new EventHandler(this.chkAutoBackup_CheckedChanged);
                this.chkAutoSaveFile.AutoSize = true;
                this.chkAutoSaveFile.Checked = true;
                this.chkAutoSaveFile.CheckState = CheckState.Checked;
                this.chkAutoSaveFile.Enabled = false;
                this.chkAutoSaveFile.Location = new Point(13, 85);
                this.chkAutoSaveFile.Name = k.dl.esp(26572);
                this.chkAutoSaveFile.Size = new Size(222, 16);
                this.chkAutoSaveFile.TabIndex = 4;
                this.chkAutoSaveFile.Text = k.dl.esp(26576);
                this.chkAutoSaveFile.UseVisualStyleBackColor = true;
                this.numBackupTime.Location = new Point(118, 54);
                this.numBackupTime.Name = k.dl.esp(26580);
                this.numBackupTime.Size = new Size(59, 21);
                this.numBackupTime.TabIndex = 5;
                this.numBackupTime.Value = new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                });
                this.lblMinutes.AutoSize = true;
                this.lblMinutes.Location = new Point(190, 58);
                this.lblMinutes.Name = k.dl.esp(26584);
                this.lblMinutes.Size = new Size(29, 12);
                this.lblMinutes.TabIndex = 6;
                this.lblMinutes.Text = k.dl.esp(26588);
                this.btnCancel.Location = new Point(427, 237);
                this.btnCancel.Name = k.dl.esp(26592);
                this.btnCancel.Size = new Size(75, 23);
                this.btnCancel.TabIndex = 8;
                this.btnCancel.Text = k.dl.esp(26596);
                this.btnCancel.UseVisualStyleBackColor = true;
                this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
                this.btnOk.Location = new Point(346, 237);
                this.btnOk.Name = k.dl.esp(26600);
                this.btnOk.Size = new Size(75, 23);
                this.btnOk.TabIndex = 7;
                this.btnOk.Text = k.dl.esp(26604);
                this.btnOk.UseVisualStyleBackColor = true;
                this.btnOk.Click += new EventHandler(this.btnOk_Click);
                this.chkAutoFill.AutoSize = true;
                this.chkAutoFill.Checked = true;
                this.chkAutoFill.CheckState = CheckState.Checked;
                this.chkAutoFill.Location = new Point(13, 30);
                this.chkAutoFill.Name = k.dl.esp(26608);
                this.chkAutoFill.Size = new Size(168, 16);
                this.chkAutoFill.TabIndex = 1;
                this.chkAutoFill.Text = k.dl.esp(26612);
                this.chkAutoFill.UseVisualStyleBackColor = true;
                base.AutoScaleDimensions = new SizeF(6f, 12f);
                base.AutoScaleMode = AutoScaleMode.Font;
                base.ClientSize = new Size(514, 272);
                base.Controls.Add(this.btnCancel);
                base.Controls.Add(this.btnOk);
                base.Controls.Add(this.lblMinutes);
                base.Controls.Add(this.numBackupTime);
                base.Controls.Add(this.chkAutoSaveFile);
                base.Controls.Add(this.chkAutoBackup);
                base.Controls.Add(this.chkAutoFill);
                base.Controls.Add(this.chkShowWelcome);
                base.Name = k.dl.esp(26616);
                this.Text = k.dl.esp(26620);
                base.Load += new EventHandler(this.AppConfigForm_Load);
                this.numBackupTime.EndInit();
                base.ResumeLayout(false);
                base.PerformLayout();
            }
        }
    }

}
