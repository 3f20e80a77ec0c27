/*
 * Operator that evaluates its single operand as BlockData and returns the loop controller of that
 * data's block.
 */
using System;
using NationalInstruments.SignalExpress.Shared;
namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	internal class LoopController : Operator
	{
		public override object Eval()
		{
			if (this.Operands.Count != 1)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for LoopController operator."));
			}
			BlockData blockData = this.Operands[0].Eval() as BlockData;
			return blockData.Block.LoopController;
		}
	}
}
