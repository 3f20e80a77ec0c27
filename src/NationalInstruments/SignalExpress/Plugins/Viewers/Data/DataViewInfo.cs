/*
 * Abstract base for one kind of data view. Subclasses decide which signals they accept and which
 * UI type shows them, while the base stores accepted signals keyed by EData. Lookups and additions
 * go through one shared lock.
 */
using System;
using NationalInstruments.SignalExpress.Shared;
namespace NationalInstruments.SignalExpress.Plugins.Viewers.Data
{
	public abstract class DataViewInfo
	{
		private object m_ThisLock = new object();
		private KeyedList<long, Signal> m_Signals = new KeyedList<long, Signal>();
		/// <summary>
		/// Returns the live collection itself, so access through this property does not take
		/// m_ThisLock.
		/// </summary>
		public KeyedList<long, Signal> Signals
		{
			get
			{
				return this.m_Signals;
			}
		}
		public abstract bool SupportsData(Signal signal);
		public abstract Type GetUIType();
		public bool ContainsData(long eData)
		{
			lock (this.m_ThisLock)
			{
				return this.m_Signals.ContainsKey(eData);
			}
		}
		public bool TryGetData(long eData, out Signal value)
		{
			lock (this.m_ThisLock)
			{
				return this.m_Signals.TryGetValue(eData, out value);
			}
		}
		/// <summary>
		/// A signal whose EData is already present is ignored, so the first signal added for a key
		/// is kept.
		/// </summary>
		public void AddData(Signal signal)
		{
			lock (this.m_ThisLock)
			{
				if (!this.m_Signals.ContainsKey(signal.EData))
				{
					this.m_Signals.Add(signal.EData, signal);
				}
			}
		}
	}
}
