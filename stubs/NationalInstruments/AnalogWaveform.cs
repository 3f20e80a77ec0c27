// Stand-in for the vendor's measurement data types (namespace NationalInstruments): analog
// waveforms with their timing, precision times, and frequency spectra, with the members the
// plug-ins call.
using System;
using System.Collections.Generic;
using NationalInstruments.Restricted;

namespace NationalInstruments
{
    /// <summary>
    /// A time span in seconds.
    /// </summary>
    [Serializable]
    public struct PrecisionTimeSpan
    {
        private readonly double m_Seconds;

        private PrecisionTimeSpan(double seconds)
        {
            m_Seconds = seconds;
        }

        public static PrecisionTimeSpan FromSeconds(double seconds)
        {
            return new PrecisionTimeSpan(seconds);
        }

        public double TotalSeconds { get { return m_Seconds; } }
    }

    /// <summary>
    /// A point in time.
    /// </summary>
    [Serializable]
    public struct PrecisionDateTime
    {
        public PrecisionDateTime(DateTime time)
        {
            DateTime = time;
        }

        public DateTime DateTime { get; private set; }
    }

    /// <summary>
    /// Regular sampling: the time of the first sample and the time between samples.
    /// </summary>
    [Serializable]
    public class WaveformTiming
    {
        public static WaveformTiming CreateWithRegularInterval(TimeSpan sampleInterval, DateTime timeStamp)
        {
            return new WaveformTiming { SampleInterval = sampleInterval, TimeStamp = timeStamp };
        }

        public TimeSpan SampleInterval { get; private set; }
        public DateTime TimeStamp { get; private set; }
    }

    [Serializable]
    public class PrecisionWaveformTiming
    {
        public static PrecisionWaveformTiming CreateWithRegularInterval(PrecisionTimeSpan sampleInterval)
        {
            return new PrecisionWaveformTiming { SampleInterval = sampleInterval };
        }

        public PrecisionTimeSpan SampleInterval { get; private set; }
    }

    [Serializable]
    public class AnalogWaveformSample<T>
    {
        internal AnalogWaveformSample(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// Samples taken at a regular interval. The sample data is loaded through the waveform's
    /// IAnalogWaveformService.
    /// </summary>
    [Serializable]
    public class AnalogWaveform<T> : IServiceProvider
    {
        private T[] m_Data;
        private double m_Interval = 1.0;
        private DateTime m_Start;

        public AnalogWaveform(int sampleCount)
        {
            m_Data = new T[sampleCount];
        }

        public int SampleCount { get { return m_Data.Length; } }

        public IList<AnalogWaveformSample<T>> Samples
        {
            get { return Array.ConvertAll(m_Data, delegate(T v) { return new AnalogWaveformSample<T>(v); }); }
        }

        public T[] GetRawData()
        {
            return (T[])m_Data.Clone();
        }

        public WaveformTiming Timing
        {
            get { return WaveformTiming.CreateWithRegularInterval(TimeSpan.FromTicks((long)(m_Interval * TimeSpan.TicksPerSecond)), m_Start); }
            set
            {
                m_Interval = value.SampleInterval.TotalSeconds;
                m_Start = value.TimeStamp;
            }
        }

        /// <summary>
        /// Unlike the library's precision timing, this one carries no time stamp: the getter gives
        /// only the interval, and the setter leaves the start time held for Timing as it was.
        /// </summary>
        public PrecisionWaveformTiming PrecisionTiming
        {
            get { return PrecisionWaveformTiming.CreateWithRegularInterval(PrecisionTimeSpan.FromSeconds(m_Interval)); }
            set { m_Interval = value.SampleInterval.TotalSeconds; }
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType == typeof(IAnalogWaveformService<T[]>))
                return new DataService(this);
            return null;
        }

        private class DataService : IAnalogWaveformService<T[]>
        {
            private readonly AnalogWaveform<T> m_Owner;

            public DataService(AnalogWaveform<T> owner)
            {
                m_Owner = owner;
            }

            public void LoadData(T[] data)
            {
                m_Owner.m_Data = (T[])data.Clone();
            }
        }
    }

    /// <summary>
    /// A spectrum: the magnitudes at f0, f0 + df, f0 + 2 df ...
    /// </summary>
    [Serializable]
    public class FrequencyData
    {
        public double[] yValues;
        public double f0;
        public double df;
    }
}

namespace NationalInstruments.Restricted
{
    public interface IAnalogWaveformService<TArray>
    {
        void LoadData(TArray data);
    }
}
