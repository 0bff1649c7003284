using System.Windows.Forms;
using BELMETRO.UI;
namespace BELMETRO.UI
{
    public partial class ReplaceFrm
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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (ReplaceFrm));

            this.btnForward = new System.Windows.Forms.Button();
            this.btnBackward = new System.Windows.Forms.Button();
            this.btnAttributeChange = new System.Windows.Forms.Button();
            this.btnReferenceChange = new System.Windows.Forms.Button();
            this.btnUpdateProperty = new System.Windows.Forms.Button();
            this.btnSheetFootUpdate = new System.Windows.Forms.Button();
            this.txtProjectKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTableKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grbMatchType = new System.Windows.Forms.GroupBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rdbText = new System.Windows.Forms.RadioButton();
            this.rdbIsNull = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkTable = new System.Windows.Forms.CheckBox();
            this.chkFileName = new System.Windows.Forms.CheckBox();
            this.chkIsIncludeSHEET = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboObject = new System.Windows.Forms.ComboBox();
            this.grbMatchType.SuspendLayout();
            this.SuspendLayout();
            this.btnForward.Location = new System.Drawing.Point(289, 175);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(143, 26);
            this.btnForward.TabIndex = 19;
            this.btnForward.Text = "替换单元格属性(&P)";
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnUpdateProperty_Click);

            this.btnBackward.Location = new System.Drawing.Point(289, 143);
            this.btnBackward.Name = "btnBackward";
            this.btnBackward.Size = new System.Drawing.Size(143, 26);
            this.btnBackward.TabIndex = 18;
            this.btnBackward.Text = "图签区替换(&I)";
            this.btnBackward.UseVisualStyleBackColor = true;
            this.btnBackward.Click += new System.EventHandler(this.btnSheetFootUpdate_Click);

            this.btnAttributeChange.Location = new System.Drawing.Point(289, 79);
            this.btnAttributeChange.Name = "btnAttributeChange";
            this.btnAttributeChange.Size = new System.Drawing.Size(143, 26);
            this.btnAttributeChange.TabIndex = 17;
            this.btnAttributeChange.Text = "属性替换(&B)";
            this.btnAttributeChange.UseVisualStyleBackColor = true;
            this.btnAttributeChange.Click += new System.EventHandler(this.btnAttributeChange_Click);

            this.btnReferenceChange.Location = new System.Drawing.Point(289, 111);
            this.btnReferenceChange.Name = "btnReferenceChange";
            this.btnReferenceChange.Size = new System.Drawing.Size(143, 26);
            this.btnReferenceChange.TabIndex = 16;
            this.btnReferenceChange.Text = "外部参照链接替换(&A)";
            this.btnReferenceChange.UseVisualStyleBackColor = true;
            this.btnReferenceChange.Click += new System.EventHandler(this.btnReferenceChange_Click);

            this.btnUpdateProperty.Location = new System.Drawing.Point(289, 47);
            this.btnUpdateProperty.Name = "btnUpdateProperty";
            this.btnUpdateProperty.Size = new System.Drawing.Size(143, 26);
            this.btnUpdateProperty.TabIndex = 15;
            this.btnUpdateProperty.Text = "表格标题替换(&H)";
            this.btnUpdateProperty.UseVisualStyleBackColor = true;
            this.btnUpdateProperty.Click += new System.EventHandler(this.btnBackward_Click);

            this.btnSheetFootUpdate.Location = new System.Drawing.Point(289, 15);
            this.btnSheetFootUpdate.Name = "btnSheetFootUpdate";
            this.btnSheetFootUpdate.Size = new System.Drawing.Size(143, 26);
            this.btnSheetFootUpdate.TabIndex = 14;
            this.btnSheetFootUpdate.Text = "表格文件替换(&F)";
            this.btnSheetFootUpdate.UseVisualStyleBackColor = true;
            this.btnSheetFootUpdate.Click += new System.EventHandler(this.btnForward_Click);

            this.txtProjectKey.Location = new System.Drawing.Point(75, 69);
            this.txtProjectKey.Name = "txtProjectKey";
            this.txtProjectKey.Size = new System.Drawing.Size(191, 23);
            this.txtProjectKey.TabIndex = 13;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "被替换";

            this.txtTableKey.Location = new System.Drawing.Point(75, 40);
            this.txtTableKey.Name = "txtTableKey";
            this.txtTableKey.Size = new System.Drawing.Size(191, 23);
            this.txtTableKey.TabIndex = 11;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 17);
            this.label2.TabIndex = 10;
            this.label2.Text = "当前标题";

            this.grbMatchType.Controls.Add(this.txtTo);
            this.grbMatchType.Controls.Add(this.label5);
            this.grbMatchType.Controls.Add(this.txtFrom);
            this.grbMatchType.Controls.Add(this.label4);
            this.grbMatchType.Controls.Add(this.rdbText);
            this.grbMatchType.Controls.Add(this.rdbIsNull);
            this.grbMatchType.Location = new System.Drawing.Point(19, 104);
            this.grbMatchType.Name = "grbMatchType";
            this.grbMatchType.Size = new System.Drawing.Size(245, 120);
            this.grbMatchType.TabIndex = 20;
            this.grbMatchType.TabStop = false;
            this.grbMatchType.Text = "匹配选项";

            this.txtTo.Enabled = false;
            this.txtTo.Location = new System.Drawing.Point(154, 77);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(56, 23);
            this.txtTo.TabIndex = 16;
            this.txtTo.Text = "DESC";

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(125, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 17);
            this.label5.TabIndex = 15;
            this.label5.Text = "为";

            this.txtFrom.Enabled = false;
            this.txtFrom.Location = new System.Drawing.Point(54, 77);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(58, 23);
            this.txtFrom.TabIndex = 14;
            this.txtFrom.Text = "DESC";

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 17);
            this.label4.TabIndex = 13;
            this.label4.Text = "由";

            this.rdbText.AutoSize = true;
            this.rdbText.Location = new System.Drawing.Point(34, 44);
            this.rdbText.Name = "rdbText";
            this.rdbText.Size = new System.Drawing.Size(110, 21);
            this.rdbText.TabIndex = 0;
            this.rdbText.Text = "查找和替换";
            this.rdbText.UseVisualStyleBackColor = true;
            this.rdbText.CheckedChanged += new System.EventHandler(this.rdbText_CheckedChanged);

            this.rdbIsNull.AutoSize = true;
            this.rdbIsNull.Checked = true;
            this.rdbIsNull.Location = new System.Drawing.Point(34, 23);
            this.rdbIsNull.Name = "rdbIsNull";
            this.rdbIsNull.Size = new System.Drawing.Size(74, 21);
            this.rdbIsNull.TabIndex = 0;
            this.rdbIsNull.TabStop = true;
            this.rdbIsNull.Text = "删除注释";
            this.rdbIsNull.UseVisualStyleBackColor = true;
            this.rdbIsNull.CheckedChanged += new System.EventHandler(this.rdbIsNull_CheckedChanged);

            this.btnCancel.Location = new System.Drawing.Point(289, 207);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(143, 26);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消(&E)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.chkTable.AutoSize = true;
            this.chkTable.Location = new System.Drawing.Point(19, 257);
            this.chkTable.Name = "chkTable";
            this.chkTable.Size = new System.Drawing.Size(87, 21);
            this.chkTable.TabIndex = 22;
            this.chkTable.Text = "含:表格";
            this.chkTable.UseVisualStyleBackColor = true;
            this.chkTable.Visible = false;

            this.chkFileName.AutoSize = true;
            this.chkFileName.Location = new System.Drawing.Point(132, 230);
            this.chkFileName.Name = "chkFileName";
            this.chkFileName.Size = new System.Drawing.Size(143, 21);
            this.chkFileName.TabIndex = 23;
            this.chkFileName.Text = "修改目标文件名称";
            this.chkFileName.UseVisualStyleBackColor = true;

            this.chkIsIncludeSHEET.AutoSize = true;
            this.chkIsIncludeSHEET.Location = new System.Drawing.Point(19, 230);
            this.chkIsIncludeSHEET.Name = "chkIsIncludeSHEET";
            this.chkIsIncludeSHEET.Size = new System.Drawing.Size(111, 21);
            this.chkIsIncludeSHEET.TabIndex = 24;
            this.chkIsIncludeSHEET.Text = "不含:图签";
            this.chkIsIncludeSHEET.UseVisualStyleBackColor = true;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 26;
            this.label3.Text = "对象样式";

            this.cboObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObject.FormattingEnabled = true;
            this.cboObject.Items.AddRange(new object[] {"外部参照(*.dwg)", "访问表(*.dbf/*.txt)"});
            this.cboObject.Location = new System.Drawing.Point(75, 9);
            this.cboObject.Name = "cboObject";
            this.cboObject.Size = new System.Drawing.Size(191, 25);
            this.cboObject.TabIndex = 27;
            this.cboObject.SelectedIndexChanged += new System.EventHandler(this.cboObject_SelectedIndexChanged);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(447, 287);
            this.Controls.Add(this.cboObject);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkIsIncludeSHEET);
            this.Controls.Add(this.chkFileName);
            this.Controls.Add(this.chkTable);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grbMatchType);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnBackward);
            this.Controls.Add(this.btnAttributeChange);
            this.Controls.Add(this.btnReferenceChange);
            this.Controls.Add(this.btnUpdateProperty);
            this.Controls.Add(this.btnSheetFootUpdate);
            this.Controls.Add(this.txtProjectKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTableKey);
            this.Controls.Add(this.label2);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                                                System.Drawing.GraphicsUnit.Point, ((byte) (134)));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "ReplaceFrm";
            this.ShowIcon = true;
            this.Text = "图纸批量替换";
            this.Load += new System.EventHandler(this.ReplaceFrm_Load);
            this.grbMatchType.ResumeLayout(false);
            this.grbMatchType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button btnForward;
        private Button btnBackward;
        private Button btnAttributeChange;
        private Button btnReferenceChange;
        private Button btnUpdateProperty;
        private Button btnSheetFootUpdate;
        private TextBox txtProjectKey;
        private Label label1;
        private TextBox txtTableKey;
        private Label label2;
        private GroupBox grbMatchType;
        private TextBox txtTo;
        private Label label5;
        private TextBox txtFrom;
        private Label label4;
        private RadioButton rdbText;
        private RadioButton rdbIsNull;
        private Button btnCancel;
        private CheckBox chkTable;
        private CheckBox chkFileName;
        private CheckBox chkIsIncludeSHEET;
        private Label label3;
        private ComboBox cboObject;
    }
}
