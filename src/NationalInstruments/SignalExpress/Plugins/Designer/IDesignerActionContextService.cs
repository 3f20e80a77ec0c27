/*
 * Exposes one untyped Context object to designer code in this assembly.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    internal interface IDesignerActionContextService
    {
        object Context { get; }
    }
}
