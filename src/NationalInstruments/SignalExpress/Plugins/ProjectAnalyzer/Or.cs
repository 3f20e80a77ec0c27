/*
 * Boolean OR over the operands: it stops at the first true, and an empty list gives false.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class Or : Operator
    {
        public override object Eval()
        {
            foreach (Operand operand in Operands)
            {
                if ((bool)operand.Eval())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
