using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    /// <summary>
    /// 提示框: the program's message boxes, and opening a file with the program registered for it.
    /// </summary>
    public static class TBMessage
    {
        /// <summary>A box asked for by a worker thread is shown on the UI thread: Mono draws from one thread only.</summary>
        static DialogResult Box(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Form ui = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (ui != null && ui.InvokeRequired)
                return (DialogResult)ui.Invoke(new Func<DialogResult>(() => MessageBox.Show(message, caption, buttons, icon)));
            return MessageBox.Show(message, caption, buttons, icon);
        }

        public static void Show(string message)
        {
            Show(message, "提示");
        }

        public static void Show(string message, string caption)
        {
            Box(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Waring(string message)
        {
            Box(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool Confirmtion()
        {
            return Confirmtion("确定要执行此操作吗？");
        }

        public static bool Confirmtion(string message)
        {
            return Box(message, "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        public static bool Question(string message)
        {
            return Box(message, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>Opens a file or folder with its program; a bare name is looked up in the program folder.</summary>
        public static void StartTargetFile(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            string local = Path.Combine(FileHelper.startupPath, path.TrimStart('\\', '/'));
            if (!File.Exists(path) && !Directory.Exists(path) && (File.Exists(local) || Directory.Exists(local)))
                path = local;
            if (!File.Exists(path) && !Directory.Exists(path) && !path.Contains("://"))
            {
                Waring("文件不存在：" + path);
                return;
            }
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Waring(ex.Message);
            }
        }
    }
}
