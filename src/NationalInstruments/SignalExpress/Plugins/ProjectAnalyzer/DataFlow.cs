/*
 * True when some output of the first operand's block lists the second operand's block as a
 * consumer, so order matters. Operands that aren't BlockData give false.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    class DataFlow : Operator
    {
        public override object Eval()
        {
            BlockData lhs = Operands[0].Eval() as BlockData;
            BlockData rhs = Operands[1].Eval() as BlockData;
            if (lhs == null || rhs == null) { return false; }
            foreach (mxwData data in lhs.Block.Outputs)
            {
                if (data.Consumers.Contains(rhs.Block))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
