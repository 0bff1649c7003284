/*
 * Turns a textual range rule into numeric bounds and draws random values inside them. It also
 * keeps the formatting toolbar, the pick panel and the basic-info tree in step with the cell
 * selected in axCell2, and handles the property and rename menu commands. RandomHelper substitutes
 * variables into a rule, evaluates each bound through ExectueString, and returns min, max, two
 * inclusiveness flags and a decimal count by ref; RandomNumFrom and RandomNumFrom1 turn those into
 * a value. A left click on the grid runs three refresh methods in a fixed order, two of which end
 * by calling SetButtonDataWhenUpdateData. The rename path writes the new name to the project file,
 * its project record, and the stored cell content of an attached file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom : Form
    {
        #region 自动填充

        /// <summary>
        /// 自动填充方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="vars"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="decmax"></param>
        /// <param name="isequal"></param>
        /// <param name="decmax1"></param>
        /// <param name="axCell"></param>
        /// <param name="allDec"></param>
        private void RandomHelper(string info, Dictionary<string, string> vars, ref float min, ref float max, ref bool decmax, ref bool isequal,
                                  ref bool decmax1, AxCELL50Lib.AxCell axCell, ref int allDec)
        {
            // Each variable key found in info is replaced by its value. Without the "#单元格地址" key
            // the match ignores case and info is lowercased whenever a key matches; with that key
            // present the match is exact and case is kept.
            foreach (KeyValuePair<string, string> s in vars)
            {
                if (!vars.ContainsKey("#单元格地址"))
                {
                    if (info.ToLower().Contains(s.Key.ToLower()))
                        info = info.ToLower().Replace(s.Key.ToLower(), s.Value);
                }
                else
                {
                    if (info.Contains(s.Key))
                        info = info.Replace(s.Key, s.Value);
                }
            }
            // The full-width token is mapped to "minimum" first, then the whole rule is
            // lowercased, so the later searches for "minimum" match whatever case the rule used.
            info = info.Replace("ｍｉｍｕｍ", "minimum").ToLower();
            //判断是否含有小数
            decmax = info.IndexOf('.') > 0 || info.IndexOf('/') > 0;
            // The decmax test above ignores a '.' or '/' at index 0. IndexOf gives -1 when
            // "minimum" is absent and 0 when the rule starts with it; both cases take this
            // single-range branch, and only a "minimum" further in splits the rule into two
            // ranges.
            if (info.IndexOf("minimum", StringComparison.Ordinal) <= 0)
            {
                // A '-' past the first character marks the form lower-<…<=upper; without one, the
                // whole rule is read as an upper bound with zero as the lower bound.
                if (info.IndexOf("-") > 0)
                {
                    // The lower bound is everything before the first '-', e.g. "2-<x<=5" gives
                    // "2".
                    string mi = info.Substring(0, info.IndexOf("-", StringComparison.Ordinal));
                    // A simple fraction a/b is replaced by its quotient before evaluation, e.g.
                    // "1/4" becomes 0.25; a part that float.TryParse rejects counts as 0. Text
                    // with more than one '/' goes to ExectueString unchanged.
                    if (mi.IndexOf('/') > 0)
                    {
                        string[] fraction = mi.Split('/');
                        if (fraction.Length == 2)
                        {
                            float x1 = 0;
                            float.TryParse(fraction[0], out x1);
                            float x2 = 0;
                            float.TryParse(fraction[1], out x2);
                            float quotient = x1 / x2;
                            mi = quotient.ToString();
                        }
                    }
                    // ExectueString returns -999 on any failure; min keeps that value because it
                    // is a ref, and the method stops before max or the flags are set.
                    min = ExectueString(mi.Trim());
                    if (min == -999)
                        return;
                    string ma = "";
                    // Only the text after the first "<=" is used as the upper bound, with "<=",
                    // "=" and ">" stripped: for "2-<x<=5" this is "5". Without "<=" the whole rule
                    // is passed on.
                    if (info.Contains("<="))
                        ma = info.Substring(info.IndexOf("<=", StringComparison.Ordinal)).Replace("<=", "").Replace("=", "").Replace(">", "");
                    else
                        ma = info;
                    // An empty upper bound defaults to one and a half times the lower, e.g. 4
                    // gives 6.
                    if (ma == "")
                        max = min * 1.5f;
                    else
                    {
                        if (ma.IndexOf('/') > 0)
                        {
                            string[] fractionMax = ma.Split('/');
                            if (fractionMax.Length == 2)
                            {
                                float x1 = 0;
                                float.TryParse(fractionMax[0], out x1);
                                float x2 = 0;
                                float.TryParse(fractionMax[1], out x2);
                                float quotient = x1 / x2;
                                ma = quotient.ToString();
                            }
                        }
                        max = ExectueString(ma.Trim());
                        if (max == -999)
                            return;
                    }
                    // Splitting on '<' separates the comparisons: "2-<x<=5" gives ["2-", "x",
                    // "=5"], so isequal is false (lower bound excluded) and decmax1 is true (upper
                    // bound included). The rule needs at least one '<' here because index 1 is
                    // read without a length check; with a single '<', decmax1 keeps its incoming
                    // value.
                    string[] finalEq = info.Split('<');
                    isequal = finalEq[1].Contains("=");
                    if (finalEq.Length > 2)
                        decmax1 = finalEq[2].Contains("=");
                    // For a rule without a decimal marker, allDec is left as passed in.
                    if (!decmax)
                        return;
                    // If either bound is a whole number, one decimal place is used, e.g. 2 and
                    // 3.75 give allDec 1; otherwise the longer fraction of the two wins, capped at
                    // four by GetDecCountZY.
                    if (min == (int)min || max == (int)max)
                    {
                        allDec = 1;
                        return;
                    }
                    allDec = GetDecCountZY(min.ToString()) > GetDecCountZY(max.ToString()) ? GetDecCountZY(min.ToString()) : GetDecCountZY(max.ToString());
                    return;
                }
                // With no '-', the entire rule is the upper bound and zero is the lower.
                // Formatting max with "0.000000" always prints six digits after the point for a
                // finite value, so GetDecCountZY returns its cap of 4 here.
                max = ExectueString(info.Trim());
                min = 0;
                allDec = GetDecCountZY(max.ToString("0.000000"));
                return;
            }
            int dec = 0;
            int dec1 = 0;
            // Splitting on "minimum" drops empty pieces, so the rule needs text on both sides of
            // the keyword; strs[1] is read below without a length check.
            string[] strs = info.Split(new string[] { "minimum" }, StringSplitOptions.RemoveEmptyEntries);
            // The first lower bound is the text before the first '<' of the first half; a half
            // with no '<' makes Substring throw.
            string minstring = strs[0].Substring(0, strs[0].IndexOf("<", StringComparison.Ordinal));
            if (minstring.IndexOf('/') > 0)
            {
                string[] fractionMin = minstring.Split('/');
                if (fractionMin.Length == 2)
                {
                    float x1 = 0;
                    float.TryParse(fractionMin[0], out x1);
                    float x2 = 0;
                    float.TryParse(fractionMin[1], out x2);
                    float quotient = x1 / x2;
                    minstring = quotient.ToString();
                }
            }
            float min0 = ExectueString(minstring.Trim());
            if (min0 == -999)
                return;
            // The first upper bound starts at the first '=' of the first half, with "<=", "=" and
            // ">" stripped, e.g. "2<x<=5" gives "5"; a half with no '=' makes Substring throw,
            // since IndexOf returns -1.
            string maxstring = strs[0].Substring(strs[0].IndexOf("=", StringComparison.Ordinal)).Replace("<=", "").Replace("=", "").Replace(">", "");
            float max0;
            // An empty upper bound again defaults to 1.5 times the lower bound.
            if (maxstring == "")
                max0 = min0 * 1.5f;
            else
            {
                if (maxstring.IndexOf('/') > 0)
                {
                    string[] fractionMax = maxstring.Split('/');
                    if (fractionMax.Length == 2)
                    {
                        float x1 = 0;
                        // Unlike the other fraction branches, these parts go through
                        // ExectueString, so a part that fails to evaluate counts as -999 rather
                        // than 0.
                        x1 = ExectueString(fractionMax[0]);
                        float x2 = 0;
                        x2 = ExectueString(fractionMax[1]);
                        float quotient = x1 / x2;
                        maxstring = quotient.ToString();
                    }
                }
                max0 = ExectueString(maxstring.Trim());
                if (max0 == -999)
                    return;
            }

            // The second half is guarded: with no '<' past its first character, the lower-bound
            // text is empty, and ExectueString evaluates that as 0.
            string minstring1 = strs[1].Substring(0, strs[1].IndexOf("<", StringComparison.Ordinal) > 0 ? strs[1].IndexOf("<", StringComparison.Ordinal) : 0);
            if (minstring1.IndexOf('/') > 0)
            {
                string[] fractionMin1 = minstring1.Split('/');
                if (fractionMin1.Length == 2)
                {
                    float x1 = 0;
                    float.TryParse(fractionMin1[0], out x1);
                    float x2 = 0;
                    float.TryParse(fractionMin1[1], out x2);
                    float quotient = x1 / x2;
                    minstring1 = quotient.ToString();
                }
            }
            float min1 = ExectueString(minstring1.Trim());
            if (min1 == -999)
                return;
            // Likewise, with no '=' past its first character, the whole second half is stripped
            // and used as the upper bound.
            string maxstring1 = strs[1].Substring(strs[1].IndexOf("=", StringComparison.Ordinal) > 0 ? strs[1].IndexOf("=", StringComparison.Ordinal) : 0).Replace("<=", "").Replace("=", "").Replace(">", "");
            float max1;
            if (maxstring1 == "")
                max1 = min1 * 1.5f;
            else
            {
                if (maxstring1.IndexOf('/') > 0)
                {
                    string[] fractionMax1 = maxstring1.Split('/');
                    if (fractionMax1.Length == 2)
                    {
                        float x1 = 0;
                        float.TryParse(fractionMax1[0], out x1);
                        float x2 = 0;
                        float.TryParse(fractionMax1[1], out x2);
                        float quotient = x1 / x2;
                        maxstring1 = quotient.ToString();
                    }
                }
                max1 = ExectueString(maxstring1.Trim());
                if (max1 == -999)
                    return;
            }

            //取两个下限中较大者
            if (min0 <= min1)
            {
                // The lower bound is the larger of min0 and min1, with ties going to the second
                // half, and isequal comes from the half that supplied it. For example, min0 2 and
                // min1 3 keep 3 and read the '=' after the first '<' of the second half.
                string[] temp = strs[1].Split('<');
                min = min1;
                if (temp.Length > 1) isequal = temp[1].Contains("=");
                if (decmax) dec = GetDecCountZY(min1.ToString());
            }
            else
            {
                string[] temp = strs[0].Split('<');
                if (temp.Length > 1) isequal = temp[1].Contains("=");
                min = min0;
                if (decmax) dec = GetDecCountZY(min0.ToString());
            }
            //取两个上限中较小者
            if (max0 <= max1)
            {
                // The upper bound is the smaller of max0 and max1, with ties going to the first
                // half. decmax1 is read after the second '<' of the supplying half and keeps its
                // value when that half has fewer than two '<'.
                string[] temp = strs[0].Split('<');
                if (temp.Length > 2) decmax1 = temp[2].Contains("=");
                max = max0;
                if (decmax) dec1 = GetDecCountZY(max0.ToString());
            }
            else
            {
                string[] temp = strs[1].Split('<');
                if (temp.Length > 2) decmax1 = temp[2].Contains("=");
                max = max1;
                if (decmax) dec1 = GetDecCountZY(max1.ToString());
            }
            // Decimal places are the larger count of the two chosen bounds, and decmax is cleared
            // when both print as whole numbers: 3 and 6 give allDec 0 and an integer draw, while 3
            // and 5.25 give 2. A rule without a decimal marker leaves allDec as passed in.
            if (decmax)
            {
                allDec = dec > dec1 ? dec : dec1;
                decmax = allDec > 0;
            }
        }

        /// <summary>
        /// 参数转换
        /// </summary>
        /// <param name="floatString"></param>
        /// <returns></returns>
        public static float StrToFloat(object floatString)
        {
            // A null argument and any text that float.TryParse rejects both become 0, so callers
            // cannot tell them from a real zero.
            if (floatString == null)
                return 0;
            float result;
            // Parsing follows the current culture's number format.
            return float.TryParse(floatString.ToString(), out result) ? result : 0;
        }

        /// <summary>
        /// 获取小数点后几位
        /// </summary>
        /// <param name="xx"></param>
        /// <returns></returns>
        public static int GetDecCount(string xx)
        {
            // A string with no '.', or one that starts with '.', counts as having no decimals.
            if (xx.IndexOf('.') <= 0)
                return 0;
            // left is everything after the first '.', e.g. "3.25" gives "25".
            string left=xx.Substring(xx.IndexOf('.') + 1, xx.Length - (xx.IndexOf('.') + 1));
            int res = left.Length;
            // A longer tail is cut at its first non-digit, so "3.25abc" gives 2. A tail of at most
            // one character returns 1, even when it is empty or not a digit.
            if (left.Length > 1)
            {
                for (int i = 0; i < left.Length; i++)
                {
                    int _cur;
                    if (!int.TryParse(left.Substring(i,1), out _cur))
                    {
                        res = i;
                        break;
                    }
                }
            }
            else
            {
                return 1;
            }
            return res;
        }
        /// <summary>
        /// 获取小数点后几位
        /// </summary>
        /// <param name="xx"></param>
        /// <returns></returns>
        public static int GetDecCountZY(string xx)
        {
            // As in GetDecCount, no '.' or a leading '.' gives 0.
            if (xx.IndexOf('.') <= 0)
                return 0;
            string left = xx.Substring(xx.IndexOf('.') + 1, xx.Length - (xx.IndexOf('.') + 1));
            // The raw length of the tail is used with no digit check, floored at 1 and capped at
            // 4: "2.5" gives 1, "0.125" gives 3 and "0.3333333" gives 4. This matches the 1 to 4
            // scales that RandomNumFrom and RandomNumFrom1 know.
            int dd = left.Length > 1 ? left.Length : 1;
            if (dd > 4)
                return 4;
            return dd;
        }

        /// <summary>
        /// 获取公式计算结果
        /// </summary>
        /// <param name="expr"></param>
        /// <returns></returns>
        public float  ExectueString(string expr)
        {
            try
            {
                // A null or empty expression evaluates as 0.
                if (string.IsNullOrEmpty(expr))
                    expr = "0";
                // Only digits, whitespace and the characters listed in IsArithmeticExpression
                // reach the Python engine; anything else, such as a variable name left
                // unsubstituted, yields -999 without evaluation.
                if (!IsArithmeticExpression(expr))
                    return -999;
                // A new IronPython engine is created on every call, and Execute evaluates the
                // expression text. The result is turned into text and parsed back through
                // StrToFloat, so a result that does not parse as a float becomes 0.
                var engine = IronPython.Hosting.Python.CreateEngine();
                string result = engine.Execute(expr).ToString();
                return StrToFloat(result);
            }
            catch (Exception )
            {
                // Any exception, such as a Python syntax or division error, is reported as -999,
                // the value RandomHelper checks after each evaluation.
                return -999;
            }
        }

        /// <summary>
        /// 判断是否只含数字、运算符与括号
        /// </summary>
        /// <param name="expr"></param>
        /// <returns></returns>
        private static bool IsArithmeticExpression(string expr)
        {
            // Only the characters are checked, not their order, so "1+*2" passes here and fails
            // later inside the engine. The letters 'e' and 'E' allow exponent forms such as "1e3",
            // and an empty string passes.
            foreach (char c in expr)
            {
                if (c >= '0' && c <= '9')
                    continue;
                if (char.IsWhiteSpace(c))
                    continue;
                if ("eE.+-*/%()<>=!,".IndexOf(c) < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 自动取值（可带小数位数）
        /// </summary>
        /// <param name="minnum"></param>
        /// <param name="maxnum"></param>
        /// <param name="decmax"></param>
        /// <param name="isequal"></param>
        /// <param name="decmax1"></param>
        /// <param name="dec"></param>
        /// <returns></returns>
        private float RandomNumFrom(float minnum, float maxnum, bool decmax, bool isequal, bool decmax1, int dec)
        {
            // On the decimal path the bounds are scaled to integers by 10 to the power dec, a
            // whole number is drawn, and that number is scaled back down by step.
            if (decmax)
            {
                double scale = 0;
                double step = 0;
                // Only dec values 1 to 4 set a scale; any other value leaves scale and step at 0,
                // so both arguments to Next are 0 and the result is 0 whatever n is.
                if (dec == 1)
                {
                    scale = 10;
                    step = 0.1;
                }
                if (dec == 2)
                {
                    scale = 100;
                    step = 0.01;
                }
                if (dec == 3)
                {
                    scale = 1000;
                    step = 0.001;
                }
                if (dec == 4)
                {
                    scale = 10000;
                    step = 0.0001;
                }
                // isequal includes the lower bound and decmax1 the upper one. The upper argument
                // of Next is treated as exclusive, so an included upper bound adds one step, and
                // an excluded lower bound also adds one step. For example, dec 1, min 2, max 3
                // with both flags set calls Next(20, 31), which gives 20 to 30, i.e. 2.0 to 3.0.
                int n = 0;
                // Convert.ToInt32 rounds the scaled double to the nearest integer, which absorbs
                // float error such as 2.1f times 10.
                if (isequal && decmax1)
                    n = randomNumFromGenerator.Next(Convert.ToInt32(minnum * scale), Convert.ToInt32((maxnum + step) * scale));
                if (isequal && !decmax1)
                    n = randomNumFromGenerator.Next(Convert.ToInt32(minnum * scale), Convert.ToInt32(maxnum * scale));
                if (!isequal && decmax1)
                    n = randomNumFromGenerator.Next(Convert.ToInt32((minnum + step) * scale), Convert.ToInt32((maxnum + step) * scale));
                if (!isequal && !decmax1)
                    n = randomNumFromGenerator.Next(Convert.ToInt32((minnum + step) * scale), Convert.ToInt32(maxnum * scale));
                // The result is n times step, so 25 with step 0.1 gives 2.5; the product is
                // computed in double before the cast to float.
                float r1 = (float)(n * step);
                return r1;
            }
            // Whole-number draws use the same flags with offsets of 1: both flags give [min, max],
            // isequal alone gives [min, max), decmax1 alone gives (min, max], and neither gives
            // (min, max). For example, min 2 and max 5 with neither flag draw 3 or 4.
            if (isequal && decmax1)
                return randomNumFromGenerator.Next(Convert.ToInt32(minnum), Convert.ToInt32(maxnum + 1));
            if (isequal)
                return randomNumFromGenerator.Next(Convert.ToInt32(minnum), Convert.ToInt32(maxnum));
            if (decmax1)
                return randomNumFromGenerator.Next(Convert.ToInt32(minnum + 1), Convert.ToInt32(maxnum + 1));
            return randomNumFromGenerator.Next(Convert.ToInt32(minnum + 1), Convert.ToInt32(maxnum));
        }

        /// <summary>
        /// 自动取值（默认不带小数）
        /// </summary>
        /// <param name="minnum"></param>
        /// <param name="maxnum"></param>
        /// <param name="decmax"></param>
        /// <param name="isequal"></param>
        /// <param name="dess"></param>
        /// <returns></returns>
        private float RandomNumFrom1(float minnum, float maxnum, bool decmax, bool isequal, int dess)
        {
            // RandomNumFrom1 draws from its own generator. The upper bound is always included, and
            // a true isequal raises the lower bound by one (by one step on the decimal path): min
            // 2, max 5 draws 2 to 5 with isequal false and 3 to 5 with isequal true.
            if (!decmax)
                return randomNumFrom1Generator.Next(isequal ? Convert.ToInt32(minnum + 1) : Convert.ToInt32(minnum), Convert.ToInt32(maxnum + 1));
            double scale = 0;
            double step = 0;
            // As in RandomNumFrom, a dess outside 1 to 4 leaves step at 0 and the result at 0.
            if (dess == 1)
            {
                scale = 10;
                step = 0.1;
            }
            if (dess == 2)
            {
                scale = 100;
                step = 0.01;
            }
            if (dess == 3)
            {
                scale = 1000;
                step = 0.001;
            }
            if (dess == 4)
            {
                scale = 10000;
                step = 0.0001;
            }
            int n = 0;
            // For example, dess 2, min 1.5, max 2 and isequal false call Next(150, 201), which
            // yields 150 to 200, returned as 1.50 to 2.00.
            n = randomNumFrom1Generator.Next(isequal ? Convert.ToInt32((minnum + step) * scale) : Convert.ToInt32(minnum * scale), Convert.ToInt32((maxnum + step) * scale));
            float r1 = (float)(n * step);
            return r1;
        }

        #endregion

        #region 选择方法

        private void ChangeCellMouseLClick(object sender, AxCELL50Lib._DCell2000Events_MouseLClickEvent e)
        {
            int x = axCell2.GetCurrentCol();
            int y = axCell2.GetCurrentRow();
            int sheet = axCell2.GetCurSheet();
            string aa = axCell2.GetCellNote(x, y, sheet);
            
            // The three refreshes run in this order: basic-info tree, then formatting toolbar,
            // then the pick and auto-fill panel. Each reads the current cell from axCell2 itself.
            GetItemMenusDat();
            GetCurrentMenusDat();
            GetProjectMenuData();
        }

        private void GetProjectMenuData()
        {
            if (true)
            {
                //判断是否有锁定标识
                int col = axCell2.GetCurrentCol();
                int row = axCell2.GetCurrentRow();
                int sheet = axCell2.GetCurSheet();
                string name = axCell2.GetSheetLabel(sheet);
                // Every "(保护)" in the current sheet's tab label is removed whenever a cell on that
                // sheet is clicked.
                if (name.Contains("(保护)"))
                {
                    name = name.Replace("(保护)","");
                    axCell2.SetSheetLabel(sheet,name);
                }
                BELMETRO.Model.TX_ProjectFile m=CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
                // Unless both pick toggles are set, and only when not editing, the current-cell
                // box shows the clicked cell's label; Split(':') keeps the part before any colon
                // that AreaToLabel returns.
                if(!checkBoxPickStart.Checked||!checkBoxPickEnd.Checked)
                {
                    if (!isEdit)
                    {
                        txtCurrentCell.Text = axCell2.AreaToLabel(col, row, col, row).Split(':')[0];
                    }
                }
                // checkBoxPickStart and checkBoxPickEnd act as one-shot pick modes: the next click stores the cell as start
                // or end and clears the toggle.
                if (checkBoxPickStart.Checked)
                {
                    // Picked cells are stored from AreaToLabelEx, which includes the sheet, while
                    // the text boxes show the plain label.
                    startCell = axCell2.AreaToLabelEx(sheet,col, row, col, row);
                    txtStartCell.Text = axCell2.AreaToLabel(col, row, col, row).Split(':')[0];
                    checkBoxPickStart.Checked = false;
                    
                }
                if (checkBoxPickEnd.Checked)
                {
                    endCell = axCell2.AreaToLabelEx(sheet, col, row, col, row);
                    txtEndCell.Text = axCell2.AreaToLabel(col, row, col, row).Split(':')[0];
                    checkBoxPickEnd.Checked = false;
                }
                // This reset runs after the pick handling. When not editing, a pick made on a cell
                // whose note lacks "<产生值>" is therefore cleared straight away.
                string note = axCell2.GetCellNote(col, row, sheet);
                if (!note.Contains("<产生值>") && !isEdit)
                {
                    startCell = "";
                    endCell = "";
                    autoFillCell = "";
                    txtStartCell.Text = "";
                    txtEndCell.Text = "";
                    txtStartIdentifier.Text = "";
                    txtEndIdentifier.Text = "";
                    checkBoxPickStart.Checked = false;
                    checkBoxPickEnd.Checked = false;
                    isEdit = false;
                }
                // For an input cell, the identifiers are cut from the note, which must contain
                // "<表达式", "</表达式" and "备注" in that order or Substring throws. The offsets 4 and 5
                // are the lengths of the opening and closing tag prefixes.
                if (note.Contains("<输入值>") && !isEdit)
                {
                    //取开始标识符和结束标识符
                    int first = note.IndexOf("<表达式");
                    int second = note.IndexOf("</表达式");
                    int third = note.IndexOf("备注");
                    string s = note.Substring(first + 4, second - first - 4);
                    string s2 = note.Substring(second + 5, third - second - 5);
                    // When the note has an "<AUTO" tag, the "<AUTO_" prefix and every '>' are
                    // stripped from both identifiers.
                    if (!note.Contains("<AUTO"))
                    {
                        txtStartIdentifier.Text = s;//取标识符具体值
                        txtEndIdentifier.Text = s2;
                    }
                    //绑定数据
                    else
                    {
                        txtStartIdentifier.Text = s.Replace("<AUTO_", "").Replace(">", "");
                        txtEndIdentifier.Text = s2.Replace("<AUTO_", "").Replace(">", "");
                    }
                    //计算区域行列数进行循环来填充数值
                    int endrow = axCell2.GetCols(sheet);
                    // endrow holds the column count from GetCols. The scan covers columns 0
                    // through that count on the clicked row and records the leftmost and rightmost
                    // cells whose note has "<产生值>" but not "<输入值>". A begincol of 0 counts as
                    // unset, and if nothing matches, both stay 0.
                    int begincol = 0;
                    int endcol = 0;
                    for (int i = 0; i <= endrow; i++)
                    {
                        string s1 = axCell2.GetCellNote(i, row, sheet);
                        if (s1.Contains("<产生值>") && !s1.Contains("<输入值>"))
                        {
                            if (begincol == 0 || begincol > i) begincol = i;
                            if (endcol < i) endcol = i;
                        }
                    }
                    if (!note.Contains("<AUTO_MODE>"))
                    {
                        // Here startCell and endCell get plain labels from AreaToLabel, without
                        // the sheet that a manual pick stores.
                        startCell = axCell2.AreaToLabel(begincol, row, begincol, row);//计算并填充开始单元格
                        txtStartCell.Text = axCell2.AreaToLabel(begincol, row, begincol, row).Split(':')[0];
                        endCell = axCell2.AreaToLabel(endcol, row, endcol, row);//计算并填充结束单元格
                        txtEndCell.Text = axCell2.AreaToLabel(endcol, row, endcol, row).Split(':')[0];
                    }
                    else
                    {
                        startCell = axCell2.AreaToLabel(begincol, row, begincol, row);//计算并填充开始单元格
                        txtStartCell.Text = axCell2.AreaToLabel(begincol, row, begincol, row).Split(':')[0];
                        endCell = axCell2.AreaToLabel(endcol, row, endcol, row);//计算并填充结束单元格
                        txtEndCell.Text = axCell2.AreaToLabel(endcol, row, endcol, row).Split(':')[0];
                    }
                }

                //绑定工作模式
                SetButtonDataWhenUpdateData();
            }
        }

        private void GetCurrentMenusDat()
        {
            if (true)
            {
                // odd holds the current row.
                int odd = axCell2.GetCurrentRow();
                int col = axCell2.GetCurrentCol();
                int sheet = axCell2.GetCurSheet();

                // A row page break checks buttonItemVerticalPageBreak, and a column page break
                // checks buttonItemHorizontalPageBreak.
                if (axCell2.IsRowPageBreak(odd) == 1)
                    buttonItemVerticalPageBreak.Checked = true;
                else
                    buttonItemVerticalPageBreak.Checked = false;

                if (axCell2.IsColPageBreak(col) == 1)
                    buttonItemHorizontalPageBreak.Checked = true;
                else
                    buttonItemHorizontalPageBreak.Checked = false;

                // An input mode of 5 is shown as read-only.
                if (axCell2.GetCellInput(col, odd, sheet) == 5)
                    buttonItemReadOnly.Checked = true;
                else
                    buttonItemReadOnly.Checked = false;

                int iStyle = axCell2.GetCellFontStyle(col, odd, sheet);
                // Style bit 2 maps to buttonItemBold, 4 to buttonItemItalic and 8 to buttonItemUnderline.
                if ((iStyle & 2) == 2)
                    buttonItemBold.Checked = true;
                else
                    buttonItemBold.Checked = false;

                if ((iStyle & 4) == 4)
                    buttonItemItalic.Checked = true;
                else
                    buttonItemItalic.Checked = false;

                if ((iStyle & 8) == 8)
                    buttonItemUnderline.Checked = true;
                else
                    buttonItemUnderline.Checked = false;


                int halign = axCell2.GetCellAlign(col, odd, sheet);
                // An alignment of 0 is shown as 17, which is bits 1 and 16, so buttonItemAlignLeft and buttonItemAlignMiddle are
                // checked.
                if (halign == 0)
                    halign = 17;
                // Horizontal bits 1, 2 and 4 and vertical bits 8, 16 and 32 are tested in turn. If
                // several bits of one group are set, the last one tested decides which button
                // stays checked; if none is set, that group's buttons keep their previous state.
                if ((halign & 1) == 1)
                {
                    buttonItemAlignLeft.Checked = true;
                    buttonItemAlignRight.Checked = false;
                    buttonItemAlignCenter.Checked = false;
                }
                if ((halign & 2) == 2)
                {
                    buttonItemAlignLeft.Checked = false;
                    buttonItemAlignRight.Checked = true;
                    buttonItemAlignCenter.Checked = false;
                }
                if ((halign & 4) == 4)
                {
                    buttonItemAlignLeft.Checked = false;
                    buttonItemAlignRight.Checked = false;
                    buttonItemAlignCenter.Checked = true;
                }

                if ((halign & 8) == 8)
                {
                    buttonItemAlignTop.Checked = true;
                    buttonItemAlignMiddle.Checked = false;
                    buttonItemAlignBottom.Checked = false;
                }
                if ((halign & 16) == 16)
                {
                    buttonItemAlignTop.Checked = false;
                    buttonItemAlignMiddle.Checked = true;
                    buttonItemAlignBottom.Checked = false;
                }
                if ((halign & 32) == 32)
                {
                    buttonItemAlignTop.Checked = false;
                    buttonItemAlignMiddle.Checked = false;
                    buttonItemAlignBottom.Checked = true;
                }

                // A text style of 2 checks word wrap, and a number type of 5 checks percent.
                if (axCell2.GetCellTextStyle(col, odd, sheet) == 2)
                    buttonItemWordWrap.Checked = true;
                else
                    buttonItemWordWrap.Checked = false;

                if (axCell2.GetCellNumType(col, odd, sheet) == 5)
                    buttonItemPercent.Checked = true;
                else
                    buttonItemPercent.Checked = false;

                // Separator values 0 and 1 both leave buttonItemComma unchecked, and any other value checks
                // it.
                if (axCell2.GetCellSeparator(col, odd, sheet) == 1 || axCell2.GetCellSeparator(col, odd, sheet) == 0)
                    buttonItemComma.Checked = false;
                else
                    buttonItemComma.Checked = true;

                // Undo and redo are enabled only when the control reports a state of 1.
                if (axCell2.GetUndoState() == 1)
                    buttonItemUndo.Enabled = true;
                else
                    buttonItemUndo.Enabled = false;

                if (axCell2.GetRedoState() == 1)
                    buttonItemRedo.Enabled = true;
                else
                    buttonItemRedo.Enabled = false;


                // The screen scale is shown as a percentage, e.g. 1.5 becomes "150%".
                comboZoom.Text = (axCell2.GetScreenScale(sheet) * 100) + "%";
                // There is no break, so the last matching font name wins, and with no match comboFontName
                // keeps its previous text.
                for (int i = 0; i < comboFontName.Items.Count; i++)
                {
                    if (axCell2.GetFontName(axCell2.GetCellFont(col, odd, sheet)) == comboFontName.Items[i].ToString())
                        comboFontName.Text = comboFontName.Items[i].ToString();
                }
                comboFontSize.Text = axCell2.GetCellFontSize(col, odd, sheet).ToString();


                //绑定工作模式
                SetButtonDataWhenUpdateData();

            }
        }

        /// <summary>
        /// 单元格选择事件
        /// 更改绑定数据
        /// </summary>
        private void GetItemMenusDat()
        {
            if (true)
            {
                // model is null when the current sheet model is not a TX_ProjectFile;
                // ProjectFileGuid then keeps whatever the TX_ProjectFileDetail constructor set.
                BELMETRO.Model.TX_ProjectFile model = (CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile);
                int col = axCell2.GetCurrentCol();
                int row = axCell2.GetCurrentRow();
                int sheet = axCell2.GetCurSheet();

                BELMETRO.Model.TX_ProjectFileDetail tx_ProjectFileDetail = new BELMETRO.Model.TX_ProjectFileDetail();
                tx_ProjectFileDetail.Position = axCell2.CellToLabelEx(sheet, col, row);

                if (model != null)
                    tx_ProjectFileDetail.ProjectFileGuid = model.Guid;

                List<BELMETRO.Model.TX_ProjectFileDetail> list = ProjectDetailBll.GetModelList(" ProjectFileGuid = '" + tx_ProjectFileDetail.ProjectFileGuid + "' and Position is not null");
                BELMETRO.Model.TX_ProjectFileDetail returnModel = list.Find(item => { return item.Position == tx_ProjectFileDetail.Position; });
                if (returnModel == null)
                {
                    tx_ProjectFileDetail.Position = axCell2.CellToLabel(col, row);
                    returnModel = list.Find(item => { return item.Position == tx_ProjectFileDetail.Position; });
                }

                if (returnModel == null)
                {
                    tx_ProjectFileDetail.Position = sheet + "\u0001" + col + "\u0001" + row;
                    returnModel = list.Find(item => { return item.Position == tx_ProjectFileDetail.Position; });
                }
                if (returnModel != null)
                {
                    // The basic info is looked up by BasicInfoGuid first, then by Dna as a code.
                    // Single quotes are doubled for the filter, and an exact Code match is chosen
                    // from the results.
                    BELMETRO.Model.TX_ProjectBasicInfo basicInfoModel = projectBasicInfoBll.GetModel(returnModel.BasicInfoGuid);
                    if (basicInfoModel == null && returnModel.Dna != "")
                    {
                        List<BELMETRO.Model.TX_ProjectBasicInfo> dnaBasicInfoModels = projectBasicInfoBll.GetModelList(" code = '" + returnModel.Dna.Replace("'", "''") + "' ");
                        basicInfoModel = dnaBasicInfoModels.Find(dnaitem => { return dnaitem.Code == returnModel.Dna; });
                    }

                    // The SelectedIndexChanged handler is detached around each programmatic
                    // selection so that comboEdit_SelectedIndexChanged does not run for it. With
                    // no basic-info record, or no detail for this cell, the tree selects
                    // nodeBasicInfoNone.
                    if (basicInfoModel == null)
                    {
                        treeBasicInfo.SelectedIndexChanged -= new EventHandler(comboEdit_SelectedIndexChanged);
                        treeBasicInfo.SelectedNode =nodeBasicInfoNone;
                        treeBasicInfo.SelectedIndexChanged += new EventHandler(comboEdit_SelectedIndexChanged);
                        return;
                    }
                    else
                    {
                        treeBasicInfo.SelectedIndexChanged -= new EventHandler(comboEdit_SelectedIndexChanged);
                        DevComponents.AdvTree.Node[] finds = treeBasicInfo.Nodes.Find(basicInfoModel.Guid, true);
                        // When the record has no node in the tree, the handler is reattached and
                        // the previous selection stays.
                        if (finds.Length <= 0)
                        {
                            treeBasicInfo.SelectedIndexChanged += new EventHandler(comboEdit_SelectedIndexChanged);
                            return;
                        }
                        DevComponents.AdvTree.Node find = finds[0];
                        if (find == null)
                        {
                            return;
                        }
                        else
                        {
                            // The handler was already removed above; removing an unsubscribed
                            // delegate from a standard event does nothing, and the handler is
                            // added back once.
                            treeBasicInfo.SelectedIndexChanged -= new EventHandler(comboEdit_SelectedIndexChanged);
                            treeBasicInfo.SelectedNode = find;
                            treeBasicInfo.SelectedIndexChanged += new EventHandler(comboEdit_SelectedIndexChanged);
                            return;
                        }
                    }
                }
                else
                {
                    treeBasicInfo.SelectedIndexChanged -= new EventHandler(comboEdit_SelectedIndexChanged);
                    treeBasicInfo.SelectedNode = nodeBasicInfoNone;
                    treeBasicInfo.SelectedIndexChanged += new EventHandler(comboEdit_SelectedIndexChanged);
                }


            }
        }


        #endregion

        #region 右键菜单事件

        /// <summary>
        /// 属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemProperty_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog's UpdateSheet event goes to SetPropery, and the using block disposes
                // the dialog once it closes. Exceptions are shown as a warning instead of
                // propagating.
                FilePropertyForm frm = new FilePropertyForm();
                frm.UpdateSheet += new NewSheetHandler(SetPropery);
                using (frm) frm.ShowDialog();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }


        }

        /// <summary>
        /// 修改属性MODEL数据
        /// </summary>
        /// <param name="e"></param>
        private void SetPropery(NewSheetEvenArgs e)
        {
            // SetProjectDal(true) is called before the ProjectBll writes in both SetPropery and
            // form_RenameSheet.
            ProjectBll.SetProjectDal(true);
            var tx_ProjectFile = e.ProjectFile;
            // The second entry of SheetsName becomes the comment, and the modify date changes only
            // when the dialog reports IsModify. The saved model replaces the selected tree node's
            // Tag, so a node must be selected.
            tx_ProjectFile.Comment = e.SheetsName[1];
            if (e.IsModify) tx_ProjectFile.ModifyDate = DateTime.Now;
            ProjectBll.Update(tx_ProjectFile);
            treeProjectFiles.SelectedNode.Tag = tx_ProjectFile;
        }

        /// <summary>
        /// 新建空白表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void newMenuItemBlank_Click(object sender, EventArgs e)
        {
            // When NoProjectFileSelected is true, the command only shows a warning and does
            // nothing else.
            if (NoProjectFileSelected())
            {
                TBMessage.Waring("已打开的价格文件是取费费率标准表格，不能再新建和粘贴！");
                return;
            }
            // getAllData runs on the selected node before CurrentState is read.
            if (treeProjectFiles.SelectedNode != null) getAllData(treeProjectFiles.SelectedNode);
            if (CurrentState.GetCurrentSheetModel() != null)
            {
                BELMETRO.Model.TX_ProjectFile tx_ProjectFile = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
                if(tx_ProjectFile==null) return;
                // The dialog receives a clone of the current model, and its AddNewSheet event goes
                // to form_AddNewBlankSheet.
                BELMETRO.Model.TX_ProjectFile tx_ProjectSheet = (BELMETRO.Model.TX_ProjectFile)tx_ProjectFile.Clone();
                NewSheetFile form = new NewSheetFile(tx_ProjectSheet);
                form.AddNewSheet += new NewSheetHandler(form_AddNewBlankSheet);
                using (form) form.ShowDialog();
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemRename_Click(object sender, EventArgs e)
        {
            if (treeProjectFiles.SelectedNode != null) getAllData(treeProjectFiles.SelectedNode);
            if (CurrentState.GetCurrentSheetModel() != null)
            {
                BELMETRO.Model.TX_ProjectFile tx_ProjectFile = CurrentState.GetCurrentSheetModel() as BELMETRO.Model.TX_ProjectFile;
                // Unlike the new-sheet path, RenameForm receives the current model itself, and its
                // RenameSheet event goes to form_RenameSheet.
                RenameForm form = new RenameForm(tx_ProjectFile);
                form.RenameSheet += new NewSheetHandler(form_RenameSheet);
                using (form) form.ShowDialog();
            }
        }

        /// <summary>
        /// 重命名事件
        /// </summary>
        /// <param name="e"></param>
        public void form_RenameSheet(NewSheetEvenArgs e)
        {
            ProjectBll.SetProjectDal(true);
            BELMETRO.Model.TX_ProjectFile tx_ProjectFile = e.ProjectFile;
            // The linked (LinkGuid) and attached (AttachGuid) files are loaded before the rename
            // so their names can be updated afterwards.
            BELMETRO.Model.TX_ProjectFile tx_ProjectFile_BaseAtch = ProjectBll.GetModelByGuidAndProject(tx_ProjectFile.LinkGuid, tx_ProjectFile.ProjectId);
            BELMETRO.Model.TX_ProjectFile tx_ProjectFile_Atch = ProjectBll.GetModelByGuidAndProject(tx_ProjectFile.AttachGuid, tx_ProjectFile.ProjectId);
            tx_ProjectFile.Name = e.SheetsName[0];
            // A file whose ParentId is "0" or empty is the top of its project, so the first
            // project record with its ProjectGuidId is renamed too.
            if (tx_ProjectFile.ParentId == "0" || tx_ProjectFile.ParentId == "")
            {
                var tx_project = DetailBll.GetModelList(" ProjectGuidId = '" + tx_ProjectFile.ProjectId + "'");
                if (tx_project.Count > 0)
                {
                    tx_project[0].ProjectName = e.SheetsName[0];
                    DetailBll.Update(tx_project[0]);
                }
            }
            tx_ProjectFile.ModifyDate = DateTime.Now;
            ProjectBll.Update(tx_ProjectFile);
            treeProjectFiles.SelectedNode.Tag = tx_ProjectFile;
            treeProjectFiles.SelectedNode.Text = tx_ProjectFile.Name;
            // Linked files go through UpdateOrInsert and attached files through
            // UpdateOrInsertBase, each with the renamed file.
            if (tx_ProjectFile_BaseAtch != null)
                UpdateOrInsert(tx_ProjectFile_BaseAtch,tx_ProjectFile);
            if (tx_ProjectFile_Atch != null)
                UpdateOrInsertBase(tx_ProjectFile_Atch, tx_ProjectFile);
        }

        /// <summary>
        /// 修改定额名称
        /// </summary>
        private void UpdateOrInsertBase(BELMETRO.Model.TX_ProjectFile tx_ProjectFile_Atch, BELMETRO.Model.TX_ProjectFile tx_ProjectFile)
        {
            // The attachment is named after the file name plus InsideName plus "-附件". When it has
            // no tree node, the method returns before saving, so the new name stays only on the
            // in-memory model.
            tx_ProjectFile_Atch.Name = tx_ProjectFile.Name + tx_ProjectFile.InsideName + "-附件";
            TreeNode[] nodes = treeProjectFiles.Nodes.Find(tx_ProjectFile_Atch.Guid, true);
            if (nodes.Length == 0)//没树节点时
                return;
            TreeNode node = nodes[0];
            node.Text = tx_ProjectFile_Atch.Name;
            //更新数据库
            ProjectBll.Update(tx_ProjectFile_Atch);
            // sheetnameNow is the text of the selected node's parent, so that parent must exist.
            string sheetnameNow = treeProjectFiles.SelectedNode.Parent.Text;
            BELMETRO.Model.TX_ProjectFileContent model =
                projectContentBll.GetModel(tx_ProjectFile_Atch.Guid, tx_ProjectFile_Atch.ProjectId);
            // _maxorder stays 0 when the attachment cannot be reloaded for the current project, so
            // the written order becomes "001".
            BELMETRO.Model.TX_ProjectFile tx_ProjectFile_BaseInfo = ProjectBll.GetModelByGuidAndProject(tx_ProjectFile_Atch.Guid, CurrentState.GetCurrentProject().ProjectGuidId);
            int _maxorder = 0;
            if (tx_ProjectFile_BaseInfo != null)
                _maxorder = ProjectBll.GetMaxOrderByProjectFile(tx_ProjectFile_BaseInfo.Guid, tx_ProjectFile_BaseInfo.ProjectId);
            // The attachment's stored content is loaded into the off-screen axCellBuffer. The note
            // of cell (0,0) on sheet 0 holds XML whose "axis" nodes map a value name to a cell
            // label in their id attribute, and a repeated value keeps its first id.
            axCellBuffer.ReadFromBuffer(model.Content);
            string cellbasenote = axCellBuffer.GetCellNote(0, 0, 0);
            XmlNodeList nodeList = BELMETRO.Common.XmlHelper.GetNodeList(cellbasenote, "axis");
            Dictionary<string, string> currentBaseMessageAllCellPosition = new Dictionary<string, string>();
            foreach (XmlNode xmlNode in nodeList)
            {
                if (xmlNode.Attributes != null && !currentBaseMessageAllCellPosition.ContainsKey(xmlNode.Attributes["value"].Value))
                {
                    currentBaseMessageAllCellPosition.Add(xmlNode.Attributes["value"].Value, xmlNode.Attributes["id"].Value);
                }
            }

            int row = 0;
            int col = 0;
            int sheet = 0;
            string sheetBaseCode = null;
            // Four value names locate the header cells to rewrite; a name that is absent leaves
            // its label null.
            currentBaseMessageAllCellPosition.TryGetValue("SheetBaseCode", out  sheetBaseCode);
            string sheetNameCode = null;
            currentBaseMessageAllCellPosition.TryGetValue("SheetNameCode", out  sheetNameCode);

            string sheetSubjectName = null;
            currentBaseMessageAllCellPosition.TryGetValue("SheetSubjectName", out  sheetSubjectName);

            string sheetUnitName = null;
            currentBaseMessageAllCellPosition.TryGetValue("SheetUnitName", out sheetUnitName);

            // row, col and sheet are reused: each LabelToCellEx call overwrites them with the
            // target cell before S writes its text.
            axCellBuffer.LabelToCellEx(sheetBaseCode, ref sheet, ref col, ref row);
            axCellBuffer.S(col, row, sheet, tx_ProjectFile.Name + tx_ProjectFile.InsideName);
            //子单位工程名称
            axCellBuffer.LabelToCellEx(sheetNameCode, ref sheet, ref col, ref row);
            axCellBuffer.S(col, row, sheet, sheetnameNow);
            //子目名称
            axCellBuffer.LabelToCellEx(sheetSubjectName, ref sheet, ref col, ref row);
            axCellBuffer.S(col, row, sheet, tx_ProjectFile.InsideName);

            axCellBuffer.LabelToCellEx(sheetUnitName, ref sheet, ref col, ref row);
            // The order is the current maximum plus one, padded to three digits, e.g. 6 becomes
            // "007".
            axCellBuffer.S(col, row, sheet, (_maxorder + 1).ToString("000"));
            // The saved cell contents for the attachment are written after the header cells, so
            // they win where positions overlap.
            List<BELMETRO.Model.TX_CellPosition> listing = ProjectDetailBll.GetCellPositionList(tx_ProjectFile_Atch.Guid,
                                                                                            CurrentState.GetCurrentProject().ProjectGuidId);
            if (listing.Count > 0)
                for (int i = 0; i < listing.Count; i++)//遍历集合
                {
                    axCellBuffer.LabelToCellEx(listing[i].Position, ref sheet, ref col, ref row);
                    axCellBuffer.S(col, row, sheet, listing[i].Content);
                }

            // The buffer is serialized back into a byte array and saved as the attachment's
            // content.
            object obj = null;
            axCellBuffer.SaveToBuffer(ref obj);
            model.Content = obj as byte[];
            projectContentBll.Update(model);

        }

        #endregion

    }
}
