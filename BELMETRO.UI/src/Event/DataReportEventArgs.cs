/*
 * Carries the report type, export format and destination path for a data report request, all given
 * together to the constructor.
 */
using BELMETRO.Model;

namespace BELMETRO.UI.Event
{
    public class DataReportEventArgs
    {
        ReportType m_ReportType;
        ExportType m_ExportType;
        string m_SavePath;

        public DataReportEventArgs(ReportType reportType, ExportType exportType, string savePath)
        {
            m_ReportType = reportType;
            m_ExportType = exportType;
            m_SavePath = savePath;
        }

        public ReportType ReportType
        {
            get { return m_ReportType; }
            set { m_ReportType = value; }
        }

        public ExportType ExportType
        {
            get { return m_ExportType; }
            set { m_ExportType = value; }
        }

        /// <summary>
        /// Unlike the two type properties, the save path has no setter, so it stays as it was
        /// passed to the constructor.
        /// </summary>
        public string SavePath
        {
            get { return m_SavePath; }
        }

        
    }
}
