/*
 * Marks types that expose a symbol table of variable definitions.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public interface IHasVariables
    {
        SymbolTable<VariableDefinition> SymbolTable { get; }
    }
}
