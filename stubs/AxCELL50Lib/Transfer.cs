// Stand-in for the Cell spreadsheet control: CSV, Excel (through NPOI) and HTML import/export, and simple formulas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace AxCELL50Lib;

public partial class AxCell
{
    public bool ImportCSVFile(string file, int sheet)
    {
        var sh = Sh(sheet);
        if (sh == null || !File.Exists(file)) return false;
        var bytes = File.ReadAllBytes(file);
        string text;
        try { text = new UTF8Encoding(false, true).GetString(bytes).TrimStart('\uFEFF'); }
        catch (ArgumentException) { text = Encoding.GetEncoding(936).GetString(bytes); }
        var rows = Csv(text);
        sh.Cells.Clear();
        sh.Merges.Clear();
        sh.Rows = Math.Max(2, rows.Count + 1);
        sh.Cols = Math.Max(2, rows.Select(r => r.Count).DefaultIfEmpty(0).Max() + 1);
        for (int r = 0; r < rows.Count; r++)
            for (int c = 0; c < rows[r].Count; c++)
                if (rows[r][c] != "") sh.Make(c + 1, r + 1).S[Cell.Text] = rows[r][c];
        Changed();
        return true;
    }

    static List<List<string>> Csv(string text)
    {
        var rows = new List<List<string>> { new List<string>() };
        var f = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch != '"') f.Append(ch);
                else if (i + 1 < text.Length && text[i + 1] == '"') f.Append(text[++i]);
                else quoted = false;
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',') { rows[rows.Count - 1].Add(f.ToString()); f.Clear(); }
            else if (ch == '\n') { rows[rows.Count - 1].Add(f.ToString()); f.Clear(); rows.Add(new List<string>()); }
            else if (ch != '\r') f.Append(ch);
        }
        rows[rows.Count - 1].Add(f.ToString());
        if (rows.Count > 1 && rows[rows.Count - 1].Count == 1 && rows[rows.Count - 1][0] == "") rows.RemoveAt(rows.Count - 1);
        return rows;
    }

    public void ExportCSVFile(string file, int flags)
    {
        var sh = Cur;
        var sb = new StringBuilder();
        for (int r = 1; r < sh.Rows; r++)
            sb.Append(string.Join(",", Enumerable.Range(1, sh.Cols - 1).Select(c =>
            {
                string t = Display(sh.Get(c, r));
                return t.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + t.Replace("\"", "\"\"") + "\"" : t;
            }))).Append("\r\n");
        File.WriteAllText(file, sb.ToString(), new UTF8Encoding(true));
    }

    public int ImportExcelFile(string file)
    {
        try
        {
            using (var fs = File.OpenRead(file)) Open(Excel.Read(fs));
            modified = true;
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public void ExportExcelFile(string file)
    {
        EndEdit(true);
        using (var fs = File.Create(file)) Excel.Write(book, fs, file.EndsWith(".xls", StringComparison.OrdinalIgnoreCase));
    }

    public void ExportHtmlFile(string file)
    {
        var sh = Cur;
        var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(sh.Label) + "</title></head><body>\r\n<table border=\"1\" cellspacing=\"0\">\r\n");
        for (int r = 1; r < sh.Rows; r++)
        {
            if (sh.RowHide.ContainsKey(r)) continue;
            sb.Append("<tr style=\"height:" + sh.Height(r) + "px\">");
            for (int c = 1; c < sh.Cols; c++)
            {
                var m = sh.MergeAt(c, r);
                if (sh.ColHide.ContainsKey(c) || m != null && (m[0] != c || m[1] != r)) continue;
                var x = sh.Get(c, r);
                sb.Append("<td");
                if (m != null) sb.Append(" colspan=\"" + (m[2] - m[0] + 1) + "\" rowspan=\"" + (m[3] - m[1] + 1) + "\"");
                sb.Append(" style=\"width:" + sh.Width(c) + "px");
                if (x.I[Cell.Back] >= 0) sb.Append(";background:" + Hex(x.I[Cell.Back]));
                if (x.I[Cell.Fore] >= 0) sb.Append(";color:" + Hex(x.I[Cell.Fore]));
                sb.Append("\">" + WebUtility.HtmlEncode(Display(x)).Replace("\n", "<br>") + "</td>");
            }
            sb.Append("</tr>\r\n");
        }
        File.WriteAllText(file, sb.Append("</table></body></html>\r\n").ToString(), new UTF8Encoding(false));
    }

    static string Hex(int rgb) => "#" + (rgb & 0xFF).ToString("x2") + (rgb >> 8 & 0xFF).ToString("x2") + (rgb >> 16 & 0xFF).ToString("x2");
}

