// Stand-in for the Cell spreadsheet control: the in-memory workbook and its own file format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AxCELL50Lib;

internal sealed class Cell
{
    public const int Text = 0, Formula = 1, Note = 2, Tip = 3, Items = 4, Font = 5, NS = 6;
    public const int Input = 0, Type = 1, Align = 2, Size = 3, Style = 4, Fore = 5, Back = 6, Num = 7, Currency = 8,
        Sep = 9, TextStyle = 10, Date = 11, Image = 12, ImageStyle = 13, Border = 14, Edit = 15, NI = 16;
    public static readonly int[] Defaults = { 0, 0, 0, 10, 0, -1, -1, 0, 0, 0, 0, 0, -1, 0, 0, 0 };
    public static readonly Cell Empty = new Cell();

    public string[] S = Enumerable.Repeat("", NS).ToArray();
    public int[] I = (int[])Defaults.Clone();

    public Cell Clone()
    {
        return new Cell { S = (string[])S.Clone(), I = (int[])I.Clone() };
    }

    public void ClearFormat()
    {
        for (int i = Align; i < NI; i++)
            if (i != Image && i != ImageStyle && i != Edit) I[i] = Defaults[i];
        S[Font] = "";
    }
}

internal sealed class FloatImage
{
    public int Col, Row, Image;
    public string Name = "";
}

internal sealed class Sheet
{
    public string Label = "";
    public int Rows = 21, Cols = 11, FixedRow = -1, FixedCol = -1;
    public bool Protected, Grid = true;
    public string Password = "";
    public double Zoom = 1;
    public Dictionary<long, Cell> Cells = new Dictionary<long, Cell>();
    public List<int[]> Merges = new List<int[]>();
    public List<FloatImage> Floats = new List<FloatImage>();
    public Dictionary<int, int> ColW = new Dictionary<int, int>(), RowH = new Dictionary<int, int>(),
        ColHide = new Dictionary<int, int>(), RowHide = new Dictionary<int, int>(),
        ColBreak = new Dictionary<int, int>(), RowBreak = new Dictionary<int, int>();

    public static long Key(int col, int row) => ((long)row << 32) | (uint)col;
    public static int KeyCol(long k) => (int)(k & 0xFFFFFFFF);
    public static int KeyRow(long k) => (int)(k >> 32);

    public Cell Get(int col, int row)
    {
        return Cells.TryGetValue(Key(col, row), out var c) ? c : Cell.Empty;
    }

    public Cell Make(int col, int row)
    {
        long k = Key(col, row);
        if (!Cells.TryGetValue(k, out var c)) Cells[k] = c = new Cell();
        return c;
    }

    public int Width(int col) => ColW.TryGetValue(col, out var w) ? w : col == 0 ? 40 : 72;
    public int Height(int row) => RowH.TryGetValue(row, out var h) ? h : 20;

    public int[] MergeAt(int col, int row)
    {
        return Merges.FirstOrDefault(m => col >= m[0] && col <= m[2] && row >= m[1] && row <= m[3]);
    }

    // Moves rows (byRow) or columns at/after 'at' by 'n' (n < 0 deletes -n of them).
    public void Shift(bool byRow, int at, int n)
    {
        Func<int, int> map = i => i < at ? i : n < 0 && i < at - n ? -1 : i + n;
        var cells = new Dictionary<long, Cell>();
        foreach (var kv in Cells)
        {
            int c = KeyCol(kv.Key), r = KeyRow(kv.Key), m = map(byRow ? r : c);
            if (m >= 0) cells[byRow ? Key(c, m) : Key(m, r)] = kv.Value;
        }
        Cells = cells;
        foreach (var d in byRow ? new[] { RowH, RowHide, RowBreak } : new[] { ColW, ColHide, ColBreak })
        {
            var copy = d.ToList();
            d.Clear();
            foreach (var kv in copy)
                if (map(kv.Key) >= 0) d[map(kv.Key)] = kv.Value;
        }
        int a = byRow ? 1 : 0;
        foreach (var m in Merges.ToList())
        {
            int s = map(m[a]), e = map(m[a + 2]);
            if (s < 0 || e < 0) Merges.Remove(m);
            else { m[a] = s; m[a + 2] = e; }
        }
        Floats.RemoveAll(f => map(byRow ? f.Row : f.Col) < 0);
        foreach (var f in Floats)
            if (byRow) f.Row = map(f.Row); else f.Col = map(f.Col);
        if (byRow) Rows = Math.Max(1, Rows + n); else Cols = Math.Max(1, Cols + n);
    }
}

internal sealed class Book
{
    const int Magic = 0x4C435841;
    public List<Sheet> Sheets = new List<Sheet>();
    public List<byte[]> Images = new List<byte[]>();
    public int Current;
    public string Password = "";

