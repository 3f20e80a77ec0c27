/*
 * Evaluates its single operand as a block and returns that block's LoopController value.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    class LoopController : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 1)
                MessageSink.Sink.DebugFail(this,
                    new Exception("Incorrect number of operands for LoopController operator."));
            return (Operands[0].Eval() as BlockData).Block.LoopController;
        }
    }
}
