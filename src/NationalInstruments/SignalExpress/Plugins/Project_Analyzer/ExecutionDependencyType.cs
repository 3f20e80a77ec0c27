/*
 * Bit flags for kinds of execution dependency; TimeOrTrig joins the four timing and trigger bits,
 * and Any joins all six.
 */
using System;
using System.Xml.Serialization;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	[FlagsAttribute]
	public enum ExecutionDependencyType
    {
		None = 0,
		Trigger = 1,
		SampleClock = 2,
		ReferenceClock = 4,
		MasterTimebase = 8,
		FrontPanelSignal = 16,
		Execution = 32,
		TimeOrTrig = Trigger | SampleClock | ReferenceClock | MasterTimebase,
		Any = Execution | FrontPanelSignal | TimeOrTrig
	};
}
