/*
 * Holds project-wide analysis data for a RulesEngine, namely the execution dependencies between
 * blocks. The Set methods parse variant XML into parallel lists of handles and types. They turn
 * each entry into an ExecutionDependencyData resolved against the engine's DataList, so that list
 * must be filled first, and append it. ExecutionDependency operators then query the pairs through
 * FindDependencies, reaching this object via the engine.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class GlobalData
	{
		List<ExecutionDependencyData> m_ExecutionDependencies = new List<ExecutionDependencyData>();

		public List<ExecutionDependencyData> ExecutionDependencies
		{
			get
			{
				return m_ExecutionDependencies;
			}
		}

		RulesEngine m_Engine;
		RulesEngine Engine
		{
			get
			{
				return m_Engine;
			}
		}

		public GlobalData(RulesEngine engine)
		{
			m_Engine = engine;
			// Registers itself on the engine, which is how operators evaluated by the engine find
			// these dependencies.
			engine.GlobalData = this;
		}

		public void SetBlockDependencies(string xml)
		{
			DictionaryList<string, string> vars = new DictionaryList<string, string>();
			LVDataReader lv = new LVDataReader(vars, xml);

			lv.Parse();
			List<string> src;
			List<string> other;
			List<string> type;
			bool b = vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out src);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='destinationBlockHandle']/Val", out other);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/EW[Name='signalType']/Val", out type);
			// If any of the three lists is absent, nothing is added.
			if (!b)
			{
				return;
			}
            if (src.Count != other.Count || src.Count != type.Count)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
            }

			// Entries whose handles or type do not parse or do not resolve to blocks are skipped.
			for (int i = 0; i < src.Count; i++)
			{
				ExecutionDependencyData e;
				if (ExecutionDependencyData.TryCreate(src[i], other[i], type[i], Engine.DataList, out e))
				{
					ExecutionDependencies.Add(e);
				}
			}
		}

		public List<ExecutionDependencyData> FindDependencies
		(
				BlockData bOne,
				BlockData bTwo
		)
		{
			List<ExecutionDependencyData> ret = new List<ExecutionDependencyData>();

			foreach (ExecutionDependencyData d in ExecutionDependencies)
			{
				// Matches the pair in either order, so the result is the same whichever block is
				// named first.
				if ((d.SourceBlock == bOne && d.OtherBlock == bTwo) ||
						(d.SourceBlock == bTwo && d.OtherBlock == bOne))
				{
					ret.Add(d);
				}
			}
			return ret;
		}

		public void SetBlockExecutionDependencies(string xml)
		{
			DictionaryList<string, string> vars = new DictionaryList<string, string>();
			LVDataReader lv = new LVDataReader(vars, xml);

			lv.Parse();
			List<string> application;
			List<string> source;
			List<string> type;
			bool b = vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out source);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='blockHandle']/Val", out application);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/EW[Name='stepType']/Val", out type);
			if (!b)
			{
				return;
			}
            if (application.Count != source.Count || application.Count != type.Count)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
            }

			for (int i = 0; i < application.Count; i++)
			{
				try
				{

					// A type that does not parse throws here, and the empty catch skips only that
					// entry.
					long o = long.Parse(type[i]);
					ExecutionDependencyData e = null;

					// A stepType of 2 links the step to its source block, and 1 links it to the
					// last hardware generation block before it; other values add nothing. Both use
					// type exponent 5, which is flag 32.
					if (o == 2) // Execution source
					{
						// Here blockHandle becomes SourceBlock and sourceBlockHandle becomes
						// OtherBlock.
						ExecutionDependencyData.TryCreate(application[i], source[i], "5", Engine.DataList, out e);
					}
					else if (o == 1)
					{
						ExecutionDependencyData.TryCreate(application[i], "5", Engine.DataList, out e);
					}
					if (e != null)
					{
						ExecutionDependencies.Add(e);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
