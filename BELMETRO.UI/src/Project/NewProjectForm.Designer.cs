namespace BELMETRO.UI.Project
{
    partial class NewProjectForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtVerifyPassWord = new System.Windows.Forms.TextBox();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.lblPassWord = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkPassWord = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbWorkName = new System.Windows.Forms.Label();
            this.txtProjectName = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButtonByProject = new System.Windows.Forms.RadioButton();
            this.radioButtonByTemplate = new System.Windows.Forms.RadioButton();
            this.cmbTemplateFile = new BELMETRO.UI.GDI.ImageCombo();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtVerifyPassWord);
            this.groupBox2.Controls.Add(this.txtPassWord);
            this.groupBox2.Controls.Add(this.lblPassWord);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.chkPassWord);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Location = new System.Drawing.Point(10, 143);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(411, 121);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            // 
            // txtVerifyPassWord
            // 
            this.txtVerifyPassWord.Enabled = false;
            this.txtVerifyPassWord.Location = new System.Drawing.Point(116, 69);
            this.txtVerifyPassWord.Name = "txtVerifyPassWord";
            this.txtVerifyPassWord.PasswordChar = '*';
            this.txtVerifyPassWord.Size = new System.Drawing.Size(282, 23);
            this.txtVerifyPassWord.TabIndex = 1;
            // 
            // txtPassWord
            // 
            this.txtPassWord.Enabled = false;
            this.txtPassWord.Location = new System.Drawing.Point(116, 35);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(282, 23);
            this.txtPassWord.TabIndex = 0;
            // 
            // lblPassWord
            // 
            this.lblPassWord.AutoSize = true;
            this.lblPassWord.Location = new System.Drawing.Point(55, 72);
            this.lblPassWord.Name = "lblPassWord";
            this.lblPassWord.Size = new System.Drawing.Size(59, 17);
            this.lblPassWord.TabIndex = 15;
            this.lblPassWord.Text = "重复密码";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 17);
            this.label1.TabIndex = 14;
            this.label1.Text = "设置密码";
            // 
            // chkPassWord
            // 
            this.chkPassWord.AutoSize = true;
            this.chkPassWord.Location = new System.Drawing.Point(15, 0);
            this.chkPassWord.Name = "chkPassWord";
            this.chkPassWord.Size = new System.Drawing.Size(99, 21);
            this.chkPassWord.TabIndex = 9;
            this.chkPassWord.Text = "隐私方案(&M)";
            this.chkPassWord.UseVisualStyleBackColor = true;
            this.chkPassWord.Click += new System.EventHandler(this.chkPassWord_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BELMETRO.UI.Properties.Resources.shell32_45;
            this.pictureBox1.Location = new System.Drawing.Point(10, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 35);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // lbWorkName
            // 
            this.lbWorkName.AutoSize = true;
            this.lbWorkName.Location = new System.Drawing.Point(7, 17);
            this.lbWorkName.Name = "lbWorkName";
            this.lbWorkName.Size = new System.Drawing.Size(59, 17);
            this.lbWorkName.TabIndex = 13;
            this.lbWorkName.Text = "工程名称";
            // 
            // txtProjectName
            // 
            this.txtProjectName.Location = new System.Drawing.Point(70, 13);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.Size = new System.Drawing.Size(337, 23);
            this.txtProjectName.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(344, 270);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(263, 270);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.radioButtonByProject);
            this.groupBox4.Controls.Add(this.radioButtonByTemplate);
            this.groupBox4.Controls.Add(this.cmbTemplateFile);
            this.groupBox4.Location = new System.Drawing.Point(10, 38);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(409, 99);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 17);
            this.label2.TabIndex = 15;
            this.label2.Text = "新建工程：";
            // 
            // radioButtonByProject
            // 
            this.radioButtonByProject.AutoSize = true;
            this.radioButtonByProject.Location = new System.Drawing.Point(323, 22);
            this.radioButtonByProject.Name = "radioButtonByProject";
            this.radioButtonByProject.Size = new System.Drawing.Size(74, 21);
            this.radioButtonByProject.TabIndex = 3;
            this.radioButtonByProject.Text = "本地工程";
            this.radioButtonByProject.UseVisualStyleBackColor = true;
            this.radioButtonByProject.CheckedChanged += new System.EventHandler(this.radioButtonByProject_CheckedChanged);
            // 
            // radioButtonByTemplate
            // 
            this.radioButtonByTemplate.AutoSize = true;
            this.radioButtonByTemplate.Checked = true;
            this.radioButtonByTemplate.Location = new System.Drawing.Point(243, 22);
            this.radioButtonByTemplate.Name = "radioButtonByTemplate";
            this.radioButtonByTemplate.Size = new System.Drawing.Size(74, 21);
            this.radioButtonByTemplate.TabIndex = 2;
            this.radioButtonByTemplate.TabStop = true;
            this.radioButtonByTemplate.Text = "模板工程";
            this.radioButtonByTemplate.UseVisualStyleBackColor = true;
            this.radioButtonByTemplate.CheckedChanged += new System.EventHandler(this.radioButtonByTemplate_CheckedChanged);
            // 
            // cmbTemplateFile
            // 
            this.cmbTemplateFile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbTemplateFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplateFile.FormattingEnabled = true;
            this.cmbTemplateFile.ImageList = this.imageList1;
            this.cmbTemplateFile.Location = new System.Drawing.Point(15, 53);
            this.cmbTemplateFile.Name = "cmbTemplateFile";
            this.cmbTemplateFile.Size = new System.Drawing.Size(383, 24);
            this.cmbTemplateFile.TabIndex = 1;
            // 
            // NewProjectForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(439, 305);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.txtProjectName);
            this.Controls.Add(this.lbWorkName);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新建工程";
            this.Load += new System.EventHandler(this.NewWorkFileForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewProjectForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewWorkFileForm_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox chkPassWord;
        private System.Windows.Forms.Label lbWorkName;
        private System.Windows.Forms.TextBox txtProjectName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtVerifyPassWord;
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.Label lblPassWord;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private GDI.ImageCombo cmbTemplateFile;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonByProject;
        private System.Windows.Forms.RadioButton radioButtonByTemplate;
    }
}
