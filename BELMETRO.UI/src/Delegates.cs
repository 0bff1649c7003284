/*
 * Declares callback signatures for BELMETRO.UI; most follow the sender-plus-arguments event
 * pattern, and the rest take nothing, one argument object, a string, an int, or a string with a
 * percentage.
 */
using System;

namespace BELMETRO.UI
{
    /// <summary>
    /// Inside BELMETRO.UI this hides System.Action, even though the file imports System.
    /// </summary>
    public delegate void Action();

    public delegate void AutoFillEventHandler(object sender, AutoFillEventArgs e);

    public delegate void BasicInfoEventHandler(object sender, BasicInfoEventArgs e);

    public delegate void DoneAfterCompleted(string Info);

    public delegate void FindResultHandler(FindResultEvenArgs e);

    public delegate void InsertImageHandler(InsertImageEventArgs e);

    public delegate void NewItemHandler(BELMETRO.UI.Event.NewItemEventArgs e);

    public delegate void NewSheetHandler(NewSheetEvenArgs e);

    /// <summary>
    /// Uses the plain System.EventArgs, so subscribers get nothing beyond the sender.
    /// </summary>
    public delegate void ProjectEventHandler(object sender, EventArgs e);

    public delegate void RandomCellEventHandler(object sender, RandomCellEventArgs e);

    /// <summary>
    /// Receives only an int named currentCell, with no sender.
    /// </summary>
    public delegate void ReadParamEventHandler(int currentCell);

    public delegate void ReplaceEventHandler(object sender, ReplaceEventArgs e);

    public delegate void ReportFileHandler(object sender, ReportFileEvenArgs e);

    /// <summary>
    /// Carries a status text and an integer percentage together, so one call can update both a
    /// message and a progress value.
    /// </summary>
    public delegate void ReportProcessInfo(string Info, int iPercent);

    public delegate void SheetSizeHandler(object sender, SheetSizeEventArgs e);

    public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);

    public delegate void UpdateAutoParamsEventHandler(object sender, BELMETRO.UI.Event.UpdateAutoParams e);

    public delegate void UpdateBasicInfoEventHandler(object sender, BELMETRO.UI.Event.UpdateBasicInfoEventArgs e);

    public delegate void UserEventHandler(object sender, UserEvenArgs e);
}
