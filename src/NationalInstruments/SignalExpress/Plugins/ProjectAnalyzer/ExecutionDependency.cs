/*
 * Tests whether two blocks share an execution dependency of a chosen kind by checking the engine's
 * recorded dependencies between them in either direction.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class ExecutionDependency : Operator
	{
		private ExecutionDependencyType m_Type;

		public ExecutionDependency(string subType)
		{
			Type = ExecutionDependencyType.None;
			// Maps the info attribute to a flag; "StartAfter" selects Execution, and any unlisted
			// or missing value leaves None.
			switch (subType)
			{
				case "TimeOrTrig":
					Type = ExecutionDependencyType.TimeOrTrig;
					break;
				case "StartAfter":
					Type = ExecutionDependencyType.Execution;
					break;
				case "Any":
					Type = ExecutionDependencyType.Any;
					break;
			}
		}
		public override object Eval()
		{
			BlockData one = Operands[0].Eval() as BlockData;
			BlockData two = Operands[1].Eval() as BlockData;

			List<ExecutionDependencyData> data = Engine.GlobalData.FindDependencies(one, two);
			foreach (ExecutionDependencyData d in data)
			{
				// A dependency counts when its type shares at least one flag bit with Type.
				if ((d.DependencyType & Type) != 0)
				{
					return true;
				}
			}
			return false;
		}

		public ExecutionDependencyType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}
	}
}
