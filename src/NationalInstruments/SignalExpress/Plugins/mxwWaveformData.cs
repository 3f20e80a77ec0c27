using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    #region WaveformData
    /// <summary>
    /// Data whose waveform samples are each treated as a separate value.
    /// </summary>
    public class mxwWaveformData : mxwData
    {
        public mxwWaveformData(mxwTask task)
            : base(task)
        {
        }
        public AnalogWaveform<double> WfmValue { get { return this.Value as AnalogWaveform<double>; } }
        /// <summary>
        /// Returns the whole Value when there is no waveform or the index is past the last sample.
        /// </summary>
        public override Object GetValue(int index)
        {
            if ((WfmValue != null) && WfmValue.Samples.Count > index)
            {
                return WfmValue.Samples[index].Value;                
            }

            return Value;
        }

        public override string GetName(int index)
        {
            string name = this.Name;
            if ((WfmValue != null) && WfmValue.Samples.Count > index)
            {
                // if we have a waveform every value is a channel in the file
                // sadly we lost the names of the channels in the new software wfm type
                name += "[" + index + "]";
            }

            return name;
        }

        /// <summary>
        /// Without a waveform the data counts as one value. A waveform with 100 samples gives 100.
        /// </summary>
        public override int GetNumValues()
        {
            if (WfmValue != null)
            {
                return (int)WfmValue.Samples.Count;
            }
            return 1;
        }
    }
    #endregion
}
