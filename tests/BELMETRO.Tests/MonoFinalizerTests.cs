using BELMETRO.UI;

namespace BELMETRO.Tests
{
    public partial class MainFormTests
    {
        /// <summary>Under Mono an undisposed dialog's double buffers are freed by the finalizer thread, beside the UI thread's use of the display:
        /// the dialogs the main window and its work area show close disposed.</summary>
        [Fact]
        public void DialogsAreDisposedWhenTheyClose()
        {
            List<Form> shown = new List<Form>();
            using (MainForm form = Start())
            {
                Dialogs(Item(form, "barToolbar", "New").PerformClick, f =>
                {
                    shown.Add(f);
                    Press(f, f is NewProjectForm ? "button1" : "btnExit");
                });
                Dialogs(Item(form, "barToolbar", "Open").PerformClick, f => { shown.Add(f); f.Close(); });
                Dialogs(Item(form, "barToolbar", "About").PerformClick, f => { shown.Add(f); f.Close(); });
                Dialogs(() => Call(form.ActiveMdiChild, "ShowAutoFillConfig_Click", null, EventArgs.Empty), f => { shown.Add(f); f.Close(); });
                Dialogs(Item(form, "barToolbar", "Copy Project").PerformClick, f => { shown.Add(f); f.Close(); });
            }
            Assert.Equal(new[] { "NewProjectForm", "ProjectInfoSetForm", "ManagerProjectForm", "AboutForm", "AutoFillConfigFrm", "RenameForm" }, shown.Select(f => f.GetType().Name));
            Assert.All(shown, f => Assert.True(f.IsDisposed, f.GetType().Name));
        }
    }
}
