namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Provides a consistent variable table interface to reconcile the
    /// variables within processing and output plugins.
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// Searches the plugin's variable/buffer table with the variable name.
        /// </summary>
        /// <param name="name">
        /// The name of the variable/buffer as it appears in the variable description string.
        /// </param>
        object LookupVariable(string name);

        /// <summary>
        /// Binds the variable definition to the plugin.
        /// </summary>
        bool Bind(VariableDefinition varD);
    }
}
