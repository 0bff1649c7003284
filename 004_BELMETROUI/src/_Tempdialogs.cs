using System.Windows.Forms;

// TEMPORARY (dialogs helper): the exchange helper writes these two forms; the lead replaces this file at merge.
namespace BELMETRO.UI
{
    public class ImportProjectForm : Form
    {
        public int FrmLeft { get; set; }

        public int FrmTop { get; set; }

        public event ProjectEventHandler RebuildProjectItem;

        public event ProjectEventHandler closeProject;

        public event ProjectEventHandler openProject;
    }

    public class ExportProjectForm : Form
    {
        public int FrmLeft { get; set; }

        public int FrmTop { get; set; }
    }
}
