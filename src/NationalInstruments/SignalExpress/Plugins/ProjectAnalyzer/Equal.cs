/*
 * True when every operand's value equals the first operand's value, using Object.Equals. Boxed
 * values compare by type too, so int 1 and double 1.0 count as unequal.
 */
using System;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class Equal : Operator
    {
        public override object Eval()
        {
            if (Operands.Count < 2)
            {
                throw new InvalidOperationException("Not enough parameters for Equal operator");
            }

            object lhs = Operands[0].Eval();

            foreach(Operand operand in Operands)
            {
                if (!Object.Equals(lhs, operand.Eval()))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
