/*
 * Main-window menu and toolbar commands for the MDI shell. Most handlers act only when an MDI
 * child is active: they cast ActiveMdiChild to MainWorkAreaFrom and then forward the click or call
 * a method on it. Each of those commands therefore applies to whichever work area has focus. Other
 * handlers open print, report and replace dialogs, place popup menus under the toolbar, toggle
 * full-screen mode, or copy a checked template database into the template folder after a license
 * check. Every cast assumes the active MDI child is a MainWorkAreaFrom; any other form type there
 * would make the cast throw InvalidCastException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.BLL;
using DevComponents.DotNetBar;
using BELMETRO.UI.Project;
using System.IO;
using System.Diagnostics;
using BELMETRO.DBUtility;
using DataReportBrowse;
using DataReportHelp;

namespace BELMETRO.UI
{
	/// <summary> 
	/// 主界面
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// 当前项目序号
        /// </summary>
        public int OrderIndex
        {
            // Returns the active work area's TotalFindFiles, or 0 when no MDI child is open, so
            // callers get a number even before any project window exists.
            get
            {
                if (ActiveMdiChild != null)
                {
                    MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild;
                    return frm.TotalFindFiles;
                }
                return 0;
            }
        }

		//---------主界面菜单----------
        private void buttonItemWorkArea_Click(object sender, EventArgs e)
        {
            // The popup opens only when a work area is active and the menu has at least one item;
            // otherwise the click does nothing.
            if (ActiveMdiChild != null && this.workAreaPopupMenu.SubItems.Count > 0)
            {
                // Screen y of the popup's top edge is the form top plus the toolbar offset and
                // height plus the main menu height, which places it just below the toolbar. For
                // example, Top 100, barToolbar.Top 30, barToolbar.Height 28 and barMainMenu.Height
                // 24 give y = 182.
                int y = this.Top + this.barToolbar.Top + this.barToolbar.Height + barMainMenu.Height;
                // With a toolbarNew width of 40, x is Left + barToolbar.Left + 295. The info popup uses Left +
                // barToolbar.Left + 325, which puts the two popups side by side.
                int x = this.Left + this.barToolbar.Left + this.toolbarNew.Size.Width * 7 + 15;
                this.workAreaPopupMenu.Popup(x, y);
            }
        }

        private void buttonItemInfo_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null && this.infoPopupMenu.SubItems.Count > 0)
            {
                int y = this.Top + this.barToolbar.Top + this.barToolbar.Height + barMainMenu.Height;
                // The offset is counted in toolbarNew widths, so the popup moves if the button
                // size changes. It is one button width further right than the work-area popup,
                // minus 10 pixels.
                int x = this.Left + this.barToolbar.Left + this.toolbarNew.Size.Width * 8 + 5;
                this.infoPopupMenu.Popup(x, y);
            }
        }
        #region 通用资料
        /// <summary>
        /// Forwards to the active work area's own handler and passes the main form as sender; the
        /// info, view and option commands below use the same pattern.
        /// </summary>
        private void buttonItemCommonInfo_Click(object sender, System.EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemCommonInfo_Click(this, e);
            }
        }
        #endregion

        #region 加载系统材料
        private void buttonItemSysInfo_Click(object sender, System.EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemSysInfo_Click(this, e);
            }
        }
        #endregion

        #region 加载定义材料
        private void buttonItemArticleInfo_Click(object sender, System.EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemArticleInfo_Click(this, e);
            }
        }
        #endregion
        #region 加载说明信息
        private void buttonItemCommentInfo_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemCommentInfo_Click(this, e);
            }
        }
        #endregion
        #region 测审信息
        private void buttonItemReviewsInfo_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemReviewsInfo_Click(this, e);
            }
        }
        #endregion
        

        #region 编制选项菜单事件
        
        private void menuItemBasicSet_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.menuItemBasicSet_Click(this, e);
            }
        }

        #endregion

        #region 打印
        private void menuItemPrint_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                // Opens the report viewer modally, and the using block disposes it once ShowDialog
                // returns. Nothing from the active child is passed in, so the child check only
                // decides whether the command runs.
                DataReportFrm printFrm = new DataReportFrm();
                using (printFrm) printFrm.ShowDialog();
            }
        }
        #endregion

        #region 报表
        private void 报表设计ReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                // The report design and report settings items both open the same PrintSetFrm,
                // maximized and modal, so they behave identically.
                PrintSetFrm printFrm = new PrintSetFrm();
                printFrm.WindowState = FormWindowState.Maximized;
                using (printFrm) printFrm.ShowDialog();
            }
        }
        #endregion
        #region 报表设定
        private void 报表设定ReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                PrintSetFrm printFrm = new PrintSetFrm();
                printFrm.WindowState = FormWindowState.Maximized;
                using (printFrm) printFrm.ShowDialog();
            }
        }
        #endregion

        //工料机替换
        private void menuItemMatchingProj_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                // The replace window is modeless, so Show returns at once. The subscribed handler
                // relays each replace request the window raises later.
                ReplaceFrm frm = new ReplaceFrm();
                frm.ReplaceHander += new ReplaceEventHandler(frm_ReplaceHander);
                frm.TopLevel = true;
                // Setting Owner keeps the window above the main form, and it is minimized and
                // closed together with the main form.
                frm.Owner = this;
                frm.Show();
            }
        }
        void frm_ReplaceHander(object sender, ReplaceEventArgs value)
        {
            // The request goes to whichever work area is active when the event fires, not the one
            // that was active when the window opened. With no child open, the request is dropped.
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.frm_ReplaceHander(this, value);
            }
        }
        #region 展开全部
        private void buttonItemExplandAll_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                // Expand-all and collapse-all call methods on the work area directly, while the
                // single expand and collapse commands below forward the click event instead.
                frm.ExplandAll();
            }
        }
        #endregion
        #region 折叠全部
        private void buttonItemCollopadAll_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.CollopadAll();
            }
        }

        private void buttonItemExpland_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemExpland_Click(this, e);
            }
        }

        private void buttonItemCollopad_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                frm.buttonItemCollopad_Click(this, e);
            }
        }
        #endregion
        #region 全屏显示
        private void 全屏fToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //是否解锁
            if (!GloableVariable.isUnLockWork())
                return;
            // The unlock check runs first, so while work is locked this command does nothing, even
            // with a work area open.
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                // menuItemFullScreen.Checked holds the full-screen state. Each branch flips the bar visibility and
                // the show-bar check together so they stay matched. The new state is set before it
                // is passed to the child.
                if (!menuItemFullScreen.Checked)
                {
                    // The toolbar visibility and the show-bar check are toggled rather than set.
                    // Entering full screen hides the toolbar only when it was showing, and the
                    // flip on exit returns both to their earlier state unless they changed in
                    // between.
                    this.barToolbar.Visible = !barToolbar.Visible;
                    menuItemShowbar.Checked = !menuItemShowbar.Checked;
                    menuItemFullScreen.Checked = true;
                    frm.menuItemFullModel(menuItemFullScreen.Checked);
                }
                else
                {
                    this.barToolbar.Visible = !barToolbar.Visible;
                    menuItemShowbar.Checked = !menuItemShowbar.Checked;
                    menuItemFullScreen.Checked = false;
                    frm.menuItemFullModel(menuItemFullScreen.Checked);
                }
            }
        }
        #endregion

        #region 复制预算
        private void menuItemCopyProj_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom frm = (MainWorkAreaFrom)ActiveMdiChild; 
                // The copy works on the active work area's project; the command is ignored when no
                // work area is open.
                frm.CopyProject();
            }
        }

        #endregion

        #region 提取编制总说明里的信息
        private void 提取编制信息_Click(object sender, EventArgs e)
        {
            // Without the "wbName" authorization the command returns silently, unlike the template
            // upload below, which shows a message.
            if (!LicenseDB.GetSystemLicense().CheckAuth("wbName"))
            {
                return;
            }
            GetWBInfo();
        }

        
        #endregion

        #region 出现单位法选人界面
        private void 出现此界面_Click(object sender, EventArgs e)
        {
            if (TBMessage.Confirmtion(StringHelper.Get_String(StringHelper.StringName.setOrNotToAppear)))
            {
                // After the user confirms, the configured batch path under the startup folder is
                // checked; if that file is missing, the command ends without a message.
                string path = FileHelper.startupPath + StringHelper.Get_String(StringHelper.StringName.BatRemoveAppearPath);
                if (!File.Exists(path))
                    return;
                // Process.Start does not wait for the started file, so it keeps running while
                // Application.Exit closes this program.
                Process.Start(path);
                Application.Exit();
            }
        }
        #endregion

        #region 上传模板库
        private void menuItemUploadTmpDb_Click(object sender, EventArgs e)
        {
            // Without the "menu5188" authorization the user is told so and nothing else happens.
            if (!LicenseDB.GetSystemLicense().CheckAuth("menu5188"))
            {
                TBMessage.Show(StringHelper.Get_String(StringHelper.StringName.message_noauth));
                return;
            }
           
            // The filter and default extension come from the string table, and nothing is copied
            // unless the dialog returns OK.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = StringHelper.Get_String(StringHelper.StringName.mdbFile);
            fileDialog.DefaultExt = StringHelper.Get_String(StringHelper.StringName.FileDefaultExt_Mdb);
            DialogResult dr = fileDialog.ShowDialog();
            // The chosen file is first checked by DbHelperSQLite.TemplateDbIsCorrect. A rejected
            // file gets a warning and the method returns before any copy.
            if (dr == DialogResult.OK)
            {
                //判断模板库正确与否
                if (!DbHelperSQLite.TemplateDbIsCorrect(fileDialog.FileName))
                {
                    TBMessage.Waring(StringHelper.Get_String(StringHelper.StringName.PleaseSelectCorrectDb));
                    return;
                }
                // Only the file name is kept, so the copy lands in the template folder under its
                // own name. For example, a picked file named Std.mdb is written to
                // FileHelper.templatePath + "Std.mdb".
                string fileName = Path.GetFileName(fileDialog.FileName);
                // Existence is tested under startupPath plus the DbDefaultPath string, while both
                // copy calls write to FileHelper.templatePath with overwrite enabled. When that
                // file exists, the copy happens only if the user confirms.
                if (File.Exists(FileHelper.startupPath + StringHelper.Get_String(StringHelper.StringName.DbDefaultPath) + fileName))
                {
                    if (TBMessage.Confirmtion(StringHelper.Get_String(StringHelper.StringName.CoverExistOrNotDb)))
                        System.IO.File.Copy(fileDialog.FileName, FileHelper.templatePath + fileName, true);
                }
                else
                    System.IO.File.Copy(fileDialog.FileName, FileHelper.templatePath + fileName, true);
                TBMessage.Show(StringHelper.Get_String(StringHelper.StringName.DbUpLoadSuccessd));
            }
        }
        #endregion

		/// <summary>
		/// Dispose() calls this with disposing true and the finalizer calls it with false; only the
		/// true path touches other managed objects.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The designer components (the timers) are released before the base form.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// base.Dispose runs in both cases, so the form's handle and controls are released
			// whichever path was taken.
			base.Dispose( disposing );
		}

	}
}
