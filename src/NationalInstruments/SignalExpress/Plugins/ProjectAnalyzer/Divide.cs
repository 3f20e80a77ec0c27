/*
 * Evaluates to the quotient of its two operands, which must evaluate to boxed doubles; a zero
 * divisor gives infinity or NaN instead of an exception.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class Divide : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for divide operator."));
			}
			double left = (double)(Operands[0].Eval());
			double right = (double)(Operands[1].Eval());
			return left / right;
		}
	}
}
