using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    /// <summary>
    /// 在线报送通信: the link to the project exchange server: whether the user is registered there and
    /// the projects the server keeps for the user. Closing it tells the main window (CloseOnlineForm).
    /// </summary>
    public class OnlineCommForm : Form
    {
        readonly Label lblState = new Label { Location = new Point(10, 10), Size = new Size(400, 40) };
        readonly ListBox lstProjects = new ListBox { Location = new Point(10, 55), Size = new Size(400, 160) };

        public event ProjectEventHandler CloseOnlineForm;

        public OnlineCommForm()
        {
            Text = "在线报送通信";
            ShowInTaskbar = false;
            ClientSize = new Size(420, 260);
            Button btnRefresh = new Button { Text = "刷新", Location = new Point(250, 225) };
            Button btnClose = new Button { Text = "关闭", Location = new Point(335, 225) };
            btnRefresh.Click += (s, e) => Communicate();
            btnClose.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblState, lstProjects, btnRefresh, btnClose });
            Shown += (s, e) => Communicate();
            FormClosed += (s, e) => CloseOnlineForm?.Invoke(this, e);
        }

        private void Communicate()
        {
            lstProjects.Items.Clear();
            string user = FileHelper.sysUserName;
            try
            {
                using (WebReference.Service1 service = new WebReference.Service1())
                {
                    lblState.Text = "服务器：" + service.Url + "\r\n用户 " + user + (service.BoolIsRegisterUser(user) > 0 ? " 已注册" : " 未注册");
                    foreach (WebReference.TX_ProjectDetail project in service.getProjectDetailList(user) ?? new WebReference.TX_ProjectDetail[0])
                        lstProjects.Items.Add(project.ProjectName + "  " + project.ModifyDate);
                }
            }
            catch (Exception ex)
            {
                lblState.Text = "无法连接服务器：" + ex.Message;
            }
        }
    }
}
