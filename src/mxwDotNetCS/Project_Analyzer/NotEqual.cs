/*
 * Evaluates exactly two operands and returns true when object.Equals finds them different, so two
 * nulls count as equal.
 */
using System;

namespace mxwDotNetCS.Project_Analyzer
{
	public class NotEqual : Operator 
	{

		public override object Eval()
		{
			if(Operands.Count != 2)
			{
				throw new InvalidOperationException("Not Equal Operator only supports two operands");
			}

			object o = Operands[0].Eval();
			object r = Operands[1].Eval();

			return !object.Equals(o, r);
		}
	}
}
