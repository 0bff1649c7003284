/*
 * Declares a callback that takes a DataReportEventArgs with no sender argument.
 */
namespace BELMETRO.UI.Event
{
    public delegate void DataReportHandler(DataReportEventArgs e);
}
