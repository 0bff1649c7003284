/*
 * Moves projects between this computer's project library and a web service. On load it scans the
 * myProjectFile folder for .tbproj project databases, filters them by registration and version,
 * and fills both local list views from one shared list; registered users also get the server's
 * project list. The local tab copies the selected project into a folder picked in the shell tree,
 * as the project name plus .mdb. The server tab uploads the selected project on a worker thread:
 * six tables are gathered into one DataSet, serialized, gzipped and sent in 512 KB chunks, and the
 * server list is then reloaded. The data-access objects work on whichever project
 * PubInfo.LoadProject last opened, so each pass that opens another project restores the previous
 * path afterwards.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.UI.WebReference;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;

using BELMETRO.DBUtility;

namespace BELMETRO.UI
{
    /// <summary>
    /// 导出工程窗口
    /// </summary>
    public partial class ExportProjectForm : Form
    {
        #region 变量

        /// <summary>
        /// 工程信息DAO
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectBasicInfo m_baseDal = new BELMETRO.BLL.TX_ProjectBasicInfo();
        /// <summary>
        /// 工程文件DAO
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectFile m_filesDal = new BELMETRO.BLL.TX_ProjectFile();
        /// <summary>
        /// 工程明细DAO
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectDetail m_detailDal = new BELMETRO.BLL.TX_ProjectDetail();
        /// <summary>
        /// 工程文件明细DAO
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectFileDetail m_detailFileDal = new BELMETRO.BLL.TX_ProjectFileDetail();
        /// <summary>
        /// 工程内容DAO
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectFileContent m_contentDal = new BELMETRO.BLL.TX_ProjectFileContent();

        /// <summary>
        /// Reads the TX_ProjectBasicInfoExtern table, the sixth table packed into an upload.
        /// </summary>
        readonly BELMETRO.BLL.TX_ProjectBasicInfoExtern m_externDal = new BELMETRO.BLL.TX_ProjectBasicInfoExtern();

        /// <summary>
        /// Filled once by LoadProjectDetailSet during load; both local list views are built from
        /// it, so the same model objects sit in the Tag of the rows in both lists.
        /// </summary>
        private List<BELMETRO.Model.TX_ProjectDetail> listDetail = new List<BELMETRO.Model.TX_ProjectDetail>();

        readonly BELMETRO.BLL.TX_MainInfo m_mainSetDal = new BELMETRO.BLL.TX_MainInfo();

        /// <summary>
        /// WebService服务
        /// </summary>
        private readonly Service1 myWs = new Service1();

        /// <summary>
        /// 当前进度文字
        /// </summary>
        private string currentText = string.Empty;

        /// <summary>
        /// 窗口向上位移偏移量
        /// </summary>
        int moveTop;
        /// <summary>
        /// 窗口向左位移偏移量
        /// </summary>
        int moveLeft;

        public int FrmTop
        {
            get { return moveTop; }
            set { moveTop = value; }
        }
        public int FrmLeft
        {
            get { return moveLeft; }
            set { moveLeft = value; }
        }

        #endregion

        #region 窗口事件

        public ExportProjectForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        private void ExportProjectForm_Load(object sender, EventArgs e)
        {
            // A failure in any step hides the waiting form and shows the exception message. Steps
            // after the failing one are skipped, so the lists may stay partly filled.
            try
            {
                WaitingForm.Show(this);

                //格式化工程库
                FormatProjectDb();
                //加载本地及服务器工程信息
                listDetail = LoadProjectDetailSet();
                // Both calls read the same listDetail. loadProjectDetail does not clear a list, so
                // each list must be filled only once.
                loadProjectDetail(listviewLocal);
                loadProjectDetail(listviewLocalSelect);

                //判断用户是否注册
                if (PubInfo.CheckRegister())
                {
                    //注册用户可上传
                    btnUpload.Enabled = btnUploadTab.Enabled = true;
                    // Registered users get the upload buttons, a note appended to the server panel
                    // caption, and the server project list. The server list is only loaded on this
                    // path.
                    tpServer.Text = tpServer.Text + " (您已注册)";
                    loadOnlineProject(listviewOnlineSelect);

                }
                else
                {
                    btnUpload.Enabled = btnUploadTab.Enabled = false;
                    tpServer.Text = tpServer.Text + " (您未注册)";
                }
                WaitingForm.Hide(this);
                // The delete menu item follows the upload state. ctxMenuOnlineProject_Opening
                // later narrows this further to require a selected row.
                removeToolStripMenuItem.Enabled = btnUploadTab.Enabled;

                //加载下拉菜单工程目录

                ExpTreeLib.CShItem item = tvLocalFile.RootItem;

                // A missing registry key or value gives an empty path.
                tvLocalFile_ExpTreeNodeSelected(GetRegValue(""), item);
            }
            catch (Exception ex)
            {
                // The waiting form may already be hidden when the failure comes after the
                // registration branch, so it is hidden here again.
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// 工程加载项
        /// </summary>
        /// <param name="listView"></param>
        private void loadProjectDetail(ListView listView)
        {
            // Adds one row per project: name, created date, file count followed by " 个", an
            // encrypted or not-encrypted label, and the comment. The model is kept in Tag so
            // handlers can read it back.
            foreach (BELMETRO.Model.TX_ProjectDetail model in listDetail)
            {
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Name = model.ProjectName;
                listViewItem.Text = model.ProjectName;
                // Image 1 marks the project that PubInfo reports as current, matched by
                // ProjectGuidId; every other row gets image 0.
                listViewItem.ImageIndex = (PubInfo.GetCurrentProject() != null && model.ProjectGuidId == PubInfo.GetCurrentProject().ProjectGuidId) ? 1 : 0;
                listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.CreateDate.ToString()));
                listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.FileCount.ToString() + " 个"));
                listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.IsEncrypt ? "保密" : "非保密"));
                listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.Comment));
                listView.Items.Add(listViewItem);
                //将工程加入到Tag属性
                listViewItem.Tag = model;
            }
            // Selecting the first row raises SelectedIndexChanged, which updates the status bar
            // path for the local list.
            if (listView.Items.Count > 0)
                listView.Items[0].Selected = true;
        }

        /// <summary>
        /// 加载服务器上的可下载工程
        /// </summary>
        /// <param name="listView"></param>
        private void loadOnlineProject(ListView listView)
        {
            try
            {
                // Cleared first, so this method can be called again to refresh after an upload or
                // a delete.
                listView.Items.Clear();
                //获取服务器上的工程
                BELMETRO.UI.WebReference.TX_ProjectDetail[] arrayModel = myWs.getProjectDetailList(
                    PubInfo.IsPassedRegister() ?
                    (PubInfo.GetCurrentVersionNew() == "按固件企业简易" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3())
                    : "");

                // The server is queried by user name. A registered user sends GetUserName under
                // the "按固件企业简易" version and GetUserNameV3 otherwise; an unregistered user sends an
                // empty string. The same rule picks the user name in every server call in this
                // class.
                foreach (BELMETRO.UI.WebReference.TX_ProjectDetail model in arrayModel)
                {
                    ListViewItem listViewItem = new ListViewItem();
                    listViewItem.Name = model.ProjectName;
                    listViewItem.Text = model.ProjectName;
                    listViewItem.ImageIndex = (PubInfo.GetCurrentProject() != null && model.ProjectGuidId == PubInfo.GetCurrentProject().ProjectGuidId) ? 1 : 0;
                    listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.CreateDate.ToString()));
                    listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.FileCount.ToString() + " 个"));
                    // Server models store the encrypted flag as an int, and only 1 counts as
                    // encrypted.
                    listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, (model.IsEncrypt == 1) ? "保密" : "非保密"));
                    listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, model.Comment));
                    listView.Items.Add(listViewItem);
                    //将工程加入到Tag属性
                    listViewItem.Tag = model;
                }
                if (listView.Items.Count > 0)
                    listView.Items[0].Selected = true;
            }
            catch (Exception ex)
            {
                // A server or parsing failure leaves the list empty, since it was cleared at the
                // start.
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// FormatProjectDb
        /// </summary>
        private void FormatProjectDb()
        {
            // Loads each project from PubInfo's list and recounts its files through m_detailDal,
            // which acts on the loaded project. The starting path is reloaded at the end so the
            // active project is unchanged.
            string current = PubInfo.GetFilePath();
            foreach (BELMETRO.Model.TX_ProjectDetail mode in PubInfo.GetProjectDetailList())
            {
                PubInfo.LoadProject(mode.FilePath);
                m_detailDal.UpdateProjectCount();
            }
            PubInfo.LoadProject(current);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void tsbtnCloseTab_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region 保存到本地文件库

        /// <summary>
        /// 保存
        /// </summary>
        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            // The checks run in order: a row must be selected, the user must pass the server's
            // registration check or confirm uploading unregistered, and an existing server copy
            // with the same ProjectGuidId needs an overwrite confirmation.
            if (listviewLocalSelect.SelectedItems.Count == 0)
            {
                TBMessage.Waring("请选择工程文件...");
                return;
            }

            if (PubInfo.IsPassedRegister())
            {
                // Registered locally is not enough: the server must return a count above zero for
                // this user name.
                if (myWs.BoolIsRegisterUser(PubInfo.GetCurrentVersionNew() == "按固件企业简易" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3()) <= 0)
                {
                    TBMessage.Waring("您尚未注册无法上传!");
                    return;
                }
            }
            else if (!TBMessage.Question("您尚未注册,只能下载[固件产品专家库]中允许下载的工程,\r\n请先注册后再进行实际工程的上传操作,\r\n您确定要上传吗？"))
                return;

            //检查服务器工程名是已经存在
            BELMETRO.Model.TX_ProjectDetail model = listviewLocalSelect.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
            if (model != null)
            {
                if (myWs.IsExistsProject(model.ProjectGuidId,
                    PubInfo.IsPassedRegister() ?
                    (PubInfo.GetCurrentVersionNew() == "按固件企业简易" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3())
                    : "") > 0)
                {
                    if (!TBMessage.Confirmtion("工程名称已经存在服务器,您要覆盖掉吗？"))
                        return;
                }
                // Both buttons stay disabled and the wait cursor stays on until resetCtrl runs on
                // the worker thread's success or failure path.
                this.btnUpload.Enabled = this.btnUploadTab.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                // The upload runs off the UI thread; it reads controls and updates the progress
                // bar through Invoke.
                Thread myThread = new Thread(ThreadFunction);
                myThread.Start();

            }
        }

        /// <summary>
        /// 设置进度条的显示
        /// </summary>
        /// <param name="flag">显示标识</param>
        private void SetProgressVisual(bool flag)
        {
            // The check uses statusStrip2 because it owns the progress bar. Calls from the upload
            // thread re-enter this method on the UI thread through SetProgressVisualCallback.
            if (this.statusStrip2.InvokeRequired)
            {
                SetProgressVisualCallback d = new SetProgressVisualCallback(SetProgressVisual);
                this.Invoke(d, new object[] { flag });
                return;
            }
            this.progressBar1.Visible = flag;
            this.statusStrip2.Refresh();
        }

        /// <summary>
        /// 上传文件工作线程
        /// </summary>
        /// <returns></returns>
        private void ThreadFunction()
        {
            // The current project path is saved so it can be reloaded after the selected project
            // is opened, both on the normal path and in the catch block.
            string current = PubInfo.GetFilePath();
            try
            {
                currentText = string.Empty;

                // Selected rows belong to the UI thread, so the Tag is read through Invoke.
                BELMETRO.Model.TX_ProjectDetail model = Invoke(new Func<object>(() => listviewLocalSelect.SelectedItems[0].Tag)) as BELMETRO.Model.TX_ProjectDetail;
                if (model == null)
                    return;

                // From here until the project is reloaded, every DAL call reads and writes the
                // selected project's database.
                PubInfo.LoadProject(model.FilePath);

                #region 在线保存

                //格式化最后一次上传人         
                model.DKey = PubInfo.IsPassedRegister() ? (PubInfo.GetCurrentVersionNew() == "按固件企业简易" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3()) : "个人用户";
                // Records the uploader in DKey and saves it into the project before the tables are
                // read, so the uploaded detail rows carry it. Unregistered users are recorded as
                // "个人用户".
                m_detailDal.Update(model);

                // The detail, content and extern tables are read unfiltered. The file, basic-info
                // and file-detail tables are limited to this ProjectGuidId (file details through
                // the project's files).
                System.Data.DataSet dataSet = m_detailDal.GetList(string.Empty);
                IList listModel = m_detailDal.GetModelList(string.Empty);
                // The ProjectGuidId is placed directly into the filter strings, so only rows of
                // this project are read from these three tables.
                System.Data.DataSet dataSetNF = m_filesDal.GetList(" [ProjectId]='" + model.ProjectGuidId.ToString() + "' ");
                System.Data.DataSet dataSetbf = m_baseDal.GetList(" [ProjectFileId]='" + model.ProjectGuidId.ToString() + "'");
                System.Data.DataSet dataSetAs = m_detailFileDal.GetList(" ProjectFileGuid in (select Guid From TX_ProjectFile where ProjectId='" + model.ProjectGuidId.ToString() + "')");
                System.Data.DataSet dataContentSet = m_contentDal.GetAllList();             
                System.Data.DataSet dataSetExtern = m_externDal.GetAllList();
                // All reads are done, so the previous project is loaded again before the slower
                // packing and upload steps.
                PubInfo.LoadProject(current);

                //重新组装数据集
                System.Data.DataSet dsDataSet = new DataSet();
                // A DataTable can belong to only one DataSet, and Tables.Add throws otherwise.
                // Each source set is therefore cleared before its table moves. The new set's table
                // order and names are fixed: basic info, detail, file detail, file, content,
                // extern.
                System.Data.DataTable dtbs = dataSetbf.Tables[0];
                dataSetbf.Tables.Clear();
                dsDataSet.Tables.Add(dtbs);
                dsDataSet.Tables[0].TableName = "TX_ProjectBasicInfo";

                System.Data.DataTable dts = dataSet.Tables[0];
                dataSet.Tables.Clear();
                dsDataSet.Tables.Add(dts);
                dsDataSet.Tables[1].TableName = "TX_ProjectDetail";

                System.Data.DataTable dtasset = dataSetAs.Tables[0];
                dataSetAs.Tables.Clear();
                dsDataSet.Tables.Add(dtasset);
                dsDataSet.Tables[2].TableName = "TX_ProjectFileDetail";

                System.Data.DataTable dtf = dataSetNF.Tables[0];
                dataSetNF.Tables.Clear();
                dsDataSet.Tables.Add(dtf);
                dsDataSet.Tables[3].TableName = "TX_ProjectFile";

                System.Data.DataTable dtc = dataContentSet.Tables[0];
                dataContentSet.Tables.Clear();
                dsDataSet.Tables.Add(dtc);
                dsDataSet.Tables[4].TableName = "TX_ProjectFileContent";

                System.Data.DataTable dtd = dataSetExtern.Tables[0];
                dataSetExtern.Tables.Clear();
                dsDataSet.Tables.Add(dtd);
                dsDataSet.Tables[5].TableName = "TX_ProjectBasicInfoExtern";

                // The DataSet is wrapped in a surrogate and this wrapper is what gets serialized
                // with BinaryFormatter, then gzipped.
                CompressDataSet.DataSetSurrogate t = new CompressDataSet.DataSetSurrogate(dsDataSet);

                //序列化
                BinaryFormatter fo1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                fo1.Serialize(ms, t);
                byte[] buffer = ms.ToArray();

                byte[] zipData = Compress(buffer);

                using (MemoryStream ms2 = new MemoryStream(zipData))
                {
                    //512K为单位分割文件内容;
                    int pos = 0;
                    // Chunk size is 512 × 1024 bytes. Example: 1,200,000 zipped bytes are sent as
                    // 524,288 at offset 0, 524,288 at offset 524,288, then 151,424 at offset
                    // 1,048,576. That last short read swaps in a smaller array, so no stale bytes
                    // are sent.
                    int size = 524288;
                    byte[] chunk = new byte[size];
                    long streamLength = ms2.Length;
                    SetProgressVisual(true);
                    // The progress bar is measured in bytes. Its maximum is the zipped length,
                    // which must fit in an int.
                    Invoke(new MethodInvoker(() => { progressBar1.Maximum = Convert.ToInt32(ms2.Length.ToString()); progressBar1.Value = 0; }));
                    ms2.Position = pos;
                    int read = 0;
                    while (pos != streamLength)
                    {
                        read = ms2.Read(chunk, 0, size);
                        if (read != chunk.Length)
                        {
                            size = read;
                            byte[] subChunk = new byte[read];
                            Array.Copy(chunk, subChunk, read);
                            chunk = subChunk;
                        }

                        // Each chunk is sent with its byte offset and the project id. The reply
                        // must parse as a bool. Any other text makes bool.Parse throw, and the
                        // catch then shows that reply, because currentText already holds it.
                        string result = myWs.UploadFile(chunk, pos, model.ProjectGuidId);
                        currentText = result;
                        // A false reply ends the upload with a warning; upload_byte is not called.
                        if (!bool.Parse(result))
                        {
                            throw new Exception(currentText = "工程上传失败!");
                        }
                        else
                        {
                            // pos advances only after the server accepts the chunk. The bar value
                            // is capped at its maximum.
                            pos += read;
                            Invoke(new MethodInvoker(() => progressBar1.Value = Math.Min(pos, progressBar1.Maximum)));
                        }
                    }
                    // The loop only ends with pos equal to the length, so the server is always
                    // asked to finish the upload once every chunk is accepted.
                    if (pos == streamLength)
                    {
                        string upload_result = myWs.upload_byte(model.ProjectGuidId);
                        // Only this exact reply counts as success. Any other reply is raised as an
                        // exception whose message is the reply itself.
                        if (upload_result == "工程上传成功!")
                        {
                            // The server list is reloaded on the UI thread so the uploaded project
                            // shows up before the success message.
                            Invoke(new MethodInvoker(() => this.loadOnlineProject(listviewOnlineSelect)));
                            resetCtrl();

                            Invoke(new MethodInvoker(() => TBMessage.Show("工程上传成功!")));
                        }
                        else
                        {
                            currentText = upload_result;
                            throw new Exception(upload_result);
                        }
                    }
                    ms2.Close();
                    ms.Close();
                    return;
                }
                #endregion

            }
            catch (Exception ex)
            {
                // currentText holds the last server reply. For these two replies, or none, the
                // exception message is shown; otherwise currentText is shown.
                PubInfo.LoadProject(current);
                // An empty currentText means the failure came before any server reply, so the
                // exception message is shown. The two listed replies also show the exception
                // message. Any other server reply is shown as it is.
                Invoke(new MethodInvoker(() => TBMessage.Waring(currentText == "" || currentText == "工程上传失败!" || currentText == "服务器中文件类型创建失败！" ? ex.Message : currentText)));
                // Re-enables the buttons and hides progress on failure too; the project reload
                // above restores the active project if the failure came before the normal reload.
                resetCtrl();
            }
        }

        /// <summary>
        /// 重置按键
        /// </summary>
        private void resetCtrl()
        {
            // Callable from either thread; off the UI thread it re-enters itself through Invoke.
            // It re-enables both upload buttons, hides the progress bar and restores the cursor.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(resetCtrl));
                return;
            }
            this.btnUpload.Enabled = this.btnUploadTab.Enabled = true;
            SetProgressVisual(false);
            this.Cursor = Cursors.Default;
        }

        #endregion


        /// <summary>
        /// 系统压缩模式设为最优（Optimal）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public byte[] Compress(byte[] data)
        {
            // The GZipStream is created with leaveOpen true so closing it writes the gzip trailer
            // but keeps ms readable. The stream must be closed before ms is read, or the
            // compressed tail is missing.
            MemoryStream ms = new MemoryStream();
            Stream zipStream = null;
            //压缩模式（系统压缩模式的一种属性）   CompressionMode.Decompress：解压  CompressionMode.Compress：压缩
            zipStream = new GZipStream(ms, CompressionMode.Compress, true);//压缩模式选为Compress
            zipStream.Write(data, 0, data.Length);
            zipStream.Close();

            ms.Position = 0;
            byte[] compressData = new byte[ms.Length];
            // The whole buffer is read back from position 0 into an array sized to the stream
            // length.
            ms.Read(compressData, 0, Int32.Parse(ms.Length.ToString()));

            return compressData;
        }

        /// <summary>
        /// Copies the selected project's file, the .tbproj path stored in FilePath during the scan,
        /// to currentFolder\ProjectName.mdb. It needs a selected row and a folder already chosen.
        /// An existing file is overwritten only after the user confirms; declining leaves without
        /// copying.
        /// </summary>
        private void tsbtnDownLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (listviewLocal.SelectedItems.Count == 0)
                {
                    TBMessage.Waring("请选择工程文件...");
                    return;
                }
                // currentFolder is only set when a folder is picked while a local project is
                // selected, so it stays empty until then.
                if (string.IsNullOrEmpty(currentFolder))
                {
                    TBMessage.Waring("请选择下载的目标目录...");
                    return;
                }

                BELMETRO.Model.TX_ProjectDetail model = listviewLocal.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
                if (model != null)
                {
                    if (File.Exists(currentFolder + @"\" + model.ProjectName + ".mdb"))
                    {
                        if (TBMessage.Confirmtion("目标文件夹已存在工程文件,您将覆盖此文件吗？"))
                        {
                            WaitingForm.Show(this);
                            File.Copy(model.FilePath, currentFolder + @"\" + model.ProjectName + ".mdb", true);
                        }
                        else
                            return;
                    }
                    else
                    {
                        WaitingForm.Show(this);
                        File.Copy(model.FilePath, currentFolder + @"\" + model.ProjectName + ".mdb", true);
                    }
                }
                WaitingForm.Hide(this);
                TBMessage.Show("下载工程成功...");
            }
            catch (Exception ex)
            {
                WaitingForm.Hide(this);
                TBMessage.Waring(ex.Message);
            }
        }


        /// <summary>
        /// 注册key
        /// </summary>
        /// <returns></returns>
        static Microsoft.Win32.RegistryKey CheckReg(Microsoft.Win32.RegistryKey reg, string str)
        {
            // The path must start with a separator. The first character is dropped and a trailing
            // separator added, so every segment ends with one. For example, @"\software\a\b"
            // becomes "software\a\b\" and the keys software, a and b are opened in turn. A missing
            // key gives null.
            str = str.Remove(0, 1) + @"\";
            while (str.IndexOf(@"\") != -1)
            {
                reg = reg?.OpenSubKey(str.Substring(0, str.IndexOf(@"\")));
                str = str.Remove(0, str.IndexOf(@"\") + 1);
            }
            return reg;

        }
        /// <summary>
        /// 获取路径信息
        /// </summary>
        /// <returns></returns>
        private string GetRegValue(string _name)
        {
            // Reads values under HKEY_CURRENT_USER\software\caldelin\BELMETRO. A missing key along
            // the path gives null.
            Microsoft.Win32.RegistryKey reg = CheckReg(Microsoft.Win32.Registry.CurrentUser, @"\software\caldelin\BELMETRO");
            // An empty name reads the key's default value; an absent one gives "".
            return Convert.ToString(reg?.GetValue(_name));
        }

        //校验服务器是否连网
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// Returns the result of wininet's InternetGetConnectedState; the connection flags it
        /// writes out are not used.
        /// </summary>
        private bool checkConnect()
        {
            int connectionDescription = 0;
            return InternetGetConnectedState(out connectionDescription, 0);
        }

        /// <summary>
        /// 查找本地工程库中的工程信息
        /// </summary>
        /// <returns></returns>
        private List<BELMETRO.Model.TX_ProjectDetail> LoadProjectDetailSet()
        {
            // The active project path is saved here and reloaded after the scan, since each
            // candidate file is loaded in turn.
            string PassRight = PubInfo.GetFilePath();
            List<BELMETRO.Model.TX_ProjectDetail> listModelLocal = new List<BELMETRO.Model.TX_ProjectDetail>();
            try
            {
                // The folder is created when missing, so an empty library gives an empty list
                // instead of an exception.
                if (!Directory.Exists(FileHelper.startupPath + @"\myProjectFile"))
                {
                    Directory.CreateDirectory(FileHelper.startupPath + @"\myProjectFile");
                }
                string[] ttmp = Directory.GetFiles(FileHelper.startupPath + @"\myProjectFile", "*.tbproj");
                foreach (string p in ttmp)
                {
                    string tmp = p;
                    // Files that fail the database check are skipped. Each accepted file is
                    // loaded, switched to project mode and recounted before its detail rows are
                    // read.
                    if (BELMETRO.DBUtility.DbHelperSQLite.ProjectDbIsCorrect(tmp))
                    {
                        PubInfo.LoadProject(tmp);
                        m_filesDal.SetProjectDal(true);
                        m_detailDal.UpdateProjectCount();
                        List<BELMETRO.Model.TX_ProjectDetail> listModel = m_detailDal.GetModelList(string.Empty);

                        //筛选文件库
                        if (listModel.Count > 0)
                        {
                            // Only the first detail row of each file is used. Unregistered users
                            // get every valid project. Under "按固件企业简易" or "按单位版本", a project stays
                            // only if its AreaId is in GetProDirList and its ModuleId is in
                            // GetAreaDirList, or both ids are 0. For example, AreaId 3 with
                            // ModuleId 0 is skipped if "0" is missing from the module list.
                            if (PubInfo.IsPassedRegister())
                            {
                                if (PubInfo.GetCurrentVersionNew() == "按固件企业简易" || PubInfo.GetCurrentVersionNew() == "按单位版本")
                                {
                                    if (!PubInfo.GetProDirList().Contains(listModel[0].AreaId.ToString()) || !PubInfo.GetAreaDirList().Contains(listModel[0].ModuleId.ToString()))
                                        if (listModel[0].AreaId != 0 || listModel[0].ModuleId != 0)
                                            continue;
                                    listModelLocal.Add(listModel[0]);
                                    // FilePath is set to the scanned file, so later calls to
                                    // LoadProject and the download copy use this exact file.
                                    listModel[0].FilePath = tmp;
                                }
                                else
                                {
                                    // Other registered versions match "AreaId-ModuleId", for
                                    // example "3-5", against GetMoudleListV3. Projects with both
                                    // ids 0 are always included.
                                    if (KeyHelper.GetMoudleListV3().Contains(listModel[0].AreaId.ToString() + "-" + listModel[0].ModuleId.ToString()) || (listModel[0].AreaId == 0 && listModel[0].ModuleId == 0))
                                    {
                                        listModelLocal.Add(listModel[0]);
                                        listModel[0].FilePath = tmp;
                                    }                                
                                    
                                }
                            }
                            else if (!PubInfo.IsPassedRegister())
                            {
                                //加载选择框的工程
                                listModelLocal.Add(listModel[0]);
                                listModel[0].FilePath = tmp;
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {

                // An exception ends the scan, but projects gathered so far are still reloaded,
                // sorted and returned.
                TBMessage.Waring(ex.Message);
            }
            PubInfo.LoadProject(PassRight);
            // Sorted with the model's CreateDateComparer, so both local lists show projects in
            // that order.
            listModelLocal.Sort(new BELMETRO.Model.TX_ProjectDetail.CreateDateComparer());
            return listModelLocal;
        }

        /// <summary>
        /// Handles folder picks in the shell tree; the load handler also calls it once with the
        /// registry default value. Picks of the five listed top-level names are refused with a
        /// warning.
        /// </summary>
        private void tvLocalFile_ExpTreeNodeSelected(string FolderPath, ExpTreeLib.CShItem selectedShItem)
        {
            if (selectedShItem == null)
                return;

            if (selectedShItem.DisplayName == "[由本系统拷贝而来的固件产品专家库]" ||  
                selectedShItem.DisplayName=="我的电脑" || selectedShItem.DisplayName == "我的文档" || 
                selectedShItem.DisplayName == "固件产品专家库创建的工程" || selectedShItem.DisplayName == "固件产品专家库所在文件夹")
            {
                TBMessage.Waring("请选择主文件夹下的工程子目录...");
                return;
            }

            if (selectedShItem.DisplayName == "固件产品专家库所在文件夹")
                FolderPath = this.GetRegValue("FTP");
         
            // With a local project selected, the status bar shows the full target file path and
            // the folder becomes currentFolder. With no selection only the folder is shown, and
            // currentFolder keeps its old value.
            if (listviewLocal.SelectedItems.Count > 0)
            {
                BELMETRO.Model.TX_ProjectDetail model = listviewLocal.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
                if (model != null)
                    stsbtnLocalFilePath.Text = FolderPath + @"\" + model.ProjectName + ".mdb";

                currentFolder = FolderPath;
                return;
            }

            stsbtnLocalFilePath.Text = FolderPath;            

        }

        /// <summary>
        /// Target folder for downloads, null until a folder is picked while a local project is
        /// selected.
        /// </summary>
        string currentFolder;

        /// <summary>
        /// 更改选中文件后的状态栏显示
        /// </summary>
        private void listviewLocal_SelectedIndexChanged(object sender, EventArgs e)
        {
            //1. 显示选中文件夹路径
            string path = currentFolder;

            //3. 显示选中文件的路径
            if (listviewLocal.SelectedItems.Count > 0)
            {
                BELMETRO.Model.TX_ProjectDetail model = listviewLocal.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
                if (model != null)
                    stsbtnLocalFilePath.Text = path + @"\" + model.ProjectName + ".mdb";

                currentFolder = path;
                return;
            }

            stsbtnLocalFilePath.Text = path;
        }

        /// <summary>
        /// 清空上传页状态栏显示
        /// </summary>
        private void listviewLocalSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            stsbtnSelectFilePath.Text = "";
        }

        #region 服务器操作

        /// <summary>
        /// 菜单开启时操作
        /// </summary>
        private void ctxMenuOnlineProject_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {           
            // Allowed only when uploading is enabled and a server row is selected. The click
            // handler reads SelectedItems[0], which needs a selected row.
            removeToolStripMenuItem.Enabled = btnUploadTab.Enabled && listviewOnlineSelect.SelectedItems.Count > 0;
        }

        /// <summary>
        /// 使用Tab界面下的删除
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            BELMETRO.UI.WebReference.TX_ProjectDetail model = listviewOnlineSelect.SelectedItems[0].Tag as BELMETRO.UI.WebReference.TX_ProjectDetail;
            if (model != null)
            {
                if (TBMessage.Confirmtion("您确定要删除工程[" + model.ProjectName + "]吗？"))
                {

                    WaitingForm.Show(this);
                    int result;
                    try
                    {
                        // The delete request carries the project id and the same user-name choice
                        // as the other server calls. A count above zero means success.
                        result = myWs.delete_DataSet(model.ProjectGuidId,
                            PubInfo.IsPassedRegister() ?
                            (PubInfo.GetCurrentVersionNew() == "按固件企业简易" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3())
                            : "");
                    }
                    catch (Exception ex)
                    {
                        WaitingForm.Hide(this);
                        TBMessage.Waring(ex.Message);
                        return;
                    }
                    if (result > 0)
                    {
                        WaitingForm.Hide(this);
                        TBMessage.Show("工程删除成功...");
                        // The server list is reloaded only after a successful delete.
                        loadOnlineProject(listviewOnlineSelect);
                    }
                    else
                    {
                        WaitingForm.Hide(this);
                        TBMessage.Show("工程删除失败...");
                    }
                }
            }
        }

        /// <summary>
        /// 帮助下载
        /// </summary>
        private void tsbtnHelp_Click(object sender, EventArgs e)
        {
            // Wired to clicks on the server tab's caption panel, which shows a hand cursor.
            TBMessage.StartTargetFile("HelpForFolder.txt");
        }

        #endregion 服务器操作

        public delegate void SetProgressCallback(int percent);

        /// <summary>
        /// Lets SetProgressVisual pass its flag when it re-invokes itself on the UI thread.
        /// </summary>
        public delegate void SetProgressVisualCallback(bool flag);
    }
}
