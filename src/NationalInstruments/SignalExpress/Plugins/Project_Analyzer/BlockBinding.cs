/*
 * Pairs one block rule with a list of candidate blocks and a cursor over that list. The cursor
 * starts on the first candidate, MoveNext advances it, and Reset puts it back at the start.
 */
using System;
using System.Collections.Generic;
namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	internal class BlockBinding
	{
		private BlockRule m_Rule;
		private List<BlockData> m_PotentialBlocks = new List<BlockData>();
		private int m_CurrentIndex;
		public BlockRule Rule
		{
			get
			{
				return this.m_Rule;
			}
		}
		public List<BlockData> PotentialBlocks
		{
			get
			{
				return this.m_PotentialBlocks;
			}
		}
		public BlockData CurrentBlock
		{
			get
			{
				// Index 0 is current right after construction, so no MoveNext is needed first. An
				// empty list, or a cursor past the end, gives null.
				if (this.m_CurrentIndex < this.PotentialBlocks.Count)
				{
					return this.PotentialBlocks[this.m_CurrentIndex];
				}
				return null;
			}
		}
		public BlockBinding(BlockRule rule)
		{
			this.m_Rule = rule;
			this.m_CurrentIndex = 0;
		}
		public bool MoveNext()
		{
			// The index is incremented before the test. With two candidates, the first call moves
			// to index 1 and returns true; the second moves to 2, returns false, and CurrentBlock
			// then returns null.
			if (++this.m_CurrentIndex < this.PotentialBlocks.Count)
			{
				return true;
			}
			return false;
		}
		public void Reset()
		{
			this.m_CurrentIndex = 0;
		}
	}
}
