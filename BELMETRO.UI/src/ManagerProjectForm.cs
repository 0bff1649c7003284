/*
 * Lists the project files found under the myProjectFile folder and lets the user create, open,
 * close, import, export, delete or recycle them. BindListView fills the list through
 * LoadProjectList, and every row's Tag holds its TX_ProjectDetail; EnableControl then sets which
 * buttons can be used for the selected row. Opening an entry only sets Program.currentProjectDB
 * and Program.currentProject, marks _isOpenProject and closes the dialog with OK; the FormClosed
 * handler then raises openProject. The other actions run child dialogs or raise closeProject,
 * newProject and resetDropItem. The shared state is the static fields on Program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;
using BELMETRO.UI.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace BELMETRO.UI
{
    /// <summary>
    /// 管理计价文件窗口
    /// </summary>
    public class ManagerProjectForm : Form
    {
        /// <summary>
        /// Standard designer disposal: the container owns the ImageList, so disposing it frees the
        /// image list as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Click handlers here do not follow button names: delProjectBT closes the current project,
        /// renameProjectBT imports, NewProjectBT opens the recycle bin, importProjectBT deletes,
        /// backuptoolButton opens, backupBT makes a new project; the texts say so.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManagerProjectForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lv_item = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader("");
            this.colCreateDate = new System.Windows.Forms.ColumnHeader();
            this.colProjectCount = new System.Windows.Forms.ColumnHeader();
            this.colIsEncrypt = new System.Windows.Forms.ColumnHeader();
            this.newImgListItem = new System.Windows.Forms.ColumnHeader();
            this.payiconlist = new System.Windows.Forms.ImageList(this.components);
            this.delProjectBT = new System.Windows.Forms.Button();
            this.renameProjectBT = new System.Windows.Forms.Button();
            this.prev = new System.Windows.Forms.Label();
            this.exportProjectBT = new System.Windows.Forms.Button();
            this.NewProjectBT = new System.Windows.Forms.Button();
            this.importProjectBT = new System.Windows.Forms.Button();
            this.backuptoolButton = new System.Windows.Forms.Button();
            this.backupBT = new System.Windows.Forms.Button();
            this.OpenProjectBT = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lv_item);
            this.panel1.Location = new System.Drawing.Point(12, 28);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(479, 271);
            this.panel1.TabIndex = 0;
            // 
            // lv_item
            // 
            this.lv_item.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colCreateDate,
            this.colProjectCount,
            this.colIsEncrypt,
             this.newImgListItem});
            this.lv_item.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_item.FullRowSelect = true;
            this.lv_item.Location = new System.Drawing.Point(0, 0);
            this.lv_item.MultiSelect = false;
            this.lv_item.Name = "lv_item";
            this.lv_item.Size = new System.Drawing.Size(479, 271);
            this.lv_item.SmallImageList = this.payiconlist;
            this.lv_item.TabIndex = 0;
            this.lv_item.UseCompatibleStateImageBehavior = false;
            this.lv_item.View = System.Windows.Forms.View.Details;
            this.lv_item.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DolstItemDbClick);
            this.lv_item.SelectedIndexChanged += new System.EventHandler(this.lstItem_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "工程信息";
            this.colName.Width = 93;
            // 
            // colCreateDate
            // 
            this.colCreateDate.Text = "创建时间";
            this.colCreateDate.Width = 161;
            // 
            // colProjectCount
            // 
            this.colProjectCount.Text = "工程文件数";
            this.colProjectCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colProjectCount.Width = 72;
            // 
            // colIsEncrypt
            // 
            this.colIsEncrypt.Text = "密码";
            this.colIsEncrypt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colIsEncrypt.Width = 65;
            // 
            // newImgListItem
            // 
            this.newImgListItem.Text = "备注";
            this.newImgListItem.Width = 78;
            // 
            // payiconlist
            // 
            this.payiconlist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("payiconlist.ImageStream")));
            this.payiconlist.TransparentColor = System.Drawing.Color.Transparent;
            this.payiconlist.Images.SetKeyName(0, "ok.png");
            this.payiconlist.Images.SetKeyName(1, "01.jpg");
            // 
            // delProjectBT
            // 
            this.delProjectBT.Location = new System.Drawing.Point(501, 121);
            this.delProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.delProjectBT.Name = "delProjectBT";
            this.delProjectBT.Size = new System.Drawing.Size(110, 23);
            this.delProjectBT.TabIndex = 4;
            this.delProjectBT.Text = "关闭工程";
            this.delProjectBT.UseVisualStyleBackColor = true;
            this.delProjectBT.Click += new System.EventHandler(this.CloseCurrentProject);
            // 
            // renameProjectBT
            // 
            this.renameProjectBT.Location = new System.Drawing.Point(501, 169);
            this.renameProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.renameProjectBT.Name = "renameProjectBT";
            this.renameProjectBT.Size = new System.Drawing.Size(110, 23);
            this.renameProjectBT.TabIndex = 5;
            this.renameProjectBT.Text = "导入工程(&I)";
            this.renameProjectBT.UseVisualStyleBackColor = true;
            this.renameProjectBT.Click += new System.EventHandler(this.click_importProjectBT);
            // 
            // prev
            // 
            this.prev.AutoSize = true;
            this.prev.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.prev.Location = new System.Drawing.Point(11, 5);
            this.prev.Name = "prev";
            this.prev.Size = new System.Drawing.Size(107, 17);
            this.prev.TabIndex = 7;
            this.prev.Text = "项目信息预览";
            this.prev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // exportProjectBT
            // 
            this.exportProjectBT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.exportProjectBT.Location = new System.Drawing.Point(501, 200);
            this.exportProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.exportProjectBT.Name = "exportProjectBT";
            this.exportProjectBT.Size = new System.Drawing.Size(110, 23);
            this.exportProjectBT.TabIndex = 6;
            this.exportProjectBT.Text = "导出工程(&E)";
            this.exportProjectBT.UseVisualStyleBackColor = true;
            this.exportProjectBT.Click += new System.EventHandler(this.click_exportProjectBT);
            // 
            // NewProjectBT
            // 
            this.NewProjectBT.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd10;
            this.NewProjectBT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.NewProjectBT.Location = new System.Drawing.Point(501, 276);
            this.NewProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.NewProjectBT.Name = "NewProjectBT";
            this.NewProjectBT.Size = new System.Drawing.Size(110, 23);
            this.NewProjectBT.TabIndex = 8;
            this.NewProjectBT.Text = "  回收站(&A)";
            this.NewProjectBT.UseVisualStyleBackColor = true;
            this.NewProjectBT.Click += new System.EventHandler(this.backuptoolButton_Click);
            // 
            // importProjectBT
            // 
            this.importProjectBT.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd8;
            this.importProjectBT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.importProjectBT.Location = new System.Drawing.Point(501, 90);
            this.importProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.importProjectBT.Name = "importProjectBT";
            this.importProjectBT.Size = new System.Drawing.Size(110, 23);
            this.importProjectBT.TabIndex = 3;
            this.importProjectBT.Text = "删除";
            this.importProjectBT.UseVisualStyleBackColor = true;
            this.importProjectBT.Click += new System.EventHandler(this.click_delProjectBT);
            // 
            // backuptoolButton
            // 
            this.backuptoolButton.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd1;
            this.backuptoolButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.backuptoolButton.Location = new System.Drawing.Point(501, 59);
            this.backuptoolButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.backuptoolButton.Name = "backuptoolButton";
            this.backuptoolButton.Size = new System.Drawing.Size(110, 23);
            this.backuptoolButton.TabIndex = 2;
            this.backuptoolButton.Text = "打开工程(&O)";
            this.backuptoolButton.UseVisualStyleBackColor = true;
            this.backuptoolButton.Click += new System.EventHandler(this.OpenSubProject);
            // 
            // backupBT
            // 
            this.backupBT.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd;
            this.backupBT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.backupBT.Location = new System.Drawing.Point(501, 28);
            this.backupBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.backupBT.Name = "backupBT";
            this.backupBT.Size = new System.Drawing.Size(110, 23);
            this.backupBT.TabIndex = 1;
            this.backupBT.Text = "  新建工程(&N)";
            this.backupBT.UseVisualStyleBackColor = true;
            this.backupBT.Click += new System.EventHandler(this.NewProjectBT_Click);
            // 
            // OpenProjectBT
            // 
            this.OpenProjectBT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenProjectBT.Location = new System.Drawing.Point(501, 245);
            this.OpenProjectBT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OpenProjectBT.Name = "OpenProjectBT";
            this.OpenProjectBT.Size = new System.Drawing.Size(110, 23);
            this.OpenProjectBT.TabIndex = 9;
            this.OpenProjectBT.Text = "清理数据(&C)";
            this.OpenProjectBT.UseVisualStyleBackColor = true;
            this.OpenProjectBT.Click += new System.EventHandler(this.OpenProjectBT_Click);
            // 
            // ManagerProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 314);
            this.Controls.Add(this.OpenProjectBT);
            this.Controls.Add(this.NewProjectBT);
            this.Controls.Add(this.prev);
            this.Controls.Add(this.exportProjectBT);
            this.Controls.Add(this.renameProjectBT);
            this.Controls.Add(this.delProjectBT);
            this.Controls.Add(this.importProjectBT);
            this.Controls.Add(this.backuptoolButton);
            this.Controls.Add(this.backupBT);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManagerProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "管理工程文件";
            this.Load += new System.EventHandler(this.RizBmProjectForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BmProjectForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BmProjectForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        private Panel panel1;
        private Button backupBT;
        private Button backuptoolButton;
        private Button importProjectBT;
        private Button delProjectBT;
        private Button renameProjectBT;
        private Label prev;
        private Button exportProjectBT;
        private ListView lv_item;
        private Button NewProjectBT;
        private ImageList payiconlist;
        private ColumnHeader colName;
        private ColumnHeader colCreateDate;
        private ColumnHeader colProjectCount;
        private ColumnHeader colIsEncrypt;
        private ColumnHeader newImgListItem;
        private Button OpenProjectBT;
        private IContainer components;
        /// <summary>
        /// BLL objects created once in the constructor and kept for the life of the form;
        /// LoadProjectList, the delete handler and the clear-data handler reuse them for every
        /// project file.
        /// </summary>
        private readonly BELMETRO.BLL.TX_ProjectBasicInfo basicInfoBLL;
        private readonly BELMETRO.BLL.TX_ProjectFile _projectDAL;
        private readonly BELMETRO.BLL.TX_ProjectDetail projectDetailBLL;
        private readonly BELMETRO.BLL.TX_ProjectFileDetail _projectFileDetailBLL;
        /// <summary>
        /// Holds the list from the last BindListView call; the same reference is also stored in
        /// Program.nowDataList, which OpenProjectBT_Click walks.
        /// </summary>
        private List<BELMETRO.Model.TX_ProjectDetail> list;
        private readonly BELMETRO.BLL.TX_MainInfo _mainInfoBLL;
        /// <summary>
        /// Backing delegates for the four public events; the handlers below invoke them directly
        /// and test them for null first where shown.
        /// </summary>
        private ProjectEventHandler _newProjectEvent;
        private ProjectEventHandler _openProjectEvent;//打开工程
        private ProjectEventHandler _closeProjectEvent;
		private ProjectEventHandler _resetDropItemEvent;
        /// <summary>
        /// Set to true by OpenSubProject or by the import dialog's openProject event, and read by
        /// the FormClosed handler to decide whether to raise openProject; this class only ever
        /// assigns it true.
        /// </summary>
        private bool _isOpenProject;
		/// <summary>
		/// Screen position applied in the Load handler; callers set it through FrmLeft and FrmTop
		/// before showing the form.
		/// </summary>
		private int _frmLeft;
        private int _frmTop;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ManagerProjectForm()
        {
            //数据绑定vsersion
            FileHelper.ReInitialize();
            //初始化 basicInfoBLL 对象
            this.basicInfoBLL = new BELMETRO.BLL.TX_ProjectBasicInfo();
            //初始化 subProjectBLL 对象
            this._projectDAL = new BELMETRO.BLL.TX_ProjectFile();
            //初始化 projectDetailBLL 对象
            this.projectDetailBLL = new BELMETRO.BLL.TX_ProjectDetail();
            //初始化 projectFileDetailBLL 对象
            this._projectFileDetailBLL = new BELMETRO.BLL.TX_ProjectFileDetail();
            this.list = new List<BELMETRO.Model.TX_ProjectDetail>();
            //初始化 mainInfoBLL 对象
            this._mainInfoBLL = new BELMETRO.BLL.TX_MainInfo();

            InitializeComponent();

        }
        #region 成员变量
        /// <summary>
        /// 新建工程事件
        /// </summary>
        public event ProjectEventHandler newProject
        {
            // Synchronized on an instance accessor locks on the form itself, so concurrent add and
            // remove calls cannot lose a subscriber while the delegate is recombined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._newProjectEvent = (ProjectEventHandler)Delegate.Combine(this._newProjectEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._newProjectEvent = (ProjectEventHandler)Delegate.Remove(this._newProjectEvent, value);
            }
        }

        /// <summary>
        /// 打开工程事件
        /// </summary>
        public event ProjectEventHandler openProject
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._openProjectEvent = (ProjectEventHandler)Delegate.Combine(this._openProjectEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._openProjectEvent = (ProjectEventHandler)Delegate.Remove(this._openProjectEvent, value);
            }
        }

        /// <summary>
        /// 关闭工程事件
        /// </summary>
        public event ProjectEventHandler closeProject
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._closeProjectEvent = (ProjectEventHandler)Delegate.Combine(this._closeProjectEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._closeProjectEvent = (ProjectEventHandler)Delegate.Remove(this._closeProjectEvent, value);
            }
        }
        /// <summary>
        /// 重置下拉项事件
        /// </summary>
        public event ProjectEventHandler resetDropItem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._resetDropItemEvent = (ProjectEventHandler)Delegate.Combine(this._resetDropItemEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._resetDropItemEvent = (ProjectEventHandler)Delegate.Remove(this._resetDropItemEvent, value);
            }
        }

        /// <summary>
        /// 窗体顶部位置
        /// </summary>
        public int FrmTop
        {
            // Read only in the Load handler, so a value set after the form is shown has no effect
            // until it loads again.
            get { return this._frmTop; }
            set { this._frmTop = value; }
        }

        /// <summary>
        /// 窗体靠左位置
        /// </summary>
        public int FrmLeft
        {
            get { return this._frmLeft; }
            set { this._frmLeft = value; }
        }

        #endregion

        #region 事件处理

        /// <summary>
		/// RizBmProjectForm_Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RizBmProjectForm_Load(object sender, EventArgs e)
		{

			//设置窗口位置
			this.Top = this._frmTop;
			// Load runs after the designer's CenterScreen placement, so these values override it;
			// if FrmTop and FrmLeft were never set, both are 0 and the form moves to the top-left
			// corner.
			this.Left = this._frmLeft;

			//刷新工程文件
            BindListView();
            //控件可操控性
		    EnableControl();
		}

        /// <summary>
        /// 工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Recomputes button states each time the selected row changes.
            EnableControl();
        }

        /// <summary>
        /// 关闭当前工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseCurrentProject(object sender, EventArgs e)
        {
            // With no closeProject subscriber nothing happens, and the buttons are not refreshed
            // either.
            if (this._closeProjectEvent != null)
            {
                this._closeProjectEvent.Invoke(this, e);
                EnableControl();
            }
        }

        /// <summary>
        /// 打开工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenSubProject(object sender, EventArgs e)
        {
            if (this._openProjectEvent == null)
            {
                return;
            }
            // Reads the first selected row's Tag; callers reach this handler only from the open
            // button or a double-click, both of which need a selected row.
            BELMETRO.Model.TX_ProjectDetail projectDetail = lv_item.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;

            if (projectDetail != null)
            {
                if (projectDetail.IsEncrypt)
                {
                    InputPasswordForm inputPasswordForm =
                          new InputPasswordForm(projectDetail);

                    //设置窗口位置
                    int frmTop = 0;
                    // Centers the password dialog over this form, using integer division; for
                    // example, with Top 100, Height 314 and a dialog 200 high, frmTop is 100 + 114
                    // / 2 = 157. A dialog that is not smaller than this form is aligned to this
                    // form's edge instead.
                    if (inputPasswordForm.Height < this.Height)
                        frmTop = this.Top + (this.Height - inputPasswordForm.Height) / 2;
                    else
                        frmTop = this.Top;

                    int frmLeft = 0;
                    if (inputPasswordForm.Width < this.Width)
                        frmLeft = this.Left + (this.Width - inputPasswordForm.Width) / 2;
                    else
                        frmLeft = this.Left;

                    inputPasswordForm.FrmLeft = frmLeft;
                    inputPasswordForm.FrmTop = frmTop;

                    // Cancelling the password leaves the current project open and this form
                    // showing.
                    if (inputPasswordForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }

                // The currently open project is closed before the globals are switched to the new
                // file.
                this._closeProjectEvent?.Invoke(this, e);

                // Records the open time for the entry before Program.currentProjectDB and
                // Program.currentProject are pointed at the chosen file.
                Program.currentDal.ModifyProjectDetailOpenDate(projectDetail);

                Program.currentProjectDB = projectDetail.FilePath;
                Program.currentProject = projectDetail;
            }
            // The wait form stays up until BmProjectForm_FormClosed hides it, after openProject
            // subscribers have loaded the project.
            WaitingForm.Show(this);
            this._isOpenProject = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 首行双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DolstItemDbClick(object sender, MouseEventArgs e)
        {
            // backuptoolButton.Enabled is false both when no row is selected and when the selected
            // row is already the open project; in both cases the warning is shown instead of
            // opening.
            if (!backuptoolButton.Enabled)
            {
                TBMessage.Waring("当前工程已经打开！");
                return;
            }
            OpenSubProject(this, e);
        }

        /// <summary>
        /// click_backuptoolButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backuptoolButton_Click(object sender, EventArgs e)
        {
            // The recycle bin dialog gets the closeProject delegate as it is at this moment, so
            // handlers added to this form later are not forwarded. Its resetDropItem goes through
            // ResetDropItem, which re-raises the event and rebinds this list.
            RecoverProjectForm recoverProjectForm = new RecoverProjectForm();
            recoverProjectForm.closeProject += this._closeProjectEvent;
            recoverProjectForm.resetDropItem += ResetDropItem;
            using (recoverProjectForm) recoverProjectForm.ShowDialog();
        }

        /// <summary>
        /// click_exportProjectBT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void click_exportProjectBT(object sender, EventArgs e)
        {
            // Centered over this form with the same integer arithmetic as the password dialog in
            // OpenSubProject.
            ExportProjectForm exportProjectForm = new ExportProjectForm();

            //设置窗口位置
            int top = 0;
            if (exportProjectForm.Height < this.Height)
                top = this.Top + (this.Height - exportProjectForm.Height) / 2;
            else
                top = this.Top;

            int left = 0;
            if (exportProjectForm.Width < this.Width)
                left = this.Left + (this.Width - exportProjectForm.Width) / 2;
            else
                left = this.Left;

            exportProjectForm.FrmLeft = left;
            exportProjectForm.FrmTop = top;

            using (exportProjectForm) exportProjectForm.ShowDialog();
        }

        /// <summary>
        /// 删除工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void click_delProjectBT(object sender, EventArgs e)
        {
            try
            {
                // These two calls run before the selection and confirmation checks, so they happen
                // even when nothing is deleted.
                this._projectDAL.ClearupPool();
                this._projectDAL.SetProjectDal(true);
                if (lv_item.SelectedItems.Count == 0)
                {
                    return;
                }
                if (!TBMessage.Confirmtion())
                {
                    return;
                }


                BELMETRO.Model.TX_ProjectDetail projectDetail = lv_item.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
                if (projectDetail == null)
                {
                    return;
                }
                if (projectDetail.IsEncrypt)
                {
                    InputPasswordForm inputPasswordForm =
                        new InputPasswordForm(projectDetail);
                    // Unlike the open path, this password dialog keeps its own default position.
                    if (inputPasswordForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
                WaitingForm.Show(this, "删除工程...");
                // The row leaves the view before any file work; if a later step throws, the catch
                // only hides the wait form and warns, so the row stays gone until the list is
                // rebound.
                lv_item.Items.Remove(lv_item.SelectedItems[0]);

                //关闭当前工程
                if (Program.currentProject != null && Program.currentProject.ProjectGuidId == projectDetail.ProjectGuidId)
                {
                    this._closeProjectEvent?.Invoke(this, e);
                }


                //删除文件
                FileStream deletefileStream = new FileStream(projectDetail.FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Delete);
                deletefileStream.Close();
                deletefileStream.Dispose();

                // The read-write open above throws if another handle denies sharing, and the catch
                // reports it before anything is moved. The file goes into the recycle bin.
                string recycled = RecoverProjectForm.RecycleFolder + @"\" + Path.GetFileName(projectDetail.FilePath);
                Directory.CreateDirectory(RecoverProjectForm.RecycleFolder);
                // File.Move throws when the target already exists, so an older copy with the same
                // name in the recycle folder is removed first.
                FileHelper.DeleteFile(recycled);
                File.Move(projectDetail.FilePath, recycled);

                // Per-project working folder named by the project's GUID.
                string tmpPath = FileHelper.startupPath + @"\Project\工程文件\" + projectDetail.ProjectGuidId + @"\";

                if (Directory.Exists(tmpPath))
                {
                    FileHelper.DeleteTmpFiles(tmpPath);
                    // Directory.Delete without the recursive flag throws unless the folder is
                    // empty, so DeleteTmpFiles has to run first.
                    Directory.Delete(tmpPath);
                }
                // Subscribers are told the project set changed; this form's own list is not
                // rebound here, only the row was removed.
                _resetDropItemEvent?.Invoke(this, e);

                WaitingForm.Hide(this);
            }
            catch (Exception ex)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// 键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BmProjectForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler even while the list view has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 导入工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void click_importProjectBT(object sender, EventArgs e)
        {
            ImportProjectForm importProjectForm = new ImportProjectForm();

            //设置窗口位置
            int top = 0;
            if (importProjectForm.Height < this.Height)
                top = this.Top + (this.Height - importProjectForm.Height) / 2;
            else
                top = this.Top;

            int left = 0;
            if (importProjectForm.Width < this.Width)
                left = this.Left + (this.Width - importProjectForm.Width) / 2;
            else
                left = this.Left;

            importProjectForm.FrmLeft = left;
            importProjectForm.FrmTop = top;

            //重新生成工程信息
            importProjectForm.RebuildProjectItem += RebuildProjectItem;
            //关闭当前工程
            importProjectForm.closeProject += CloseCurrentProject;
            //打开工程
            importProjectForm.openProject += (s, ev) => this._isOpenProject = true;

            using (importProjectForm) importProjectForm.ShowDialog();
            // Checked after the modal import dialog returns, so this form closes with OK only when
            // the import asked to open a project.
            if (this._isOpenProject)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// 重新生成工程文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RebuildProjectItem(object sender, EventArgs e)
        {
            BindListView();
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BmProjectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This is where openProject is raised for both the open button and an import that
            // opens a project; the wait form shown before closing is hidden after the subscribers
            // return.
            if (this._isOpenProject)
            {
                //调用打开工程
                this._openProjectEvent.Invoke(this, e);
                WaitingForm.Hide(this);
            }
        }

        
        #endregion

        #region 方法
        /// <summary>
        /// Scans each *.tbproj in myProjectFile and keeps the files that pass
        /// DbHelperSQLite.ProjectDbIsCorrect and hold at least one detail row. Only detailList[0]
        /// stands for a file. Program.currentProjectDB is switched to each file in turn and then
        /// restored from db. An exception stops the scan and is shown, but the entries already
        /// gathered are still sorted and returned.
        /// </summary>
        private List<BELMETRO.Model.TX_ProjectDetail> LoadProjectList()
        {
            string db = Program.currentProjectDB;
            List<BELMETRO.Model.TX_ProjectDetail> projectList = new List<BELMETRO.Model.TX_ProjectDetail>();
            try
            {
                if (!Directory.Exists(FileHelper.startupPath + @"\myProjectFile"))
                {
                    Directory.CreateDirectory(FileHelper.startupPath + @"\myProjectFile");
                }
                // Only the top level of myProjectFile (the project list MainForm reads) is searched.
                string[] filelist = Directory.GetFiles(FileHelper.startupPath + @"\myProjectFile",
                    "*.tbproj", SearchOption.TopDirectoryOnly);
                foreach (string filename in filelist)
                {
                    string t = filename;
                    //初始化projectDal
                    if (DbHelperSQLite.ProjectDbIsCorrect(t))
                    {
                        // The BLL calls below run while Program.currentProjectDB names this file;
                        // SetProjectDal is called right after each switch.
                        Program.currentProjectDB = t;
                        this._projectDAL.SetProjectDal(true);
                        //更新工程文件数
                        this.projectDetailBLL.UpdateProjectCount();
                        //查询所有的工程文件
                        List<BELMETRO.Model.TX_ProjectDetail> detailList = this.projectDetailBLL.GetModelList("");
                        //判断是否存在工程文件
                        if (detailList.Count > 0)
                        {
                            //跳出当前循环，继续下一个
                            if (Program.configInfo.IsCheckVersion())
                            {
                                // For these two package names, a file is kept only when its AreaId
                                // is found in GetXZMoudleargess and its ModuleId in
                                // GetXZMoudlemodule. A file whose AreaId and ModuleId are both 0
                                // is kept even if they are not found.
                                if (Program.configInfo.GetTaoE() == "政府采购" || Program.configInfo.GetTaoE() == "个人套餐")
                                {
                                    if (!Program.configInfo.GetXZMoudleargess().Contains(
                                        detailList[0].AreaId.ToString()) ||
                                        !Program.configInfo.GetXZMoudlemodule().Contains(detailList[0].ModuleId.ToString()))
                                    {
                                        if (!(detailList[0].AreaId == 0 && detailList[0].ModuleId == 0))
                                        {
                                            continue;
                                        }
                                    }
                                    projectList.Add(detailList[0]);
                                    // FilePath is set on the same object that was just added, so
                                    // the list entry carries the path of the file it came from.
                                    detailList[0].FilePath = t;
                                }
                                else
                                {
                                    // Other packages match on the "area,module" key KeyHelper builds. For
                                    // example, AreaId 3 and ModuleId 12 must appear as "3,12".
                                    if (KeyHelper.GetMoudleListV3().Contains(
                                   detailList[0].AreaId.ToString() + "," +
                                   detailList[0].ModuleId.ToString()) ||
                                        (detailList[0].AreaId == 0 && detailList[0].ModuleId == 0))
                                    {
                                        projectList.Add(detailList[0]);
                                        detailList[0].FilePath = t;
                                    }
                                }
                            }
                            else
                            {
                                // With version checking off, every valid file with at least one
                                // detail row is listed.
                                if (!Program.configInfo.IsCheckVersion())
                                {
                                    projectList.Add(detailList[0]);
                                    detailList[0].FilePath = t;}
                                    
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
            // Restores the path saved at entry, including after an exception, so scanning does not
            // change which file is treated as current.
            Program.currentProjectDB = db;

            // Ordering comes from TX_ProjectDetail.CreateDateComparer.
            projectList.Sort(new BELMETRO.Model.TX_ProjectDetail.CreateDateComparer());

            return projectList;
        }

        /// <summary>
        /// 创建工程文件
        /// </summary>
        private void BindListView()
        {
            this.list = LoadProjectList();
            // The same list is published to Program.nowDataList, which OpenProjectBT_Click walks.
            Program.nowDataList = list;
            lv_item.Items.Clear();
            foreach (BELMETRO.Model.TX_ProjectDetail item in list)
            {

                ListViewItem newItem = new ListViewItem();

                newItem.Name = item.ProjectName;

                newItem.Text = item.ProjectName;
                // Image 1 marks the open project, matched by ProjectGuidId; all other rows get
                // image 0. EnableControl recomputes this on every call.
                newItem.ImageIndex = (Program.currentProject != null && item.ProjectGuidId == Program.currentProject.ProjectGuidId) ?
                          1 : 0;
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem(newItem, item.CreateDate.ToString()));
                // The subitems must follow the column order: create date, file count, password
                // flag, comment.
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem(newItem, (item.FileCount.ToString() + "个子工程")));
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem(newItem, (item.IsEncrypt ? "加密" : "否")));
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem(newItem, item.Comment));
                lv_item.Items.Add(newItem);
                // Every handler reads the row's TX_ProjectDetail from Tag, so each row gets one.
                newItem.Tag = item;
            }

            if (lv_item.Items.Count > 0)
            {
                // With at least one row, the first is selected so the open and delete buttons have
                // a target.
                lv_item.Items[0].Selected = true;
            }

        }

        /// <summary>
        /// 控件可操控性
        /// </summary>
        private void EnableControl()
        {
            // Delete (importProjectBT), open (backuptoolButton) and export need a selected row;
            // close (delProjectBT) depends only on whether a project is open.
            this.importProjectBT.Enabled = (lv_item.SelectedItems.Count > 0);
            this.backuptoolButton.Enabled = (lv_item.SelectedItems.Count > 0);

            if (this.backuptoolButton.Enabled)
            {
                BELMETRO.Model.TX_ProjectDetail currentdetail = lv_item.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
                if (currentdetail != null)
                {
                    if (Program.currentProject != null &&
                        Program.currentProject.ProjectGuidId == currentdetail.ProjectGuidId)
                    {
                        // The open button is disabled for the row that is already the current
                        // project, which DolstItemDbClick relies on.
                        this.backuptoolButton.Enabled = false;
                    }
                }
            }
            this.delProjectBT.Enabled = Program.currentProject != null;
            this.exportProjectBT.Enabled = lv_item.SelectedItems.Count > 0;
            // Icons are refreshed for every row so that the open-project mark follows
            // Program.currentProject after a close or open.
            foreach (ListViewItem item in lv_item.Items)
            {
                BELMETRO.Model.TX_ProjectDetail detail = item.Tag as BELMETRO.Model.TX_ProjectDetail;
                item.ImageIndex = Program.currentProject != null && detail != null && detail.ProjectGuidId == Program.currentProject.ProjectGuidId ?
                          1 : 0;
            }

        }

        #endregion


        /// <summary>
        /// ResetDropItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ResetDropItem(object sender, EventArgs e)
        {
            // Re-raises the event for this form's own subscribers, then reloads the list from
            // disk.
            if (this._resetDropItemEvent != null)
                _resetDropItemEvent(this, e);
			BindListView();
        }

        private void NewProjectBT_Click(object sender, EventArgs e)
        {
            // With no subscriber, the form stays open and nothing happens.
            if (this._newProjectEvent == null)
                return;

            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
            // Raised after Close; the FormClosed handler does not raise openProject on this path
            // because _isOpenProject is not set here.
            this._newProjectEvent.Invoke(this, e);
        }

		private void OpenProjectBT_Click(object sender, EventArgs e)
        {
            // Walks the entries from the last BindListView, points Program.currentProjectDB at
            // each entry's file and calls ClearupData for it. The saved path is restored only when
            // it was not null or empty; otherwise Program.currentProjectDB is left at the last
            // file processed.
            WaitingForm.Show(this, "锁验证中...");
            string currentDb = "";
            if (Program.currentProjectDB != null)
                currentDb = Program.currentProjectDB;
            foreach (BELMETRO.Model.TX_ProjectDetail detail in Program.nowDataList)
            {
                // SetProjectDal is called before the path switch for each entry, so it runs with
                // the previous entry's path (or the starting one on the first pass).
                this._projectDAL.SetProjectDal(true);
                Program.currentProjectDB = detail.FilePath;
                this._projectDAL.ClearupData();
            }
            if (currentDb != "")
                Program.currentProjectDB = currentDb;
            WaitingForm.Hide(this);
        }
    }
}
