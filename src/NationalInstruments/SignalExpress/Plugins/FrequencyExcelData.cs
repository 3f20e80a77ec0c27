/*
 * Queued spectrum export: the shared signal settings plus the frequency bins to write.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    using NationalInstruments;
    using NationalInstruments.SignalExpress.Shared;

    public class FrequencyExcelData : SignalExcelData
    {
        public FrequencyData FreqData { get; set; }
    }
}
