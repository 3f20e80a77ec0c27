/*
 * A data view that accepts only WfmSignal and shows it with GraphDataView, plus a Signal subtype
 * that only forwards its Int64 argument to the base constructor.
 */
using System;
using NationalInstruments.SignalExpress.Plugins.Viewers.UI;

namespace NationalInstruments.SignalExpress.Plugins.Viewers.Data
{
	public class GraphInfo : DataViewInfo
	{
		public override bool SupportsData(Signal signal)
		{
			return (signal is WfmSignal);
		}

		public override System.Type GetUIType()
		{
			return typeof(GraphDataView);
		}
	}

	public class DoubleSignal : Signal
	{
		public DoubleSignal(System.Int64 eData) : base(eData)
		{
		}
	}
}
