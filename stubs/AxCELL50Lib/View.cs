// Stand-in for the Cell spreadsheet control: painting the current sheet, sheet tabs, selection, typing and menus.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AxCELL50Lib;

public partial class AxCell
{
    const int TabH = 22;
    readonly VScrollBar vbar = new VScrollBar();
    readonly HScrollBar hbar = new HScrollBar();
    readonly ContextMenuStrip popup = new ContextMenuStrip();
    readonly Dictionary<string, Font> fontCache = new Dictionary<string, Font>();
    readonly Dictionary<byte[], Image> imageCache = new Dictionary<byte[], Image>();
    readonly List<Rectangle> tabs = new List<Rectangle>();
    TextBox editor;
    Cell painter;
    int topRow = 1, leftCol = 1, edCol, edRow, edSheet, anchorC = 1, anchorR = 1, dragMode = -1;
    bool ending;

    public event _DCell2000Events_MenuStartEventHandler MenuStart;
    public event _DCell2000Events_MenuCommandEventHandler MenuCommand;
    public event _DCell2000Events_MouseLClickEventHandler MouseLClick;
    public event _DCell2000Events_MouseDClickEventHandler MouseDClick;
    public event _DCell2000Events_MouseRClickEventHandler MouseRClick;
#pragma warning disable CS0067
    /// <summary>
    /// Nothing in this stub raises this event, so handlers attached to it never run here. The Cell
    /// control raises it when printing is started from its print preview.
    /// </summary>
    public event _DCell2000Events_PrintFromPreviewEventHandler PrintFromPreview;
#pragma warning restore CS0067
    public event _DCell2000Events_OnCopyEventHandler OnCopy;
    public event _DCell2000Events_OnPasteEventHandler OnPaste;
    public event _DCell2000Events_CheckCellChangedEventHandler CheckCellChanged;

