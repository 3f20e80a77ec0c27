using System.ComponentModel.Design;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Designer for the Label control
    /// </summary>
    public class mxwLabelDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        /// <summary>
        /// Initializes a new instance of the <see cref="mxwLabelDesigner"/> class.
        /// </summary>
        public mxwLabelDesigner()
        {
        }

        /// <summary>
        /// Initializes the designer action list.
        /// </summary>
        protected override void InitializeDesignerActionList()
        {
            // This designer expects this assembly's Label. Any other control is reported by the
            // assert, and the action list then gets a null target.
            Label label = base.Control as Label;
            MessageSink.Sink.DebugAssert(label != null, this, "no Text.");

            mxwLabelDesignerActionList<Label, mxwLabelDesigner> labelTextActionList = new mxwLabelDesignerActionList<Label, mxwLabelDesigner>(label, this);
            
            // Built once here. GetDesignerActionList returns this same array on every call.
            m_ActionList = new DesignerActionList[] { labelTextActionList };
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
