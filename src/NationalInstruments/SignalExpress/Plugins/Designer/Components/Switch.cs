/*
 * Defines an on/off switch control for the form designer that pushes its boolean value into a
 * collection of parameter bindings, with its designer, property-visibility provider and smart-tag
 * action list. Init stores the task and manager, initializes every binding against the task, and
 * sends each one the current value. Every later value change is forwarded to all bindings. Unlike
 * the numeric controls, it keeps no range and does nothing on component changes.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    using NationalInstruments.SignalExpress.Shared;
    using NationalInstruments.UI;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;

    /// <summary>
    /// The attributes attach the visibility provider and designer below, and reuse the base
    /// switch's toolbox image.
    /// </summary>
    [TypeDescriptionProvider(typeof(mxwSwitchTypeDescriptionProvider)), ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.Switch)), Designer(typeof(mxwSwitchDesigner))]
    public class Switch : NationalInstruments.UI.WindowsForms.Switch, ImxwDesignerControl, IFilterProperties
    {
        /// <summary>
        /// The BoundParameters setter can replace this collection; Init and OnValueChanged read
        /// whichever collection is current.
        /// </summary>
        private mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
        }

        public bool GetHelpPath(out string path)
        {
            path = "OI_";
            return true;
        }

        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        /// <summary>
        /// Each binding is initialized with the task before it receives the current value.
        /// </summary>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            this.m_Task = task;
            this.m_Mgr = mgr;
            foreach (mxwProgrammaticParameterBinding binding in this.m_BoundParameters)
            {
                binding.Init(task, this);
                binding.ValueChange(this.Value);
            }
        }

        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Forwards the new value to every binding after the base handler has run.
        /// </summary>
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            foreach (mxwProgrammaticParameterBinding binding in this.m_BoundParameters)
            {
                binding.ValueChange(this.Value);
            }
        }

        /// <summary>
        /// Content serialization writes the bindings themselves into the designer output.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("ParameterBinding")]
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                return this.m_BoundParameters;
            }
            set
            {
                this.m_BoundParameters = value;
            }
        }

        /// <summary>
        /// This control always reports Helpers.g_LVBooleanType as its data type.
        /// </summary>
        public Guid DataType
        {
            get
            {
                return Helpers.g_LVBooleanType;
            }
        }
    }

    /// <summary>
    /// Designer for Switch. GetDesignerActionList returns null until InitializeDesignerActionList
    /// has run.
    /// </summary>
    public class mxwSwitchDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        protected override void InitializeDesignerActionList()
        {
            Switch componentChanged = base.Control as Switch;
            MessageSink.Sink.DebugAssert(componentChanged != null, this, "no Switch.");
            mxwSwitchDesignerActionList<Switch, mxwSwitchDesigner> item = new mxwSwitchDesignerActionList<Switch, mxwSwitchDesigner>(componentChanged, this);
            this.m_ActionList = new DesignerActionList[] { item };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }
    }

    /// <summary>
    /// Names the Switch properties that the base localized provider treats as visible.
    /// </summary>
    public class mxwSwitchTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        public mxwSwitchTypeDescriptionProvider() : base(typeof(Switch))
        {
            base.VisibleAttributes.Add("Value");
            base.VisibleAttributes.Add("ForeColor");
            base.VisibleAttributes.Add("BackColor");
            base.VisibleAttributes.Add("OnColor");
            base.VisibleAttributes.Add("OffColor");
            base.VisibleAttributes.Add("Border");
            base.VisibleAttributes.Add("SwitchStyle");
            base.VisibleAttributes.Add("InteractionMode");
            base.VisibleAttributes.Add("BoundParameters");
        }
    }

    /// <summary>
    /// Smart-tag panel with a boolean Value item and a verb that opens the BoundParameters editor.
    /// </summary>
    internal class mxwSwitchDesignerActionList<TControl, TService> : DesignerActionListBase<TControl> where TControl : class, IComponent
    {
        protected const string MemberNameBoundParameters = "BoundParameters";
        protected const string MemberNameValue = "Value";

        public mxwSwitchDesignerActionList(TControl target, TService designerService) : base(target)
        {
        }

        protected override void AddActionItems()
        {
            base.AddPropertyItem(MemberNameValue, Properties.Resources.PROP_Value, CategoryDefault, Properties.Resources.DESC_Value2);
            base.AddMethodItem("EditBoundParameters", Properties.Resources.VERB_BoundParameters, CategoryDefault, base.GetPropertyDescription(MemberNameBoundParameters), false);
        }

        /// <summary>
        /// Clears the panel's items, then launches the editor on the target's BoundParameters
        /// property.
        /// </summary>
        public void EditBoundParameters()
        {
            base.Items.Clear();
            DesignUtility.LaunchEditor(base.Target, MemberNameBoundParameters);
        }

        public bool Value
        {
            get
            {
                return base.GetPropertyValue<bool>(MemberNameValue);
            }
            set
            {
                base.SetPropertyValue(MemberNameValue, value);
            }
        }
    }
}
