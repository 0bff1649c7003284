// Stand-in for the Cell spreadsheet control (AxCELL50Lib.AxCell): its methods over an in-memory workbook.
// Cells are addressed (col, row, sheet), 0-based; row 0 and col 0 are the headers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxCELL50Lib;

public partial class AxCell : Control, ISupportInitialize
{
    Book book = Book.Blank();
    int curCol = 1, curRow = 1, selC1 = 1, selR1 = 1, selC2 = 1, selR2 = 1, iterC, iterR, selFloat = -1;
    bool modified, undoOn = true, showBreaks;
    readonly List<int> palette = new List<int>();
    readonly List<string> fonts = new List<string> { "宋体" };
    readonly List<byte[]> undo = new List<byte[]>(), redo = new List<byte[]>();
    Cell[,] clip;
    string clipText;

    public AxHost.State OcxState { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
    public int Login(string user, string serial, string key) => 1;
    public void LocalizeControl(int lcid) { }

    Sheet Sh(int s) => s >= 0 && s < book.Sheets.Count ? book.Sheets[s] : null;
    Sheet Cur => book.Sheets[book.Current];
    Cell Get(int c, int r, int s) => Sh(s)?.Get(c, r) ?? Cell.Empty;

    void Set(int c, int r, int s, Action<Cell> f)
    {
        var sh = Sh(s);
        if (sh == null || c < 0 || r < 0) return;
        f(sh.Make(c, r));
        sh.Rows = Math.Max(sh.Rows, r + 1);
        sh.Cols = Math.Max(sh.Cols, c + 1);
        Changed();
    }

    void SetI(int c, int r, int s, int i, int v) => Set(c, r, s, x => x.I[i] = v);
    void SetS(int c, int r, int s, int i, string v) => Set(c, r, s, x => x.S[i] = v ?? "");

    void Changed()
    {
        modified = true;
        Invalidate();
    }

    // ---- sheets ----
    public int GetTotalSheets() => book.Sheets.Count;
    public int GetCurSheet() => book.Current;

    public void SetCurSheet(int sheet)
    {
        if (Sh(sheet) == null) return;
        EndEdit(true);
        book.Current = sheet;
        Select(curCol, curRow, curCol, curRow);
        Invalidate();
    }

    public string GetSheetLabel(int sheet) => Sh(sheet)?.Label ?? "";
    public void SetSheetLabel(int sheet, string label) { if (Sh(sheet) != null) { Sh(sheet).Label = label ?? ""; Changed(); } }
    public int GetSheetIndex(string label) => book.Sheets.FindIndex(s => s.Label == label);

    string NewLabel()
    {
        int k = 1;
        while (GetSheetIndex("Sheet" + k) >= 0) k++;
        return "Sheet" + k;
    }

    void AddSheets(int at, IEnumerable<Sheet> sheets)
    {
        at = Math.Max(0, Math.Min(at, book.Sheets.Count));
        foreach (var s in sheets)
        {
            if (s.Label == "" || GetSheetIndex(s.Label) >= 0) s.Label = NewLabel();
            book.Sheets.Insert(at++, s);
        }
        Changed();
    }

    public void InsertSheet(int at, int count)
    {
        for (int i = 0; i < count; i++) AddSheets(at + i, new[] { new Sheet { Label = NewLabel() } });
    }

    public void DeleteSheet(int first, int count)
    {
        for (int i = 0; i < count && book.Sheets.Count > 1 && Sh(first) != null; i++) book.Sheets.RemoveAt(first);
        book.Current = Math.Min(book.Current, book.Sheets.Count - 1);
        Changed();
    }

    public void CopySheet(int dest, int src)
    {
        if (Sh(dest) == null || Sh(src) == null || dest == src) return;
        var copy = Book.Read(book.Write(Sh(src))).Sheets[0];
        copy.Label = Sh(dest).Label;
        book.Sheets[dest] = copy;
        Changed();
    }

    IEnumerable<Sheet> SheetsOf(string file, int start, int count)
    {
        var src = LoadBook(File.ReadAllBytes(file));
        return src.Sheets.Skip(start).Take(count).Select(s => book.Adopt(src, s)).ToList();
    }

    public void AppendSheetFromFile(string file, int start, int count) => AddSheets(book.Sheets.Count, SheetsOf(file, start, count));
    /// <summary>
    /// The password argument is ignored here, and the file is loaded whether or not it is
    /// protected, whereas the Cell control uses it to open a password-protected source file.
    /// </summary>
    public void InsertSheetFromFileEx(string file, string password, int start, int count, int at) => AddSheets(at, SheetsOf(file, start, count));

    public int GetRows(int sheet) => Sh(sheet)?.Rows ?? 0;
    public int GetCols(int sheet) => Sh(sheet)?.Cols ?? 0;
    public void SetRows(int rows, int sheet) => Reshape(sheet, rows, GetCols(sheet));
    public void SetCols(int cols, int sheet) => Reshape(sheet, GetRows(sheet), cols);

    void Reshape(int sheet, int rows, int cols)
    {
        var sh = Sh(sheet);
        if (sh == null || rows < 1 || cols < 1) return;
        if (rows < sh.Rows) sh.Shift(true, rows, rows - sh.Rows);
        if (cols < sh.Cols) sh.Shift(false, cols, cols - sh.Cols);
        sh.Rows = rows;
        sh.Cols = cols;
        Select(selC1, selR1, selC2, selR2);
        Changed();
    }

    public int IsSheetProtect(int sheet) => Sh(sheet)?.Protected == true ? 1 : 0;
    public void ProtectSheet(int sheet, string password) { if (Sh(sheet) != null) { Sh(sheet).Protected = true; Sh(sheet).Password = password ?? ""; Changed(); } }

    public int UnProtectSheet(int sheet, string password)
    {
        var sh = Sh(sheet);
        if (sh == null || sh.Protected && sh.Password != (password ?? "")) return 0;
        sh.Protected = false;
        Changed();
        return 1;
    }

    // ---- cell contents ----
    public void S(int col, int row, int sheet, string text) { Set(col, row, sheet, c => { c.S[Cell.Text] = text ?? ""; c.S[Cell.Formula] = ""; }); }
    public void SetCellString(int col, int row, int sheet, string text) => S(col, row, sheet, text);
    public void SetCellDouble(int col, int row, int sheet, double value) => S(col, row, sheet, value.ToString(CultureInfo.InvariantCulture));
    public string GetCellString(int col, int row, int sheet) => Get(col, row, sheet).S[Cell.Text];
    public string GetCellString2(int col, int row, int sheet) => Display(Get(col, row, sheet));

    public void InsertString(int col, int row, string text)
    {
        if (editor != null && editor.Visible && edCol == col && edRow == row) { editor.SelectedText = text; return; }
        PushUndo();
        S(col, row, book.Current, GetCellString(col, row, book.Current) + text);
    }

    public void SetFormula(int col, int row, int sheet, string formula)
    {
        var sh = Sh(sheet);
        Set(col, row, sheet, c => { c.S[Cell.Formula] = formula ?? ""; c.S[Cell.Text] = Formula.Calc(sh, formula) ?? ""; });
    }

    public void CalculateAll()
    {
        for (int pass = 0; pass < 2; pass++)
            foreach (var sh in book.Sheets)
                foreach (var c in sh.Cells.Values.Where(x => x.S[Cell.Formula] != ""))
                    c.S[Cell.Text] = Formula.Calc(sh, c.S[Cell.Formula]) ?? c.S[Cell.Text];
        Invalidate();
    }

    internal static string Display(Cell c)
    {
        string t = c.S[Cell.Text];
        if (t == "" || !double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) return t;
        if (c.I[Cell.Num] == 5) return (v * 100).ToString("0.##", CultureInfo.InvariantCulture) + "%";
        if (c.I[Cell.Currency] >= 2 && c.I[Cell.Currency] <= 4) return "¥$€"[c.I[Cell.Currency] - 2] + v.ToString("#,##0.00", CultureInfo.InvariantCulture);
        if (c.I[Cell.Sep] == 2) return v.ToString("#,##0.##########", CultureInfo.InvariantCulture);
        return t;
    }

    public string GetCellNote(int col, int row, int sheet) => Get(col, row, sheet).S[Cell.Note];
    public void SetCellNote(int col, int row, int sheet, string note) => SetS(col, row, sheet, Cell.Note, note);
    public string GetCellTip(int col, int row, int sheet) => Get(col, row, sheet).S[Cell.Tip];
    public void SetCellTip(int col, int row, int sheet, string tip) => SetS(col, row, sheet, Cell.Tip, tip);
    public int GetCellInput(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Input];
    public void SetCellInput(int col, int row, int sheet, int mode) => SetI(col, row, sheet, Cell.Input, mode);
    public void SetCellEnableEdit(int col, int row, int sheet, int on) => SetI(col, row, sheet, Cell.Edit, on);
    public int GetCellType(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Type];
    public string GetDroplistCellItemString(int col, int row, int sheet) => Get(col, row, sheet).S[Cell.Items];

    public void SetDroplistCell(int col, int row, int sheet, string items, int style)
    {
        // The style argument is ignored in this stub; only the cell type and the item string are
        // stored.
        Set(col, row, sheet, c => { c.I[Cell.Type] = 3; c.S[Cell.Items] = items ?? ""; });
    }

    public int GetCellAlign(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Align];
    public void SetCellAlign(int col, int row, int sheet, int align) => SetI(col, row, sheet, Cell.Align, align);
    public int GetCellFontSize(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Size];
    public void SetCellFontSize(int col, int row, int sheet, int size) => SetI(col, row, sheet, Cell.Size, size);
    public int GetCellFontStyle(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Style];
    public void SetCellFontStyle(int col, int row, int sheet, int style) => SetI(col, row, sheet, Cell.Style, style);
    public int GetCellNumType(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Num];
    public void SetCellNumType(int col, int row, int sheet, int type) => SetI(col, row, sheet, Cell.Num, type);
    public void SetCellCurrency(int col, int row, int sheet, int type) => SetI(col, row, sheet, Cell.Currency, type);
    public int GetCellSeparator(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Sep];
    public void SetCellSeparator(int col, int row, int sheet, int sep) => SetI(col, row, sheet, Cell.Sep, sep);
    public int GetCellTextStyle(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.TextStyle];
    public void SetCellTextStyle(int col, int row, int sheet, int style) => SetI(col, row, sheet, Cell.TextStyle, style);
    public int GetCellDateStyle(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Date];

    public int GetCellFont(int col, int row, int sheet)
    {
        string name = Get(col, row, sheet).S[Cell.Font];
        return FindFontIndex(name == "" ? fonts[0] : name, 1);
    }

    public void SetCellFont(int col, int row, int sheet, int font) => SetS(col, row, sheet, Cell.Font, GetFontName(font));
    public string GetFontName(int index) => index >= 0 && index < fonts.Count ? fonts[index] : "";

    public int FindFontIndex(string name, int add)
    {
        int i = fonts.IndexOf(name);
        if (i < 0 && add != 0 && !string.IsNullOrEmpty(name)) { fonts.Add(name); i = fonts.Count - 1; }
        return i;
    }

    public int FindColorIndex(int rgb, int add)
    {
        int i = palette.IndexOf(rgb);
        if (i < 0 && add != 0) { palette.Add(rgb); i = palette.Count - 1; }
        return i;
    }

    int Rgb(int index) => index >= 0 && index < palette.Count ? palette[index] : -1;
    public void SetCellBackColor(int col, int row, int sheet, int color) => SetI(col, row, sheet, Cell.Back, Rgb(color));
    public void SetCellTextColor(int col, int row, int sheet, int color) => SetI(col, row, sheet, Cell.Fore, Rgb(color));

    // ---- images ----
    public int AddImage(string path)
    {
        try
        {
            var bytes = File.ReadAllBytes(path);
            using (System.Drawing.Image.FromStream(new MemoryStream(bytes))) { }
            book.Images.Add(bytes);
            return book.Images.Count - 1;
        }
        catch (Exception)
        {
            return -1;
        }
    }

    /// <summary>
    /// halign and valign are ignored here, so no image alignment is kept for the cell.
    /// </summary>
    public void SetCellImage(int col, int row, int sheet, int image, int style, int halign, int valign)
    {
        Set(col, row, sheet, c => { c.I[Cell.Image] = image; c.I[Cell.ImageStyle] = style; });
    }

    public int GetCellImageIndex(int col, int row, int sheet) => Get(col, row, sheet).I[Cell.Image];

    public void SetCellFloatImage(int col, int row, int sheet, string name, int image)
    {
        Sh(sheet)?.Floats.Add(new FloatImage { Col = col, Row = row, Name = name ?? "", Image = image });
        Changed();
    }

    public int GetSelectedFloatImage(int sheet) => sheet == book.Current ? selFloat : -1;

    public void DeleteFloatImage(int sheet, int index)
    {
        var sh = Sh(sheet);
        if (sh == null || index < 0 || index >= sh.Floats.Count) return;
        sh.Floats.RemoveAt(index);
        selFloat = -1;
        Changed();
    }

    // ---- borders and merges (current sheet) ----
    public void DrawGridLine(int c1, int r1, int c2, int r2, int side, int style, int color) => Border(c1, r1, c2, r2, side, Math.Max(1, Math.Min(style, 255)));
    public void ClearGridLine(int c1, int r1, int c2, int r2, int side) => Border(c1, r1, c2, r2, side, 0);

    // side: 0 top, 1 bottom, 2 left, 3 right, 4 top and bottom, 5 left and right, 6 outline, 7 every line.
    void Border(int c1, int r1, int c2, int r2, int side, int style)
    {
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        for (int r = r1; r <= r2; r++)
            for (int c = c1; c <= c2; c++)
            {
                var edges = new[]
                {
                    side == 7 || c == c1 && (side == 2 || side == 5 || side == 6),
                    side == 7 || r == r1 && (side == 0 || side == 4 || side == 6),
                    side == 7 || c == c2 && (side == 3 || side == 5 || side == 6),
                    side == 7 || r == r2 && (side == 1 || side == 4 || side == 6)
                };
                for (int e = 0; e < 4; e++)
                    if (edges[e])
                        Set(c, r, book.Current, x => x.I[Cell.Border] = x.I[Cell.Border] & ~(0xFF << (8 * e)) | style << (8 * e));
            }
    }

    static void Order(ref int a, ref int b) { if (a > b) { int t = a; a = b; b = t; } }

    public void MergeCells(int c1, int r1, int c2, int r2)
    {
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        PushUndo();
        UnmergeCells(c1, r1, c2, r2);
        if (c1 != c2 || r1 != r2) Cur.Merges.Add(new[] { c1, r1, c2, r2 });
        Changed();
    }

    public void UnmergeCells(int c1, int r1, int c2, int r2)
    {
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        Cur.Merges.RemoveAll(m => m[0] <= c2 && m[2] >= c1 && m[1] <= r2 && m[3] >= r1);
        Changed();
    }

    public int GetMergeRange(int col, int row, ref int c1, ref int r1, ref int c2, ref int r2)
    {
        var m = Cur.MergeAt(col, row) ?? new[] { col, row, col, row };
        c1 = m[0]; r1 = m[1]; c2 = m[2]; r2 = m[3];
        return Cur.MergeAt(col, row) == null ? 0 : 1;
    }

    // ---- selection ----
    public void GetSelectRange(ref int c1, ref int r1, ref int c2, ref int r2) { c1 = selC1; r1 = selR1; c2 = selC2; r2 = selR2; }
    public int GetCurrentCol() => curCol;
    public int GetCurrentRow() => curRow;
    public void GetFirstSelectedCell(ref int col, ref int row) { col = iterC = selC1; row = iterR = selR1; }

    public int GetNextSelectedCell(ref int col, ref int row)
    {
        if (++iterC > selC2) { iterC = selC1; iterR++; }
        if (iterR > selR2) return 1;
        col = iterC;
        row = iterR;
        return 0;
    }

    public void MoveToCell(int col, int row)
    {
        EndEdit(true);
        Select(col, row, col, row);
        ShowCell(curCol, curRow);
    }

    void Select(int c1, int r1, int c2, int r2, int cc = -1, int cr = -1)
    {
        var sh = Cur;
        Func<int, int, int> clamp = (v, n) => Math.Max(0, Math.Min(v, n - 1));
        c1 = clamp(c1, sh.Cols); c2 = clamp(c2, sh.Cols); r1 = clamp(r1, sh.Rows); r2 = clamp(r2, sh.Rows);
        curCol = cc < 0 ? c1 : clamp(cc, sh.Cols);
        curRow = cr < 0 ? r1 : clamp(cr, sh.Rows);
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        for (bool grown = true; grown;)
        {
            grown = false;
            foreach (var m in sh.Merges.Where(m => m[0] <= c2 && m[2] >= c1 && m[1] <= r2 && m[3] >= r1))
                if (m[0] < c1 || m[1] < r1 || m[2] > c2 || m[3] > r2)
                {
                    c1 = Math.Min(c1, m[0]); r1 = Math.Min(r1, m[1]); c2 = Math.Max(c2, m[2]); r2 = Math.Max(r2, m[3]);
                    grown = true;
                }
        }
        selC1 = c1; selR1 = r1; selC2 = c2; selR2 = r2;
        Invalidate();
    }

    // ---- sizes, hiding, page breaks, view ----
    static int ToPx(int unit, int v) => unit == 0 ? (int)Math.Round(v * 96 / 254.0) : v;
    static int FromPx(int unit, int v) => unit == 0 ? (int)Math.Round(v * 254 / 96.0) : v;
    public int GetColWidth(int unit, int col, int sheet) => Sh(sheet) == null ? 0 : FromPx(unit, Sh(sheet).Width(col));
    public int GetRowHeight(int unit, int row, int sheet) => Sh(sheet) == null ? 0 : FromPx(unit, Sh(sheet).Height(row));
    public void SetColWidth(int unit, int width, int col, int sheet) { if (Sh(sheet) != null) { Sh(sheet).ColW[col] = Math.Max(0, ToPx(unit, width)); Changed(); } }
    public void SetRowHeight(int unit, int height, int row, int sheet) { if (Sh(sheet) != null) { Sh(sheet).RowH[row] = Math.Max(0, ToPx(unit, height)); Changed(); } }

    void Flag(Dictionary<int, int> d, int a, int b, bool on)
    {
        Order(ref a, ref b);
        for (int i = a; i <= b; i++)
            if (on) d[i] = 1; else d.Remove(i);
        Changed();
    }

    public void SetColHidden(int c1, int c2) => Flag(Cur.ColHide, c1, c2, true);
    public void SetColUnhidden(int c1, int c2) => Flag(Cur.ColHide, c1, c2, false);
    public void SetRowHidden(int r1, int r2) => Flag(Cur.RowHide, r1, r2, true);
    public void SetRowUnhidden(int r1, int r2) => Flag(Cur.RowHide, r1, r2, false);
    public int IsColPageBreak(int col) => Cur.ColBreak.ContainsKey(col) ? 1 : 0;
    public int IsRowPageBreak(int row) => Cur.RowBreak.ContainsKey(row) ? 1 : 0;
    public void SetColPageBreak(int col, int on) => Flag(Cur.ColBreak, col, col, on != 0);
    public void SetRowPageBreak(int row, int on) => Flag(Cur.RowBreak, row, row, on != 0);
    public void ShowPageBreak(int on) { showBreaks = on != 0; Invalidate(); }
    public void SetFixedCol(int on, int last) { Cur.FixedCol = on != 0 ? last : -1; Changed(); }
    public void SetFixedRow(int on, int last) { Cur.FixedRow = on != 0 ? last : -1; Changed(); }
    public double GetScreenScale(int sheet) => Sh(sheet)?.Zoom ?? 1;
    public void SetScreenScale(int sheet, double scale) { if (Sh(sheet) != null) { Sh(sheet).Zoom = Math.Max(0.1, Math.Min(scale, 5)); Invalidate(); } }
    public void ShowGridLine(int on, int sheet) { if (Sh(sheet) != null) { Sh(sheet).Grid = on != 0; Changed(); } }

    public void InsertRow(int row, int count, int sheet) => Shift(sheet, true, row, count);
    public void DeleteRow(int row, int count, int sheet) => Shift(sheet, true, row, -count);
    public void InsertCol(int col, int count, int sheet) => Shift(sheet, false, col, count);
    public void DeleteCol(int col, int count, int sheet) => Shift(sheet, false, col, -count);

    void Shift(int sheet, bool byRow, int at, int n)
    {
        if (Sh(sheet) == null || n == 0 || at < 0) return;
        PushUndo();
        Sh(sheet).Shift(byRow, at, n);
        Select(selC1, selR1, selC2, selR2);
        Changed();
    }

    // ---- labels: "A1", "A1:B2"; sheet-qualified "label|A1", "label|A1:B2"; also "sheet|col|row" ----
    static string ColName(int col)
    {
        string s = "";
        for (; col > 0; col = (col - 1) / 26) s = (char)('A' + (col - 1) % 26) + s;
        return s;
    }

    public string CellToLabel(int col, int row) => ColName(col) + row;
    public string CellToLabelEx(int sheet, int col, int row) => GetSheetLabel(sheet) + "|" + CellToLabel(col, row);
    public string AreaToLabel(int c1, int r1, int c2, int r2) => CellToLabel(c1, r1) + ":" + CellToLabel(c2, r2);
    public string AreaToLabelEx(int sheet, int c1, int r1, int c2, int r2) => GetSheetLabel(sheet) + "|" + AreaToLabel(c1, r1, c2, r2);

    internal static bool ParseCell(string t, out int col, out int row)
    {
        col = row = 0;
        var m = Regex.Match(t ?? "", @"^\s*\$?([A-Za-z]{1,4})\$?(\d{1,7})\s*$");
        if (!m.Success) return false;
        foreach (char ch in m.Groups[1].Value.ToUpperInvariant()) col = col * 26 + ch - 'A' + 1;
        row = int.Parse(m.Groups[2].Value);
        return true;
    }

    bool ParseLabel(string label, out int s, out int c1, out int r1, out int c2, out int r2)
    {
        s = book.Current;
        c1 = r1 = c2 = r2 = 0;
        if (string.IsNullOrWhiteSpace(label)) return false;
        var p = label.Split('|');
        if (p.Length == 3 && int.TryParse(p[0], out s) && int.TryParse(p[1], out c1) && int.TryParse(p[2], out r1))
        {
            c2 = c1; r2 = r1;
            return true;
        }
        string t = label;
        int bar = label.LastIndexOf('|');
        if (bar >= 0)
        {
            string name = label.Substring(0, bar);
            s = GetSheetIndex(name);
            if (s < 0 && !int.TryParse(name, out s)) s = -1;
            t = label.Substring(bar + 1);
        }
        var ends = t.Split(':');
        if (!ParseCell(ends[0], out c1, out r1)) return false;
        if (!ParseCell(ends[ends.Length - 1], out c2, out r2)) { c2 = c1; r2 = r1; }
        return true;
    }

    public void LabelToCell(string label, ref int col, ref int row)
    {
        if (ParseLabel(label, out _, out var c, out var r, out _, out _)) { col = c; row = r; }
    }

    public void LabelToCellEx(string label, ref int sheet, ref int col, ref int row)
    {
        if (ParseLabel(label, out var s, out var c, out var r, out _, out _)) { sheet = s; col = c; row = r; }
    }

    public void LabelToArea(string label, ref int c1, ref int r1, ref int c2, ref int r2)
    {
        if (ParseLabel(label, out _, out var a, out var b, out var c, out var d)) { c1 = a; r1 = b; c2 = c; r2 = d; }
    }

    public void LabelToAreaEx(string label, ref int sheet, ref int c1, ref int r1, ref int c2, ref int r2)
    {
        if (ParseLabel(label, out var s, out var a, out var b, out var c, out var d)) { sheet = s; c1 = a; r1 = b; c2 = c; r2 = d; }
    }

    // ---- find, sort, fill, clear ----
    // mode bit 1: match case; bit 2: whole cell. Searches the current sheet after the current cell; returns the column or -1.
    public int Find(string text, int a, int b, int c, int mode)
    {
        if (string.IsNullOrEmpty(text)) return -1;
        var cmp = (mode & 1) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        var hits = Cur.Cells.Where(kv => (mode & 2) != 0 ? string.Equals(kv.Value.S[Cell.Text], text, cmp) : kv.Value.S[Cell.Text].IndexOf(text, cmp) >= 0)
            .Select(kv => kv.Key).OrderBy(k => k).ToList();
        if (hits.Count == 0) return -1;
        long here = Sheet.Key(curCol, curRow);
        long hit = hits.FirstOrDefault(k => k > here);
        if (hit <= here) hit = hits[0];
        MoveToCell(Sheet.KeyCol(hit), Sheet.KeyRow(hit));
        return Sheet.KeyCol(hit);
    }

    static int Compare(string x, string y)
    {
        bool nx = double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var dx);
        bool ny = double.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out var dy);
        return nx && ny ? dx.CompareTo(dy) : nx != ny ? (nx ? -1 : 1) : string.Compare(x, y, StringComparison.CurrentCulture);
    }

    // Reorders the rows (byRow false: SortCol) or columns (SortRow) of the range by the key line.
    void Sort(bool cols, int asc, int key, int c1, int r1, int c2, int r2)
    {
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        var sh = Cur;
        PushUndo();
        int from = cols ? c1 : r1, to = cols ? c2 : r2, o1 = cols ? r1 : c1, o2 = cols ? r2 : c2;
        Func<int, int, long> at = (line, i) => cols ? Sheet.Key(line, i) : Sheet.Key(i, line);
        var lines = Enumerable.Range(from, to - from + 1)
            .Select(l => Enumerable.Range(o1, o2 - o1 + 1).Select(i => sh.Cells.TryGetValue(at(l, i), out var x) ? x : null).ToArray()).ToList();
        var order = lines.Select((cells, idx) => new { cells, idx, k = sh.Get(cols ? from + idx : key, cols ? key : from + idx).S[Cell.Text] }).ToList();
        order.Sort((x, y) => { int d = Compare(x.k, y.k) * (asc != 0 ? 1 : -1); return d != 0 ? d : x.idx.CompareTo(y.idx); });
        for (int l = 0; l < order.Count; l++)
            for (int i = 0; i <= o2 - o1; i++)
            {
                long k = at(from + l, o1 + i);
                if (order[l].cells[i] == null) sh.Cells.Remove(k); else sh.Cells[k] = order[l].cells[i];
            }
        Changed();
    }

    public void SortCol(int asc, int keyCol, int c1, int r1, int c2, int r2) => Sort(false, asc, keyCol, c1, r1, c2, r2);
    public void SortRow(int asc, int keyRow, int c1, int r1, int c2, int r2) => Sort(true, asc, keyRow, c1, r1, c2, r2);

    // dir: 1 down, 2 right, 4 up, 8 left (copies the edge line); 16 the first cell into the whole selection;
    // 32 down and 64 right as a series (numbers counting on by one).
    public void Fill(int dir)
    {
        PushUndo();
        var sh = Cur;
        for (int r = selR1; r <= selR2; r++)
            for (int c = selC1; c <= selC2; c++)
            {
                int sc = dir == 2 || dir == 64 ? selC1 : dir == 8 ? selC2 : dir == 16 ? selC1 : c;
                int sr = dir == 1 || dir == 32 ? selR1 : dir == 4 ? selR2 : dir == 16 ? selR1 : r;
                if (sc == c && sr == r) continue;
                var src = sh.Get(sc, sr).Clone();
                if ((dir == 32 || dir == 64) && double.TryParse(src.S[Cell.Text], NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
                    src.S[Cell.Text] = (v + (r - sr) + (c - sc)).ToString(CultureInfo.InvariantCulture);
                sh.Cells[Sheet.Key(c, r)] = src;
            }
        Changed();
    }

    // what: 1 text, 2 formula, 8 format, 16 images, 32 everything.
    public void Clear(int what)
    {
        PushUndo();
        ClearRange(Cur, selC1, selR1, selC2, selR2, what);
        Changed();
    }

    static void ClearRange(Sheet sh, int c1, int r1, int c2, int r2, int what)
    {
        for (int r = r1; r <= r2; r++)
            for (int c = c1; c <= c2; c++)
            {
                if (!sh.Cells.TryGetValue(Sheet.Key(c, r), out var x)) continue;
                if ((what & 32) != 0) { sh.Cells.Remove(Sheet.Key(c, r)); continue; }
                if ((what & 1) != 0) x.S[Cell.Text] = x.S[Cell.Formula] = "";
                if ((what & 2) != 0) x.S[Cell.Formula] = "";
                if ((what & 8) != 0) x.ClearFormat();
                if ((what & 16) != 0) x.I[Cell.Image] = -1;
            }
        if ((what & 48) != 0) sh.Floats.RemoveAll(f => f.Col >= c1 && f.Col <= c2 && f.Row >= r1 && f.Row <= r2);
    }

    // ---- clipboard ----
    public void CopyRange(int c1, int r1, int c2, int r2)
    {
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        clip = new Cell[c2 - c1 + 1, r2 - r1 + 1];
        for (int r = r1; r <= r2; r++)
            for (int c = c1; c <= c2; c++) clip[c - c1, r - r1] = Cur.Get(c, r).Clone();
        clipText = string.Join("\r\n", Enumerable.Range(r1, r2 - r1 + 1)
            .Select(r => string.Join("\t", Enumerable.Range(c1, c2 - c1 + 1).Select(c => Display(Cur.Get(c, r))))));
        try { Clipboard.SetText(clipText == "" ? " " : clipText); } catch (Exception) { }
    }

    public void CutRange(int c1, int r1, int c2, int r2)
    {
        CopyRange(c1, r1, c2, r2);
        PushUndo();
        Order(ref c1, ref c2);
        Order(ref r1, ref r2);
        ClearRange(Cur, c1, r1, c2, r2, 32);
        Changed();
    }

    // type: 0 all, 1 formulas, 2 text, 3 formats; jump 1 skips blank source cells.
    public void Paste(int col, int row, int type, int same, int jump)
    {
        string text = null;
        try { text = Clipboard.ContainsText() ? Clipboard.GetText() : null; } catch (Exception) { }
        var src = clip;
        if (text != null && text.TrimEnd() != (clipText ?? "").TrimEnd())
        {
            var lines = text.TrimEnd('\r', '\n').Split('\n').Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
            src = new Cell[lines.Max(l => l.Length), lines.Length];
            for (int r = 0; r < lines.Length; r++)
                for (int c = 0; c < src.GetLength(0); c++)
                    (src[c, r] = new Cell()).S[Cell.Text] = c < lines[r].Length ? lines[r][c] : "";
        }
        if (src == null) return;
        PushUndo();
        for (int r = 0; r < src.GetLength(1); r++)
            for (int c = 0; c < src.GetLength(0); c++)
            {
                var s = src[c, r];
                if (jump != 0 && s.S[Cell.Text] == "") continue;
                Set(col + c, row + r, book.Current, d =>
                {
                    if (type == 0) { Array.Copy(s.S, d.S, Cell.NS); Array.Copy(s.I, d.I, Cell.NI); }
                    if (type == 1) { d.S[Cell.Formula] = s.S[Cell.Formula]; d.S[Cell.Text] = s.S[Cell.Text]; }
                    if (type == 2) { d.S[Cell.Text] = s.S[Cell.Text]; d.S[Cell.Formula] = ""; }
                    if (type == 3) { var t = d.S[Cell.Text]; var f = d.S[Cell.Formula]; Array.Copy(s.I, d.I, Cell.NI); d.S[Cell.Font] = s.S[Cell.Font]; d.S[Cell.Text] = t; d.S[Cell.Formula] = f; }
                });
            }
    }

    // ---- undo, modified flag ----
    void PushUndo()
    {
        if (!undoOn) return;
        undo.Add(book.Write());
        if (undo.Count > 30) undo.RemoveAt(0);
        redo.Clear();
    }

    void Swap(List<byte[]> from, List<byte[]> to)
    {
        if (from.Count == 0) return;
        EndEdit(false);
        to.Add(book.Write());
        book = Book.Read(from[from.Count - 1]);
        ForgetImages();
        from.RemoveAt(from.Count - 1);
        Select(selC1, selR1, selC2, selR2);
        Changed();
    }

    public void Undo() => Swap(undo, redo);
    public void Redo() => Swap(redo, undo);
    public int GetUndoState() => undo.Count > 0 ? 1 : 0;
    public int GetRedoState() => redo.Count > 0 ? 1 : 0;
    public void EnableUndo(int on) { undoOn = on != 0; if (!undoOn) { undo.Clear(); redo.Clear(); } }
    public int IsModified() => modified ? 1 : 0;
    public void SetModified(int on) => modified = on != 0;
    public void ReDraw() => Invalidate();
    public void SaveEdit() => EndEdit(true);

    // ---- documents ----
    void Open(Book b)
    {
        EndEdit(false);
        book = b;
        ForgetImages();
        undo.Clear();
        redo.Clear();
        selFloat = -1;
        Select(1, 1, 1, 1);
        modified = false;
        Invalidate();
    }

    public void ResetContent() => Open(Book.Blank());
    public void closefile() { }
    public void SetFilePassword(string password) => book.Password = password ?? "";

    public int SaveToBuffer(ref object buffer)
    {
        EndEdit(true);
        buffer = book.Write();
        return 1;
    }

    public int ReadFromBuffer(object buffer)
    {
        try { Open(LoadBook(buffer as byte[])); return 1; }
        catch (Exception) { Open(Book.Blank()); return 0; }
    }

    static Book LoadBook(byte[] data)
    {
        if (data == null || data.Length == 0) return Book.Blank();
        return Book.IsOwn(data) ? Book.Read(data) : Excel.Read(new MemoryStream(data));
    }

    /// <summary>
    /// The type argument is ignored: this stub always writes its own book format, whereas the Cell
    /// control uses type to choose the saved file format.
    /// </summary>
    public int SaveFile(string file, int type)
    {
        EndEdit(true);
        File.WriteAllBytes(file, book.Write());
        return 1;
    }

    public int OpenFile(string file, string password)
    {
        try
        {
            var b = LoadBook(File.ReadAllBytes(file));
            if (b.Password != "" && b.Password != password) return 0;
            Open(b);
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public void SaveSheet(int sheet, string file)
    {
        if (string.IsNullOrEmpty(file) || Sh(sheet) == null) return;
        var b = new Book();
        b.Sheets.Add(b.Adopt(book, Sh(sheet)));
        File.WriteAllBytes(file, b.Write());
    }

    // ---- the device's and the control's own dialogs: nothing to do here ----
    public void PrintPara(int a, int b, int c, int d) { }
    /// <summary>
    /// Does nothing in this stub; the Cell control opens a print preview of the sheet.
    /// </summary>
    public void PrintPreview(int a, int sheet) { }
    /// <summary>
    /// No printing happens here and no print dialog is shown; the Cell control prints the sheet.
    /// </summary>
    public void PrintSheet(int dialog, int sheet) { }
    public void PrintPageSetup() { }
    /// <summary>
    /// No PDF file is written by this stub; the Cell control exports the sheet to the given file.
    /// </summary>
    public void ExportPdfFile(string file, int a, int b, int count) { }
    /// <summary>
    /// Shows no dialog here; the Cell control opens its formula wizard for the cell.
    /// </summary>
    public void FormulaWizard(int col, int row) { }
    public void FormulaFillSerial() { }
    /// <summary>
    /// Empty in this stub; the Cell control opens its cell-properties dialog for the selection.
    /// </summary>
    public void CellPropertyDlg() { }
    public void HyperlinkDlg() { }
    public void WzdBarCodeDlg() { }
    public void FillSerialDlg() { }
    public void RangeSortDlg() { }
    public void SortStyleSheetDlg() { }
    /// <summary>
    /// Returns 0 without showing any dialog, so no text is imported, unlike the Cell control, which
    /// opens its text-import dialog.
    /// </summary>
    public int ImportTextDlg() => 0;
    public void ExportTextDlg() { }
    public void BacthExcelDlg() { }
    public void FindDialogEx(int a, string text) { }
}
