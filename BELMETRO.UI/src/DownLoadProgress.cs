/*
 * Downloads one URL to a local file in a borderless dialog that shows a progress bar and a
 * percentage. The Shown handler starts a worker thread that runs DownloadFile, which streams the
 * response into filePath plus filename in 4096-byte chunks and posts every control update to the
 * UI thread with Invoke. On success DialogResult becomes OK. Cancel sets Cancel, aborts the worker
 * and closes both streams; any other exception closes the output file and shows a warning. The
 * streams are kept in fields so the Cancel handler can reach them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    public class DownLoadProgress : Form
    {
        private IContainer components = null;
        Label lbl1;
        ProgressBar progBar;
        Label lbl2;
        Button btn;

        readonly string m_filePath;      //保存文件路径
        readonly string m_filename;    //保存文件名
        readonly string m_URL;       //下载文件地址    

        /// <summary>
        /// Percentage downloaded so far, rounded to two decimals.
        /// </summary>
        double m_interval;//每次循环所用的时间  
        Stream m_outputStream; //保存文件的流
        Stream m_responseStream; //响应数据流

        Thread td;              //线程
        private int m_Left = 0; //保存窗口坐标
        private int m_Top = 0;  //保存窗口坐标

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl1 = new Label();
            this.progBar = new ProgressBar();
            this.lbl2 = new Label();
            this.btn = new Button();
            this.SuspendLayout();
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new Point(27, 18);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new Size(137, 12);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = "正在下载文件，请稍候...";
            // 
            // progBar
            // 
            this.progBar.Location = new Point(44, 45);
            this.progBar.Name = "progBar";
            this.progBar.Size = new Size(325, 20);
            this.progBar.TabIndex = 1;
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new Point(186, 71);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new Size(0, 12);
            this.lbl2.TabIndex = 2;
            // 
            // btn
            // 
            this.btn.Location = new Point(169, 89);
            this.btn.Name = "btn";
            this.btn.Size = new Size(75, 23);
            this.btn.TabIndex = 3;
            this.btn.Text = "取消";
            this.btn.UseVisualStyleBackColor = true;
            this.btn.Click += new EventHandler(this.btn_Click);
            // 
            // DownLoadProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(434, 123);
            this.Controls.Add(this.btn);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.progBar);
            this.Controls.Add(this.lbl1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DownLoadProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文件下载";
            this.Shown += new EventHandler(this.DownLoadProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public int FrmTop
        {
            get { return m_Top; }
            set { m_Top = value; }
        }

        public int FrmLeft
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        /// <summary>
        /// filePath is joined directly to filename with no separator added, so it needs a trailing
        /// separator.
        /// </summary>
        public DownLoadProgress(string URL, string filePath, string filename)
        {
            InitializeComponent();
            m_URL = URL;
            m_filename = filename;
            m_filePath = filePath;
        }

        //文件下载
        public void DownloadFile()
        {
            //request和response设置
            HttpWebRequest myrequest = (HttpWebRequest)WebRequest.Create(m_URL); 
            // GetResponse blocks on the worker thread. ContentLength is -1 when the server sends
            // no length, and the totalLength > 0 check then leaves the bar's Maximum unchanged.
            HttpWebResponse myresponse = (HttpWebResponse)myrequest.GetResponse();
            //HttpWebResponse 包含来自web服务器的响应
            long totalLength = myresponse.ContentLength;//获取web服务器上要获取文件的大小
            //进度条显示
            if (progBar != null && totalLength > 0)
                Invoke((MethodInvoker)(() => progBar.Maximum = (int)totalLength));

            //保存的位置
            m_responseStream = myresponse.GetResponseStream();
            if (!Directory.Exists(m_filePath))
                Directory.CreateDirectory(m_filePath);
            // FileMode.Create truncates any existing file with the same name.
            m_outputStream = new FileStream(m_filePath + m_filename, FileMode.Create, FileAccess.Write);

            //开始循环下载，循环完毕就下载完了   
            long downLength = 0;
            byte[] bytes = new byte[4096];
            if (m_responseStream != null)
            {
                // The first chunk is read before the loop and each following one at its end, so a
                // Read that returns 0 marks the end of the stream.
                int currcount = m_responseStream.Read(bytes, 0, bytes.Length);
                while (currcount > 0)//0则表示下载完了
                {
                    downLength = currcount + downLength;
                    m_outputStream.Write(bytes, 0, currcount);
                    // The bar moves only while the running count stays within the reported length,
                    // which keeps Value inside Maximum.
                    if (progBar != null && downLength <= totalLength)
                        Invoke((MethodInvoker)(() => progBar.Value = (int)downLength));
                    currcount = m_responseStream.Read(bytes, 0, bytes.Length);
                    // For 2048 of 8192 bytes this gives 25, and the ToString round trip keeps two
                    // decimals, so 33.3333 becomes 33.33.
                    m_interval = (float)downLength / (float)totalLength * 100;
                    m_interval = Convert.ToDouble(m_interval.ToString("0.00"));
                    Invoke((MethodInvoker)(() => lbl2.Text = "已下载：" + m_interval.ToString() + "%"));
                }
            }
            m_outputStream.Close();
            if (m_responseStream != null)
                m_responseStream.Close();
            // Setting DialogResult closes the modal form; Invoke is needed because this runs on
            // the worker thread.
            Invoke((MethodInvoker)(() => DialogResult = DialogResult.OK));
        }

        // 取消按钮
        private void btn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Abort raises ThreadAbortException in the worker, which the Shown handler swallows;
            // the streams are then closed here on the UI thread.
            td.Abort();
            if (m_outputStream != null && m_responseStream != null)
            {
                m_outputStream.Close();
                m_responseStream.Close();
            }
        }

        private void DownLoadProgress_Shown(object sender, EventArgs e)
        {
            // Starting here rather than in the constructor lets the form appear before the first
            // read blocks.
            // The worker sets the controls through Invoke; a failed download is reported and
            // cancels the dialog instead of ending the program.
            td = new System.Threading.Thread(() =>
            {
                try
                {
                    DownloadFile();
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    m_outputStream?.Close();
                    // BeginInvoke needs a window handle, and it does not block the failing worker
                    // while the message box is shown.
                    if (IsHandleCreated)
                        BeginInvoke((MethodInvoker)(() =>
                        {
                            TBMessage.Waring("下载失败：" + ex.Message);
                            DialogResult = DialogResult.Cancel;
                        }));
                }
            });
            td.Start();
        }

    }
}
