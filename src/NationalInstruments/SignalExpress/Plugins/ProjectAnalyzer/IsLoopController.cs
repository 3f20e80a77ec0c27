/*
 * Evaluates to true when the first block is the loop controller of the second block, or of any
 * controller above it in the second block's chain.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class IsLoopController : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for IsLoopController operator."));
			}

			BlockData bone = Operands[0].Eval() as BlockData;
			BlockData btwo = Operands[1].Eval() as BlockData;
			mxwBlock one = null;
			mxwBlock two = null;

			if (bone != null && btwo != null)
			{
				one = bone.Block;
				two = btwo.Block;

				// For example, if two is controlled by C1 and C1 is controlled by one, the second
				// pass returns true; a null operand or the end of the chain gives false.
				while (one != null && two != null)
				{
					if (one == two.LoopController)
						return true;
					two = two.LoopController;
				}
			}
			return false;
		}
	}
}
