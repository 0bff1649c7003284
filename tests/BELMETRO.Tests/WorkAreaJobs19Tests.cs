using BELMETRO.Model;
using DevComponents.DotNetBar;

namespace BELMETRO.Tests
{
    /// <summary>A new file's sheet after a template click, fill ranges, the auto-fill minimum and files added on the project root (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaJobs19Tests : WorkAreaFixture
    {
        public WorkAreaJobs19Tests() : base("工程丙", true)
        {
        }

        [Fact]
        public void AFileTheSeedTemplateMadeShowsItsSheetOnTheFirstClick()
        {
            MainWorkAreaFrom area = Open();
            TreeView templates = Find<TreeView>(area, "aup");
            // The seed's sheet template 记录表, clicked and then double-clicked as a user does.
            TreeNode template = templates.SelectedNode = templates.Nodes.Find("00000000-0000-0000-0000-000000000005", true).Single();
            answer = f => TypeAndOk<NewSheetFile>(f, "txtNames", "记录一\r\n记录二");
            Call(templates, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(template, MouseButtons.Left, 1, 0, 0));
            Call(templates, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(template, MouseButtons.Left, 2, 0, 0));
            Click(area, Children(template.Name + "_00").First());
            Assert.True(Get<DockContainerItem>(area, "anu").Visible);
        }
    }
}
