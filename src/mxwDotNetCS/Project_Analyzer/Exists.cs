/*
 * Evaluates to true only when every operand evaluates to a BlockData. Any other result gives
 * false, and having no operands gives true.
 */
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    public class Exists : Operator
    {
        public override object Eval()
        {
            foreach (Operand o in this.Operands)
            {
                if (!(o.Eval() is BlockData))
                {
                    return false;
                }
            }

            return true;
        }

    }


}
