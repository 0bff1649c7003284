using BELMETRO.UI;
namespace BELMETRO.UI.Project
{
    public partial class InsertSheetFootForm : StandardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtSheetFootName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.btnCancel.Location = new System.Drawing.Point(113, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消(&E)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.btnOk.Location = new System.Drawing.Point(32, 92);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

            this.txtSheetFootName.Location = new System.Drawing.Point(30, 46);
            this.txtSheetFootName.Name = "txtSheetFootName";
            this.txtSheetFootName.Size = new System.Drawing.Size(158, 23);
            this.txtSheetFootName.TabIndex = 0;

            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                                                       System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(27, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "请输入图签文字:";

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(236, 136);
            this.Controls.Add(this.txtSheetFootName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                                                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "InsertSheetFootForm";
            this.Text = "设置图签文字";
            this.Load += new System.EventHandler(this.InsertSheetFootForm_Load);
            this.Shown += new System.EventHandler(this.InsertSheetFootForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InsertSheetFootForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public event NewSheetHandler insertSheetFoot;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtSheetFootName;
        private System.Windows.Forms.Label label1;
    }
}
