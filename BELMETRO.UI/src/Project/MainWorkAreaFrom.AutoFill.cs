/*
 * Fills marked spreadsheet cells with random values between bounds parsed from their notes. It
 * also handles the dialogs that attach project detail records and auto-fill parameters to cells.
 * AutoFillContent first lets UpdateAllFillValue refresh existing fill areas. Only when that
 * reports nothing does it scan every sheet's cell notes and group the cells into AutoFillParams by
 * sheet, row and note prefix. Bounds are resolved with letter values kept as "key=value;" pairs in
 * the XML note of cell (0,0) on sheet 0, and each group is passed to FillCellValues. A letter with
 * no stored value opens InputAutoFillParam, whose UpdateParams event reaches
 * paramFrm_UpdateParams; that handler replaces autoFillParamList and writes the pairs back into
 * the same note.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using AxCELL50Lib;
using DevComponents.DotNetBar;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI.Event;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        /// <summary>
        /// 根据cell值对参数进行自动填值
        /// </summary>
        /// <param name="afc">自动填值</param>
        public void AutoFillContent(AutoFillConfigFrm.AutoFillCfg afc)
        {
            // Any exception in the scan or fill ends the whole run and is shown as a warning; this
            // includes an XmlException from a malformed note and a FormatException from int.Parse
            // in GetValue. Cells written before the failure keep their new values.
            try
            {

                // Without a selected project file node nothing is filled, not even the existing
                // fill areas.
                if (this.treeProjectFiles.SelectedNode == null) return;
                // The note of cell (0,0,0) carries the sheet's XML settings. It is read here for
                // UpdateAllFillValue and read again below for the parameter list.
                string note = axCell2.GetCellNote(0, 0, 0);
                int col = 0;
                int row = 0;
                // Only filled in CurrentCells mode. Each entry joins the two values returned by
                // the selection calls with ",,", and the scan below looks cells up in this list in
                // the same ",," form.
                List<string> selectIndexs = new List<string>();
                if (afc != null && afc.SelectType == AutoFillConfigFrm.SelectType.CurrentCells)
                {
                    // The first selected cell is taken before the loop, then cells are added for
                    // as long as GetNextSelectedCell returns 0.
                    axCell2.GetFirstSelectedCell(ref row, ref col);
                    selectIndexs.Add(row + ",," + col);
                    while (axCell2.GetNextSelectedCell(ref row, ref col) == 0)
                    {
                        selectIndexs.Add(row + ",," + col);
                    }
                }

                // count stays 0 when the settings note is empty, so a sheet without settings
                // always goes on to the full scan.
                int count = 0;
                //更新填值区域的值
                if (!string.IsNullOrEmpty(note)) count = this.UpdateAllFillValue(note, this.axCell2, CurrentState.GetProjectSetting().IsCollect, afc, selectIndexs);

                // These per-run fields are reset on every call, whichever branch follows, so
                // nothing from an earlier fill carries into this one.
                this.workingFileNode = null;
                this.newNodeToSelect = null;
                this.foundProjectFileNode = null;
                this.randomFillParams.Clear();
                // A positive count means UpdateAllFillValue already refreshed existing fill areas,
                // so the note scan and the new random fill below are skipped entirely.
                if (count > 0)
                {
                    return;
                }

                // The list is rebuilt from scratch on each scan. paramFrm_UpdateParams may assign
                // a different list object to this field while the scan is still running.
                this.autoFillParamList.Clear();
                var curSheet = axCell2.GetCurSheet();
                var sheetCount = axCell2.GetTotalSheets();
                col = axCell2.GetCols(curSheet);
                row = axCell2.GetRows(curSheet);
                
                //首先读取文件的系数参数
                string xmls = axCell2.GetCellNote(0, 0, 0);
                // Maps parameter keys to their stored value text. Example: a ParamName value of
                // "a=2;b=3;a=9" gives a→"2" and b→"3": empty pieces are dropped, pieces without
                // exactly one '=' are skipped, and for a repeated key the first one wins.
                var eParams = new Dictionary<string, string>();
                if (xmls != "")
                {
                    var doc = new System.Xml.XmlDocument();
                    // The parsed document is not used further, but LoadXml throws on malformed
                    // XML, which ends the run through the catch below.
                    doc.LoadXml(xmls);

                    var someXy = BELMETRO.Common.XmlHelper.ReadXML(xmls, "E", "ParamName");
                    var sparam = someXy.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var s in sparam)
                    {
                        var para = s.Split(new char[] {'='});
                        if (para.Length == 2)
                        {
                            var key = para[0];
                            var val = para[1];
                            if (!eParams.ContainsKey(key)) eParams.Add(key, val);
                        }
                    }
                }
                //循环每个单元格
                for (var s = 0; s < sheetCount; ++s)
                {
                    // Rows and columns start at 1, so row 0 and column 0 of each sheet are never
                    // scanned; cell (0,0) holds the settings note.
                    col = axCell2.GetCols(s);
                    row = axCell2.GetRows(s);
                    for (var r = 1; r < row; ++r)
                    {
                        for (int c = 1; c < col; ++c)
                        {
                            // Notes are read column first, then row, then sheet, the same order
                            // the cell key below is built in.
                            var pstr = new {note = axCell2.GetCellNote(c, r, s)};
                            if (string.IsNullOrEmpty(pstr.note)) continue;
                            // A cell is a target only when its note has both "självdialog" and
                            // "sökdialog". In CurrentCells mode, notes without "sökord" are
                            // further limited to the selected cells, while notes containing it are
                            // taken regardless of the selection.
                            if (!pstr.note.Contains("självdialog")) continue;
                            if (afc != null && !pstr.note.Contains("sökord") &&
                                afc.SelectType == AutoFillConfigFrm.SelectType.CurrentCells &&
                                !selectIndexs.Contains(c + ",," + r)) continue;
                            if (!pstr.note.Contains("sökdialog")) continue; //判断是否带有最大值最小值的指标
                            //创建自动填值参数
                            Action<InputAutoFillParam.AutoFillParams> listAction = null;
                            var cell = s + "\u0001" + c + "\u0001" + r;
                            var mainKey = "";
                            var xp = pstr.note.Split('[');
                            // Cells of one sheet row whose notes share the text before the first
                            // '[' are grouped. Example: sheet 1, row 4 with note "T[M:..." gives
                            // "1,4T", and every cell in that row with the same prefix joins one
                            // entry.
                            if (xp.Length > 1) mainKey = s + "," + r + xp[0];
                            else mainKey = s + "," + r + pstr.note;
                            // The sheet and row part is digits and a comma, so only a note prefix
                            // containing "Nr" can trigger this; such cells are never filled.
                            if (mainKey.Contains("Nr")) continue; //去除样本数量指标
                            var cases = new List<string>();
                            // The first cell seen for a mainKey creates the entry. Later cells
                            // with the same key only join its CellArea in the else branch.
                            if (!autoFillParamList.Exists(delegate(InputAutoFillParam.AutoFillParams p) { return p.MainKey == mainKey; })) //如果当前自动填值中包含填值方格
                            {
                                var pl = new List<string>();
                                // The creating cell is left out of CellArea when its note has
                                // "·D·" without "·E·", but it still identifies the entry through
                                // ParasArea.
                                if (!pstr.note.Contains("·D·") || pstr.note.Contains("·E·")) pl.Add(cell);
                                var af = new InputAutoFillParam.AutoFillParams()
                                {
                                    Key = "",
                                    Value = "",
                                    Position = cases,
                                    MaxValue = "",
                                    MinValue = "",
                                    MainKey = mainKey,
                                    CellArea = pl,
                                    ParasArea = cell
                                };
                                // Text after "[M:" becomes the lower bound and text after "][I:"
                                // the upper bound, with every ']' removed. Example:
                                // "[M:5][I:12][C:x]" gives s1 "5" and s2 "12". Without "][I:" or
                                // "][C:" Substring throws, ending the run. Notes without "[M:"
                                // still create an entry, but its empty bounds make the fill loop
                                // pass it over.
                                if (pstr.note.Contains("[M:"))
                                {
                                    int ra = pstr.note.IndexOf("[M:", StringComparison.Ordinal);
                                    int ms = pstr.note.IndexOf("][I:", StringComparison.Ordinal);
                                    int os = pstr.note.IndexOf("][C:", StringComparison.Ordinal);
                                    string s1 = pstr.note.Substring(ra + 3, ms - (ra + 3)).Replace("]", "");
                                    string s2 = pstr.note.Substring(ms + 4, os - (ms + 4)).Replace("]", "");

                                    // Without '~' both bounds stay literal text; with it each
                                    // bound is resolved by GetValue against a cell on the current
                                    // sheet s.
                                    if (!pstr.note.Contains("~"))
                                    {
                                        af.MaxValue = s2;
                                        af.MinValue = s1;
                                    }
                                    else
                                    {
                                        af.MaxValue = GetValue(s2, s);
                                        af.MinValue = GetValue(s1, s);
                                    }

                                    // fs starts at '(' and stops before ')', so it holds the '('
                                    // plus the characters between. A '(' at index 0, or any '#' in
                                    // the note, sends the entry to the plain add below with its
                                    // bounds as parsed.
                                    var f1 = pstr.note.IndexOf('(');
                                    var f2 = pstr.note.IndexOf(')');
                                    var f3 = pstr.note.IndexOf('#');
                                    if (f1 > 0 && f2 > 0 && f3 == -1)
                                    {
                        
                                        var fs = pstr.note.Substring(f1, f2-f1);
                                        Predicate<InputAutoFillParam.AutoFillParams> ff1 = null;
                                        Predicate<InputAutoFillParam.AutoFillParams> ff2 = null;
                                        Predicate<InputAutoFillParam.AutoFillParams> ff3 = null;
                                        Predicate<InputAutoFillParam.AutoFillParams> ff4 = null;
                                        Predicate<InputAutoFillParam.AutoFillParams> ff5 = null;
                                        // ch is declared outside the loop and captured by ff1 to
                                        // ff5, which are created at most once per cell. Each
                                        // Exists call reads ch's current value, so the predicates
                                        // always test the letter of the present iteration.
                                        char ch = '\0';
                                        for (var j = 0; j < fs.Length; j++)
                                        {
                                            ch = fs[j];
                                            if (char.IsLetter(ch))
                                            {
                                                // A letter with no stored value prompts the user,
                                                // but only when no entry already has that letter as
                                                // Key and none has the same MaxValue as this entry.
                                                if (!eParams.ContainsKey(ch.ToString()))
                                                {
                                                    if (!autoFillParamList.Exists(ff1 ?? (ff1 = delegate(InputAutoFillParam.AutoFillParams p) { return p.Key == ch.ToString(); })))
                                                    {
                                                        if (!autoFillParamList.Exists(ff2 ?? (ff2 = delegate(InputAutoFillParam.AutoFillParams p) { return p.MaxValue == af.MaxValue; })))
                                                        {
                                                            // af is added with the letter as Key before the
                                                            // dialog opens, so the dialog edits a list that
                                                            // already contains the new entry.
                                                            af.Key = ch.ToString();
                                                            autoFillParamList.Add(af);

                                                            var paramFrm = new InputAutoFillParam(autoFillParamList);
                                                            // paramFrm_UpdateParams stores the edited list and
                                                            // writes the pairs into the settings note; that is
                                                            // why eParams is reloaded from the note after OK.
                                                            paramFrm.UpdateParams += paramFrm_UpdateParams;
                                                            // On OK the stored values are merged into eParams,
                                                            // where keys already present keep their earlier
                                                            // values, and the loop moves to the next letter. Any
                                                            // other result returns from AutoFillContent at once,
                                                            // so nothing is filled in this run.
                                                            if (paramFrm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                                            {
                                                                xmls = axCell2.GetCellNote(0, 0, 0);

                                                                if (xmls != "")
                                                                {
                                                                    var doc = new System.Xml.XmlDocument();
                                                                    doc.LoadXml(xmls);

                                                                    var someXy = BELMETRO.Common.XmlHelper.ReadXML(xmls, "E", "ParamName");
                                                                    var sparam = someXy.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                                                                    foreach (var item in sparam)
                                                                    {
                                                                        var para = item.Split(new char[] {'='});
                                                                        if (para.Length != 2) continue;
                                                                        var key = para[0];
                                                                        var val = para[1];
                                                                        if (!eParams.ContainsKey(key)) eParams.Add(key, val);
                                                                    }
                                                                }
                                                                continue;
                                                            }
                                                            return;
                                                        }
                                                    }
                                                    // A letter that was not prompted for, because an
                                                    // entry with this Key or this MaxValue exists, moves
                                                    // on to the next letter here.
                                                    if (autoFillParamList.Exists(ff3 ?? (ff3 = delegate(InputAutoFillParam.AutoFillParams p) { return p.Key == ch.ToString(); }))) continue;
                                                    if (!autoFillParamList.Exists(ff4 ?? (ff4 = delegate(InputAutoFillParam.AutoFillParams p) { return p.Key == ch.ToString(); }))) continue;
                                                    var ap = autoFillParamList.Find(ff5 ?? (ff5 = delegate(InputAutoFillParam.AutoFillParams p) { return p.Key == ch.ToString(); }));
                                                    s2 = s2.Replace(ap.Key , ap.Value);
                                                    s1 = s1.Replace(ap.Key ,ap.Value);
                                                    s1 = ExectueString(s1).ToString();
                                                    s2 = ExectueString(s2).ToString(); 
                                                    af.Key = ch.ToString();
                                                    af.MaxValue = s2;
                                                    af.MinValue = s1;
                                                    autoFillParamList.Add(af);
                                                    continue;
                                                }
                                            }
                                            // A letter with a stored value is replaced in both
                                            // bounds by that value, and each bound then goes
                                            // through ExectueString. Example: with k→"2", bounds
                                            // "k*5" and "k*10" become "2*5" and "2*10" before
                                            // evaluation.
                                            if (char.IsLetter(ch))
                                            {
                                                if (eParams.ContainsKey(ch.ToString()))
                                                {
                                                    var ef = eParams[ch.ToString()];
                                                    s2 = s2.Replace(ch.ToString(), ef);
                                                    s1 = s1.Replace(ch.ToString(), ef);

                                                    s1 = ExectueString(s1).ToString();
                                                    s2 = ExectueString(s2).ToString();
                            
                                                    af.Key = ch.ToString();
                                                    af.MaxValue = s2;
                                                    af.MinValue = s1;
                                                    autoFillParamList.Add(af);
                                                }
                                            }
                                        }
                                    }
                                    else
                                        autoFillParamList.Add(af);  
                                    
                                }
                                else
                                    autoFillParamList.Add(af);
                            }
                            else
                            {
                                // Adds this cell to the CellArea of each entry whose MainKey
                                // matches. The delegate is built once per cell.
                                autoFillParamList.ForEach(listAction ?? (listAction = delegate(InputAutoFillParam.AutoFillParams p) { if (p.MainKey == mainKey) p.CellArea.Add(cell); }));
                            }
                        }
                    }
                }
                // id stays 0 when nothing was collected, and the loop below then has no entries to
                // fill.
                int id = 0;
                // An image is added only when there is something to fill. Without a config, the
                // path in defaultFillImagePath is used.
                if (autoFillParamList.Count > 0) id = axCell2.AddImage(afc == null ? this.defaultFillImagePath : afc.ImagePath);
                // Entries with an empty bound are not filled; this covers notes without "[M:" and
                // a GetValue reference that did not split into two parts.
                foreach (var af in autoFillParamList)
                {
                    if (!string.IsNullOrEmpty(af.MinValue) && !string.IsNullOrEmpty(af.MaxValue))
                    {
                        // A bound written as a fraction with the slash after its first character
                        // becomes its decimal value. Example: "3/4" gives 0.75. A part that fails
                        // int.TryParse counts as 0.
                        if (af.MinValue.IndexOf('/') > 0)
                        {
                             var spStrs = af.MinValue.Split(new char[] { '/' });
                             if (spStrs.Length == 2)
                             {
                                 int numerator = 0;
                                 int.TryParse(spStrs[0], out numerator);
                                 int denominator = 0;
                                 int.TryParse(spStrs[1], out denominator);
                                 float fval = (float)numerator / (float)denominator;
                                 af.MinValue = fval.ToString();
                             }
                         }
                         if (af.MaxValue.IndexOf('/') > 0)
                         {
                             var spSts = af.MaxValue.Split(new char[] { '/' });
                             if (spSts.Length == 2)
                             {
                                 int numerator = 0;
                                 int.TryParse(spSts[0], out numerator);
                                 int denominator = 0;
                                 int.TryParse(spSts[1], out denominator);
                                 float fval = (float)numerator / (float)denominator;
                                 af.MaxValue = fval.ToString();
                             }
                         }


                        int minN = 0, maxN = 0, dW = 0;
                        // isFloat holds when either bound has a '.' after its first character. dW
                        // is the larger of the two GetDecCountZY results and stays 0 for
                        // whole-number bounds.
                        bool isFloat = (af.MinValue.IndexOf('.') > 0 || af.MaxValue.IndexOf('.') > 0);
                        if (isFloat) minN = GetDecCountZY(af.MinValue);
                        if (isFloat) maxN = GetDecCountZY(af.MaxValue);
                        if (isFloat) dW = minN > maxN ? minN : maxN;

                        float fminV = StrToFloat(af.MinValue);
                        float fmaxV = StrToFloat(af.MaxValue);
                        // fsV lies half the range above the maximum. Example: bounds 10 and 20
                        // give 20 + 10 × 0.5 = 25. It becomes the sValue FillCellValues uses for
                        // its second pass.
                        float fsV = (float)(fmaxV + (fmaxV - fminV) * 0.5);
                        // Both random flags are passed as true. The image id from AddImage marks
                        // only the cells changed in the second pass.
                        this.FillCellValues(
                            af.CellArea.ToArray(),
                            isFloat,
                            fminV,
                            fmaxV,
                            fsV,
                            true,
                            true,
                            dW,
                            this.axCell2,
                            id,
                            afc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown; values already written stay in the cells.
                TBMessage.Waring(ex.Message);
            }
        }

        /// <summary>
        /// Resolves a bound ending in "[V:a,b" by reading the cell at (a, b) on sheet s as an
        /// integer and evaluating the rest with ExectueString. Returns "" unless the reference
        /// splits into exactly two parts.
        /// </summary>
        private string GetValue(string n , int s)
        {
            var frmulas = n.IndexOf("[V:");
            // The caller has taken the "]" out of the bound already, so the reference may run to the end.
            var sub = n.IndexOf("]");
            if (sub < 0) sub = n.Length;
            // ret is the reference text from after "[V:" to the first ']' or the end of n.
            var ret = n.Substring(frmulas + 3, sub - frmulas - 3);
            var refvs = ret.Split(new char[] {','});
            string fVar = "";
            if (refvs.Length == 2)
            {
                int rows = int.Parse(refvs[0]);
                int cols = int.Parse(refvs[1]);
                string scs = this.axCell2.GetCellString(rows, cols, s);
                int val = 0;
                // The two coordinates go to GetCellString in the order written. Cell text that is
                // not an integer counts as 0, while non-numeric coordinates make int.Parse throw.
                int.TryParse(scs, out val);
                // Every occurrence of the reference text is replaced. Example: n "2*[V:3,4" with
                // cell text "7" gives ret "3,4" and expVal "2*7", which ExectueString then
                // evaluates.
                string expVal = n.Replace(ret, val.ToString()).Replace("[V:" , "");
                fVar = ExectueString(expVal).ToString();
            }
            return fVar;
        }


        /// <summary>
        /// 对单元格进行赋值 
        /// </summary>
        /// <param name="cells">自动填值的单元格</param>
        /// <param name="dec">是否是浮点数据</param>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        /// <param name="sValue">标准值</param>
        /// <param name="isRdmMin">是否要产生最小值随机数</param>
        /// <param name="isRdmMax">是否要产生最大值随机数</param>
        /// <param name="digitWeight">小数位数</param>
        /// <param name="cell">CELL</param>
        /// <param name="imageId">图像ID</param>
        /// <param name="afc">自动填值配置</param>
        private void FillCellValues(string[] cells, bool dec, float minValue, float maxValue, float sValue, bool isRdmMin, bool isRdmMax, int digitWeight, AxCell cell, int imageId, AutoFillConfigFrm.AutoFillCfg afc)
        {
            // The coordinates live outside the loop, so a key that does not split into three parts
            // reuses the previous cell's coordinates, or 0, 0, 0 for the first key.
            int row = 0, col = 0, sheet = 0;
            foreach (string s in cells)
            {
                var vs = s.Split(new char[]{'\x0001'});
                if (vs.Length == 3)
                {
                    sheet = int.Parse(vs[0]);
                    col   = int.Parse(vs[1]);
                    row   = int.Parse(vs[2]);
                }
                // For whole-number data the RandomNumFrom result is converted through its string
                // form with Convert.ToInt32. RandomNumFrom runs in only one branch per cell.
                string s1 =  dec ? RandomNumFrom(minValue, maxValue, dec, isRdmMin, isRdmMax, digitWeight).ToString() :
                    Convert.ToInt32(RandomNumFrom(minValue, maxValue, dec, isRdmMin, isRdmMax, digitWeight).ToString()).ToString();
                cell.S(col, row, sheet, s1);
                cell.SetCellAlign(col, row, sheet, 36);
                cell.SetCellTextStyle(col, row, sheet, 1);
                // First-pass cells get image index -1, unlike second-pass cells, which get
                // imageId.
                cell.SetCellImage(col, row, sheet, -1, 2, 2, 2);
            }
            // Whole-number data ends here when the rounded sValue equals maxValue. Example: bounds
            // 5 and 5 give sValue 5 and skip the second pass; bounds 10 and 20 give 25 and
            // continue.
            if (!dec && System.Math.Round((double) sValue) == maxValue) return;
            // digit is the number of second-pass draws. An empty cells array makes it 0 in every
            // branch, so no draw runs.
            double digit = 0;
            if (afc != null)
            {
                // Seeding each Random from a new Guid's hash keeps calls in quick succession from
                // sharing a time-based seed. With a config, this coin picks either cells.Length ×
                // (1 − PercentValue/100) draws or none.
                var sydecimal = new Random(Guid.NewGuid().GetHashCode()).Next(0, 2);
                if (sydecimal == 1) digit = cells.Length * (double)(1 - afc.PercentValue / 100);
            }
            else
            {
                var sydecimal = new Random(Guid.NewGuid().GetHashCode()).Next(0, 2);
                if (sydecimal == 1) digit = cells.Length * 0.2;
                else digit = cells.Length * 0.1;
            }

            // The loop runs while i is below digit, so a fractional count rounds up. Example: 7
            // cells at 10% give 0.7 and one draw; 10 cells at 20% give two. Cells are picked
            // independently, so one cell can be hit twice and fewer cells may change.
            for (var i = 0; i < digit; i++)
            {
                var sydecimal = randomCellPicker.Next(0, cells.Length);
                // The second-pass value is drawn by RandomNumFrom1 from maxValue and sValue and
                // overwrites the cell's first-pass value.
                var ss = RandomNumFrom1(maxValue, sValue, dec, isRdmMax, digitWeight);
                string sdd =  dec ? ss.ToString() : Convert.ToInt32(ss.ToString()).ToString();
                string[] vs = cells[sydecimal].Split(new char[] { '\x0001' });
                if (vs.Length == 3)
                {
                    sheet = int.Parse(vs[0]);
                    col = int.Parse(vs[1]);
                    row = int.Parse(vs[2]);
                }
                cell.S(col, row, sheet, sdd);
                cell.SetCellAlign(col, row, sheet, 36);
                cell.SetCellTextStyle(col, row, sheet, 1);
                cell.SetCellImage(col, row, sheet, imageId, 2, 2, 2);
            }
        }

        /// <summary>
        /// 当自动填值的参数设置发生了变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void paramFrm_UpdateParams(object sender, UpdateAutoParams e)
        {
            // Replacing the field means AutoFillContent's later Exists and ForEach calls see the
            // dialog's edited entries.
            autoFillParamList = e.AFPS;
            XmlDocument xmlDoc = new XmlDocument();
            string xmlString = axCell2.GetCellNote(0, 0, 0);
            // With an empty note, xmlDoc stays empty and neither branch below runs, so the values
            // are kept only in memory.
            if (xmlString != "") xmlDoc.LoadXml(xmlString);

            // Whether a ParamName value is present decides between updating that node and
            // inserting a new one under "E".
            if (xmlString != "" && !string.IsNullOrEmpty(BELMETRO.Common.XmlHelper.ReadXML(xmlString, "ParamName", "démab")))
            {
                var someXy = "";
                foreach (var afg in autoFillParamList)
                {
                    // Each pair is prepended as "key=value;", so the stored string lists entries
                    // in reverse order. Example: a=1 then b=2 gives "b=2;a=1;". Entries with an
                    // empty Key or Value are left out. This is the format AutoFillContent and
                    // EditAutoFillParams split on ';' and '='.
                    if (afg.Key != "" && afg.Value != "") someXy = afg.Key + "=" + afg.Value + ";" + someXy; 
                }
                BELMETRO.Common.XmlHelper.UpdateNodeByXML(xmlDoc, "ParamName", someXy);
                axCell2.SetCellNote(0, 0, 0, xmlDoc.InnerXml);
            }
            else if(xmlString != "" && string.IsNullOrEmpty(BELMETRO.Common.XmlHelper.ReadXML(xmlString, "ParamName", "démab")))
            {

                var someXy = "";
                foreach (var afg in autoFillParamList)
                {
                    if (afg.Key != "" && afg.Value != "") someXy = afg.Key + "=" + afg.Value + ";" + someXy; 
                }
                // Only this insert path calls SaveEdit after writing the note.
                BELMETRO.Common.XmlHelper.InsertNode(xmlDoc, "E", "MinValue", "ParamName", someXy);
                axCell2.SetCellNote(0, 0, 0, xmlDoc.InnerXml);
                axCell2.SaveEdit();
            }
        }

        /// <summary>
        /// Uses the second node returned for "first_root_node"; with fewer than two nodes nothing
        /// happens.
        /// </summary>
        public void AutoCollect(string xmlString)
        {
            XmlNodeList subNodeList = XmlHelper.GetNodeList(xmlString, "first_root_node");
            if (subNodeList.Count < 2) return;
            var subxmlnode = subNodeList[1];
            // AutoFillContent clears workingFileNode, so after a fill nothing is collected until it is set
            // again.
            if (this.workingFileNode != null) AddCollectFiles(subxmlnode, this.workingFileNode);
        }

        /// <summary>
        /// Each of these menu handlers opens a maximized info form modally, with no cell context,
        /// and disposes it after it closes.
        /// </summary>
        public void buttonItemCommonInfo_Click(object sender, EventArgs e)
        {
            CommonInfoFrm com = new CommonInfoFrm();
            com.WindowState = FormWindowState.Maximized;
            using (com) com.ShowDialog();
        }

        public void buttonItemSysInfo_Click(object sender, EventArgs e)
        {
            SysInfoForm com = new SysInfoForm();
            com.WindowState = FormWindowState.Maximized;
            using (com) com.ShowDialog();
        }

        public void buttonItemArticleInfo_Click(object sender, EventArgs e)
        {
            ArticleInfoFrm com = new ArticleInfoFrm();
            com.WindowState = FormWindowState.Maximized;
            using (com) com.ShowDialog();
        }

        public void buttonItemCommentInfo_Click(object sender, EventArgs e)
        {
            CommentInfoFrm com = new CommentInfoFrm();
            com.WindowState = FormWindowState.Maximized;
            using (com) com.ShowDialog();
        }

        public void buttonItemReviewsInfo_Click(object sender, EventArgs e)
        {
            ReviewsInfoFrm com = new ReviewsInfoFrm();
            com.WindowState = FormWindowState.Maximized;
            using (com) com.ShowDialog();
        }

        /// <summary>
        /// t is null when the current sheet model is not a TX_ProjectFile. The form receives the
        /// current cell as a CellToLabelEx label, and saved changes arrive in Com_UpdateSysInfo.
        /// </summary>
        private void ShowSysInfo_Click(object sender, EventArgs e)
        {
            var t = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
            int col = axCell2.GetCurrentCol();
            int row = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            string pos = axCell2.CellToLabelEx(sheet, col, row);
            SysInfoForm com = new SysInfoForm(t, pos);
            com.UpdateSysInfo += Com_UpdateSysInfo;
            using (com) com.ShowDialog();
        }

        /// <summary>
        /// Stores the chosen basic info as a TX_ProjectFileDetail for the current cell, then tints
        /// the selected range. This only happens when FullName is non-empty and Pbi is set.
        /// </summary>
        private void Com_UpdateSysInfo(object sender, UpdateBasicInfoEventArgs e)
        {
            // Any failure while saving or tinting is ignored, with no message shown.
            try
            {
                var pi = e.Pbi;
                if (e.FullName != "" && pi != null)
                {
                    int col = axCell2.GetCurrentCol();
                    int row = axCell2.GetCurrentRow();
                    int sheet = axCell2.GetCurSheet();
                    var project = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
                    var pd = new BELMETRO.Model.TX_ProjectFileDetail()
                    {
                        Position = (sheet + "\u0001" + col + "\u0001" + row)
                    };
                    if (project != null) pd.ProjectFileGuid = project.Guid;
                    pd = this.ProjectDetailBll.GetModel(pd);
                    // When the stored record already has the same BasicInfoType, every project
                    // record for this cell is deleted first, matching any of the three position
                    // forms case-insensitively. This leaves only the new record for the cell.
                    if (project != null && pd != null && pd.BasicInfoType == e.Pbi.BasicInfoType)
                    {
                        
                            // Single quotes in the Guid text are doubled before it is placed in
                            // the filter string.
                            List<BELMETRO.Model.TX_ProjectFileDetail> qwe = this.ProjectDetailBll.GetModelList(" ProjectFileGuid = '" + (pd.ProjectFileGuid + "").Replace("'", "''") + "' ");
                            var p1 = axCell2.CellToLabelEx(sheet, col, row);
                            var p2 = axCell2.CellToLabel(col, row);
                            var p3 = sheet + "\u0001" + col + "\u0001" + row;
                            foreach (var detail in qwe)
                            {
                                if (detail.Position.ToUpper() == p1.ToUpper() || detail.Position.ToUpper() == p2.ToUpper() || detail.Position.ToUpper() == p3.ToUpper())
                                    this.ProjectDetailBll.Delete(detail.Id);
                            }
                            pd = new BELMETRO.Model.TX_ProjectFileDetail { Position = p3 };
                            if (project != null) pd.ProjectFileGuid = project.Guid;
                            pd.BasicInfoGuid = pi.Guid;
                            pd.BasicInfoType = e.Pbi.BasicInfoType;
                            pd.Dna = e.Pbi.Dna;
                            pd.Index = 0;
                            this.ProjectDetailBll.Add(pd);
 
                    }
                    else
                    {
                        // A record of another type is deleted and replaced; with no record, one is
                        // just added. When project is null, the new record gets no
                        // ProjectFileGuid.
                        if (pd != null) this.ProjectDetailBll.Delete(pd.Id); 
                            pd = new BELMETRO.Model.TX_ProjectFileDetail()
                            {
                                Position = sheet + "\u0001" + col + "\u0001" + row
                            };
                            if (project != null) pd.ProjectFileGuid = project.Guid;
                            pd.BasicInfoGuid = pi.Guid;
                            pd.BasicInfoType = e.Pbi.BasicInfoType;
                            pd.Dna = e.Pbi.Dna;
                            pd.Index = 0;
                            this.ProjectDetailBll.Add(pd);
                    }

                    // The tint covers every cell of the selected range, not only the current cell.
                    // A -1 result from FindColorIndex leaves the cells unchanged.
                    int c1 = 0, c2 = 0, c3 = 0, c4 = 0;
                    axCell2.GetSelectRange(ref c1, ref c2, ref c3, ref c4);

                    for (int s1 = c1; s1 <= c3; ++s1)
                    {
                        for (int s2 = c2; s2 <= c4; ++s2)
                        {
                            var color = axCell2.FindColorIndex(GetRGBFromIndex(255, 255, 168), 1);
                            if (color != -1)  this.axCell2.SetCellBackColor(s1, s2, sheet, color);
                        }
                    } 

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 评论说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowCommentInfo_Click(object sender, EventArgs e)
        {
            // CommentInfoFrm gets the same project and cell label as the system info form, and
            // saved changes also go to Com_UpdateSysInfo.
            var t = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
            int col = axCell2.GetCurrentCol();
            int row = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            string pos = axCell2.CellToLabelEx(sheet, col, row);
            CommentInfoFrm com = new CommentInfoFrm(t, pos);
            com.UpdateSysInfo += Com_UpdateSysInfo;
            // Comment and common info also report changes through UpdateAllBasicInfo, which is
            // handled by UpdateBasicInfoToAllFile.
            com.UpdateAllBasicInfo += new ProjectEventHandler(UpdateBasicInfoToAllFile);
            using (com) com.ShowDialog();
        }

        /// <summary>
        /// Same flow as the comment form, but without the UpdateAllBasicInfo subscription.
        /// </summary>
        private void ShowReviewsInfo_Click(object sender, EventArgs e)
        {
            var t = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
            int col = axCell2.GetCurrentCol();
            int row = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            string pos = axCell2.CellToLabelEx(sheet, col, row);
            ReviewsInfoFrm com = new ReviewsInfoFrm(t, pos);
            com.UpdateSysInfo += Com_UpdateSysInfo;
            using (com) com.ShowDialog();
        }

        /// <summary>
        /// Subscribes to both update events, the same way the comment form does.
        /// </summary>
        private void ShowCommonInfo_Click(object sender, EventArgs e)
        {
            var t = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
            int col = axCell2.GetCurrentCol();
            int row = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            string pos = axCell2.CellToLabelEx(sheet, col, row);
            CommonInfoFrm com = new CommonInfoFrm(t, pos);
            com.UpdateSysInfo += Com_UpdateSysInfo;
            com.UpdateAllBasicInfo += new ProjectEventHandler(UpdateBasicInfoToAllFile);
            using (com) com.ShowDialog();
        }

        /// <summary>
        /// Opens the configuration form modally; its LoadAutoFillConfig event is handled by
        /// frm_LoadAutoFillConfig.
        /// </summary>
        private void ShowAutoFillConfig_Click(object sender, EventArgs e)
        {
            var afc = new AutoFillConfigFrm();
            afc.LoadAutoFillConfig += new AutoFillEventHandler(this.frm_LoadAutoFillConfig);
            using (afc) afc.ShowDialog();
        }

        /// <summary>
        /// Builds a parameter list from the current sheet's notes and lets the user edit the stored
        /// letter values, which are saved through paramFrm_UpdateParams.
        /// </summary>
        private void EditAutoFillParams_Click(object sender, EventArgs e)
        {
            List<InputAutoFillParam.AutoFillParams> afp = new List<InputAutoFillParam.AutoFillParams>();
            int sheet = axCell2.GetCurSheet();
            int col = axCell2.GetCols(sheet);
            int row = axCell2.GetRows(sheet);

            // The parameters stand in sheet 0's note, where AutoFillContent reads them.
            string xmlString = axCell2.GetCellNote(0, 0, 0);
            XmlDocument xmlDoc = new XmlDocument();
            if (xmlString != "") xmlDoc.LoadXml(xmlString);
            var d = new Dictionary<string, string>();
            string someXy = BELMETRO.Common.XmlHelper.ReadXML(xmlString, "E", "ParamName");
            var sparam = someXy.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in sparam)
            {
                var para = s.Split(new char[] { '=' });
                if (para.Length != 2) continue;
                var key = para[0];
                var val = para[1];
                // Stored values are parsed as in AutoFillContent: malformed pieces are dropped and
                // the first of a repeated key wins.
                if (!d.ContainsKey(key)) d.Add(key, val);
            }

            //循环每个单元格
            for (int c = 1; c < col; ++c)
            {
                for (int r = 1; r < row; ++r)
                {
                    var note = axCell2.GetCellNote(c, r,sheet);
                    // Only notes containing all of "Nr", "Min" and "Max" are used. They must
                    // appear in that order, otherwise Substring gets a negative length and throws,
                    // and this handler has no catch.
                    if (!note.Contains("Nr") || !note.Contains("Min") || !note.Contains("Max"))continue ;
                    int m1 = note.IndexOf("Nr", StringComparison.Ordinal);
                    int m2 = note.IndexOf("Min", StringComparison.Ordinal);
                    int m3 = note.IndexOf("Max", StringComparison.Ordinal);
                    // v1 runs from four characters past the start of "Nr" up to "Min", with double
                    // quotes removed. v2 runs from four past "Min" up to "Max", with '#' removed.
                    // Example: "Nr=:5Min:1Max" gives v1 "5" and v2 "1".
                    string v1 = note.Substring(m1 + 4, m2 - (m1 + 4)) .Replace("\"", "");
                    string v2 = note.Substring(m2 + 4, m3 - (m2+ 4)).Replace("#", "");

                    var f1 = note.IndexOf('(');
                    var f2 = note.IndexOf(')');
                    // Each letter inside the parentheses becomes one entry at its first
                    // appearance, with v1 as MinValue and v2 as MaxValue. Later cells naming the
                    // same letter don't change it. Value comes from the stored pairs, or "" when
                    // none exists.
                    if (f1 > 0 && f2 > 0)
                    {
                        var fs = note.Substring(f1, f2 - f1);
                        foreach (var ch in fs)
                        {
                            if (char.IsLetter(ch))
                            {
                                if (!afp.Exists(p => p.Key == ch.ToString()))
                                {
                                    afp.Add(new InputAutoFillParam.AutoFillParams()
                                    {
                                        Key = ch.ToString(),
                                        Value = d.ContainsKey(ch.ToString()) ? d[ch.ToString()] : "",
                                        MinValue = v1,
                                        MaxValue = v2
                                    });
                                }
                            }
                        }
                    }
                }
            }

            // On any change the dialog's UpdateParams writes the values into the note and also
            // replaces autoFillParamList with the edited list.
            var paramFrm = new InputAutoFillParam(afp);
            paramFrm.UpdateParams += paramFrm_UpdateParams;
            using (paramFrm) paramFrm.ShowDialog();

        }
    }
}
