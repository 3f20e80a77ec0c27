/*
 * Evaluates its single operand as a BlockData and returns that block's LoopController; a result
 * that is not a BlockData leaves bd null, and the member access then throws
 * NullReferenceException.
 */
using System;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    class LoopController : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 1)
            {
                MessageSink.Sink.SendDebugFail(this, new Exception("Incorrect number of operands for LoopController operator."));
            }

            BlockData bd = Operands[0].Eval() as BlockData;

            return bd.LoopController;
        }
    }
}
