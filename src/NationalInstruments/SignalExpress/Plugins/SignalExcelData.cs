/*
 * Settings shared by waveform and frequency items: target ranges for x and y values, index or time
 * bounds, chart options and the sheet naming used by the chart.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    using NationalInstruments;
    using NationalInstruments.SignalExpress.Shared;

    public class SignalExcelData : ExcelExporterData
    {
        public string xValueCellName { get; set; }

        public string valueCellName { get; set; }

        public int startIndex { get; set; }

        /// <summary>
        /// Exclusive upper bound on the sample or bin index, applied only when rangeType is Index.
        /// </summary>
        public int endIndex { get; set; }

        public double startTime { get; set; }

        public double endTime { get; set; }

        public ExcelExportRangeType rangeType { get; set; }

        public ExcelChartExportType chartType { get; set; }

        public bool exportChart { get; set; }

        public string sheetName { get; set; }

        public string sheetPrefix { get; set; }

        /// <summary>
        /// Time of sample 0; Export reads it only for waveform items.
        /// </summary>
        public double t0 { get; set; }
    }
}
