/*
 * Base queued item: a target address or name and the string to write there.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    public class ExcelExporterData
    {
        public string CellAddressOrName { get; set; }

        public string DataString { get; set; }
    }
}
