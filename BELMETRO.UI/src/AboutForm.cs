using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    /// <summary>
    /// 关于: the program's name, version and registration state.
    /// </summary>
    public class AboutForm : StandardForm
    {
        public AboutForm()
        {
            Text = "关于";
            ClientSize = new Size(320, 140);
            // The licence is read once, when the form is built, so the text shows the registration
            // state at opening.
            string text = Application.ProductName + "\r\n版本 " + Application.ProductVersion + "\r\n"
                + (LicenseDB.GetSystemLicense().IsRegistered ? "已注册" : "未注册");
            Button btnOk = new Button { Text = "确定", Location = new Point(230, 100), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { new Label { Text = text, Location = new Point(20, 20), Size = new Size(280, 70) }, btnOk });
            AcceptButton = btnOk;
            // OK is both the Enter and the Esc button, so either key closes the form.
            CancelButton = btnOk;
        }
    }
}
