/*
 * Shows a dialog that collects three things: a report type from a combo box, an export mode from
 * three radio buttons, and an output folder that starts as the desktop. On export it packs these
 * into a DataReportEventArgs, raises DataReportHandler and closes with DialogResult.OK. The report
 * type comes from the combo box position, so the item order in InitializeComponent must match the
 * switch in exportExcelBtn_Click. Cancel closes the form without raising anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI.Event;

namespace BELMETRO.UI
{
    /// <summary>
    /// Export file frm
    /// </summary>
    public class ExportDirFrm : StandardForm
    {
        private IContainer components = null;
        private Label lblReportType;
        /// <summary>
        /// Items are listed in the same order as the switch cases 0 to 4 in exportExcelBtn_Click.
        /// </summary>
        private ComboBox cbx;
        private Label lblExportType;
        private RadioButton rBtnSimple;
        private RadioButton rBtnFinance;
        private RadioButton rBtnDetail;
        private Label lblDir;
        private TextBox txtSelDir;
        private Button pickerBtn;
        private Button exportExcelBtn;
        private DevComponents.DotNetBar.Controls.Line line1;
        private Button cancelBtn;

        /// <summary>
        /// Data Report handler event
        /// </summary>
        public event DataReportHandler DataReportHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportDirFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportDirFrm_Load(object sender, EventArgs e)
        {
            // Selecting index 0 keeps the switch from seeing -1, which would leave reportType at
            // default(ReportType).
            if (cbx.Items.Count != 0) cbx.SelectedIndex = 0;

            // The desktop is the starting output folder, and txtSelDir is read-only, so afterwards
            // only pickerBtn can change it.
            var appDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

            this.txtSelDir.Text = appDir;
        }

        /// <summary>
        /// Button 'Cancel'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelBtn_Click(object sender, EventArgs e)
        {this.Close();
        }

        /// <summary>
        /// Export button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportExcelBtn_Click(object sender, EventArgs e)
        {
            // With no subscriber the click returns before DialogResult is set, so the dialog stays
            // open.
            if (DataReportHandler == null) return;
            ReportType reportType = default(ReportType);
            // The mapping goes by position, e.g. index 2 gives FBTZ; reordering cbx.Items means
            // reordering these cases.
            switch (cbx.SelectedIndex)
            {
                case 0:
                    reportType = ReportType.ZBMX;
                    break;
                case 1:
                    reportType = ReportType.TBMX;
                    break;
                case 2:
                    reportType = ReportType.FBTZ;
                    break;
                case 3:
                    reportType = ReportType.GCJS;
                    break;
                case 4:
                    reportType = ReportType.HGB;
                    break;
                default:
                    break;
            }
            // The three radio buttons share the form's control collection, so at most one is
            // checked and the handler runs once. rBtnFinance starts checked.
            if (rBtnSimple.Checked)
            {
                DataReportEventArgs args = new DataReportEventArgs(reportType, ExportType.NoSubject, this.txtSelDir.Text);
                DataReportHandler(args);
            }
            if (rBtnFinance.Checked)
            {
                DataReportEventArgs args = new DataReportEventArgs(reportType, ExportType.Accounting, this.txtSelDir.Text);
                DataReportHandler(args);
            }
            if (rBtnDetail.Checked)
            {
                DataReportEventArgs args = new DataReportEventArgs(reportType, ExportType.Complex, this.txtSelDir.Text);
                DataReportHandler(args);
            }
            // Setting DialogResult on a modal form closes it, and this happens only after the
            // handler has returned.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Picker button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pickerBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // If the folder dialog is cancelled, the previously shown path is kept.
            if (dlg.ShowDialog() == DialogResult.OK)
            this.txtSelDir.Text = dlg.SelectedPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDirFrm));
            this.lblReportType = new Label();
            this.cbx = new ComboBox();
            this.lblExportType = new Label();
            this.rBtnSimple = new RadioButton();
            this.rBtnFinance = new RadioButton();
            this.rBtnDetail = new RadioButton();
            this.lblDir = new Label();
            this.txtSelDir = new TextBox();
            this.pickerBtn = new Button();
            this.exportExcelBtn = new Button();
            this.line1 = new DevComponents.DotNetBar.Controls.Line();
            this.cancelBtn = new Button();
            this.SuspendLayout();
            // 
            // lblReportType
            // 
            this.lblReportType.AutoSize = true;
            this.lblReportType.Location = new Point(31, 34);
            this.lblReportType.Name = "lblReportType";
            this.lblReportType.Size = new Size(59, 17);
            this.lblReportType.TabIndex = 0;
            this.lblReportType.Text = "报表类型";
            // 
            // cbx
            // 
            this.cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx.FormattingEnabled = true;
            this.cbx.Items.AddRange(new object[] {
            "ZBMX",
            "TBMX",
            "FBTZ",
            "GCJS",
            "HGB"});
            this.cbx.Location = new Point(94, 31);
            this.cbx.Name = "cbx";
            this.cbx.Size = new Size(213, 25);
            this.cbx.TabIndex = 1;
            // 
            // lblExportType
            // 
            this.lblExportType.AutoSize = true;
            this.lblExportType.Location = new Point(31, 69);
            this.lblExportType.Name = "lblExportType";
            this.lblExportType.Size = new Size(59, 17);
            this.lblExportType.TabIndex = 2;
            this.lblExportType.Text = "输出方式";
            // 
            // rBtnSimple
            // 
            this.rBtnSimple.AutoSize = true;
            this.rBtnSimple.Location = new Point(94, 67);
            this.rBtnSimple.Name = "rBtnSimple";
            this.rBtnSimple.Size = new Size(86, 21);
            this.rBtnSimple.TabIndex = 3;
            this.rBtnSimple.Text = "不含科目";
            this.rBtnSimple.UseVisualStyleBackColor = true;
            // 
            // rBtnFinance
            // 
            this.rBtnFinance.AutoSize = true;
            this.rBtnFinance.Checked = true;
            this.rBtnFinance.Location = new Point(94, 89);
            this.rBtnFinance.Name = "rBtnFinance";
            this.rBtnFinance.Size = new Size(134, 21);
            this.rBtnFinance.TabIndex = 4;
            this.rBtnFinance.TabStop = true;
            this.rBtnFinance.Text = "按财务会计科目";
            this.rBtnFinance.UseVisualStyleBackColor = true;
            // 
            // rBtnDetail
            // 
            this.rBtnDetail.AutoSize = true;
            this.rBtnDetail.Location = new Point(94, 111);
            this.rBtnDetail.Name = "rBtnDetail";
            this.rBtnDetail.Size = new Size(110, 21);
            this.rBtnDetail.TabIndex = 5;
            this.rBtnDetail.Text = "综合";
            this.rBtnDetail.UseVisualStyleBackColor = true;
            // 
            // lblDir
            // 
            this.lblDir.AutoSize = true;
            this.lblDir.Location = new Point(32, 161);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new Size(59, 17);
            this.lblDir.TabIndex = 6;
            this.lblDir.Text = "输出目录";
            // 
            // txtSelDir
            // 
            this.txtSelDir.Location = new Point(94, 159);
            this.txtSelDir.Name = "txtSelDir";
            this.txtSelDir.ReadOnly = true;
            this.txtSelDir.Size = new Size(213, 23);
            this.txtSelDir.TabIndex = 7;
            // 
            // pickerBtn
            // 
            this.pickerBtn.Location = new Point(313, 158);
            this.pickerBtn.Name = "pickerBtn";
            this.pickerBtn.Size = new Size(26, 23);
            this.pickerBtn.TabIndex = 8;
            this.pickerBtn.Text = "...";
            this.pickerBtn.UseVisualStyleBackColor = true;
            this.pickerBtn.Click += new EventHandler(this.pickerBtn_Click);
            // 
            // exportExcelBtn
            // 
            this.exportExcelBtn.Location = new Point(82, 214);
            this.exportExcelBtn.Name = "exportExcelBtn";
            this.exportExcelBtn.Size = new Size(75, 23);
            this.exportExcelBtn.TabIndex = 9;
            this.exportExcelBtn.Text = "导出";
            this.exportExcelBtn.UseVisualStyleBackColor = true;
            this.exportExcelBtn.Click += new EventHandler(this.exportExcelBtn_Click);
            // 
            // line1
            // 
            this.line1.ForeColor = Color.Silver;
            this.line1.Location = new Point(-3, 185);
            this.line1.Name = "line1";
            this.line1.Size = new Size(384, 23);
            this.line1.TabIndex = 10;
            this.line1.Text = "line1";
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new Point(207, 214);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(75, 23);
            this.cancelBtn.TabIndex = 11;
            this.cancelBtn.Text = "取消";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new EventHandler(this.cancelBtn_Click);
            // 
            // ExportDirFrm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(379, 251);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.exportExcelBtn);
            this.Controls.Add(this.pickerBtn);
            this.Controls.Add(this.txtSelDir);
            this.Controls.Add(this.lblDir);
            this.Controls.Add(this.rBtnDetail);
            this.Controls.Add(this.rBtnFinance);
            this.Controls.Add(this.rBtnSimple);
            this.Controls.Add(this.lblExportType);
            this.Controls.Add(this.cbx);
            this.Controls.Add(this.lblReportType);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportDirFrm";
            this.ShowIcon = true;
            this.Text = "导出";
            this.Load += new EventHandler(this.ExportDirFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
