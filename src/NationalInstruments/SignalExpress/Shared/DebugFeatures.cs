namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// Switches for debugging the plug-ins, all off.
    /// </summary>
    public static class DebugFeatures
    {
        /// <summary>
        /// Shows the operator-interface properties under their code names, without localization.
        /// </summary>
        public static bool DebugOIProperties = false;
    }
}
