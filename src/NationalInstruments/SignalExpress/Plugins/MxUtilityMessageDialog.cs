using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Kinds of content a utility message can carry; only the member names show whether it is help,
    /// an HTML resource, file or string, or plain text.
    /// </summary>
    public enum MsgType
    {
        mxwMsgTypeNone = 0,
        mxwMsgTypeHTMLHelp = 1,
        mxwMsgTypeHTMLResource = 2,
        mxwMsgTypeHTMLFile = 3,
        mxwMsgTypeHTMLString = 4,
        mxwMsgTypeTextString = 5
    }


    /// <summary>
    /// Bit flags, so several event kinds can be combined and tested with a bitwise AND.
    /// </summary>
    [System.FlagsAttribute()]
    public enum EventType
    {
        /// <summary>no events</summary>
        mxwEventStatusNone = 0,
        /// <summary>Informational event</summary>
        mxwEventInfo = 1,
        /// <summary>
        /// Warning that data may have been lost because buffers, FIFOs, queues,
        /// etc. were unable to keep up.
        /// </summary>
        mxwEventWarning = 2,
        /// <summary>Component has experienced a loss of data.</summary>
        mxwEventDataLoss = 4,
        /// <summary>
        /// Informs other components that a component has been in error, but is
        /// still connected.)
        /// </summary>
        mxwEventError = 8,
        /// <summary>Alarm has been triggered</summary>
        mxwEventAlarm = 16,
        /// <summary>An alarm has cleared</summary>
        mxwEventAlarmOff = 32,
        /// <summary>
        /// Occupies bit 6, the last of the low byte that mxwEventAll covers.
        /// </summary>
        mxwEvent = 64,
        /// <summary>
        /// All eight low bits set (0xFF), so this matches every member above, including mxwEvent.
        /// </summary>
        mxwEventAll = 255
    }
}
