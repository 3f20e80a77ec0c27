using System;

namespace mxwDotNetCS.Project_Analyzer
{
	class DataFlow : Operator
	{
		public override object Eval()
		{
			// This will calculate whether the block on the left has
			// data flow to the block on the right

			BlockData p1 = Operands[0].Eval() as BlockData;
			BlockData p2 = Operands[1].Eval() as BlockData;

			// Operands that are not blocks yield false rather than an error.
			if(p1 == null || p2 == null)
			{
				return false;
			}

			// Only direct consumers of p1's outputs count. Data passing through intermediate
			// blocks is not followed.
			foreach(BlockOutput o in p1.Outputs)
			{
				if(o.Consumers.Contains(p2))
				{ 
					return true;
				}
			}

			return false;
		}
	}
}
