using System;
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Specifies which charts to be exported to Excel at the completion of a run.
    /// </summary>
    public enum ExcelChartExportType
    {
        /// <summary>
        /// exports charts to Excel as embedded charts on the first sheet.
        /// </summary>
        Embedded = 0,
        /// <summary>
        /// exports charts to Excel as a new sheet for each chart.
        /// </summary>
        Sheet = 1
    }

    /// <summary>
    /// Specifies which signals should be exported to the Excel spreadsheet.
    /// </summary>
    public enum ExcelExportRangeType
    {
        /// <summary>
        /// exports the entire signal.
        /// </summary>
        EntireSignal = 0,
        /// <summary>
        /// only exports values which fall within the indices selected in the range plugin.
        /// </summary>
        Index = 1,
        /// <summary>
        /// only exports values which fall within the times selected in the range plugin.
        /// </summary>
        Time = 2
    }
}
