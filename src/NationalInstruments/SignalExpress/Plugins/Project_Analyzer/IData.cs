/*
 * Contract for data that binds to variable definitions and resolves named members.
 */
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	public interface IData
	{
		bool Bind(VariableDefinition varD);
		object LookupVariable(string name);
	}
}
