using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    /// <summary>
    /// 资讯: the program's news, the update notes in the program folder (update.txt). Closing it
    /// tells the main window (CloseNewsForm).
    /// </summary>
    public class MiniFrm : StandardForm
    {
        readonly TextBox txtNews = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public event ProjectEventHandler CloseNewsForm;

        public MiniFrm()
        {
            Text = "资讯";
            ClientSize = new Size(360, 240);
            Controls.Add(txtNews);
            Load += (s, e) =>
            {
                string path = FileHelper.startupPath + @"\update.txt";
                txtNews.Text = File.Exists(path) ? File.ReadAllText(path, Encoding.Default) : "暂无资讯。";
            };
            FormClosed += (s, e) => CloseNewsForm?.Invoke(this, e);
        }
    }
}
