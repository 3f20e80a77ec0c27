/*
 * Logical negation of a single operand, which must evaluate to a boxed bool for the cast to
 * succeed.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class Not : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 1)
                MessageSink.Sink.DebugFail(this,
                    new Exception("Incorrect number of operands for Not operator. Must be one"));
            return (!(bool)Operands[0].Eval());
        }
    }
}
