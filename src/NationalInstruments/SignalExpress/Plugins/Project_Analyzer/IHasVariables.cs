/*
 * Exposes the symbol table of variable definitions held by the implementing object.
 */
namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	public interface IHasVariables
	{
		SymbolTable<VariableDefinition> SymbolTable
		{ get; }
	}
}
