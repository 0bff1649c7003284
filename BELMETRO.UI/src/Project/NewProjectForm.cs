/*
 * Dialog that creates a new project database by copying a base file into the myProjectFile folder
 * under a typed name. It registers the new file through the BLL classes, then seeds its basic data
 * from either a chosen template database or an existing local project. The two radio buttons
 * decide what fills the single combo box: templates found under File\FixedProcessFile, or local
 * projects from TBGlobal.projectHelper. On confirm, the handler validates the password fields and
 * the selection, asks for the source project's password when it is encrypted, calls
 * CreateNewProjectFile and then copies basic rows. DbHelperSQLite.RepIndex, ProjectIndex and
 * TBGlobal.Repdb are pointed at file paths before the BLL calls that follow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using BELMETRO.Model;
using System.IO;
using BELMETRO.UI.GDI;
using BELMETRO.UI.Properties;
using System.Text;
using BELMETRO.DBUtility;
using BELMETRO.Common;

namespace BELMETRO.UI.Project
{
    public partial class NewProjectForm : Form
    {
        readonly BELMETRO.BLL.TX_BasicInfo basicBll = new BELMETRO.BLL.TX_BasicInfo();
        readonly BELMETRO.BLL.TX_BasicInfoExtern basicExternBll = new BELMETRO.BLL.TX_BasicInfoExtern();
        readonly TX_ProjectFile TX_Project = new TX_ProjectFile();
        readonly BELMETRO.BLL.TX_ProjectFile projectBll = new BELMETRO.BLL.TX_ProjectFile();
        /// <summary>
        /// Next sequence number for the default project name, assigned in the constructor from
        /// getProjectCount() plus one.
        /// </summary>
        readonly int projectCount = 0;
        readonly BELMETRO.BLL.TX_ProjectDetail projectdetailBll = new BELMETRO.BLL.TX_ProjectDetail();
        readonly BELMETRO.BLL.TX_TemplateFile templateBll = new BELMETRO.BLL.TX_TemplateFile();
        /// <summary>
        /// CreateByMode switches this object's data access with SetProjectDal, using false before
        /// it reads and true before it writes.
        /// </summary>
        private BELMETRO.BLL.TX_ProjectBasicInfo projectBasicBll = new BELMETRO.BLL.TX_ProjectBasicInfo();
        private BELMETRO.BLL.TX_ProjectBasicInfoExtern projectBasicExternBll = new BELMETRO.BLL.TX_ProjectBasicInfoExtern();

        /// <summary>
        /// 模板文件
        /// </summary>
        private TX_TemplateFile templateModel = new TX_TemplateFile();

        /// <summary>
        /// 工程文件
        /// </summary>
        private TX_ProjectDetail projectModel = new TX_ProjectDetail();

        /// <summary>
        /// The caller sets these through FrmLeft and FrmTop, and the Load handler applies them;
        /// frmTopValut holds the top coordinate.
        /// </summary>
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
        /// The default name's number is the count of accepted .tbproj files plus one; for example,
        /// two accepted files give the prefix followed by 3.
        /// </summary>
        public NewProjectForm(int projectCount)
        {
            InitializeComponent();

            this.projectCount = getProjectCount();

            //序号应该在当前有几个工程数上加 1
            this.projectCount++;
        }

        /// <summary>
        /// Counts the .tbproj files in myProjectFile that DbHelperSQLite.ProjectDbIsCorrect
        /// accepts. The folder is created first when it is absent. An exception shows a warning and
        /// returns the count reached so far.
        /// </summary>
        private int getProjectCount()
        {
            int nPCount = 0;
            try
            {
                if (!Directory.Exists(FileHelper.startupPath + @"\myProjectFile"))
                    Directory.CreateDirectory(FileHelper.startupPath + @"\myProjectFile");

                string[] directorys = Directory.GetFiles(FileHelper.startupPath + @"\myProjectFile", "*.tbproj");

                foreach (var directory in directorys)
                {
                    if (DbHelperSQLite.ProjectDbIsCorrect(directory))
                    {
                        nPCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }

            return nPCount;
        }


        #region 窗口操作

        /// <summary>
        /// Raised from the confirm handler before the new file is created, and again from
        /// FormClosed when the result is OK.
        /// </summary>
        public event ProjectEventHandler CloseChildForm;

        #endregion


        #region 控件事件

        //取消操作

        private void button2_Click(object sender, EventArgs e)
        {
            // FormClosed checks for OK, so cancelling does not raise CloseChildForm there.
            DialogResult = DialogResult.Cancel;

            this.Close();
        }

        /// <summary>
        /// 确定选择
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {

                // Becomes true only when the privacy box is checked and both password fields
                // match; it is saved as IsEncrypt on the new project detail.
                bool Isencrypt = false;

                if (chkPassWord.Checked)
                {
                    //密码不能为空
                    if (string.IsNullOrEmpty(txtVerifyPassWord.Text.Trim()) && string.IsNullOrEmpty(txtPassWord.Text.Trim()))
                    {
                        TBMessage.Show("工程密码不能为空！", "请输入工程密码");

                        return;
                    }

                    //密码不一致
                    if (txtVerifyPassWord.Text.Trim() != txtPassWord.Text.Trim())
                    {
                        TBMessage.Show("输入的2次工程密码不一致，请重新输入！", "重复密码");
                        return;
                    }

                    Isencrypt = true;
                }

                // Both modes share one combo box, which is refilled when the radio selection
                // changes, so an empty list means nothing was found for the current mode.
                if (radioButtonByTemplate.Checked)
                {
                    if (cmbTemplateFile.Items.Count == 0)
                    {
                        TBMessage.Waring("请先创建一个模板工程！");

                        return;
                    }
                }

                if (radioButtonByProject.Checked)
                {
                    if (cmbTemplateFile.Items.Count == 0)
                    {
                        TBMessage.Waring("请先创建一个本地工程！");

                        return;
                    }
                }

                // selectedIndex is kept so the selection can be restored when the password dialog
                // does not return OK. An item without a Tag falls through to the error box below.
                ImageComboItem selectedItem = cmbTemplateFile.SelectedItem as ImageComboItem;
                int selectedIndex = cmbTemplateFile.SelectedIndex;

                if (selectedItem != null && selectedItem.Tag != null)
                {
                    // Subscribers are notified before CreateNewProjectFile runs, so they are
                    // called even when creation then returns false.
                    if (CloseChildForm != null)
                        CloseChildForm(this, e);

                    if (radioButtonByTemplate.Checked) //按模板工程
                    {
                        // Tag holds a TX_TemplateFile in template mode and a TX_ProjectDetail in
                        // local mode; the as-cast yields null for the other type.
                        templateModel = selectedItem.Tag as TX_TemplateFile;
                        TBGlobal.projectHelper.TemplateItem = templateModel;

                        // RepIndex takes the template's database path, which getAllTemplateFiles
                        // recorded in FilePath.
                        if (templateModel != null)
                            DbHelperSQLite.RepIndex = templateModel.FilePath;

                        // CreateNewProjectFile has already shown its own message when it returns
                        // false.
                        if (!CreateNewProjectFile(Isencrypt, true))
                            return;

                        // Seeding runs only after the file and detail records exist, because
                        // CreateWorkExpTable reads the new ProjectGuidId from
                        // TBGlobal.projectHelper.ProjectItem.
                        WaitingForm.Show(this);
                        if (templateModel != null)
                        {
                            CreateWorkExpTable();

                            CreateBasicInfo();
                        }
                    }
                    else if (radioButtonByProject.Checked) //按本地工程
                    {
                        projectModel = selectedItem.Tag as TX_ProjectDetail;

                        if (projectModel == null)
                            return;

                        //如果已加密
                        if (projectModel.IsEncrypt)
                        {
                            // In each dimension, the password dialog is centred over this form
                            // when it is smaller and aligned to this form's edge otherwise. For
                            // example, Top 100, Height 344 and dialog Height 230 give 100 + (344 −
                            // 230) / 2 = 157.
                            InputPasswordForm passForm = new InputPasswordForm(projectModel);

                            int startHeight = 0;

                            if (passForm.Height < this.Height)
                            {
                                startHeight = this.Top + (this.Height - passForm.Height) / 2;
                            }
                            else
                                startHeight = this.Top;

                            int startWidth = 0;

                            if (passForm.Width < this.Width)
                            {
                                startWidth = this.Left + (this.Width - passForm.Width) / 2;
                            }
                            else
                                startWidth = this.Left;

                            passForm.FrmLeft = startWidth;
                            passForm.FrmTop = startHeight;

                            if (passForm.ShowDialog() != DialogResult.OK)
                            {
                                // When the dialog does not return OK, the earlier index is
                                // reselected and no file is created.
                                cmbTemplateFile.SelectedIndex = selectedIndex;
                                return;
                            }
                        }

                        // The source project's path goes into ProjectIndex before CreateByMode
                        // reads its basic rows.
                        TBGlobal.projectHelper.SourceProjectItem = projectModel;
                        DbHelperSQLite.ProjectIndex = projectModel.FilePath;

                        if (!CreateNewProjectFile(Isencrypt, false))
                            return;

                        WaitingForm.Show(this);

                        CreateByMode();
                    }

                    // Close raises NewProjectForm_FormClosed, which notifies CloseChildForm a
                    // second time because the result is now OK.
                    DialogResult = DialogResult.OK;
                    this.Close();
                    WaitingForm.Hide(this);
                }
                else
                    MessageBox.Show(this, "请选择工程过程节点下的可用节点，如果没有请先创建工程过程，再创建工程文件！", "工程过程做法", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                // Any exception hides the waiting form and shows one generic warning, whatever the
                // cause.
                WaitingForm.Hide(this);
                TBMessage.Waring("打开工程出错");
            }
        }

        #region 创建 基础数据

        /// <summary>
        /// Copies every row from the extern basic-info list, fetched with an empty filter, into the
        /// project's extern table; an empty list adds nothing.
        /// </summary>
        private void CreateBasicInfo()
        {
            List<TX_ProjectBasicInfoExtern> basicInfos = basicExternBll.GetProjectBasicList("");

            if (basicInfos.Count == 0)
                return;

            projectBasicExternBll.AddList(basicInfos);
        }

        /// <summary>
        /// Copies only the basic rows whose BasicType starts with the workday prefix, each stamped
        /// with the new project's GUID before the bulk add.
        /// </summary>
        private void CreateWorkExpTable()
        {
            List<TX_ProjectBasicInfo> basicInfos = basicBll.GetProjectBasicList(" BasicType like '基础数据-工日信息%'");

            if (basicInfos.Count == 0)
                return;

            for (int i = 0; i < basicInfos.Count; i++)
            {
                basicInfos[i].ProjectFileId = TBGlobal.projectHelper.ProjectItem.ProjectGuidId;
            }

            projectBasicBll.AddList(basicInfos);
        }

        /// <summary>
        /// Reads all basic rows with the DAL set to false, stamps each row with the new project's
        /// GUID, then switches to true before AddList. The switch must come between the read and
        /// the write.
        /// </summary>
        private void CreateByMode()
        {
            projectBasicBll.SetProjectDal(false);
            List<TX_ProjectBasicInfo> basicInfos = projectBasicBll.GetModelList("");

            if (basicInfos.Count == 0)
                return;

            for (int i = 0; i < basicInfos.Count; i++)
            {
                basicInfos[i].ProjectFileId = TBGlobal.projectHelper.ProjectItem.ProjectGuidId;
            }

            projectBasicBll.SetProjectDal(true);
            projectBasicBll.AddList(basicInfos);
        }

        #endregion


        /// <summary>
        /// 创建新的工程
        /// </summary>
        /// <param name="Isencrypt">是否加密</param>
        /// <param name="byTemplate">是否按模板工程创建</param>
        private bool CreateNewProjectFile(bool Isencrypt, bool byTemplate)
        {
            // The trimmed name becomes the file name; for example, the prefix plus 3 maps to
            // startupPath\myProjectFile\<name>.tbproj. An existing file with that name stops
            // creation and puts focus back on the name box.
            TX_Project.Name = txtProjectName.Text.Trim();

            string fileNameEncoding = FileHelper.startupPath + @"\myProjectFile\" + this.TX_Project.Name + ".tbproj";

            if (File.Exists(fileNameEncoding))
            {
                MessageBox.Show(this, "已存在该工程文件,请重新命名！", "新建工程", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtProjectName.Focus();
                return false;
            }
            // The new database is a copy of userdata\template; when that file is absent, the
            // method returns before copying.
            if (!File.Exists(FileHelper.startupPath + @"\userdata\template"))
            {
                TBMessage.Waring("模板文件不存在，请通过我的云重新下载！");
                return false;
            }
            File.Copy(FileHelper.startupPath + @"\userdata\template", fileNameEncoding);

            // From here on TBGlobal.Repdb names the copied file; FormClosed saves and restores
            // this value around CloseChildForm.
            TBGlobal.Repdb = fileNameEncoding;

            TX_Project.IsDeleted = false;
            TX_Project.FileType = BasicInfoType.工程文件;

            // Formatting to a date string and parsing it back drops the time of day and leaves
            // today at midnight.
            TX_Project.CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            TX_Project.ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            TX_Project.Comment = "";
            // The source reference is the template's Guid or the local project's ProjectGuidId,
            // and AreaId and ModuleId come from the same source.
            TX_Project.TemplateFileId = byTemplate ? templateModel.Guid : projectModel.ProjectGuidId;

            TX_Project.Guid = CreateGUID.GetGUID();
            TX_Project.ParentId = "";
            TX_Project.ProjectId = TX_Project.Guid;

            // AppType is 1 when KeyHelper.useBtn is set and 0 otherwise; the detail record repeats
            // this rule.
            TX_Project.AppType = KeyHelper.useBtn ? 1 : 0;
            TX_Project.AreaId = byTemplate ? templateModel.AreaId : projectModel.AreaId;
            TX_Project.ModuleId = byTemplate ? templateModel.ModuleId : projectModel.ModuleId;

            TX_Project.OrderId = 0;

            projectBll.SetProjectDal(true);

            // The detail record is written only after the file record is added, and it becomes
            // projectHelper.ProjectItem, which the seeding methods read.
            if (projectBll.Add(TX_Project))
            {
                TX_ProjectDetail projectDetailmode = new TX_ProjectDetail()
                {
                    ProjectGuidId = TX_Project.Guid,
                    ProjectName = TX_Project.Name,

                    CreateDate = TX_Project.CreateDate,
                    ModifyDate = TX_Project.ModifyDate,
                    IsDeleted = false,

                    FileCount = 0,

                    IsEncrypt = Isencrypt,
                    FilePath = fileNameEncoding,
                    AppType = KeyHelper.useBtn ? 1 : 0,
                    AreaId = TX_Project.AreaId,
                    ModuleId = TX_Project.ModuleId,
                    DKey = KeyHelper.useBtn ? (TBGlobal.workVersion == "File\\gczjh\\钢筋量计算设置.db" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3()) : string.Empty
                };

                // The password is stored only when encryption was requested.
                if (Isencrypt)
                    projectDetailmode.Password = txtPassWord.Text.Trim();

                projectdetailBll.Add(projectDetailmode);
                TBGlobal.projectHelper.ProjectItem = projectDetailmode;
                return true;
            }
            else
            {
                // Returning false makes the confirm handler stop before any seeding.
                MessageBox.Show(this, "创建工程文件失败！", "新建工程", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// 启用 1隐私方案工程密码
        /// </summary>
        private void chkPassWord_Click(object sender, EventArgs e)
        {
            // Both password boxes start disabled and follow the check box state.
            txtVerifyPassWord.Enabled = chkPassWord.Checked;
            txtPassWord.Enabled = chkPassWord.Checked;
        }


        private void NewWorkFileForm_Load(object sender, EventArgs e)
        {
            this.Top = frmTopValut;
            this.Left = frmLeftValue;
            // InitializeComponent sets Checked on the template radio before attaching its handler,
            // so the first fill has to be triggered here.
            if (radioButtonByTemplate.Checked)
                radioButtonByTemplate_CheckedChanged(sender, e);
            else if (radioButtonByProject.Checked)
                radioButtonByProject_CheckedChanged(sender, e);
            // The default name is a fixed prefix followed by projectCount.
            txtProjectName.Text = "工程" + projectCount.ToString();
        }

        /// <summary>
        /// Rebuilds the combo with one item per template, using Name as text and the template as
        /// Tag. It selects the first item, or -1 when the list is empty.
        /// </summary>
        private void FixedProceCombobox()
        {
            IEnumerable<TX_TemplateFile> templateFiles = getAllTemplateFiles();

            cmbTemplateFile.Items.Clear();

            foreach (TX_TemplateFile item in templateFiles)
            {
                ImageComboItem imageitem = new ImageComboItem()
                {
                    ImageIndex = 0,
                    Text = item.Name,
                    Tag = item
                };
                cmbTemplateFile.Items.Add(imageitem);
            }
            cmbTemplateFile.SelectedIndex = cmbTemplateFile.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Scans every *.db in File\FixedProcessFile, pointing RepIndex at each file in turn, and
        /// keeps the first template record of each file that has any. A file without the version
        /// table is upgraded first.
        /// </summary>
        private IEnumerable<TX_TemplateFile> getAllTemplateFiles()
        {
            //用于存储所有模板工程
            List<TX_TemplateFile> templateFiles = new List<TX_TemplateFile>();

            try
            {
                if (!Directory.Exists(FileHelper.startupPath + @"\File\FixedProcessFile"))
                    Directory.CreateDirectory(FileHelper.startupPath + @"\File\FixedProcessFile");

                // The Repdb value captured before the loop is passed to the upgrade calls for
                // every file.
                string repdb = TBGlobal.Repdb;
                DirectoryInfo root = new DirectoryInfo(FileHelper.startupPath + @"\File\FixedProcessFile");

                foreach (FileInfo file in root.GetFiles("*.db"))
                {
                    DbHelperSQLite.RepIndex = file.FullName;
                    List<TX_TemplateFile> lstTX_TemplateFile = templateBll.GetModelList(" ");

                    if (lstTX_TemplateFile.Count > 0)
                    {
                        // The upgrade steps run in this order, and the root GUID is looked up
                        // after NewBasicInfo. When no row has an empty RootGuid, the file name
                        // overwrites ErrorDb.config and the file is skipped.
                        if (!basicBll.ExistsTableVER(" "))
                        {
                            basicBll.UpdateColumn();
                            basicBll.UpdateBasicType();
                            basicBll.NewBasicInfo(repdb);
                            List<TX_BasicInfo> lstTX_BasicInfo = basicBll.GetModelList(" 1=1 and length(RootGuid)=0 ");
                            if (lstTX_BasicInfo.Count == 0)
                            {
                                File.WriteAllText(FileHelper.startupPath + @"\ErrorDb.config", file.ToString(), Encoding.Default);
                                continue;
                            }
                            basicBll.UpdateRootGuid(lstTX_BasicInfo[0].Guid);
                            basicBll.CreateTableVER(repdb);
                            basicBll.CreateTableBasicInfoExtern(repdb);
                            basicBll.UpdateAllOrder();
                        }

                        // With useBtn, two specific workVersion values skip a template whose area
                        // or module id is missing from the global lists, unless both ids are 0.
                        // Other versions keep it when "areaId,moduleId" is in GetMoudleListV3 or
                        // both ids are 0. Without useBtn, every template is kept.
                        if (KeyHelper.useBtn)
                        {
                            if (TBGlobal.workVersion == "清单软件-江苏版" || TBGlobal.workVersion == "清单软件-江苏版3.8")
                            {
                                if (!TBGlobal.areaidlist.Contains(lstTX_TemplateFile[0].AreaId.ToString()) || !TBGlobal.moudleList.Contains(lstTX_TemplateFile[0].ModuleId.ToString()))
                                    if (lstTX_TemplateFile[0].AreaId != 0 || lstTX_TemplateFile[0].ModuleId != 0)
                                    {
                                        continue;
                                    }

                                templateFiles.Add(lstTX_TemplateFile[0]);
                                // FilePath is set on the same object already in the list, so the
                                // stored entry carries the path that the confirm handler later
                                // puts into RepIndex.
                                lstTX_TemplateFile[0].FilePath = file.FullName;
                            }
                            else if (KeyHelper.GetMoudleListV3().Contains(lstTX_TemplateFile[0].AreaId.ToString() + "," + lstTX_TemplateFile[0].ModuleId.ToString())
                                || (lstTX_TemplateFile[0].AreaId == 0 && lstTX_TemplateFile[0].ModuleId == 0))
                            {
                                templateFiles.Add(lstTX_TemplateFile[0]);
                                lstTX_TemplateFile[0].FilePath = file.FullName;
                            }
                        }
                        else if (!KeyHelper.useBtn)
                        {
                            templateFiles.Add(lstTX_TemplateFile[0]);
                            lstTX_TemplateFile[0].FilePath = file.FullName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the scan, and the templates collected so far are still
                // returned.
                TBMessage.Waring(ex.Message);
            }


            return templateFiles;
        }

        #endregion


        private void NewWorkFileForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The form has KeyPreview on, so Escape and Enter act here whichever control has
            // focus; Enter runs the full confirm path.
            if (e.KeyCode == Keys.Escape)//Esc键关闭窗口
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return)//Enter键确定
            {
                button1_Click(this, e);
            }
        }

        private void NewProjectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                if (CloseChildForm != null)
                {
                    // Repdb is saved and restored so that changes the subscribers make to it last
                    // only for the call.
                    string currentpath = TBGlobal.Repdb;
                    CloseChildForm(this, e);
                    TBGlobal.Repdb = currentpath;
                }
        }

        private void radioButtonByProject_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonByProject.Checked)
                MyProceComboBox();
        }

        /// <summary>
        /// Fills the combo with local projects from projectHelper, each Tag a TX_ProjectDetail, and
        /// selects the first item or -1.
        /// </summary>
        private void MyProceComboBox()
        {
            IEnumerable<TX_ProjectDetail> myproceslist = TBGlobal.projectHelper.GetLocalProjectFiles();
            cmbTemplateFile.Items.Clear();

            foreach (TX_ProjectDetail item in myproceslist)
            {
                ImageComboItem imageitem = new ImageComboItem()
                {
                    ImageIndex = 0,
                    Text = item.ProjectName,
                    Tag = item
                };

                cmbTemplateFile.Items.Add(imageitem);
            }
            cmbTemplateFile.SelectedIndex = cmbTemplateFile.Items.Count > 0 ? 0 : -1;
        }

        private void radioButtonByTemplate_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonByTemplate.Checked)
                FixedProceCombobox();
        }


    }
}
