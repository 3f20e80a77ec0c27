/*
 * Queued waveform export: the shared signal settings plus the samples to write.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    using NationalInstruments;

    public class WaveformExcelData : SignalExcelData
    {
        public AnalogWaveform<double> Waveform { get; set; }
    }
}
