using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Internal interface.  Because we're using a pure .NET interface, we have
    /// no need for an IUnkown.
    /// </summary>
    interface IFilterProperties
    {
        /// <summary>
        /// Defines the logic to determine which properties are going to be used.
        /// </summary>
        void FilterProperties(PropertyDescriptorCollection props);

        /// <summary>
        /// Determines whether the underlying plugin needs to be sent the
        /// IMxUtility.Help() command.
        /// </summary>
        bool GetHelpPath(out string path);
    }
}
