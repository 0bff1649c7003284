// Stand-in for the Cell spreadsheet control: the event arguments and handlers it raises.
using System;

namespace AxCELL50Lib;

public class _DCell2000Events_MenuStartEvent : EventArgs
{
    public int section;
    public _DCell2000Events_MenuStartEvent(int section) { this.section = section; }
}

public class _DCell2000Events_MenuCommandEvent : EventArgs
{
    public int itemid;
    public _DCell2000Events_MenuCommandEvent(int itemid) { this.itemid = itemid; }
}

public class _DCell2000Events_MouseLClickEvent : EventArgs
{
    public int col, row, sheet;
    public _DCell2000Events_MouseLClickEvent(int col, int row, int sheet) { this.col = col; this.row = row; this.sheet = sheet; }
}

public class _DCell2000Events_MouseDClickEvent : EventArgs
{
    public int col, row, sheet;
    public _DCell2000Events_MouseDClickEvent(int col, int row, int sheet) { this.col = col; this.row = row; this.sheet = sheet; }
}

public class _DCell2000Events_MouseRClickEvent : EventArgs
{
    public int col, row, sheet;
    public _DCell2000Events_MouseRClickEvent(int col, int row, int sheet) { this.col = col; this.row = row; this.sheet = sheet; }
}

public class _DCell2000Events_PrintFromPreviewEvent : EventArgs
{
    public int processed;
}

public class _DCell2000Events_OnCopyEvent : EventArgs
{
    public int approve = 1;
}

public class _DCell2000Events_OnPasteEvent : EventArgs
{
    public int approve = 1;
}

public class _DCell2000Events_CheckCellChangedEvent : EventArgs
{
    public int row, col;
    public _DCell2000Events_CheckCellChangedEvent(int col, int row) { this.col = col; this.row = row; }
}

public delegate void _DCell2000Events_MenuStartEventHandler(object sender, _DCell2000Events_MenuStartEvent e);
public delegate void _DCell2000Events_MenuCommandEventHandler(object sender, _DCell2000Events_MenuCommandEvent e);
public delegate void _DCell2000Events_MouseLClickEventHandler(object sender, _DCell2000Events_MouseLClickEvent e);
public delegate void _DCell2000Events_MouseDClickEventHandler(object sender, _DCell2000Events_MouseDClickEvent e);
public delegate void _DCell2000Events_MouseRClickEventHandler(object sender, _DCell2000Events_MouseRClickEvent e);
public delegate void _DCell2000Events_PrintFromPreviewEventHandler(object sender, _DCell2000Events_PrintFromPreviewEvent e);
public delegate void _DCell2000Events_OnCopyEventHandler(object sender, _DCell2000Events_OnCopyEvent e);
public delegate void _DCell2000Events_OnPasteEventHandler(object sender, _DCell2000Events_OnPasteEvent e);
public delegate void _DCell2000Events_CheckCellChangedEventHandler(object sender, _DCell2000Events_CheckCellChangedEvent e);
