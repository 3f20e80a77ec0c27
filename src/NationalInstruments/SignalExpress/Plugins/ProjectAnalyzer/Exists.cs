/*
 * True when every operand evaluates to a BlockData, meaning its variable matched a block; no
 * operands gives true.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class Exists : Operator
    {
        public override object Eval()
        {
            foreach (Operand operand in Operands)
            {
                if (!(operand.Eval() is BlockData))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
