/*
 * Models signals as a tree: each Signal carries an EData value given at construction, a
 * DecimationData value that stays 0 until assigned, and child signals keyed by long. WfmSignal
 * only forwards its constructor argument.
 */
using NationalInstruments.NetworkVariable;

namespace NationalInstruments.SignalExpress.Plugins.Viewers.Data
{
    public class WfmSignal : Signal
    {
        public WfmSignal(long eData)
            : base(eData)
        {
        }
    }
    
    public abstract class Signal
    {
        long m_EData;
        long m_DecimationData;
        /// <summary>
        /// Each signal owns its list, and Children has no setter, so children are added in place.
        /// </summary>
        KeyedList<long, Signal> m_Children = new KeyedList<long, Signal>();

        public Signal(long eData)
        {
            EData = eData;
        }

        public long EData
        {
            get { return m_EData; }
            set { m_EData = value; }
        }

        public long DecimationData
        {
            get { return m_DecimationData; }
            set { m_DecimationData = value; }
        }

        public KeyedList<long, Signal> Children
        {
            get { return m_Children; }
        }
    }
}
