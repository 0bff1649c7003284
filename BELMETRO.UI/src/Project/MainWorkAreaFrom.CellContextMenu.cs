/*
 * Handles the grid control's border, number format and right-click menu actions, and links cells
 * to project records. Most handlers read the selection with GetSelectRange and then either make
 * one DrawGridLine or ClearGridLine call, or loop over the rectangle cell by cell. MenuStart fills
 * the control's own popup with numbered item ids for the clicked section, and MenuCommand maps
 * those ids back to handlers; the sheet items use ids from 1051 upward, bounded by
 * sheetMenuItemIdEnd, which MenuStart sets and MenuCommand reads. The link and info actions find a
 * detail record from the current cell's position label, trying the sheet-qualified label first and
 * then the plain one. UpdateAllProjectInfo loads stored file contents into a second grid control,
 * marks the cells that hold the matched text, saves the content back and replaces the matching
 * detail records.
 */
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// Draws edge code 0 on the selection with the line style chosen in comboLineStyle;
        /// menuItem2 to menuItem8 repeat this with codes 1 to 7.
        /// </summary>
        public void menuItem1_Click(object sender, EventArgs e)
        {//上边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            // The four values come back in one call; the number-format loops below use the first
            // and third as the outer range and the second and fourth as the inner range.
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            // The fifth argument chooses which edges are drawn, 0 to 7 across these handlers. The
            // line style is the selected index in comboLineStyle plus 2, so the first item gives style 2.
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 0,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem2_Click(object sender, EventArgs e)
        {//下边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 1,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem3_Click(object sender, EventArgs e)
        {//左边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 2,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem4_Click(object sender, EventArgs e)
        {//右边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 3,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem5_Click(object sender, EventArgs e)
        {//上下边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 4,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem6_Click(object sender, EventArgs e)
        {//左右边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 5,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem7_Click(object sender, EventArgs e)
        {//四边边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 6,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        public void menuItem8_Click(object sender, EventArgs e)
        {//田字边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.DrawGridLine(nsc, nSelCol1,
            nSelRow2, nSelCol2, 7,
            comboLineStyle.Items.IndexOf(comboLineStyle.SelectedItem) + 2, -1);
        }

        /// <summary>
        /// Passes the fixed value 16 to the control's Fill; no selection is read here.
        /// </summary>
        public void toolBarButtonFill_ButtonClick(object sender, EventArgs e)
        {
            axCell2.Fill(16);
        }

        /// <summary>
        /// The toolbar border button reuses the edge code 0 handler, so it draws with the same
        /// style as that menu item.
        /// </summary>
        public void toolBarButtonBorder_ButtonClick(object sender, EventArgs e)
        {
            menuItem1_Click(this, e);
        }

        /// <summary>
        /// The toolbar erase button reuses the clear handler for edge code 0.
        /// </summary>
        public void toolBarButtonEraseBorder_Click(object sender, EventArgs e)
        {
            menuItem12_Click(this, e);
        }

        /// <summary>
        /// Clears edge code 0 on the selection; menuItem13 to menuItem19 clear codes 1 to 7, the
        /// same codes the draw handlers use, and no line style is passed.
        /// </summary>
        public void menuItem12_Click(object sender, EventArgs e)
        {//清除上边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 0);
        }

        public void menuItem13_Click(object sender, EventArgs e)
        {//清除下边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 1);
        }

        public void menuItem14_Click(object sender, EventArgs e)
        {//清除左边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 2);
        }

        public void menuItem15_Click(object sender, EventArgs e)
        {//清除右边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 3);
        }

        public void menuItem16_Click(object sender, EventArgs e)
        {//清除上下边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 4);
        }

        public void menuItem17_Click(object sender, EventArgs e)
        {//清除左右边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 5);
        }

        public void menuItem18_Click(object sender, EventArgs e)
        {//清除四边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 6);
        }

        public void menuItem19_Click(object sender, EventArgs e)
        {//清除田字边框线
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            axCell2.ClearGridLine(nsc, nSelCol1, nSelRow2, nSelCol2, 7);
        }

        /// <summary>
        /// Sets a currency format on every cell of the selection, with 2 as the last argument;
        /// menuItem21 and menuItem22 do the same with 3 and 4.
        /// </summary>
        public void menuItem20_Click(object sender, EventArgs e)
        {//设置数字格式
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            // Both bounds are inclusive, so a single selected cell still gets one call.
            for (int i = nsc; i <= nSelRow2; i++)
            {
                for (int j = nSelCol1; j <= nSelCol2; j++)
                axCell2.SetCellCurrency(i, j, nSheet, 2);
            }
        }

        public void menuItem21_Click(object sender, EventArgs e)
        {//设置数字格式
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            for (int i = nsc; i <= nSelRow2; i++)
            {
                for (int j = nSelCol1; j <= nSelCol2; j++)
                axCell2.SetCellCurrency(i, j, nSheet, 3);
            }
        }

        public void menuItem22_Click(object sender, EventArgs e)
        {//设置数字格式
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            for (int i = nsc; i <= nSelRow2; i++)
            {
                for (int j = nSelCol1; j <= nSelCol2; j++)
                axCell2.SetCellCurrency(i, j, nSheet, 4);
            }
        }

        /// <summary>
        /// The toolbar currency button reuses the handler that passes 2.
        /// </summary>
        public void toolBarButtonCurrency_ButtonClick(object sender, EventArgs e)
        {
            menuItem20_Click(this, e);
        }

        /// <summary>
        /// Toggles a number type on the selection. The on or off state is kept in
        /// buttonItemPercent.Checked, not read from the cells, so it reflects the last click even
        /// if the selection has since moved to cells with another format.
        /// </summary>
        public void toolBarButtonPercent_Click(object sender, EventArgs e)
        {
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            // When unchecked, type 5 is applied to every selected cell and the button is checked;
            // the early return keeps the reset loop below from running on the same click.
            if ((!this.buttonItemPercent.Checked))
            {
                for (int i = nsc; i <= nSelRow2; i++)
                {
                    for (int j = nSelCol1; j <= nSelCol2; j++)
                    axCell2.SetCellNumType(i, j, nSheet, 5);
                }
                this.buttonItemPercent.Checked = true;
                return;
            }
            // When already checked, type 0 is applied to the same range and the button is
            // unchecked.
            for (int k = nsc; k <= nSelRow2; k++)
            {
                for (int j = nSelCol1; j <= nSelCol2; j++)
                axCell2.SetCellNumType(k, j, nSheet, 0);
            }
            this.buttonItemPercent.Checked = false;
        }

        /// <summary>
        /// Toggles separator and number type together, again driven only by
        /// buttonItemComma.Checked.
        /// </summary>
        public void toolBarButtonComma_Click(object sender, EventArgs e)
        {
            int nsc = 0, nSelCol1 = 0, nSelRow2 = 0, nSelCol2 = 0;
            axCell2.GetSelectRange(ref nsc, ref nSelCol1, ref nSelRow2, ref nSelCol2);
            int nSheet = axCell2.GetCurSheet();
            if ((!this.buttonItemComma.Checked))
            {
                for (int i = nsc; i <= nSelRow2; i++)
                {
                    for (int j = nSelCol1; j <= nSelCol2; j++)
                    {
                        // Turning on sets separator 2 and then number type 1 on each cell; turning
                        // off sets separator 1 and number type 0.
                        axCell2.SetCellSeparator(i, j, nSheet, 2);
                        axCell2.SetCellNumType(i, j, nSheet, 1);
                    }
                }
                buttonItemComma.Checked = true;
                return;
            }
            for (int k = nsc; k <= nSelRow2; k++)
            {
                for (int j = nSelCol1; j <= nSelCol2; j++)
                {
                    axCell2.SetCellSeparator(k, j, nSheet, 1);
                    axCell2.SetCellNumType(k, j, nSheet, 0);
                }
            }
            buttonItemComma.Checked = false;
        }

        /// <summary>
        /// Passes null as the event arguments, which menuItem12_Click never reads.
        /// </summary>
        public void toolBarButtonEraseBorder_ButtonClick(object sender, EventArgs e)
        {
            menuItem12_Click(sender, null);
        }

        #region 右键菜单
        /// <summary>
        /// Builds the right-click menu for the section the control reports. Section 1 uses the
        /// WinForms contextMenuCell; sections 2, 3, 5 and 6 add items to the control's own popup.
        /// Other section values add nothing.
        /// </summary>
        private void axCell2_MenuStart(object sender, AxCELL50Lib._DCell2000Events_MenuStartEvent e)
        {
            if (e.section == 1)
            {
                // Assigning the menu to the control before showing it makes contextMenuCell the
                // control's context menu from then on.
                axCell2.ContextMenuStrip = contextMenuCell;
                Point MousePosition = Control.MousePosition;
                Point screenPoint = new Point(MousePosition.X, MousePosition.Y);
                //计算axCell2屏幕位置
                System.Drawing.Point axpoint = axCell2.PointToScreen(new Point(0, 0));
                // Opens the menu upward when its bottom would pass the control's bottom edge. For
                // example, with the control's top at screen y 100 and height 500, a click at y 550
                // and a menu 120 high gives 550 + 120 - 100 = 570, which exceeds 500, so the menu
                // opens above the pointer.
                if (screenPoint.Y + contextMenuCell.Height - axpoint.Y > axCell2.Height)//超过底部显示在上面
                    contextMenuCell.Show(screenPoint, ToolStripDropDownDirection.AboveRight);
                else//不是修改顶部为底部线
                    contextMenuCell.Show(screenPoint, ToolStripDropDownDirection.BelowRight);
            }
            else if (e.section == 2)
            {
                // Section 2 items take ids 1014 to 1026. Items with empty text (1018, 1022) have
                // matching cases in MenuCommand that do nothing.
                this.axCell2.AddPopMenu(1014, "TAn5+fn5/a1x8fao7Onw9On3/m+uPLo9/XY4e7n", 0);
                this.axCell2.AddPopMenu(1015, "TAn5+fn5/a1x8fao7Onv9/DuPLv99/XY4e7n", 0);
                this.axCell2.AddPopMenu(1016, "TAn5+fn5/a1x8fao7Onv9/Lv/N20NPi69feoQ", 0);
                this.axCell2.AddPopMenu(1017, "TAn5+fn5/a1x8fao7Oop9Ono8Onv9/3x9/To8Onv9/nx9/To8POpwqM=", 0);
                this.axCell2.AddPopMenu(1018, "", 0);
                this.axCell2.AddPopMenu(1019, "TAn5+fn5/gOpwq/7vDqNLnyfKyzLrTr8+y08rS88388qnCow==", 0);
                this.axCell2.AddPopMenu(1020, "TAn5+fn5/gOpwqdPo+fvb6cjTr8+y08rS88388qnCow==", 0);
                this.axCell2.AddPopMenu(1021, "TAn5+fn5/gOpwrvu9dfX8/oNsOzr6/nCow==", 0);
                this.axCell2.AddPopMenu(1022, "", 0);
                this.axCell2.AddPopMenu(1023, "TAn5+fn5/gOpwqdOnwsXY542myi0=", 0);
                this.axCell2.AddPopMenu(1024, "TAn5+fn5/gOpwoa/3ad26wqejaw==", 0);
                this.axCell2.AddPopMenu(1025, "TAn5+fn5/gOpwqD8u32716Pty8rT", 0);
                this.axCell2.AddPopMenu(1026, "TAn5+fn5/gOpwqDw69PKtfag6Cw=", 0);
            }
            else if (e.section == 3)
            {
                // Section 3 items take ids 1027 to 1039 plus 2004. Ids 1027 to 1030 lead to the
                // same cut, copy, paste and paste-special handlers as 1014 to 1017.
                this.axCell2.AddPopMenu(1027, "TAn5+fn5/gOpwq8fDw9+nh3Nk=", 0);
                this.axCell2.AddPopMenu(1028, "TAn5+fn5/gOpwqNvGx/7X/g==", 0);
                this.axCell2.AddPopMenu(1029, "TAn5+fn5/gOpwq8fDD+ezo/g==", 0);
                this.axCell2.AddPopMenu(2004, "TAn5+fn5/gOpwq9Hz+emv8O6k", 0);
                this.axCell2.AddPopMenu(1030, "TAn5+fn5/gOpwoO7n6Onr8snt7+4=", 0);
                this.axCell2.AddPopMenu(1031, "", 0);
                this.axCell2.AddPopMenu(1032, "TAn5+fn5/gOpwqeySp+Hk/cLc3fY=", 0);
                this.axCell2.AddPopMenu(1033, "TAn5+fn5/gOpwqd80rfLs/ag6Tw=", 0);
                this.axCell2.AddPopMenu(1034, "TAn5+fn5/gOpwqeyty6W89uCk", 0);
                this.axCell2.AddPopMenu(1035, "", 0);
                this.axCell2.AddPopMenu(1036, "TAn5+fn5/gOpwqdHdyNK097ahwrc=", 0);
                this.axCell2.AddPopMenu(1037, "TAn5+fn5/gOpwoa/3ad26wqejaw==", 0);
                this.axCell2.AddPopMenu(1038, "TAn5+fn5/gOpwqD8u32716Pty8rT", 0);
                this.axCell2.AddPopMenu(1039, "TAn5+fn5/gOpwqDw69PKtfag6Cw=", 0);
            }
            else if (e.section == 5)
            {
                // Section 5 items take ids 1040 to 1049.
                this.axCell2.AddPopMenu(1040, "TAn5+fn5/gOpwqeyn+sPCvefEvMrTr8/A/g==", 0);
                this.axCell2.AddPopMenu(1041, "TAn5+fn5/gOpwqd690N/ByPevvMDJtLK2+b/8", 0);
                this.axCell2.AddPopMenu(1042, "TAn5+fn5/gOpwqeyn+sG08aO/xNk=", 0);
                this.axCell2.AddPopMenu(1043, "", 0);
                this.axCell2.AddPopMenu(1044, "TAn5+fn5/d7CthYVeco1hDok+qw", 0);
                this.axCell2.AddPopMenu(1045, "TAn5+fn5/d7CthYVeco1hDok+q68bfx8zWoQ==", 0);
                this.axCell2.AddPopMenu(1046, "", 0);
                this.axCell2.AddPopMenu(1047, "TAn5+fn5/expwq092qKuy3+Tuw6LDvcTAxNzywqE=", 0);
                this.axCell2.AddPopMenu(1048, "TAn5+fn5/d7CthbTSu8jLyvrFt2LD5Q==", 0);
                // The text of item 1049 depends on whether IsSheetProtect returns 1 for the
                // current sheet; both texts lead to the same handler.
                this.axCell2.AddPopMenu(1049, this.axCell2.IsSheetProtect(this.axCell2.GetCurSheet()) == 1 ? "TAn5+fn5/d7CthZL9yd22Pg==" : "TAn5+fn5/d7CthZL9yd23qQ==", 0);
            }
            else if (e.section == 6)
            {
                // Section 6 adds one item per sheet with id 1051 + sheet index. The current
                // sheet's item gets flag 8 and the others 0. With 3 sheets the ids are 1051 to
                // 1053 and sheetMenuItemIdEnd becomes 1054, one past the last id.
                int totalSheet = this.axCell2.GetTotalSheets();
                for (int i = 0; i < totalSheet; i++)
                {
                    this.axCell2.AddPopMenu(1051 + i, this.axCell2.GetSheetLabel(i), i == this.axCell2.GetCurSheet() ? 8 : 0);
                }
                sheetMenuItemIdEnd = 1051 + totalSheet;
            }
        }

        /// <summary>
        /// Runs the action for a chosen popup item. The switch handles the fixed ids, and the loop
        /// after it handles the sheet ids, which no case matches.
        /// </summary>
        private void axCell2_MenuCommand(object sender, AxCELL50Lib._DCell2000Events_MenuCommandEvent e)
        {
            // Cut, copy, paste and paste-special each have three ids (1000/1014/1027,
            // 1001/1015/1028, 1002/1016/1029, 1003/1017/1030) that all reach the same handler.
            switch (e.itemid)
            {
                case 1000:
                    menuItemCut_Click(sender, null);
                    break;
                case 1001:
                    menuItemCopy_Click(sender, null);
                    break;
                case 1002:
                    menuItemPaste_Click(sender, null);
                    break;
                case 1003:
                    {
                        menuItemSelectPaste_Click(sender, null);
                    }
                    break;
                case 1005:
                    {
                        menuItemFormulaInput_Click(sender, null);
                    }
                    break;
                case 2003:
                    {
                        toolBarButtonImage_Click(sender, null);
                    }
                    break;
                case 1006:
                    {
                        axCell2.FormatPainter();
                    }
                    break;
                case 1008:
                    {
                        menuItemClearText_Click(sender, null);
                    }
                    break;
                case 1009:
                    {
                        menuItemClearFormula_Click(sender, null);
                    }
                    break;
                case 1010:
                    {
                        menuItemClearAll_Click(sender, null);
                    }
                    break;
                case 1012:
                    {
                        menuItemFormatCell_Click(sender, null);
                    }
                    break;
                case 1013:
                    {
                        menuItemHyperLink_Click(sender, null);
                    }
                    break;
                case 1014:
                    menuItemCut_Click(sender, null);
                    break;
                case 1015:
                    menuItemCopy_Click(sender, null);
                    break;
                case 1016:
                    menuItemPaste_Click(sender, null);
                    break;
                case 1017:
                    menuItemSelectPaste_Click(sender, null);
                    break;
                case 1019:
                    menuItemRowInsert_Click(sender, null);
                    break;
                case 1020:
                    menuItemRowDelete_Click(sender, null);
                    break;
                case 1021:
                    menuItemRowAppend_Click(sender, null);
                    break;
                case 1023:
                    menuItemRowHeight_Click(sender, null);
                    break;
                case 1024:
                    menuItemRowBestHeight_Click(sender, null);
                    break;
                case 1025:
                    menuItemRowHidden_Click(sender, null);
                    break;
                case 1026:
                    menuItemRowUnHidden_Click(sender, null);
                    break;
                case 1027:
                    menuItemCut_Click(sender, null);
                    break;
                case 1028:
                    menuItemCopy_Click(sender, null);
                    break;
                case 1029:
                    menuItemPaste_Click(sender, null);
                    break;
                case 1030:
                    menuItemSelectPaste_Click(sender, null);
                    break;
                case 1032:
                    menuItemColInsert_Click(sender, null);
                    break;
                case 1033:
                    menuItemColDelete_Click(sender, null);
                    break;
                case 1034:
                    menuItemColAppend_Click(sender, null);
                    break;
                case 1036:
                    menuItemColWidth_Click(sender, null);
                    break;
                case 1037:
                    menuItemColBestWidth_Click(sender, null);
                    break;
                case 1038:
                    menuItemColHidden_Click(sender, null);
                    break;
                case 1039:
                    menuItemColUnHidden_Click(sender, null);
                    break;
                case 1040:
                    menuItemSheetInsert_Click(sender, null);
                    break;
                case 1041:
                    menuItemSheetDelete_Click(sender, null);
                    break;
                case 1042:
                    menuItemSheetAppend_Click(sender, null);
                    break;
                case 1044:
                    menuItemSheetSet_Click(sender, null);
                    break;
                case 1045:
                    menuItemStyleSheetSort_Click(sender, null);
                    break;
                // Shows the current sheet's size in a dialog and applies it on OK.
                case 1047:
                    {
                        dialogSheetSize dlgsheetsize = new dialogSheetSize();
                        int s = this.axCell2.GetCurSheet();
                        // The dialog shows the control's column and row counts minus 1, and 1 is
                        // added back when applying. If GetCols returns 11, the dialog shows 10;
                        // entering 20 calls SetCols with 21.
                        dlgsheetsize.numericUpDownCol.Value = this.axCell2.GetCols(s) - 1;
                        dlgsheetsize.numericUpDownRow.Value = this.axCell2.GetRows(s) - 1;
                        DialogResult b = dlgsheetsize.ShowDialog();
                        if (b == DialogResult.OK)
                        {
                            // The decimal value is turned into text and parsed back to an int.
                            this.axCell2.SetCols(int.Parse(dlgsheetsize.numericUpDownCol.Value.ToString()) + 1, s);
                            this.axCell2.SetRows(int.Parse(dlgsheetsize.numericUpDownRow.Value.ToString()) + 1, s);
                        }
                    }
                    break;
                case 1048:
                    menuItemSaveSheet_Click(sender, null);
                    break;
                case 1049:
                    menuItemSheetProtect_Click(sender, null);
                    break;
                case 1050:
                    menuItemTip_Click(sender, null);
                    break;
                case 2000:
                    menuItemDeletCellImage_Click(sender, null);
                    break;
                case 2001:
                    // Ids 2001 and 2002 open the project link and project info dialogs below and
                    // pass a fresh EventArgs, which those methods do not read.
                    SetProjectLink(sender, new EventArgs());
                    break;
                case 2002:
                    SetProjectInfo(sender, new EventArgs());
                    break;
                case 2004:
                    menuItemNote_Click(this, null);
                    break;
                // Ids listed with no action, including the empty-text items added in MenuStart,
                // end the switch without doing anything.
                case 1004:
                case 1007:
                case 1011:
                case 1018:
                case 1022:
                case 1031:
                case 1035:
                case 1043:
                case 1046:
                    break;
            }
            // A sheet item's id minus 1051 is its sheet index. Choosing item 1052 switches to
            // sheet 1. Only the sheet items (1051 to sheetMenuItemIdEnd - 1) match.
            for (int k = 0; k < this.sheetMenuItemIdEnd - 1051; k++)
            {
                if (e.itemid == 1051 + k)
                {
                    this.axCell2.SetCurSheet(k);
                }
            }
        }

        /// <summary>
        /// 设置工程量链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetProjectLink(object sender, EventArgs e)
        {
            // Builds a lookup key from the current cell and opens the link dialog. The `as` cast
            // gives null when the current file is not a TX_ProjectFile, and then the key carries
            // no file Guid.
            TX_ProjectFile fileProject = (GGlobals.CurrentProjcetFile as TX_ProjectFile);
            int nSelCol1 = this.axCell2.GetCurrentCol();
            int nSelRow2 = this.axCell2.GetCurrentRow();
            int CurSheet = this.axCell2.GetCurSheet();
            TX_ProjectFileDetail fileDetail = new TX_ProjectFileDetail
            {
                Position = this.axCell2.CellToLabelEx(CurSheet, nSelCol1, nSelRow2)
            };
            if (fileProject != null)
            {
                fileDetail.ProjectFileGuid = fileProject.Guid;
            }
            // The lookup is tried first with the sheet-qualified label; if that finds nothing, the
            // plain label is tried instead. The Position passed on to the dialog is whichever
            // label was tried last, so on a full miss it is the plain label.
            TX_ProjectFileDetail model = ProjectDetailBll.GetModel(fileDetail);
            if (model == null)
            {
                fileDetail.Position = this.axCell2.CellToLabel(nSelCol1, nSelRow2);
                model = ProjectDetailBll.GetModel(fileDetail);
            }
            if (model != null)
            {
                // The waiting form is shown only on this path and is hidden once the dialog
                // closes.
                WaitingForm.Show(this);
                TX_ProjectBasicInfo fileBasic = projectBasicInfoBll.GetModel(model.BasicInfoGuid);
                // When the stored Guid no longer resolves, the basic info is looked up by Dna
                // among entries whose type is not 7. An empty Dna skips this search, and fileBasic
                // may still be null when the dialog opens.
                if (fileBasic == null && model.Dna != "")
                {
                    var fileBasics = projectBasicInfoBll.GetModelList("BasicInfoType NOT IN (7)");
                    fileBasic = fileBasics.Find(t => t.Dna == model.Dna);
                }
                // The form raises three events; this form handles them with OnPositionindexClick,
                // UpdatePosit and form_UpdateAllBasicInfo. `using` disposes the form once
                // ShowDialog returns.
                ProjectLinkForm frmProjectLink = new ProjectLinkForm(fileBasic, fileDetail.Position, fileProject);
                frmProjectLink.LocateBasicInfo += new BasicInfoEventHandler(OnPositionindexClick);
                frmProjectLink.UpdateBasicInfo += new UpdateBasicInfoEventHandler(UpdatePosit);
                frmProjectLink.UpdateAllBasicInfo += new UpdateBasicInfoEventHandler(this.form_UpdateAllBasicInfo);
                using (frmProjectLink) frmProjectLink.ShowDialog();
                WaitingForm.Hide(this);
            }
            else
            {
                // With no matching record, the dialog opens with a null basic info and the plain
                // label.
                ProjectLinkForm frmProjectLink = new ProjectLinkForm(null, fileDetail.Position, fileProject);
                frmProjectLink.LocateBasicInfo += new BasicInfoEventHandler(OnPositionindexClick);
                frmProjectLink.UpdateBasicInfo += new UpdateBasicInfoEventHandler(UpdatePosit);
                frmProjectLink.UpdateAllBasicInfo += new UpdateBasicInfoEventHandler(this.form_UpdateAllBasicInfo);
                using (frmProjectLink) frmProjectLink.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the link dialog's update-all event. It runs only when FullName is non-empty and
        /// Pbi is set; any exception is shown as a warning and not rethrown.
        /// </summary>
        public void form_UpdateAllBasicInfo(object sender, Event.UpdateBasicInfoEventArgs e)
        {
            try
            {
                TX_ProjectBasicInfo fileBasicInfo = e.Pbi;

                if (e.FullName != "" && fileBasicInfo != null)
                {
                    int nSelCol1 = this.axCell2.GetCurrentCol();
                    int nSelRow2 = this.axCell2.GetCurrentRow();
                    int CurSheet = this.axCell2.GetCurSheet();
                    var fileContent = GGlobals.CurrentProjcetFile;
                    int nsc, nSelCol2;
                    nsc = nSelCol2 = 0;
                    int n1 = 0, n2 = 0;
                    // Here the selection's four values go into nsc, nSelCol2, n1 and n2, and the
                    // loop walks nsc..n1 by nSelCol2..n2.
                    this.axCell2.GetSelectRange(ref nsc, ref nSelCol2, ref n1, ref n2);

                    for (int i = nsc; i <= n1; i++)
                    {
                        for (int j = nSelCol2; j <= n2; j++)
                        {
                            // The color index is looked up in the control's palette from the RGB
                            // 255, 255, 168. A result of -1 leaves the cell's background
                            // unchanged.
                            int rcolor = this.axCell2.FindColorIndex(GetRGBFromIndex(255, 255, 168), 1);
                            if (rcolor != -1)
                                this.axCell2.SetCellBackColor(i, j, CurSheet, rcolor);
                        }
                    }
                    // The merge range is taken at one step before the selection's first
                    // coordinate, and it overwrites all four range variables. The cell at the
                    // merge's first two outputs then supplies the text used as dna.
                    this.axCell2.GetMergeRange(nsc - 1, nSelCol2, ref nsc, ref nSelCol2, ref n1, ref n2);
                    string dna = this.axCell2.GetCellString2(nsc, nSelCol2, CurSheet);
                    // All stored file contents are loaded and searched for that dna.
                    var fileContents = projectContentBll.GetModelList("");
                    this.UpdateAllProjectInfo(fileContents, e, dna);
                }
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// 更新工程信息
        /// </summary>
        /// <param name="fileContents"></param>
        /// <param name="e"></param>
        /// <param name="dna"></param>
        void UpdateAllProjectInfo(List<TX_ProjectFileContent> fileContents, Event.UpdateBasicInfoEventArgs e, string dna)
        {
            // A new grid control is created for each call and is disposed at the end of the
            // method. It is added to the form's controls between BeginInit and EndInit, before any
            // content is read into it.
            this.axCellBuffer = new AxCELL50Lib.AxCell();
            this.axCellBuffer.BeginInit();
            this.Controls.Add(this.axCellBuffer);
            this.axCellBuffer.Login("CELL_LICENSE_USER", "CELL_LICENSE_SERIAL", "CELL_LICENSE_PASSWORD");
            this.axCellBuffer.LocalizeControl(2052);
            this.axCellBuffer.EndInit();
            // Skips entries with no content, and entries whose project record is missing or lacks
            // bit 2048 in FileType.
            foreach (var fileContent in fileContents)
            {
                if (fileContent.Content == null)
                    continue;
                var fileProject = ProjectBll.GetModelByGuidAndProject(fileContent.Guid, fileContent.ProjectId);
                if (fileProject != null && (fileProject.FileType & 2048) != 0)
                {
                    // The buffer is emptied before each file is read, so no sheets carry over from
                    // the previous file.
                    this.axCellBuffer.ResetContent();
                    this.axCellBuffer.ReadFromBuffer(fileContent.Content);
                    int nSheet = 0;
                    int nsc = 0, nSelRow1 = 0, nSelRow2 = 0, nSelCol2 = 0;
                    List<FileCell> cells = new List<FileCell>();
                    //查找sheet
                    for (int n = 0; n < this.axCellBuffer.GetTotalSheets(); n++)
                    {
                        nSheet = n;
                        this.axCellBuffer.SetCurSheet(n);
                        // The search starts from cell 0, 0 of each sheet. If dna is not found, the
                        // same text with "(ignore)" appended is tried; a sheet with neither is
                        // skipped.
                        this.axCellBuffer.MoveToCell(0, 0);
                        var foundCol = this.axCellBuffer.Find(dna, 1, 0, 0, 2);//查找dna
                        if (foundCol < 0)
                        {
                            foundCol = this.axCellBuffer.Find(dna + "(ignore" + ")", 1, 0, 0, 2);
                            if (foundCol < 0)
                                continue;
                        }
                        // The range is read after a successful Find, and the merge range is then
                        // taken at one step past its third value. The final nsc and nSelRow1 name
                        // the merged block's first cell, and every cell in the block is
                        // highlighted.
                        this.axCellBuffer.GetSelectRange(ref nsc, ref nSelRow1, ref nSelRow2, ref nSelCol2);
                        this.axCellBuffer.GetMergeRange(nSelRow2 + 1, nSelCol2, ref nsc, ref nSelRow1, ref nSelRow2, ref nSelCol2);

                        // The loop does not stop after the first match, so each sheet that
                        // contains the text is highlighted, saved and recorded in turn.
                        for (int i = nsc; i <= nSelRow2; i++)
                        {
                            for (int j = nSelRow1; j <= nSelCol2; j++)
                            {
                                int rcolor = this.axCellBuffer.FindColorIndex(GetRGBFromIndex(255, 255, 168), 1);
                                if (rcolor != -1)
                                    this.axCellBuffer.SetCellBackColor(i, j, nSheet, rcolor);
                            }
                        }
                        var fileBasic = e.Pbi;
                        object buffer = null;
                        // The whole buffer, with highlights from earlier matched sheets, is
                        // written back to fileContent.Content and stored after each match.
                        this.axCellBuffer.SaveToBuffer(ref buffer);
                        fileContent.Content = buffer as byte[];
                        projectContentBll.Update(fileContent);
                        var detailTemp = new TX_ProjectFileDetail();
                        // The new position format joins sheet, first value and second value with
                        // the character \x0001. Sheet 0 and cell 3, 5 give "0\x00013\x00015".
                        detailTemp.Position = nSheet + "\x0001" + nsc + "\x0001" + nSelRow1;
                        var fileDetail = detailTemp;
                        if (fileContent != null)
                            fileDetail.ProjectFileGuid = fileContent.Guid;
                        fileDetail = ProjectDetailBll.GetModel(fileDetail);
                        if (fileContent != null)
                        {
                            var existdetailTemp = new TX_ProjectFileDetail();
                            existdetailTemp.Position = this.axCell2.CellToLabelEx(nSheet, nsc, nSelRow1);
                            fileDetail = existdetailTemp;
                            if (fileContent != null)
                                fileDetail.ProjectFileGuid = fileContent.Guid;
                            // Loads every detail of this file, with single quotes in the Guid
                            // doubled before it goes into the filter text.
                            var existDetails = ProjectDetailBll.GetModelList("ProjectFileGuid='" + ("" + fileDetail.ProjectFileGuid).Replace("'", "''") + "'");
                            var position = this.axCellBuffer.CellToLabelEx(nSheet, nsc, nSelRow1);
                            // A record counts as the same cell if its Position matches any of
                            // three forms: the buffer's sheet-qualified label, axCell2's plain
                            // label, or the \x0001 form. The comparison ignores case, and every
                            // matching record is deleted.
                            var positionold = this.axCell2.CellToLabel(nsc, nSelRow1);
                            var positionnew = nSheet + "\x0001" + nsc + "\x0001" + nSelRow1;
                            foreach (var existDetail in existDetails)
                            {
                                if (existDetail.Position.ToUpper() == position.ToUpper()
                                    || existDetail.Position.ToUpper() == positionold.ToUpper()
                                    || existDetail.Position.ToUpper() == positionnew.ToUpper())
                                {
                                    ProjectDetailBll.DeleteByProject(existDetail.ProjectFileGuid, existDetail.Position);
                                }
                            }

                            // One new record is then added at the \x0001 position, carrying the
                            // Guid, type and Dna from e.Pbi with Index 0. Repeated runs therefore
                            // replace the record rather than add duplicates.
                            var temp = new TX_ProjectFileDetail();
                            temp.Position = positionnew;
                            fileDetail = temp;
                            if (fileContent != null)
                                fileDetail.ProjectFileGuid = fileContent.Guid;
                            fileDetail.BasicInfoGuid = fileBasic.Guid;
                            fileDetail.BasicInfoType = e.Pbi.BasicInfoType;
                            fileDetail.Dna = e.Pbi.Dna;
                            fileDetail.Index = 0;
                            ProjectDetailBll.Add(fileDetail);
                        }
                    }
                    // Lets the form process pending window messages after each file, since this
                    // loop runs on the UI thread.
                    Application.DoEvents();
                }

            }
            this.axCellBuffer.Dispose();
        }

        /// <summary>
        /// 设置工程量信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetProjectInfo(object sender, EventArgs e)
        {
            // Finds the detail record for the current cell and opens the info dialog.
            TX_ProjectFile fileProject = (GGlobals.CurrentProjcetFile as TX_ProjectFile);
            int nSelCol1 = this.axCell2.GetCurrentCol();
            int nSelRow2 = this.axCell2.GetCurrentRow();
            int CurSheet = this.axCell2.GetCurSheet();

            TX_ProjectFileDetail fileDetail = new TX_ProjectFileDetail
            {
                Position = this.axCell2.CellToLabelEx(CurSheet, nSelCol1, nSelRow2)
            };
            if (fileProject != null)
                fileDetail.ProjectFileGuid = fileProject.Guid;
            // Unlike SetProjectLink, this fetches all of the file's records and matches Position
            // exactly, so case differences count as misses here.
            var details = ProjectDetailBll.GetModelList("ProjectFileGuid='" + ("" + fileDetail.ProjectFileGuid).Replace("'", "''") + "'");
            TX_ProjectFileDetail foundDetail = details.Find(t => t.Position == fileDetail.Position);
            if (foundDetail == null)
            {
                fileDetail.Position = this.axCell2.CellToLabel(nSelCol1, nSelRow2);
                foundDetail = details.Find(t => t.Position == fileDetail.Position);
            }
            if (foundDetail != null)
            {
                // With a match, the dialog gets the record's basic info and position. After it
                // closes, the basic info list is refreshed with entries whose type is not 7.
                var fileBasic = projectBasicInfoBll.GetModel(foundDetail.BasicInfoGuid);
                ProjectInfoSetForm frmProjectInfo = new ProjectInfoSetForm(fileBasic, fileDetail.Position);
                frmProjectInfo.LocateBasicInfo += new BasicInfoEventHandler(OnPositionindexClick);
                frmProjectInfo.UpdateAllBasicInfo += new ProjectEventHandler(UpdateBasicInfoToAllFile);
                using (frmProjectInfo) frmProjectInfo.ShowDialog();
                RefreshBasicInfos(projectBasicInfoBll.GetModelList("BasicInfoType NOT IN (7)"), null, null);
            }
            else
            {
                // Without a match, a blank dialog opens with no locate handler, and the refresh
                // uses only type 7 entries.
                ProjectInfoSetForm frmProjectInfo = new ProjectInfoSetForm();
                frmProjectInfo.UpdateAllBasicInfo += new ProjectEventHandler(UpdateBasicInfoToAllFile);
                using (frmProjectInfo) frmProjectInfo.ShowDialog();
                RefreshBasicInfos(projectBasicInfoBll.GetModelList("BasicInfoType IN (7)"), null, null);
            }
            // After either dialog, a date picker opens for the sheet-qualified position only when
            // the control reports date style 12 for this cell.
            int format = this.axCell2.GetCellDateStyle(nSelCol1, nSelRow2, CurSheet);
            if (format == 12)
            {
                var position = this.axCell2.CellToLabelEx(CurSheet, nSelCol1, nSelRow2);
                var frmdate = new DateTimePickFrm(position);
                frmdate.LocateBasicInfo += new BasicInfoEventHandler(LocateBasicInfo_LocateBasicInfo);
                using (frmdate) frmdate.ShowDialog();
            }
        }
        #endregion
    }
}
