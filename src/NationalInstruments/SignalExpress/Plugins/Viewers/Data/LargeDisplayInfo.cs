/*
 * Accepts DoubleSignal, including subclasses through "is", and shows it with LargeDataView.
 */
using System;
using NationalInstruments.SignalExpress.Plugins.Viewers.UI;
namespace NationalInstruments.SignalExpress.Plugins.Viewers.Data
{
	public class LargeDisplayInfo : DataViewInfo
	{
		public override bool SupportsData(Signal signal)
		{
			return signal is DoubleSignal;
		}
		public override Type GetUIType()
		{
			return typeof(LargeDataView);
		}
	}
}
