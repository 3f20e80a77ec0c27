/*
 * Records one execution dependency between two analysed blocks, built from handle and type
 * strings. A numeric type d becomes the flag 2 to the power d, so a type of "5" gives 32. One
 * factory resolves both handles against the block list. The other pairs a block with the hardware
 * generation block that comes before it in the list.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class ExecutionDependencyData
	{
		BlockData m_SourceBlock = null;
		BlockData m_OtherBlock = null;
		ExecutionDependencyType m_DependencyType;

		/// <summary>
		/// A shared instance with type None and no blocks.
		/// </summary>
		static ExecutionDependencyData s_NoDep = new ExecutionDependencyData(ExecutionDependencyType.None);

		public static ExecutionDependencyData None
		{
			get
			{
				return s_NoDep;
			}
		}

		public ExecutionDependencyData(ExecutionDependencyType type)
		{
			DependencyType = type;
		}
		public ExecutionDependencyData()
		{
		}

		public static bool TryCreate
		(
				string src,
				string other,
				string type,
				List<BlockData> blocks,
				out ExecutionDependencyData ret
		)
		{
			ret = null;
			long s;
			long o;
			long d;
			// src is parsed into o and other into s; if any string does not parse, the method
			// returns false and ret stays null.
			if (!long.TryParse(src, out o) || !long.TryParse(other, out s) || !long.TryParse(type, out d))
			{
                return false;
			}

			ret = new ExecutionDependencyData();
			ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, d);

            // Because of the else, a block that matches the source handle is never also taken as
            // the other block.
            foreach (BlockData b in blocks)
            {
                if (b.Unknown == o)
                {
                    ret.SourceBlock = b;
                }
                else if (b.Unknown == s)
                {
                    ret.OtherBlock = b;
                }
            }

            if (ret.SourceBlock == null || ret.OtherBlock == null)
            {
                MessageSink.Sink.DebugFail(null, new Exception("Unable to resolve execution dependency"));
                ret = null;
                return false;
            }
            return true;
		}
		public static bool TryCreate
		(
				string src,
				string type,
				List<BlockData> blocks,
				out ExecutionDependencyData ret
		)
		{
			ret = null;
			long s;
			long d;
			if (!long.TryParse(src, out s) || !long.TryParse(type, out d))
			{
				return false;
			}
			BlockData f = null;
			BlockData l = null;

			// Scans in list order, remembering the last hardware generation block seen, and stops
			// at the block whose handle matches. For blocks [gen A, gen B, X] with X matching, X
			// becomes SourceBlock and gen B becomes OtherBlock. If no generation block comes
			// before the match, nothing is created.
			foreach (BlockData b in blocks)
			{
				if (b.Unknown == s)
				{
					l = b;
					break;
				}
				if (b.Block.BlockKind == mxwBlock.mxwBlockKind.mxwHWGenerationBlockKind)
				{
					f = b;
				}
			}
			if (f != null && l != null)
			{
				ret = new ExecutionDependencyData();
				ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, d);
				ret.SourceBlock = l;
				ret.OtherBlock = f;
				return true;
			}
			return false;
		}

		public ExecutionDependencyType DependencyType
		{
			get
			{
				return m_DependencyType;
			}
			set
			{
				m_DependencyType = value;
			}
		}
		public BlockData OtherBlock
		{
			get
			{
				return m_OtherBlock;
			}
			set
			{
				m_OtherBlock = value;
			}
		}
		public BlockData SourceBlock
		{
			get
			{
				return m_SourceBlock;
			}
			set
			{
				m_SourceBlock = value;
			}
		}
	}
}
