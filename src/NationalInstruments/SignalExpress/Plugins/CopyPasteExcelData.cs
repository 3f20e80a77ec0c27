/*
 * Marks queued text to be pasted through the clipboard rather than stored in one cell.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    public class CopyPasteExcelData : ExcelExporterData
    {
    }
}
