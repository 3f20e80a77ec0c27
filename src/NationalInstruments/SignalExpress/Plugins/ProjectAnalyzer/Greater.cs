/*
 * Evaluates to true when the first operand is greater than the second; both must evaluate to boxed
 * doubles, or the casts throw.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class Greater : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Greater operator. Only accepts 2"));
			}
			double o1 = (double)(Operands[0].Eval());
			double o2 = (double)(Operands[1].Eval());

			return o1 > o2;
		}
	}
}