    public AxCell()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
            ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        BackColor = Color.White;
        Size = new Size(400, 300);
        vbar.Scroll += (s, e) => { topRow = Math.Max(1, vbar.Value); Invalidate(); };
        hbar.Scroll += (s, e) => { leftCol = Math.Max(1, hbar.Value); Invalidate(); };
        Controls.Add(vbar);
        Controls.Add(hbar);
    }

    struct Line { public int Index, Pos, Size; }

    int GridW => Math.Max(0, ClientSize.Width - vbar.Width);
    int GridH => Math.Max(0, ClientSize.Height - TabH);

    List<Line> Lines(bool rows)
    {
        var sh = Cur;
        var list = new List<Line>();
        int pos = 0, limit = rows ? GridH : GridW, n = rows ? sh.Rows : sh.Cols, fix = rows ? sh.FixedRow : sh.FixedCol;
        var hide = rows ? sh.RowHide : sh.ColHide;
        Action<int> add = i =>
        {
            if (i > 0 && hide.ContainsKey(i)) return;
            int size = (int)((rows ? sh.Height(i) : sh.Width(i)) * sh.Zoom);
            list.Add(new Line { Index = i, Pos = pos, Size = size });
            pos += size;
        };
        add(0);
        for (int i = 1; i <= fix && i < n && pos < limit; i++) add(i);
        for (int i = Math.Max(rows ? topRow : leftCol, fix + 1); i < n && pos < limit; i++) add(i);
        return list;
    }

    static Rectangle Span(List<Line> cols, List<Line> rows, int c1, int r1, int c2, int r2)
    {
        var cs = cols.Where(l => l.Index >= c1 && l.Index <= c2).ToList();
        var rs = rows.Where(l => l.Index >= r1 && l.Index <= r2).ToList();
        if (cs.Count == 0 || rs.Count == 0) return Rectangle.Empty;
        return Rectangle.FromLTRB(cs[0].Pos, rs[0].Pos, cs[cs.Count - 1].Pos + cs[cs.Count - 1].Size, rs[rs.Count - 1].Pos + rs[rs.Count - 1].Size);
    }

    Rectangle CellRect(int col, int row)
    {
        var m = Cur.MergeAt(col, row) ?? new[] { col, row, col, row };
        return Span(Lines(false), Lines(true), m[0], m[1], m[2], m[3]);
    }

    static Color ColorOf(int rgb) => Color.FromArgb(rgb & 0xFF, rgb >> 8 & 0xFF, rgb >> 16 & 0xFF);

    Font FontOf(Cell x, double zoom)
    {
        string name = x.S[Cell.Font] == "" ? fonts[0] : x.S[Cell.Font];
        int st = x.I[Cell.Style];
        var style = ((st & 2) != 0 ? FontStyle.Bold : 0) | ((st & 4) != 0 ? FontStyle.Italic : 0) | ((st & 8) != 0 ? FontStyle.Underline : 0);
        float size = (float)Math.Max(1, (x.I[Cell.Size] > 0 ? x.I[Cell.Size] : 10) * zoom);
        string key = name + "|" + size + "|" + style;
        if (!fontCache.TryGetValue(key, out var f)) fontCache[key] = f = new Font(name, size, style);
        return f;
    }

    Image ImageOf(int index)
    {
        if (index < 0 || index >= book.Images.Count) return null;
        var bytes = book.Images[index];
        if (!imageCache.TryGetValue(bytes, out var im))
        {
            try { im = Image.FromStream(new MemoryStream(bytes)); } catch (Exception) { im = null; }
            imageCache[bytes] = im;
        }
        return im;
    }

    void ForgetImages()
    {
        foreach (var im in imageCache.Values) im?.Dispose();
        imageCache.Clear();
    }

    void UpdateBars()
    {
        var sh = Cur;
        vbar.SetBounds(GridW, 0, vbar.Width, GridH);
        int hx = GridW * 3 / 5;
        hbar.SetBounds(hx, GridH, Math.Max(0, GridW - hx), TabH);
        topRow = Math.Max(1, Math.Min(topRow, sh.Rows - 1));
        leftCol = Math.Max(1, Math.Min(leftCol, sh.Cols - 1));
        vbar.Minimum = hbar.Minimum = 1;
        vbar.LargeChange = hbar.LargeChange = 5;
        vbar.Maximum = Math.Max(1, sh.Rows - 1 + 4);
        hbar.Maximum = Math.Max(1, sh.Cols - 1 + 4);
        vbar.Value = topRow;
        hbar.Value = leftCol;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        UpdateBars();
        var g = e.Graphics;
        var sh = Cur;
        var rows = Lines(true);
        var cols = Lines(false);
        g.SetClip(new Rectangle(0, 0, GridW, GridH));
        var done = new HashSet<int[]>();
        foreach (var r in rows.Where(l => l.Index > 0))
            foreach (var c in cols.Where(l => l.Index > 0))
            {
                var m = sh.MergeAt(c.Index, r.Index);
                if (m == null) DrawCell(g, sh, c.Index, r.Index, new Rectangle(c.Pos, r.Pos, c.Size, r.Size));
                else if (done.Add(m)) DrawCell(g, sh, m[0], m[1], Span(cols, rows, Math.Max(1, m[0]), Math.Max(1, m[1]), m[2], m[3]));
            }
        foreach (var f in sh.Floats)
        {
            var im = ImageOf(f.Image);
            var at = Span(cols, rows, f.Col, f.Row, f.Col, f.Row);
            if (im == null || at.IsEmpty) continue;
            var rc = new Rectangle(at.Location, new Size((int)(im.Width * sh.Zoom), (int)(im.Height * sh.Zoom)));
            g.DrawImage(im, rc);
            if (sh.Floats.IndexOf(f) == selFloat) using (var p = new Pen(Color.Blue) { DashStyle = DashStyle.Dash }) g.DrawRectangle(p, rc);
        }
        if (showBreaks)
            using (var p = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
            {
                foreach (var r in rows.Where(l => sh.RowBreak.ContainsKey(l.Index))) g.DrawLine(p, 0, r.Pos + r.Size - 1, GridW, r.Pos + r.Size - 1);
                foreach (var c in cols.Where(l => sh.ColBreak.ContainsKey(l.Index))) g.DrawLine(p, c.Pos + c.Size - 1, 0, c.Pos + c.Size - 1, GridH);
            }
        var sel = Span(cols, rows, Math.Max(1, selC1), Math.Max(1, selR1), selC2, selR2);
        if (!sel.IsEmpty)
        {
            using (var b = new SolidBrush(Color.FromArgb(40, 0, 90, 200))) g.FillRectangle(b, sel);
            using (var p = new Pen(Color.FromArgb(0, 70, 160), 2)) g.DrawRectangle(p, sel.X + 1, sel.Y + 1, sel.Width - 2, sel.Height - 2);
        }
        DrawHeaders(g, sh, rows, cols);
        g.ResetClip();
        DrawTabs(g);
    }

    void DrawCell(Graphics g, Sheet sh, int col, int row, Rectangle rc)
    {
        if (rc.IsEmpty) return;
        var x = sh.Get(col, row);
        if (x.I[Cell.Back] >= 0) using (var b = new SolidBrush(ColorOf(x.I[Cell.Back]))) g.FillRectangle(b, rc);
        else g.FillRectangle(Brushes.White, rc);
        if (sh.Grid) g.DrawRectangle(Pens.Gainsboro, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
        var im = ImageOf(x.I[Cell.Image]);
        if (im != null)
        {
            float k = Math.Min((float)rc.Width / im.Width, (float)rc.Height / im.Height);
            int w = (int)(im.Width * k), h = (int)(im.Height * k);
            g.DrawImage(im, rc.X + (rc.Width - w) / 2, rc.Y + (rc.Height - h) / 2, w, h);
        }
        var text = Display(x);
        if (x.I[Cell.Type] == 4)
        {
            ControlPaint.DrawCheckBox(g, rc.X + 3, rc.Y + (rc.Height - 13) / 2, 13, 13, text == "1" ? ButtonState.Checked : ButtonState.Normal);
            text = "";
        }
        if (x.I[Cell.Type] == 3 && col == curCol && row == curRow)
            ControlPaint.DrawComboButton(g, rc.Right - 16, rc.Y + 1, 15, rc.Height - 2, ButtonState.Flat);
        if (text != "")
        {
            int a = x.I[Cell.Align];
            var flags = TextFormatFlags.NoPrefix | ((a & 4) != 0 ? TextFormatFlags.HorizontalCenter : (a & 2) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left) |
                ((a & 32) != 0 ? TextFormatFlags.VerticalCenter : (a & 8) != 0 ? TextFormatFlags.Top : TextFormatFlags.Bottom) |
                (x.I[Cell.TextStyle] == 2 || text.Contains("\n") ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            var fore = x.I[Cell.Fore] >= 0 ? ColorOf(x.I[Cell.Fore]) : Color.Black;
            var inner = Rectangle.Inflate(rc, -2, -1);
            TextRenderer.DrawText(g, text, FontOf(x, sh.Zoom), inner, fore, flags);
        }
        int bd = x.I[Cell.Border];
        for (int e = 0; e < 4; e++)
        {
            int st = bd >> (8 * e) & 0xFF;
            if (st == 0) continue;
            using (var p = new Pen(Color.Black, st >= 4 ? 2 : 1) { DashStyle = st >= 5 ? DashStyle.Dash : DashStyle.Solid })
            {
                int l = rc.Left, t = rc.Top, r = rc.Right - 1, b = rc.Bottom - 1;
                if (e == 0) g.DrawLine(p, l, t, l, b);
                if (e == 1) g.DrawLine(p, l, t, r, t);
                if (e == 2) g.DrawLine(p, r, t, r, b);
                if (e == 3) g.DrawLine(p, l, b, r, b);
            }
        }
    }

    void DrawHeaders(Graphics g, Sheet sh, List<Line> rows, List<Line> cols)
    {
        var font = Font;
        foreach (var c in cols)
            Header(g, new Rectangle(c.Pos, 0, c.Size, rows[0].Size), c.Index == 0 ? "" : ColName(c.Index), c.Index >= selC1 && c.Index <= selC2 && c.Index > 0, font);
        foreach (var r in rows.Skip(1))
            Header(g, new Rectangle(0, r.Pos, cols[0].Size, r.Size), r.Index.ToString(), r.Index >= selR1 && r.Index <= selR2, font);
    }

    static void Header(Graphics g, Rectangle rc, string text, bool on, Font font)
    {
        g.FillRectangle(on ? Brushes.LightSteelBlue : SystemBrushes.Control, rc);
        g.DrawRectangle(SystemPens.ControlDark, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
        TextRenderer.DrawText(g, text, font, rc, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
    }

    void DrawTabs(Graphics g)
    {
        int y = GridH, x = 20;
        g.FillRectangle(SystemBrushes.Control, 0, y, GridW * 3 / 5, TabH);
        TextRenderer.DrawText(g, "≡", Font, new Rectangle(0, y, 20, TabH), Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        tabs.Clear();
        for (int i = 0; i < book.Sheets.Count; i++)
        {
            var f = i == book.Current ? new Font(Font, FontStyle.Bold) : Font;
            var rc = new Rectangle(x, y, TextRenderer.MeasureText(book.Sheets[i].Label, f).Width + 14, TabH - 3);
            tabs.Add(rc);
            g.FillRectangle(i == book.Current ? Brushes.White : SystemBrushes.ControlLight, rc);
            g.DrawRectangle(SystemPens.ControlDark, rc);
            TextRenderer.DrawText(g, book.Sheets[i].Label, f, rc, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            if (f != Font) f.Dispose();
            x = rc.Right;
        }
    }

    bool Hit(Point p, out int col, out int row)
    {
        col = row = -1;
        if (p.X < 0 || p.Y < 0 || p.X >= GridW || p.Y >= GridH) return false;
        foreach (var l in Lines(false)) if (p.X >= l.Pos && p.X < l.Pos + l.Size) col = l.Index;
        foreach (var l in Lines(true)) if (p.Y >= l.Pos && p.Y < l.Pos + l.Size) row = l.Index;
        return col >= 0 && row >= 0;
    }

    int HitFloat(Point p)
    {
        var sh = Cur;
        for (int i = sh.Floats.Count - 1; i >= 0; i--)
        {
            var im = ImageOf(sh.Floats[i].Image);
            var at = CellRect(sh.Floats[i].Col, sh.Floats[i].Row);
            if (im != null && !at.IsEmpty && new Rectangle(at.Location, new Size((int)(im.Width * sh.Zoom), (int)(im.Height * sh.Zoom))).Contains(p)) return i;
        }
        return -1;
    }

    void ShowCell(int col, int row)
    {
        var sh = Cur;
        if (row > sh.FixedRow && row < topRow) topRow = row;
        if (col > sh.FixedCol && col < leftCol) leftCol = col;
        for (int k = 0; k < 10000 && row > sh.FixedRow && row < sh.Rows && !Lines(true).Any(l => l.Index == row && l.Pos + l.Size <= GridH) && topRow < row; k++) topRow++;
        for (int k = 0; k < 10000 && col > sh.FixedCol && col < sh.Cols && !Lines(false).Any(l => l.Index == col && l.Pos + l.Size <= GridW) && leftCol < col; k++) leftCol++;
        Invalidate();
    }

    void ShowMenu(int section, Point at)
    {
        popup.Items.Clear();
        MenuStart?.Invoke(this, new _DCell2000Events_MenuStartEvent(section));
        if (popup.Items.Count > 0) popup.Show(this, at);
    }

    public void AddPopMenu(int id, string text, int flags)
    {
        if (string.IsNullOrEmpty(text)) { popup.Items.Add(new ToolStripSeparator()); return; }
        var item = new ToolStripMenuItem(text) { Checked = (flags & 8) != 0 };
        item.Click += (s, e) => MenuCommand?.Invoke(this, new _DCell2000Events_MenuCommandEvent(id));
        popup.Items.Add(item);
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == 0x7B) return;
        base.WndProc(ref m);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        Focus();
        EndEdit(true);
        if (e.Y >= GridH && e.X < GridW * 3 / 5)
        {
            int t = tabs.FindIndex(r => r.Contains(e.Location));
            if (e.X < 20) ShowMenu(6, e.Location);
            else if (t >= 0)
            {
                SetCurSheet(t);
                if (e.Button == MouseButtons.Right) ShowMenu(5, e.Location);
            }
            return;
        }
        if (!Hit(e.Location, out int c, out int r)) return;
        int fl = HitFloat(e.Location);
        if (fl != selFloat) { selFloat = fl; Invalidate(); }
        if (fl >= 0) return;
        if (e.Button == MouseButtons.Right)
        {
            if (c < selC1 || c > selC2 || r < selR1 || r > selR2) Select(c, r, c, r);
            MouseRClick?.Invoke(this, new _DCell2000Events_MouseRClickEvent(c, r, book.Current));
            ShowMenu(r == 0 && c > 0 ? 3 : c == 0 && r > 0 ? 2 : 1, e.Location);
            return;
        }
        if (e.Button != MouseButtons.Left) return;
        dragMode = r == 0 && c == 0 ? 3 : r == 0 ? 1 : c == 0 ? 2 : 0;
        if ((ModifierKeys & Keys.Shift) == 0) { anchorC = Math.Max(1, c); anchorR = Math.Max(1, r); }
        Drag(c, r);
    }

    void Drag(int c, int r)
    {
        var sh = Cur;
        if (dragMode == 3) Select(1, 1, sh.Cols - 1, sh.Rows - 1);
        else if (dragMode == 1) Select(anchorC, 1, Math.Max(1, c), sh.Rows - 1, anchorC, 1);
        else if (dragMode == 2) Select(1, anchorR, sh.Cols - 1, Math.Max(1, r), 1, anchorR);
        else Select(anchorC, anchorR, Math.Max(1, c), Math.Max(1, r), anchorC, anchorR);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        bool hit = Hit(e.Location, out int c, out int r);
        if (dragMode >= 0 && e.Button == MouseButtons.Left && hit) Drag(c, r);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (dragMode < 0 || e.Button != MouseButtons.Left) return;
        dragMode = -1;
        if (painter != null)
        {
            PushUndo();
            for (int r = selR1; r <= selR2; r++)
                for (int c = selC1; c <= selC2; c++)
                    Set(c, r, book.Current, d => { Array.Copy(painter.I, d.I, Cell.NI); d.S[Cell.Font] = painter.S[Cell.Font]; });
            painter = null;
        }
        var x = Cur.Get(curCol, curRow);
        if (x.I[Cell.Type] == 4 && Hit(e.Location, out int hc, out int hr) && hc == curCol && hr == curRow && CanEdit(curCol, curRow))
        {
            PushUndo();
            S(curCol, curRow, book.Current, x.S[Cell.Text] == "1" ? "0" : "1");
            CheckCellChanged?.Invoke(this, new _DCell2000Events_CheckCellChangedEvent(curCol, curRow));
        }
        MouseLClick?.Invoke(this, new _DCell2000Events_MouseLClickEvent(curCol, curRow, book.Current));
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        if (e.Button != MouseButtons.Left || !Hit(e.Location, out int c, out int r) || c < 1 || r < 1) return;
        MouseDClick?.Invoke(this, new _DCell2000Events_MouseDClickEvent(c, r, book.Current));
        BeginEdit(null);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        topRow = Math.Max(1, Math.Min(Cur.Rows - 1, topRow - e.Delta / 40));
        Invalidate();
    }

    protected override bool IsInputKey(Keys keyData)
    {
        var k = keyData & Keys.KeyCode;
        return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || k == Keys.Tab || k == Keys.Enter || base.IsInputKey(keyData);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.Control && e.KeyCode == Keys.C)
        {
            var a = new _DCell2000Events_OnCopyEvent();
            OnCopy?.Invoke(this, a);
            if (a.approve != 0) CopyRange(selC1, selR1, selC2, selR2);
        }
        else if (e.Control && e.KeyCode == Keys.X) CutRange(selC1, selR1, selC2, selR2);
        else if (e.Control && e.KeyCode == Keys.V)
        {
            var a = new _DCell2000Events_OnPasteEvent();
            OnPaste?.Invoke(this, a);
            if (a.approve != 0) Paste(selC1, selR1, 0, 1, 0);
        }
        else if (e.Control && e.KeyCode == Keys.Z) Undo();
        else if (e.Control && e.KeyCode == Keys.Y) Redo();
        else if (e.KeyCode == Keys.Delete && CanEdit(curCol, curRow)) Clear(1);
        else if (e.KeyCode == Keys.F2) BeginEdit(null);
        else if (e.KeyCode == Keys.Up) Step(0, -1, e.Shift);
        else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter) Step(0, 1, e.Shift && e.KeyCode == Keys.Down);
        else if (e.KeyCode == Keys.Left) Step(-1, 0, e.Shift);
        else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Tab) Step(1, 0, e.Shift && e.KeyCode == Keys.Right);
        else return;
        e.Handled = true;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        base.OnKeyPress(e);
        if (!char.IsControl(e.KeyChar)) BeginEdit(e.KeyChar.ToString());
    }

    void Step(int dc, int dr, bool extend)
    {
        var sh = Cur;
        var m = sh.MergeAt(curCol, curRow);
        int c = dc > 0 && m != null ? m[2] : dc < 0 && m != null ? m[0] : curCol;
        int r = dr > 0 && m != null ? m[3] : dr < 0 && m != null ? m[1] : curRow;
        do { c += dc; } while (dc != 0 && sh.ColHide.ContainsKey(c));
        do { r += dr; } while (dr != 0 && sh.RowHide.ContainsKey(r));
        c = Math.Max(1, Math.Min(c, sh.Cols - 1));
        r = Math.Max(1, Math.Min(r, sh.Rows - 1));
        if (extend) Select(anchorC, anchorR, c, r, curCol, curRow);
        else { anchorC = c; anchorR = r; Select(c, r, c, r); }
        ShowCell(c, r);
    }

    bool CanEdit(int col, int row)
    {
        return col > 0 && row > 0 && !(Cur.Protected && Cur.Get(col, row).I[Cell.Edit] == 0);
    }

    void BeginEdit(string typed)
    {
        if (!CanEdit(curCol, curRow)) return;
        var rc = CellRect(curCol, curRow);
        var x = Cur.Get(curCol, curRow);
        if (rc.IsEmpty || x.I[Cell.Type] == 4) return;
        edCol = curCol; edRow = curRow; edSheet = book.Current;
        if (editor == null)
        {
            editor = new TextBox { BorderStyle = BorderStyle.FixedSingle, Visible = false };
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) EndEdit(false);
                else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab) { EndEdit(true); Step(e.KeyCode == Keys.Tab ? 1 : 0, e.KeyCode == Keys.Enter ? 1 : 0, false); }
                else return;
                e.Handled = e.SuppressKeyPress = true;
            };
            editor.Leave += (s, e) => EndEdit(true);
            Controls.Add(editor);
        }
        editor.Font = FontOf(x, Cur.Zoom);
        editor.Text = typed ?? (x.S[Cell.Formula] != "" ? x.S[Cell.Formula] : x.S[Cell.Text]);
        editor.Bounds = rc;
        editor.Visible = true;
        editor.Focus();
        editor.SelectionStart = editor.Text.Length;
    }

    void EndEdit(bool commit)
    {
        if (ending) return;
        ending = true;
        try
        {
            if (editor == null || !editor.Visible) return;
            string value = editor.Text;
            editor.Visible = false;
            var x = Get(edCol, edRow, edSheet);
            if (commit && value != (x.S[Cell.Formula] != "" ? x.S[Cell.Formula] : x.S[Cell.Text]))
            {
                PushUndo();
                if (value.StartsWith("=")) SetFormula(edCol, edRow, edSheet, value);
                else S(edCol, edRow, edSheet, value);
            }
            Focus();
        }
        finally
        {
            ending = false;
        }
    }

    public void FormatPainter() => painter = Cur.Get(curCol, curRow).Clone();

    public int GetColBestWidth(int col) => Best(col, true);
    public int GetRowBestHeight(int row) => Best(row, false);

    int Best(int index, bool col)
    {
        int best = 0;
        var sh = Cur;
        foreach (var kv in sh.Cells.Where(kv => (col ? Sheet.KeyCol(kv.Key) : Sheet.KeyRow(kv.Key)) == index && kv.Value.S[Cell.Text] != ""))
        {
            var size = TextRenderer.MeasureText(Display(kv.Value), FontOf(kv.Value, 1));
            best = Math.Max(best, col ? size.Width : size.Height);
        }
        return Math.Max(20, best + (col ? 8 : 6));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            popup.Dispose();
            foreach (var f in fontCache.Values) f.Dispose();
            ForgetImages();
        }
        base.Dispose(disposing);
    }
}
