using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI;

namespace DataReportBrowse
{
    /// <summary>
    /// 打印: the sheet files of the current project, ticked ones printed with the number of copies
    /// through BatchPrintForm (only with the dongle open).
    /// </summary>
    public class DataReportFrm : StandardForm
    {
        readonly CheckedListBox lstFiles = new CheckedListBox { DisplayMember = "Name", CheckOnClick = true, Location = new Point(10, 10), Size = new Size(330, 250) };
        readonly NumericUpDown numCopies = new NumericUpDown { Location = new Point(60, 270), Width = 60, Minimum = 1, Maximum = 99, Value = 1 };
        readonly Button btnPrint = new Button { Text = "打印", Location = new Point(180, 268) };

        public DataReportFrm()
        {
            Text = "打印";
            ClientSize = new Size(350, 305);
            Button btnClose = new Button { Text = "关闭", Location = new Point(265, 268), DialogResult = DialogResult.Cancel };
            btnPrint.Click += btnPrint_Click;
            Controls.AddRange(new Control[] { lstFiles, new Label { Text = "份数", Location = new Point(15, 273), AutoSize = true }, numCopies, btnPrint, btnClose });
            CancelButton = btnClose;
            Load += (s, e) =>
            {
                foreach (TX_ProjectFile file in new BELMETRO.BLL.TX_ProjectFile().GetModelList(ConstParms.ProjectDwg))
                    lstFiles.Items.Add(file, true);
            };
        }

        /// <summary>The files ticked, each with FileSize as its number of copies (BatchPrintForm's rule).</summary>
        private List<TX_ProjectFile> CheckedFiles()
        {
            List<TX_ProjectFile> files = new List<TX_ProjectFile>();
            foreach (TX_ProjectFile file in lstFiles.CheckedItems)
            {
                file.FileSize = (int)numCopies.Value;
                files.Add(file);
            }
            return files;
        }

        /// <summary>As the tree's 批量打印: nothing is printed while the dongle is not open.</summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!CurrentState.cuw())
                return;
            List<TX_ProjectFile> files = CheckedFiles();
            if (files.Count == 0)
            {
                TBMessage.Waring("请选择要打印的文件！");
                return;
            }
            using (BatchPrintForm print = new BatchPrintForm(files))
            {
                print.ShowDialog(this);
            }
        }
    }
}
