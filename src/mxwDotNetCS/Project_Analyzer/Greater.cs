/*
 * Returns a boxed bool that is true when the first of exactly two operands evaluates to a larger
 * Double than the second.
 */
using System;

using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    public class Greater : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 2)
            {
                MessageSink.Sink.SendDebugFail(this, new Exception("Incorrect number of operands for Greater operator. Only accepts 2"));
            }
            // Each operand must evaluate to a boxed Double, or the cast throws.
            Double result0 = (Double)Operands[0].Eval();
            Double result1 = (Double)Operands[1].Eval();

            return (result0 > result1);
            
        }
    }
}
