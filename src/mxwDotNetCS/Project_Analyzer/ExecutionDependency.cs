/*
 * Tests whether two blocks are linked by a dependency of selected kinds. Each kind is one bit in
 * the flags enum, with TimeOrTrig and Any as unions. The operator maps a rule sub-type string to a
 * mask. On evaluation it asks the engine's GlobalData for the dependencies between its two
 * operands' blocks and returns true if any of them shares a bit with the mask.
 */
using System;
using System.Collections.Generic;

namespace mxwDotNetCS.Project_Analyzer
{
    [Flags]
    public enum ExecutionDependencyType
    {
        None = 0x00000000,
        Trigger = 0x00000001,
        SampleClock = 0x00000002,
        ReferenceClock = 0x00000004,
        MasterTimebase = 0x00000008,
        FrontPanelSignal = 0x00000010,
        Execution = 0x00000020,
        TimeOrTrig = (Trigger | SampleClock | ReferenceClock | MasterTimebase),
        Any = (Trigger | SampleClock | ReferenceClock | MasterTimebase | FrontPanelSignal | Execution)
    }
    public class ExecutionDependency : Operator
    {
        private ExecutionDependencyType m_Type;

        /// <summary>
        /// A null or unknown sub-type leaves the mask at None, which no dependency can match, so
        /// Eval then returns false.
        /// </summary>
        public ExecutionDependency(string subType)
        {
            Type = ExecutionDependencyType.None;
            if (subType != null)
            {
                switch (subType)
                {
                    case "TimeOrTrig":
                        Type = ExecutionDependencyType.TimeOrTrig;
                        break;
                    case "StartAfter":
                        Type = ExecutionDependencyType.Execution;
                        break;
                    case "Any":
                        Type = ExecutionDependencyType.Any;
                        break;
                }
            }
        }

        public override object Eval()
        {
            BlockData op0 = Operands[0].Eval() as BlockData;
            BlockData op1 = Operands[1].Eval() as BlockData;
            // An operand that does not evaluate to a BlockData is passed as null. Engine must
            // already be set by the rules engine.
            List<ExecutionDependencyData> dependenciesData = Engine.GlobalData.FindDependencies(op0, op1);

            foreach (ExecutionDependencyData data in dependenciesData)
            {
                // For example, a TimeOrTrig mask (0x0F) matches a SampleClock dependency (0x02)
                // but not an Execution one (0x20).
                if ((data.DependencyType & Type) != 0)
                {
                    return true;
                }
            }

            return false;
        }

        public ExecutionDependencyType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
    }
}
