/*
 * Declares delegates for collapse and expand events, plus two enums. EventType holds bit flags for
 * event kinds that can be combined, with mxwEventAll as their union. MsgType is numbered from zero
 * in declaration order.
 */
using System;
using System.Windows.Forms;
using sx = mxwDotNetCS;
using h = mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
    public delegate void CollapsedEventHandler( object sender, CollapsedEventArgs e );
    public delegate void CollapsingEventHandler( object sender, CollapsingEventArgs e );
    public delegate void ExpandedEventHandler( object sender, ExpandedEventArgs e );
    public delegate void ExpandingEventHandler( object sender, ExpandingEventArgs e );

    [Flags] public enum EventType
    {
        mxwEventStatusNone = 0,
        /// <summary>
        /// Each kind takes its own bit, so a mask of mxwEventWarning | mxwEventError is 10 and a
        /// bitwise AND tests for either one.
        /// </summary>
        mxwEventInfo = 1 << 0,
        mxwEventWarning = 1 << 1,
        mxwEventDataLoss = 1 << 2,
        mxwEventError = 1 << 3,
        mxwEventAlarm = 1 << 4,
        mxwEventAlarmOff = 1 << 5,
        mxwEventAll = mxwEventInfo | mxwEventWarning | mxwEventDataLoss | mxwEventError | mxwEventAlarm | mxwEventAlarmOff
    };

    public enum MsgType
    {
        mxwMsgTypeNone = 0,
        mxwMsgTypeHTMLHelp,
        mxwMsgTypeHTMLResource,
        mxwMsgTypeHTMLFile,
        mxwMsgTypeHTMLString,
        mxwMsgTypeTextString,
    };
}
