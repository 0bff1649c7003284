using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    /// <summary>
    /// 标准对话框: the base of the program's dialogs; opens at FrmLeft/FrmTop when the caller sets them.
    /// </summary>
    public class StandardForm : Form
    {
        public int FrmLeft { get; set; }

        public int FrmTop { get; set; }

        public StandardForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (FrmLeft != 0 || FrmTop != 0)
                Location = new Point(FrmLeft, FrmTop);
            base.OnLoad(e);
        }
    }
}
