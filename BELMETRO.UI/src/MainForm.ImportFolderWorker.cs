/*
 * Imports a project from a folder the user picked and reports progress through the form's progress
 * window. Run requires the selected path to contain a fixed text, then passes it to G1G2 with a
 * path under the startup folder. A null result or one of four fixed strings shows a warning; any
 * other result becomes the project database. On success it closes child forms, rebuilds the
 * recent-project menu and upgrades the schema if a version table is missing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;

using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using TX_ProjectBasicInfo = BELMETRO.Model.TX_ProjectBasicInfo;

namespace BELMETRO.UI
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The fbD, form and e fields must be set before Run is called, since Run reads all of
		/// them.
		/// </summary>
		private sealed class ImportFolderWorker
		{
			public System.Windows.Forms.FolderBrowserDialog fbD;

			public MainForm form;

			public System.EventArgs e;

			public ImportFolderWorker()
			{
				a.dn.SLV0fFIsptsZtjvFft17();
			}

			public void Run()
			{
				if (k.dl.esn(2096))
					return;
				if (!fbD.SelectedPath.Contains(k.dl.esp(26960)))
				{
					TBMessage.Waring(k.dl.esp(26964));
					return;
				}
				form.progressForm.Text = k.dl.esp(26968);
				form.progressForm.UpdateProgress(10);
				string b = MainForm.G1G2(fbD.SelectedPath, FileHelper.startupPath + k.dl.esp(26972));
				form.progressForm.UpdateProgress(30);
				if (b == null)
				{
					TBMessage.Waring(k.dl.esp(27008));
				}
				else if (b == k.dl.esp(26976))
				{
					TBMessage.Waring(k.dl.esp(26992));
				}
				else if (b == k.dl.esp(26980))
				{
					TBMessage.Waring(k.dl.esp(26996));
				}
				else if (b == k.dl.esp(26984))
				{
					TBMessage.Waring(k.dl.esp(27000));
				}
				else if (b == k.dl.esp(26988))
				{
					TBMessage.Waring(k.dl.esp(27004));
				}
				else
				{
					form.projinfoTool_CloseChildForm(form, e);
					form.progressForm.UpdateProgress(60);
					form.BuildOpenRecentProj(form, e);
					((Control)form.barMainMenu).Refresh();
					form.progressForm.UpdateProgress(90);
					// Later table checks and upgrades act on the current project database, so this
					// switch must happen first.
					CurrentState.SetProjectDb(b);
					if (!form.basicInfoBll.ExistsTableVER(k.dl.esp(27012)))
					{
						string filePath = FileHelper.startupPath + k.dl.esp(27016);
						form.basicInfoBll.UpdateColumn();
						form.basicInfoBll.UpdateBasicType();
						form.basicInfoBll.NewBasicInfo(filePath);
						List<TX_ProjectBasicInfo> modelList = form.basicInfoBll.GetModelList(k.dl.esp(27020));
						// Uses the first returned row, so the query must return at least one row.
						form.basicInfoBll.UpdateRootGuid(modelList[0].Guid);
						form.basicInfoBll.CreateTableVER(filePath);
						form.basicInfoBll.CreateTableBasicInfoExtern(filePath);
						form.basicInfoBll.UpdateAllOrder();
					}
					form.progressForm.UpdateProgress(100);
					TBMessage.Show(k.dl.esp(27024));
				}
				// The progress window is closed here only when this runs off its owning thread.
				if (form.progressForm != null && form.progressForm.InvokeRequired)
					form.progressForm.BeginInvoke(new Action(CloseProgress));
			}

			private void CloseProgress()
			{
				form.progressForm.Close();
			}
		}
	}
}
