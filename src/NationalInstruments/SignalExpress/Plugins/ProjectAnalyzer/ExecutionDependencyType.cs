using System;
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Bitmask flags that represent the type of an execution dependency.
    /// </summary>
    [Flags]
    public enum ExecutionDependencyType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Trigger (bit position 0)
        /// </summary>
        Trigger = 0x01,
        /// <summary>
        /// Sample Clock (bit position 1)
        /// </summary>
        SampleClock = 0x02,
        /// <summary>
        /// Reference Clock (bit position 2)
        /// </summary>
        ReferenceClock = 0x04,
        /// <summary>
        /// Master Timebase (bit position 3)
        /// </summary>
        MasterTimebase = 0x08,
        /// <summary>
        /// Front Panel Signal (bit position 4)
        /// </summary>
        FrontPanelSignal = 0x10,
        /// <summary>
        /// Execution (bit position 5)
        /// </summary>
        Execution = 0x20,
        /// <summary>
        /// Convenience mask - matches any timing or trigger dependency.
        /// </summary>
        TimeOrTrig = Trigger | SampleClock | ReferenceClock | MasterTimebase,
        /// <summary>
        /// All - matches any type of execution dependency.
        /// </summary>
        Any = TimeOrTrig | FrontPanelSignal | Execution
    }
}