    public static Book Blank()
    {
        var b = new Book();
        b.Sheets.Add(new Sheet { Label = "Sheet1" });
        return b;
    }

    // Brings a sheet of another workbook over (a single-sheet Write carries no images), renumbering its images.
    public Sheet Adopt(Book src, Sheet s)
    {
        var copy = Read(src.Write(s)).Sheets[0];
        var map = new Dictionary<int, int>();
        Func<int, int> img = i =>
        {
            if (i < 0 || i >= src.Images.Count) return -1;
            if (!map.ContainsKey(i)) { map[i] = Images.Count; Images.Add(src.Images[i]); }
            return map[i];
        };
        foreach (var c in copy.Cells.Values) c.I[Cell.Image] = img(c.I[Cell.Image]);
        foreach (var f in copy.Floats) f.Image = img(f.Image);
        return copy;
    }

    public byte[] Write(params Sheet[] only)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        var sheets = only.Length > 0 ? only : Sheets.ToArray();
        w.Write(Magic);
        w.Write(1);
        w.Write(Password);
        w.Write(only.Length > 0 ? 0 : Current);
        w.Write(only.Length > 0 ? 0 : Images.Count);
        if (only.Length == 0)
            foreach (var im in Images) { w.Write(im.Length); w.Write(im); }
        w.Write(sheets.Length);
        foreach (var s in sheets)
        {
            w.Write(s.Label); w.Write(s.Rows); w.Write(s.Cols); w.Write(s.FixedRow); w.Write(s.FixedCol);
            w.Write(s.Protected); w.Write(s.Grid); w.Write(s.Password); w.Write(s.Zoom);
            foreach (var d in new[] { s.ColW, s.RowH, s.ColHide, s.RowHide, s.ColBreak, s.RowBreak })
            {
                w.Write(d.Count);
                foreach (var kv in d) { w.Write(kv.Key); w.Write(kv.Value); }
            }
            w.Write(s.Merges.Count);
            foreach (var m in s.Merges) foreach (var v in m) w.Write(v);
            w.Write(s.Floats.Count);
            foreach (var f in s.Floats) { w.Write(f.Col); w.Write(f.Row); w.Write(f.Image); w.Write(f.Name); }
            w.Write(s.Cells.Count);
            foreach (var kv in s.Cells)
            {
                w.Write(kv.Key);
                foreach (var t in kv.Value.S) w.Write(t ?? "");
                foreach (var v in kv.Value.I) w.Write(v);
            }
        }
        w.Flush();
        return ms.ToArray();
    }

    public static bool IsOwn(byte[] data)
    {
        return data != null && data.Length >= 4 && BitConverter.ToInt32(data, 0) == Magic;
    }

    public static Book Read(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        var b = new Book();
        if (r.ReadInt32() != Magic) throw new InvalidDataException();
        r.ReadInt32();
        b.Password = r.ReadString();
        b.Current = r.ReadInt32();
        for (int n = r.ReadInt32(); n > 0; n--) b.Images.Add(r.ReadBytes(r.ReadInt32()));
        for (int n = r.ReadInt32(); n > 0; n--)
        {
            var s = new Sheet
            {
                Label = r.ReadString(), Rows = r.ReadInt32(), Cols = r.ReadInt32(), FixedRow = r.ReadInt32(), FixedCol = r.ReadInt32(),
                Protected = r.ReadBoolean(), Grid = r.ReadBoolean(), Password = r.ReadString(), Zoom = r.ReadDouble()
            };
            foreach (var d in new[] { s.ColW, s.RowH, s.ColHide, s.RowHide, s.ColBreak, s.RowBreak })
                for (int k = r.ReadInt32(); k > 0; k--) d[r.ReadInt32()] = r.ReadInt32();
            for (int k = r.ReadInt32(); k > 0; k--) s.Merges.Add(new[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
            for (int k = r.ReadInt32(); k > 0; k--)
                s.Floats.Add(new FloatImage { Col = r.ReadInt32(), Row = r.ReadInt32(), Image = r.ReadInt32(), Name = r.ReadString() });
            for (int k = r.ReadInt32(); k > 0; k--)
            {
                long key = r.ReadInt64();
                var c = new Cell();
                for (int i = 0; i < Cell.NS; i++) c.S[i] = r.ReadString();
                for (int i = 0; i < Cell.NI; i++) c.I[i] = r.ReadInt32();
                s.Cells[key] = c;
            }
            b.Sheets.Add(s);
        }
        if (b.Sheets.Count == 0) b.Sheets.Add(new Sheet { Label = "Sheet1" });
        b.Current = Math.Max(0, Math.Min(b.Current, b.Sheets.Count - 1));
        return b;
    }
}
