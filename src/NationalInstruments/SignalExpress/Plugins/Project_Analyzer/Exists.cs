/*
 * True only when every operand evaluates to a BlockData, and also when there are no operands.
 */
namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	public class Exists : Operator
	{
		public override object Eval()
		{
			foreach (Operand op in this.Operands)
			{
				if (!(op.Eval() is BlockData))
					return false;
			}

			return true;
		}
	}
}
