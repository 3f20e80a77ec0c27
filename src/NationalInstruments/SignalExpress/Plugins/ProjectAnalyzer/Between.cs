/*
 * True only when the second operand lies strictly between the first and third, so low 1, value 1,
 * high 5 gives false.
 */
using System;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class Between : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 3)
                MessageSink.Sink.DebugFail(this,
                    new Exception("Incorrect number of operands for Between operator. Only accepts 3"));
            // All three operands must evaluate to boxed doubles; a boxed int makes the cast throw.
            double low = (double)Operands[0].Eval();
            double value = (double)Operands[1].Eval();
            double high = (double)Operands[2].Eval();

            return (low < value && value < high);
        }
    }
}
