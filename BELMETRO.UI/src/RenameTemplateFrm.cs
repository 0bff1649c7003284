/*
 * Dialog that renames a TX_TemplateFile passed in by the caller. On load the text box shows the
 * current name with its text selected. OK writes the box's text straight into that same object's
 * Name and sets DialogResult to OK, which closes a modal form. Cancel sets Cancel and leaves the
 * name as it was, and Escape closes the form.
 */
using System;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;
using System.ComponentModel;
using System.Drawing;

namespace BELMETRO.UI
{
    /// <summary>
    /// 重命名模板窗口
    /// </summary>
    public class RenameTemplateFrm : StandardForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtCurrentProjectName = new System.Windows.Forms.TextBox();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(277, 82);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(196, 82);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtCurrentProjectName
            // 
            this.txtCurrentProjectName.Location = new System.Drawing.Point(14, 36);
            this.txtCurrentProjectName.Name = "txtCurrentProjectName";
            this.txtCurrentProjectName.Size = new System.Drawing.Size(338, 21);
            this.txtCurrentProjectName.TabIndex = 5;
            // 
            // lblProjectName
            // 
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Location = new System.Drawing.Point(12, 19);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(233, 12);
            this.lblProjectName.TabIndex = 4;
            this.lblProjectName.Text = "请输入新的工程名称：";
            // 
            // RenameProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 122);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtCurrentProjectName);
            this.Controls.Add(this.lblProjectName);
            this.Name = "RenameProjectForm";
            this.Text = "重命名工程";
            this.Load += new System.EventHandler(this.RenameProjectForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RenameProjectForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtCurrentProjectName;
        private Label lblProjectName;
        /// <summary>
        /// The caller's own object is kept rather than a copy, so the caller sees the new Name once
        /// OK is pressed.
        /// </summary>
        public TX_TemplateFile templateFile;
        /// <summary>
        /// 实例化
        /// </summary>
        public RenameTemplateFrm(TX_TemplateFile tf)
        {
            //数据绑定vsersion
            FileHelper.ReInitialize();

            this.templateFile = tf;

            InitializeComponent();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtCurrentProjectName.Text;

            // The text is stored as typed, with no trimming or checks.
            templateFile.Name = name;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void RenameProjectForm_Load(object sender, EventArgs e)
        {
            this.txtCurrentProjectName.Text = templateFile.Name;
            txtCurrentProjectName.Focus();
            // Selecting all the text lets typing replace the old name at once.
            txtCurrentProjectName.SelectAll();
        }

        private void RenameProjectForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
