/*
 * Boolean AND over the operands in list order: it stops at the first false, and an empty list
 * gives true.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class And : Operator
    {
        public override object Eval()
        {
            foreach (Operand operand in Operands)
            {
                if (!(bool)operand.Eval())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
