using System.ComponentModel.Design;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Designer for the Knob control
    /// </summary>
    public class mxwKnobDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwKnobDesigner"/> class.
        /// </summary>
        public mxwKnobDesigner()
        {
        }

        /// <summary>
        /// Initializes the designer action list.
        /// </summary>
        protected override void InitializeDesignerActionList()
        {
            // This designer expects a Knob control. Any other control is reported by the assert,
            // and the action list then gets a null target.
            Knob knob = base.Control as Knob;
            MessageSink.Sink.DebugAssert(knob != null, this, "no knob.");

            mxwKnobDesignerActionList<Knob, mxwKnobDesigner> knobActionList = new mxwKnobDesignerActionList<Knob, mxwKnobDesigner>(knob, this);

            // Built once here. GetDesignerActionList returns this same array on every call.
            m_ActionList = new DesignerActionList[] { knobActionList };
        }

        /// <summary>
        /// Gets the collection of DesignerActionList objects associated with the designer.
        /// </summary>
        /// <returns>The collection of <see cref="T:System.ComponentModel.Design.DesignerActionList" /> objects assigned to the designer.</returns>
        protected override DesignerActionList[] GetDesignerActionList()
        {
            // Null if InitializeDesignerActionList has not run yet.
            MessageSink.Sink.DebugAssert(m_ActionList != null, this, "no actionlist.");

            return m_ActionList;
        }
    }
}
