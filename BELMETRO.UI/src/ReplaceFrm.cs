/*
 * Drives batch replacement across project drawing files. Each button builds a ReplaceEventArgs
 * from the current field values and raises ReplaceHander, and the subscriber does the actual work.
 * Two of the handlers pick their targets from the ProjectDwg list in ProjectBll and filter it by
 * the key text. They step through the matches one per click, using _projectIndex or _tableIndex.
 * Two others act only on the row selected in ControlDataGridView_Pbag, and the last two pass no
 * list at all. The combo selection turns the match options on or off and is also copied into
 * _matchCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.Common;

namespace BELMETRO.UI
{
    public partial class ReplaceFrm : StandardForm
    {
        public ReplaceFrm()
        {
            InitializeComponent();
            // The business object is a public field, so callers may swap it out before any button
            // is clicked.
            ProjectBll = new BELMETRO.BLL.TX_ProjectFile();
        }

        /// <summary>
        /// Position sent with the next btnForward_Click call. It wraps back to 0 once it reaches
        /// the number of matches.
        /// </summary>
        int _projectIndex = 0;
        /// <summary>
        /// Position sent with the next btnBackward_Click call. The other handlers send it too, but
        /// never advance it.
        /// </summary>
        int _tableIndex = 0;
        /// <summary>
        /// Holds cboObject.SelectedIndex, 0 or 1 for the two combo items. When it is 1, the
        /// list-based handlers raise nothing if no file matched.
        /// </summary>
        int _matchCount = 0;

        public event ReplaceEventHandler ReplaceHander;

        public BELMETRO.BLL.TX_ProjectFile ProjectBll;

        #region 窗体的事件

        private void ReplaceFrm_Load(object sender, EventArgs e)
        {
            // Selecting the first item fires SelectedIndexChanged, which already runs FreshUI and
            // sets _matchCount to 0. The calls below then reset both step positions.
            if (cboObject.Items.Count > 0) cboObject.SelectedIndex = 0;
            FreshUI();
            _projectIndex = 0;
            _tableIndex = 0;
        }

        private void FreshUI()
        {
            // All four controls are enabled only while the first combo item is selected.
            grbMatchType.Enabled = cboObject.SelectedIndex == 0;
            chkTable.Enabled = cboObject.SelectedIndex == 0;
            chkIsIncludeSHEET.Enabled = cboObject.SelectedIndex == 0;
            btnReferenceChange.Enabled = cboObject.SelectedIndex == 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cboObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            FreshUI();
            _matchCount = cboObject.SelectedIndex;
        }

        /// <summary>
        /// Wired in InitializeComponent to the btnSheetFootUpdate button and sends
        /// ReplaceType.FindNext. Without chkFileName, a file matches when its name contains the
        /// trimmed key. An empty key matches every file, because String.Contains("") is true. With
        /// chkFileName, the name must equal the key exactly.
        /// </summary>
        private void btnForward_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                int matchType = 0;
                if (chkFileName.Checked) matchType = 2;

                List<TX_ProjectFile> list = ProjectBll.GetModelList(ConstParms.ProjectDwg);
                List<TX_ProjectFile> list_DwgFileList = new List<TX_ProjectFile>();
                if (matchType == 0)
                    list_DwgFileList = list.FindAll(b => b.Name.Contains(txtTableKey.Text.Trim()));
                else
                    list_DwgFileList = list.FindAll(b => b.Name == txtTableKey.Text.Trim());

                if (list_DwgFileList.Count == 0 && _matchCount == 1) return;

                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.FindNext, _matchCount,
                       txtTableKey.Text.Trim(), "",
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _projectIndex,
                        list_DwgFileList
                    );
                // The event carries the position from before this increment. With 3 matches,
                // successive clicks send 0, 1, 2, 0. With no matches, the position still goes to 1
                // and then falls back to 0.
                _projectIndex++;
                if (_projectIndex >= list_DwgFileList.Count) _projectIndex = 0;
                ReplaceHander(this, arg);
            }
        }

        /// <summary>
        /// Wired to the btnUpdateProperty button. It filters files the same way as
        /// btnForward_Click, but sends ReplaceType.ReplaceDir, includes the replacement key and
        /// cycles _tableIndex.
        /// </summary>
        private void btnBackward_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                int matchType = 0;
                if (chkFileName.Checked) matchType = 2;

                List<TX_ProjectFile> list = ProjectBll.GetModelList(ConstParms.ProjectDwg);
                List<TX_ProjectFile> list_DwgFileList = new List<TX_ProjectFile>();
                if (matchType == 0)
                    list_DwgFileList = list.FindAll(b => b.Name.Contains(txtTableKey.Text.Trim()));
                else
                    list_DwgFileList = list.FindAll(b => b.Name == txtTableKey.Text.Trim());

                if (list_DwgFileList.Count == 0 && _matchCount == 1) return;

                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.ReplaceDir, _matchCount,
                       txtTableKey.Text.Trim(), txtProjectKey.Text.Trim(),
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _tableIndex,
                       list_DwgFileList
                    );
                _tableIndex++;
                if (_tableIndex >= list_DwgFileList.Count) _tableIndex = 0;
                ReplaceHander(this, arg);
            }
        }

        /// <summary>
        /// Acts only on the grid's current row. The row must be a TX_ProjectFile with bit 2048 of
        /// FileType set, or nothing is raised. It sends a one-item list with
        /// ReplaceType.ReplaceNormal.
        /// </summary>
        private void btnReferenceChange_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                TX_ProjectFile file = ControlDataGridView_Pbag.Instance.CurrentData as TX_ProjectFile;
                if (file == null) return;
                if ((file.FileType & 2048) == 0) return;
                List<TX_ProjectFile> ls = new List<TX_ProjectFile>();
                ls.Add(file);
                if (ls.Count == 0 && _matchCount == 1) return;
                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.ReplaceNormal, _matchCount,
                       txtTableKey.Text.Trim(), txtProjectKey.Text.Trim(),
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _tableIndex,
                       ls
                    );
                ReplaceHander(this, arg);
            }
        }

        /// <summary>
        /// Same row check as btnReferenceChange_Click, but it sends ReplaceType.ReplaceCurrentFile.
        /// Because the designer wires it to its own button, it is one of the two handlers whose
        /// name matches its control.
        /// </summary>
        private void btnAttributeChange_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                TX_ProjectFile file = ControlDataGridView_Pbag.Instance.CurrentData as TX_ProjectFile;
                if (file == null) return;
                if ((file.FileType & 2048) == 0) return;
                List<TX_ProjectFile> ls = new List<TX_ProjectFile>();
                ls.Add(file);
                if (ls.Count == 0 && _matchCount == 1) return;
                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.ReplaceCurrentFile, _matchCount,
                       txtTableKey.Text.Trim(), txtProjectKey.Text.Trim(),
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _tableIndex,
                       ls
                    );
                ReplaceHander(this, arg);
            }
        }

        /// <summary>
        /// Wired to the btnForward button. It passes a null file list with
        /// ReplaceType.ReplaceCurrentSheet, and keeps the waiting form up while the subscriber runs
        /// synchronously.
        /// </summary>
        private void btnUpdateProperty_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                WaitingForm.Show(this, "请求修改...");
                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.ReplaceCurrentSheet, _matchCount,
                       txtTableKey.Text.Trim(), txtProjectKey.Text.Trim(),
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _tableIndex,
                       null
                    );
                ReplaceHander(this, arg);
                WaitingForm.Hide(this);
            }
        }
        /// <summary>
        /// Wired to the btnBackward button. It works like btnUpdateProperty_Click, but sends
        /// ReplaceType.ReplaceAll.
        /// </summary>
        private void btnSheetFootUpdate_Click(object sender, EventArgs e)
        {
            if (ReplaceHander != null)
            {
                WaitingForm.Show(this, "请求修改...");
                ReplaceEventArgs arg = new ReplaceEventArgs(ReplaceType.ReplaceAll, _matchCount,
                       txtTableKey.Text.Trim(), txtProjectKey.Text.Trim(),
                       chkTable.Checked, chkFileName.Checked,
                       chkIsIncludeSHEET.Checked, rdbIsNull.Checked ? ConstParms.Null_String : txtFrom.Text.Trim(),
                       rdbIsNull.Checked ? ConstParms.Null_String : txtTo.Text.Trim(), _tableIndex,
                       null
                    );
                ReplaceHander(this, arg);
                WaitingForm.Hide(this);
            }
        }

        /// <summary>
        /// While this option is checked, every handler sends ConstParms.Null_String in place of the
        /// from and to boxes, so they are disabled.
        /// </summary>
        private void rdbIsNull_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbIsNull.Checked)
            {
                txtFrom.Enabled = false;
                txtTo.Enabled = false;
            }
        }

        /// <summary>
        /// Only this option turns the from and to boxes back on, since unchecking rdbIsNull alone
        /// changes nothing.
        /// </summary>
        private void rdbText_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbText.Checked)
            {
                txtFrom.Enabled = true;
                txtTo.Enabled = true;
            }
        }

        #endregion

    }
}
