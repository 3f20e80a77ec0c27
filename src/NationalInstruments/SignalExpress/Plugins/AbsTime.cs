using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Contains a time defined in seconds plus fractional seconds (2^64^).
    /// Used to keep additional precision when measuring time.  <br/>
    /// This object uses a layout algorithm that allows it to be used in
    /// exceptionally large buffers without wasting large amounts of memory.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct AbsTime
    {
        /// <summary>
        /// Fractional part of a second down to 1/18446744073709551616 of one second
        /// </summary>
        [FieldOffset(0)]
        public UInt64 fractions;
        /// <summary>
        /// Whole number part of a second
        /// </summary>
        [FieldOffset(8)]
        public Int64 seconds;
    } // AbsTime
}
