/*
 * Returns the ID, as a double, of the BlockData its one operand evaluates to, or 0.0 otherwise;
 * any other operand count is reported as a debug failure.
 */
using System;

using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    public class Unknown : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 1)
            { MessageSink.Sink.SendDebugFail(this, new Exception("Incorrect number of operands for Unknown. Only takes 1 (type block).")); }
            BlockData bd = Operands[0].Eval() as BlockData;
            if (bd != null)
            {
                return (double)bd.ID;
            }
            return 0.0;
        }

    }
}
