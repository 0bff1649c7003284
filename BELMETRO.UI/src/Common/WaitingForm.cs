/*
 * Shows a small window with one centred label, centred on the owner when the owner is visible and
 * on the screen otherwise. Each Show first closes any window left by an earlier call. Hide can be
 * called from any thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    /// <summary>
    /// 等待画面: a small "please wait" window over a form while it works; one at a time.
    /// </summary>
    public static class WaitingForm
    {
        /// <summary>
        /// Holds only the latest window.
        /// </summary>
        static Form window;

        public static void Show(Form owner)
        {
            Show(owner, "正在处理，请稍候...");
        }

        public static void Show(Form owner, string message)
        {
            Hide(owner);
            window = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedSingle,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                ClientSize = new Size(280, 70),
                Text = string.Empty
            };
            window.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            if (owner != null && owner.Visible)
            {
                // Centres the window by hand from the owner's bounds. For example, a window 300
                // wide over an owner at Left 100 and Width 800 lands at 100 + (800 − 300) / 2 =
                // 350.
                window.Location = new Point(owner.Left + (owner.Width - window.Width) / 2, owner.Top + (owner.Height - window.Height) / 2);
                window.Show(owner);
            }
            else
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                window.Show();
            }
            window.Refresh();
        }

        public static void Hide(Form owner)
        {
            Form shown = window;
            // The field is cleared before closing, so a second Hide finds nothing to close.
            window = null;
            if (shown == null || shown.IsDisposed)
                return;
            // BeginInvoke closes the window on its own thread without blocking the caller.
            if (shown.InvokeRequired)
                shown.BeginInvoke(new MethodInvoker(shown.Close));
            else
                shown.Close();
        }
    }
}
