namespace NationalInstruments.SignalExpress.Plugins
{
    using Microsoft.Office.Interop.Excel;
    using Application = Microsoft.Office.Interop.Excel.Application;
    using Microsoft.Win32;
    using NationalInstruments;
    using NationalInstruments.SignalExpress.Plugins.Properties;
    using NationalInstruments.SignalExpress.Shared;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Queues cell values, pasted text, waveforms and spectra, then writes them all to one new
    /// workbook in a single Export call.
    /// </summary>
    public class ExcelExporter
    {
        private List<ExcelExporterData> m_eeData;
        private List<string> m_sheetNames;
        private IntPtr m_owner;
        /// <summary>
        /// Column letters shared by all instances; filled once by the first constructor, so
        /// IntToColumn needs an instance to have been made first.
        /// </summary>
        private static string[] m_excelStrings;

        public ExcelExporter()
        {
            this.m_eeData = new List<ExcelExporterData>();
            this.m_sheetNames = new List<string>();
            this.m_owner = IntPtr.Zero;
            if (m_excelStrings == null)
            {
                m_excelStrings = GetExcelStrings().ToArray<string>();
            }
        }

        public string TemplatePath { get; set; }

        public void SetOwnerWindow(IntPtr owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// Yields A..Z, then AA..ZZ, then AAA..ZZZ in spreadsheet column order. The filter drops
        /// combinations with an empty middle letter under a non-empty first one, so "A" + "" + "B"
        /// never repeats "AB".
        /// </summary>
        private static IEnumerable<string> GetExcelStrings()
        {
            string[] alphabet = new string[] { string.Empty, "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            return (from c1 in alphabet
                    from c2 in alphabet
                    from c3 in alphabet.Skip<string>(1)
                    where (c1 == string.Empty) || (c2 != string.Empty)
                    select c1 + c2 + c3);
        }

        /// <summary>
        /// One-based: 1 gives "A", 26 gives "Z", 27 gives "AA". Zero or a negative value throws;
        /// the largest valid value is 26 + 26*26 + 26*26*26 = 18278.
        /// </summary>
        public static string IntToColumn(int columnNum)
        {
            return m_excelStrings[columnNum - 1];
        }

        public void AddSheetName(string sheetName)
        {
            this.m_sheetNames.Add(sheetName);
        }

        public void AddData(string data, string name)
        {
            ExcelExporterData data2 = new ExcelExporterData();
            data2.DataString = data;
            data2.CellAddressOrName = name;
            this.m_eeData.Add(data2);
        }

        public void AddCopyPasteData(string data, string name)
        {
            CopyPasteExcelData data2 = new CopyPasteExcelData();
            data2.DataString = data;
            data2.CellAddressOrName = name;
            this.m_eeData.Add(data2);
        }

        public void AddWaveformData(AnalogWaveform<double> waveform, string value, string xValue, ExcelExportRangeType rangeType, int startIndex, int endIndex, double startTime, double endTime, bool exportChart, ExcelChartExportType chartType, string sheetName, string sheetPrefix, double t0)
        {
            WaveformExcelData data2 = new WaveformExcelData();
            data2.Waveform = waveform;
            data2.xValueCellName = xValue;
            data2.valueCellName = value;
            data2.startIndex = startIndex;
            data2.endIndex = endIndex;
            data2.startTime = startTime;
            data2.endTime = endTime;
            data2.rangeType = rangeType;
            data2.exportChart = exportChart;
            data2.chartType = chartType;
            data2.sheetName = sheetName;
            data2.sheetPrefix = sheetPrefix;
            data2.t0 = t0;
            this.m_eeData.Add(data2);
        }

        public void AddFrequencyData(FrequencyData freqData, string value, string xValue, ExcelExportRangeType rangeType, int startIndex, int endIndex, double startTime, double endTime, bool exportChart, ExcelChartExportType chartType, string sheetName, string sheetPrefix)
        {
            FrequencyExcelData item = new FrequencyExcelData();
            item.FreqData = freqData;
            item.xValueCellName = xValue;
            item.valueCellName = value;
            item.startIndex = startIndex;
            item.endIndex = endIndex;
            item.startTime = startTime;
            item.endTime = endTime;
            item.rangeType = rangeType;
            item.exportChart = exportChart;
            item.chartType = chartType;
            item.sheetName = sheetName;
            item.sheetPrefix = sheetPrefix;
            this.m_eeData.Add(item);
        }

        /// <summary>
        /// Creates a spreadsheet application instance as the check, so the call is not free.
        /// </summary>
        public static bool IsExcelInstalled()
        {
            return (GetExcelApp() != null);
        }

        /// <summary>
        /// Kept open across calls, with the application that holds it, so IsCellRangeValid can
        /// resolve addresses against an active workbook without adding one each time.
        /// </summary>
        private static _Workbook testWorkbook { get; set; }
        private static Application testExcelApp { get; set; }

        /// <summary>
        /// Returns 0 when no spreadsheet application can be started. Major version 12 and later
        /// allow 1048576 rows, earlier ones 65536; the major number is parsed with en-US rules so
        /// the local culture cannot change it.
        /// </summary>
        public static int GetRowLimit()
        {
            Application excelApp = GetExcelApp();
            if (excelApp == null)
            {
                return 0;
            }
            string version = excelApp.Version;
            int index = version.IndexOf('.');
            if (int.Parse(version.Substring(0, index), CultureInfo.GetCultureInfo("en-US")) >= 12)
            {
                return 0x100000;
            }
            return 0x10000;
        }

        /// <summary>
        /// Validity is decided by whether the application can resolve the text as a range; any
        /// exception counts as invalid.
        /// </summary>
        public static bool IsCellRangeValid(string range)
        {
            bool valid = true;
            try
            {
                if (testWorkbook == null)
                {
                    testExcelApp = GetExcelApp();
                    testWorkbook = testExcelApp.Workbooks.Add(Type.Missing);
                }
                Range cellRange = testExcelApp.Range[range, Type.Missing];
            }
            catch
            {
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Returns null when the ProgID is not registered or the instance cannot be created, so
        /// callers must check for null instead of catching.
        /// </summary>
        public static Application GetExcelApp()
        {
            Application excelApp = null;
            if (Type.GetTypeFromProgID("Excel.Application") == null)
            {

                return null;
            }
            try
            {
                excelApp = new Application();
            }
            catch { }

            return excelApp;
        }

        /// <summary>
        /// Does nothing when no spreadsheet application is available. Items are written in the
        /// order they were added, so a later item can overwrite cells of an earlier one.
        /// </summary>
        public void Export()
        {
            Application excelApp = GetExcelApp();
            if (excelApp != null)
            {
                // Alerts are switched off so prompts do not block the automated writes.
                excelApp.Visible = true;
                excelApp.DisplayAlerts = false;
                try
                {
                    // Screen updates are paused for speed and restored in finally, even when a
                    // write throws.
                    excelApp.ScreenUpdating = false;

                    _Workbook workBook;
                    // A template takes the place of the added sheet names; they are only created
                    // for a blank workbook.
                    if ((this.TemplatePath != null) && (this.TemplatePath.Length > 0))
                    {
                        workBook = excelApp.Workbooks.Add(this.TemplatePath);
                    }
                    else
                    {
                        workBook = excelApp.Workbooks.Add(Type.Missing);
                        Sheets sheets = workBook.Sheets;
                        foreach (string sheetName in this.m_sheetNames)
                        {
                            dynamic sheet = sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            sheet.Name = sheetName;
                        }
                    }
                    foreach (ExcelExporterData data in this.m_eeData)
                    {
                        Names names = workBook.Names;
                        if (data is FrequencyExcelData)
                        {
                            FrequencyExcelData frequencyData = data as FrequencyExcelData;
                            Range xValueRange = null;
                            Range valueRange = null;
                            // An empty cell name means that axis is not exported; when both are
                            // empty nothing is written and no chart is made.
                            if (frequencyData.xValueCellName != "")
                            {
                                xValueRange = excelApp.Range[frequencyData.xValueCellName, Type.Missing];
                            }
                            if (frequencyData.valueCellName != "")
                            {
                                valueRange = excelApp.Range[frequencyData.valueCellName, Type.Missing];
                            }
                            int rangeFrequencyCount = 0;
                            int valueCount = 0;
                            bool isVerticalFrequency = true;
                            bool isVerticalXValue = true;
                            double[] yValues = frequencyData.FreqData.yValues;
                            double f0 = frequencyData.FreqData.f0;
                            double df = frequencyData.FreqData.df;
                            if ((xValueRange != null) || (valueRange != null))
                            {
                                // Number of points to write is capped by both the spectrum length
                                // and the target range size.
                                int binCount = yValues.Count<double>();
                                if (xValueRange != null)
                                {
                                    ComputeRangeCount(binCount, xValueRange, out isVerticalXValue, out rangeFrequencyCount);
                                }
                                if (valueRange != null)
                                {
                                    ComputeRangeCount(binCount, valueRange, out isVerticalFrequency, out valueCount);
                                }
                                int startIndex = 0;
                                // The larger of the two counts drives the loop; each range is
                                // written only up to its own count.
                                int maxCount = Math.Max(rangeFrequencyCount, valueCount);
                                int endVal = maxCount;
                                // In index mode the window starts at startIndex and ends before
                                // endIndex, still clipped to the range. Time mode is not applied
                                // to spectra.
                                if (frequencyData.rangeType == ExcelExportRangeType.Index)
                                {
                                    startIndex = frequencyData.startIndex;
                                    endVal = Math.Min(startIndex + maxCount, Math.Min(binCount, frequencyData.endIndex));
                                }
                                // Bins are written from the first cell of each range on.
                                for (int i = startIndex; i < endVal; i++)
                                {
                                    if (xValueRange != null && (i - startIndex) < rangeFrequencyCount)
                                    {
                                        if (isVerticalXValue)
                                        {
                                            // Frequency of bin i is f0 + df*i; with f0 = 0 and df
                                            // = 10, bin 3 is 30.
                                            xValueRange.Cells[(i - startIndex + 1), 1] = f0 + (df * i);
                                        }
                                        else
                                        {
                                            xValueRange.Cells[1, (i - startIndex + 1)] = f0 + (df * i);
                                        }
                                    }
                                    if (valueRange != null && (i - startIndex) < valueCount)
                                    {
                                        if (isVerticalFrequency)
                                        {
                                            valueRange.Cells[(i - startIndex + 1), 1] = yValues[i];
                                        }
                                        else
                                        {
                                            valueRange.Cells[1, (i - startIndex + 1)] = yValues[i];
                                        }
                                    }
                                }
                                if (frequencyData.exportChart)
                                {
                                    CreateChart(excelApp, workBook, frequencyData, Math.Max(endVal - startIndex, 0));
                                }
                            }
                        }
                        else if (data is WaveformExcelData)
                        {
                            WaveformExcelData item = data as WaveformExcelData;
                            bool isVerticalValue = true;
                            bool isVerticalXValue = true;
                            int xValueCount = 0;
                            int valueCount = 0;
                            // Sample spacing in seconds, used to step the timestamp for each
                            // sample.
                            double sampleInterval = item.Waveform.Timing.SampleInterval.TotalSeconds;
                            double[] samples = item.Waveform.GetRawData();
                            Range xValueRange = null;
                            Range valueRange = null;
                            if (item.xValueCellName != "")
                            {
                                xValueRange = excelApp.Range[item.xValueCellName, Type.Missing];
                            }
                            if (item.valueCellName != "")
                            {
                                valueRange = excelApp.Range[item.valueCellName, Type.Missing];
                            }
                            int writtenCount = 0;
                            if ((xValueRange != null) || (valueRange != null))
                            {
                                if (xValueRange != null)
                                {
                                    ComputeRangeCount(item.Waveform.SampleCount, xValueRange, out isVerticalXValue, out xValueCount);
                                }
                                if (valueRange != null)
                                {
                                    ComputeRangeCount(item.Waveform.SampleCount, valueRange, out isVerticalValue, out valueCount);
                                }
                                int startIndex = 0;
                                // The samples are walked until the larger range is full.
                                int maxCount = Math.Max(xValueCount, valueCount);
                                int endIndex = item.Waveform.SampleCount;
                                if (item.rangeType == ExcelExportRangeType.Index)
                                {
                                    startIndex = item.startIndex;
                                    endIndex = Math.Min(endIndex, item.endIndex);
                                }
                                bool pastEndTime = false;
                                // Time of the first sample considered: with t0 = 1.0, interval 0.5
                                // and startIndex 4, this is 3.0.
                                double sampleTime = item.t0 + (startIndex * sampleInterval);
                                while ((startIndex < endIndex) && (writtenCount < maxCount) && !pastEndTime)
                                {
                                    bool inWindow = true;
                                    // In time mode samples before startTime are skipped, and the
                                    // first sample past endTime ends the loop, since later ones
                                    // are later still.
                                    if (item.rangeType == ExcelExportRangeType.Time)
                                    {
                                        if (sampleTime < item.startTime)
                                        {
                                            inWindow = false;
                                        }
                                        else if (sampleTime > item.endTime)
                                        {
                                            inWindow = false;
                                            pastEndTime = true;
                                        }
                                    }
                                    // writtenCount counts written cells only, so output always starts
                                    // in the first cell of each range even when samples are skipped.
                                    if (inWindow)
                                    {
                                        if ((writtenCount < xValueCount) && (xValueRange != null))
                                        {
                                            if (isVerticalXValue)
                                            {
                                                xValueRange.Cells[(writtenCount + 1), 1] = sampleTime;
                                            }
                                            else
                                            {
                                                xValueRange.Cells[1, (writtenCount + 1)] = sampleTime;
                                            }
                                        }
                                        if ((writtenCount < valueCount) && (valueRange != null))
                                        {
                                            if (isVerticalValue)
                                            {
                                                valueRange.Cells[(writtenCount + 1), 1] = samples[startIndex];
                                            }
                                            else
                                            {
                                                valueRange.Cells[1, (writtenCount + 1)] = samples[startIndex];
                                            }
                                        }
                                        writtenCount++;
                                    }
                                    sampleTime += sampleInterval;
                                    startIndex++;
                                }
                            }
                            if (item.exportChart)
                            {
                                // The chart spans exactly the number of samples written, which can
                                // be less than the waveform length.
                                CreateChart(excelApp, workBook, item, writtenCount);
                            }
                        }
                        else if (data is CopyPasteExcelData)
                        {
                            Range range = excelApp.Range[data.CellAddressOrName, Type.Missing];
                            // Goes through the system clipboard so the application parses the text
                            // as a paste, replacing what the clipboard held.
                            Clipboard.SetText(data.DataString);
                            range.Worksheet.Paste(range, Type.Missing);
                        }
                        else
                        {
                            // Plain values go into the top-left cell of the address or name only.
                            Range range = excelApp.Range[data.CellAddressOrName, Type.Missing];
                            range.Cells[1, 1] = data.DataString;
                        }
                    }
                }
                finally
                {
                    excelApp.ScreenUpdating = true;
                }
            }
        }

        /// <summary>
        /// The chart source is fixed at column B starting at row 9: cellIndex 100 gives B9:B108 on
        /// the sheet named by sheetPrefix.
        /// </summary>
        private static void CreateChart(Application excelApp, _Workbook workBook, SignalExcelData data, int cellIndex)
        {
            int lastRow = cellIndex + 8;
            string spreadsheetRangeText = data.sheetPrefix + "B9:B" + lastRow;
            Range source = excelApp.Range[spreadsheetRangeText, Type.Missing];
            if (data.chartType == ExcelChartExportType.Sheet)
            {
                // Sheet mode adds a separate chart sheet; otherwise the chart is embedded in the
                // named worksheet at a fixed position and size.
                dynamic chart = workBook.Charts.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                chart.Name = data.sheetName + Resources.IDS_EXCEL_CHART_NAME;
                chart.ChartWizard(source, XlChartType.xlLine, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            else
            {
                dynamic workSheet = workBook.Worksheets[data.sheetName];
                dynamic obj3 = workSheet.ChartObjects(Type.Missing).Add(200, 100, 300, 200).Chart;
                obj3.ChartWizard(source, XlChartType.xlLine, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
        }

        private static Range GetRangeFromString(_Workbook workBook, string name)
        {
            Range range;
            // "Sheet!Cell" picks the sheet by name, text with '$' is taken as an absolute address
            // on the first worksheet, and anything else is looked up as a workbook name.
            if (name.Contains<char>('!'))
            {
                string[] strArray = name.Split('!');
                string name2 = strArray[0];
                string text = strArray[1];
                range = workBook.Worksheets[name2].Range(text);
            }
            else if (name.Contains<char>('$'))
            {
                range = workBook.Worksheets[1].Range(name);
            }
            else
            {
                range = workBook.Names.Item(name, Type.Missing, Type.Missing).RefersToRange;
            }
            return range;
        }

        /// <summary>
        /// Orientation follows shape: more than one row means a vertical range, otherwise
        /// horizontal. The count is limited to the smaller of range length and sample count.
        /// </summary>
        private static void ComputeRangeCount(int sampleCount, Range r, out bool isVertical, out int count)
        {
            int rows = r.Rows.Count;
            int columns = r.Columns.Count;
            if (rows > 1)
            {
                isVertical = true;
                count = Math.Min(rows, sampleCount);
            }
            else
            {
                isVertical = false;
                count = Math.Min(columns, sampleCount);
            }
        }

        private void ExportSignal(mxwData signal, Range range)
        {
            string str = signal.Value.ToString();
            range.Value = str;
        }
    }
}
