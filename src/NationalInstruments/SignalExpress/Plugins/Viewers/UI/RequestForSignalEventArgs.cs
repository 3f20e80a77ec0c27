using System;
using NationalInstruments.SignalExpress.Plugins.Viewers.Data;

namespace NationalInstruments.SignalExpress.Plugins.Viewers.UI
{
    /// <summary>
    ///  Defines a class that represents single event argument of  single event RequestForSignal.
    /// </summary>
    public class RequestForSignalEventArgs : EventArgs
    {
        /// <summary>
        /// Field signal to pass to RequestForSignal event.
        /// </summary>
        public Signal signal;
    }
}