internal static class Excel
{
    public static Book Read(Stream s)
    {
        var wb = WorkbookFactory.Create(s);
        var fmt = new DataFormatter(CultureInfo.InvariantCulture);
        var book = new Book();
        for (int i = 0; i < wb.NumberOfSheets; i++)
        {
            var xs = wb.GetSheetAt(i);
            var sh = new Sheet { Label = xs.SheetName, Rows = Math.Max(2, xs.LastRowNum + 2), Cols = 2 };
            for (int r = 0; r <= xs.LastRowNum; r++)
            {
                var row = xs.GetRow(r);
                if (row == null) continue;
                if (row.Height != xs.DefaultRowHeight) sh.RowH[r + 1] = (int)(row.HeightInPoints * 96 / 72);
                foreach (var xc in row.Cells)
                {
                    var c = sh.Make(xc.ColumnIndex + 1, r + 1);
                    var type = xc.CellType == CellType.Formula ? xc.CachedFormulaResultType : xc.CellType;
                    c.S[Cell.Text] = type == CellType.Numeric && !DateUtil.IsCellDateFormatted(xc)
                        ? xc.NumericCellValue.ToString(CultureInfo.InvariantCulture) : fmt.FormatCellValue(xc);
                    if (xc.CellType == CellType.Formula) c.S[Cell.Formula] = "=" + xc.CellFormula;
                    if (type == CellType.Numeric && DateUtil.IsCellDateFormatted(xc)) c.I[Cell.Date] = 1;
                    sh.Cols = Math.Max(sh.Cols, xc.ColumnIndex + 2);
                }
            }
            for (int c = 1; c < sh.Cols; c++) sh.ColW[c] = (int)(xs.GetColumnWidth(c - 1) / 256.0 * 7 + 5);
            for (int m = 0; m < xs.NumMergedRegions; m++)
            {
                var a = xs.GetMergedRegion(m);
                sh.Merges.Add(new[] { a.FirstColumn + 1, a.FirstRow + 1, a.LastColumn + 1, a.LastRow + 1 });
            }
            book.Sheets.Add(sh);
        }
        if (book.Sheets.Count == 0) book.Sheets.Add(new Sheet { Label = "Sheet1" });
        return book;
    }

    public static void Write(Book book, Stream s, bool xls)
    {
        IWorkbook wb = xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
        var names = new HashSet<string>();
        foreach (var sh in book.Sheets)
        {
            string name = WorkbookUtil.CreateSafeSheetName(sh.Label == "" ? "Sheet" : sh.Label);
            for (int k = 2; !names.Add(name); k++) name = WorkbookUtil.CreateSafeSheetName(sh.Label + k);
            var xs = wb.CreateSheet(name);
            foreach (var kv in sh.Cells.Where(kv => Sheet.KeyRow(kv.Key) > 0 && Sheet.KeyCol(kv.Key) > 0))
            {
                int r = Sheet.KeyRow(kv.Key) - 1, c = Sheet.KeyCol(kv.Key) - 1;
                string t = kv.Value.S[Cell.Text];
                if (t == "") continue;
                var xc = (xs.GetRow(r) ?? xs.CreateRow(r)).CreateCell(c);
                if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) xc.SetCellValue(v);
                else xc.SetCellValue(t);
            }
            for (int c = 1; c < sh.Cols; c++) xs.SetColumnWidth(c - 1, Math.Min(255 * 256, (int)((sh.Width(c) - 5) / 7.0 * 256)));
            foreach (var m in sh.Merges.Where(m => m[0] > 0 && m[1] > 0))
                xs.AddMergedRegion(new CellRangeAddress(m[1] - 1, m[3] - 1, m[0] - 1, m[2] - 1));
        }
        wb.Write(s, true);
    }
}

// Evaluates numbers, cells, ranges (summed), + - * /, brackets and SUM(...); null when it cannot.
internal static class Formula
{
    public static string Calc(Sheet sh, string formula)
    {
        if (sh == null || string.IsNullOrEmpty(formula)) return null;
        try
        {
            string s = formula.TrimStart('=').Replace(" ", "").ToUpperInvariant();
            int p = 0;
            double v = Sum(sh, s, ref p);
            return p == s.Length ? v.ToString(CultureInfo.InvariantCulture) : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    static double Sum(Sheet sh, string s, ref int p)
    {
        double v = Product(sh, s, ref p);
        while (p < s.Length && (s[p] == '+' || s[p] == '-'))
            v += s[p++] == '+' ? Product(sh, s, ref p) : -Product(sh, s, ref p);
        return v;
    }

    static double Product(Sheet sh, string s, ref int p)
    {
        double v = Atom(sh, s, ref p);
        while (p < s.Length && (s[p] == '*' || s[p] == '/'))
            v = s[p++] == '*' ? v * Atom(sh, s, ref p) : v / Atom(sh, s, ref p);
        return v;
    }

    static double Atom(Sheet sh, string s, ref int p)
    {
        if (s[p] == '-') { p++; return -Atom(sh, s, ref p); }
        if (s[p] == '(') { p++; double v = Sum(sh, s, ref p); p++; return v; }
        if (string.CompareOrdinal(s, p, "SUM(", 0, 4) == 0)
        {
            double total = 0;
            for (p += 4; s[p] != ')'; p += s[p] == ',' ? 1 : 0) total += Sum(sh, s, ref p);
            p++;
            return total;
        }
        string tok = Token(s, ref p);
        if (!AxCell.ParseCell(tok, out var c1, out var r1)) return double.Parse(tok, CultureInfo.InvariantCulture);
        if (p >= s.Length || s[p] != ':') return Value(sh, c1, r1);
        p++;
        AxCell.ParseCell(Token(s, ref p), out var c2, out var r2);
        double sum = 0;
        for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
            for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++) sum += Value(sh, c, r);
        return sum;
    }

    static string Token(string s, ref int p)
    {
        int e = p;
        while (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '.' || s[e] == '$')) e++;
        string tok = s.Substring(p, e - p);
        p = e;
        return tok;
    }

    static double Value(Sheet sh, int col, int row)
    {
        return double.TryParse(sh.Get(col, row).S[Cell.Text], NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
    }
}
