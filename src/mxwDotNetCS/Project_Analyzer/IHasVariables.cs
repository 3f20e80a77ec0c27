/*
 * Lets a type expose its variable definitions through a symbol table.
 */
namespace mxwDotNetCS.Project_Analyzer
{
    public interface IHasVariables
    {
        SymbolTable<VariableDefinition> SymbolTable { get; }
    }
}
