/*
 * Defines a numeric-entry control for the form designer that keeps its value and range in step
 * with a collection of parameter bindings, along with its designer, property-visibility provider
 * and smart-tag action list. Init stores the task and manager, initializes every binding against
 * the task, pushes the current value into each one, and then recomputes the range. After that,
 * each committed value change is pushed to all bindings. UpdateRange takes the range from the
 * bindings' own min/max until the user assigns Minimum or Maximum, and in every case passes both
 * ends through the collection's coercion. The designer builds its single action list in
 * InitializeDesignerActionList and returns it from GetDesignerActionList, so the first must run
 * before the second.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    using NationalInstruments.SignalExpress.Shared;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The attributes attach the property-visibility provider and designer declared below, and
    /// reuse the base numeric edit's toolbox image.
    /// </summary>
    [TypeDescriptionProvider(typeof(mxwNumericTypeDescriptionProvider)), ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.NumericEdit)), Designer(typeof(mxwNumericDesigner))]
    public class Numeric : NationalInstruments.UI.WindowsForms.NumericEdit, ImxwDesignerControl, IFilterProperties
    {
        /// <summary>
        /// The BoundParameters setter can replace this collection, so Init, UpdateRange and the
        /// value handlers always read whichever collection is current.
        /// </summary>
        private mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;
        /// <summary>
        /// Becomes true once Minimum or Maximum is assigned. From then on, UpdateRange no longer
        /// takes the range from the bindings. Nothing in this class sets it back to false.
        /// </summary>
        private bool m_UserSetRange;

        public Numeric()
        {
            // A typed value outside the range is coerced using the increment instead of being left
            // out of range.
            this.OutOfRangeMode = NumericOutOfRangeMode.CoerceUsingIncrement;
        }

        /// <summary>
        /// Recomputes the range whenever a designer component changes, passing the current ends as
        /// the fallback for when the bindings supply no min/max.
        /// </summary>
        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
            this.UpdateRange(base.Range.Minimum, base.Range.Maximum);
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
        /// Order matters here. Each binding must be initialized with the task before it receives
        /// ValueChange, and the range is recomputed last so that it reflects the bindings just
        /// initialized.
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
            this.UpdateRange(this.Range.Minimum, this.Range.Maximum);
        }

        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Runs after the base control has committed a new value, so each binding receives the
        /// value after the change.
        /// </summary>
        protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            base.OnAfterChangeValue(e);
            foreach (mxwProgrammaticParameterBinding binding in this.m_BoundParameters)
            {
                binding.ValueChange(this.Value);
            }
        }

        /// <summary>
        /// Once focus leaves, clears the parent container's active control, but only when the
        /// parent is a ContainerControl; any other parent is left untouched.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ContainerControl parent = base.Parent as ContainerControl;
            if (parent != null)
            {
                parent.ActiveControl = null;
            }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
        }

        /// <summary>
        /// The bindings' range wins only while the user has not set one. Example: the passed range
        /// is 0..10, m_UserSetRange is false, and GetMinMax reports 2..8, so 2..8 replaces 0..10.
        /// After Minimum = 1, the flag is true and 1..current maximum is used instead. Either way,
        /// each end goes through CoerceMin/CoerceMax before the new Range is assigned.
        /// </summary>
        private void UpdateRange(double min, double max)
        {
            double boundMin;
            double boundMax;
            if (!this.m_UserSetRange && this.BoundParameters.GetMinMax(out boundMin, out boundMax))
            {
                min = boundMin;
                max = boundMax;
            }
            base.Range = new Range(this.BoundParameters.CoerceMin(min), this.BoundParameters.CoerceMax(max));
        }

        /// <summary>
        /// Content serialization makes the designer write out the bindings held in the collection
        /// rather than the collection reference.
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
        /// This control always reports Helpers.g_LVDoubleType as its data type.
        /// </summary>
        public Guid DataType
        {
            get
            {
                return Helpers.g_LVDoubleType;
            }
        }

        /// <summary>
        /// Setting Maximum marks the range as user-chosen, which stops the bindings from dictating
        /// it. The current minimum is kept and both ends are still coerced.
        /// </summary>
        [Category("Range")]
        public double Maximum
        {
            get
            {
                return this.Range.Maximum;
            }
            set
            {
                this.m_UserSetRange = true;
                this.UpdateRange(this.Range.Minimum, value);
            }
        }

        /// <summary>
        /// Same as Maximum: setting Minimum flags the range as user-set and keeps the current
        /// maximum.
        /// </summary>
        [Category("Range")]
        public double Minimum
        {
            get
            {
                return this.Range.Minimum;
            }
            set
            {
                this.m_UserSetRange = true;
                this.UpdateRange(value, this.Range.Maximum);
            }
        }
    }

    /// <summary>
    /// Designer for Numeric that supplies one smart-tag action list.
    /// </summary>
    public class mxwNumericDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        protected override void InitializeDesignerActionList()
        {
            Numeric numeric = base.Control as Numeric;
            // This is only a debug check. If the control is not a Numeric, the action list is
            // still built, with a null target.
            MessageSink.Sink.DebugAssert(numeric != null, this, "no Numeric.");
            mxwNumericDesignerActionList<Numeric, mxwNumericDesigner> item = new mxwNumericDesignerActionList<Numeric, mxwNumericDesigner>(numeric, this);
            this.m_ActionList = new DesignerActionList[] { item };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            // Returns null if InitializeDesignerActionList has not run yet.
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }
    }

    /// <summary>
    /// Names the Numeric properties that the base localized provider treats as visible.
    /// </summary>
    public class mxwNumericTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        public mxwNumericTypeDescriptionProvider()
            : base(typeof(Numeric))
        {
            base.VisibleAttributes.Add("BorderStyle");
            base.VisibleAttributes.Add("TextAlign");
            base.VisibleAttributes.Add("UpDownAlign");
            base.VisibleAttributes.Add("Value");
            base.VisibleAttributes.Add("ForeColor");
            base.VisibleAttributes.Add("BackColor");
            base.VisibleAttributes.Add("CoercionMode");
            base.VisibleAttributes.Add("CoercionInterval");
            base.VisibleAttributes.Add("InteractionMode");
            base.VisibleAttributes.Add("FormatMode");
            base.VisibleAttributes.Add("Minimum");
            base.VisibleAttributes.Add("Maximum");
            base.VisibleAttributes.Add("BoundParameters");
        }
    }

    /// <summary>
    /// Smart-tag panel offering Value, Minimum and Maximum as editable items, plus a verb that
    /// opens the editor for BoundParameters.
    /// </summary>
    internal class mxwNumericDesignerActionList<TControl, TService> : DesignerActionListBase<TControl> where TControl : class, IComponent
    {
        protected const string MemberNameBoundParameters = "BoundParameters";
        protected const string MemberNameValue = "Value";
        protected const string MemberNameMinimum = "Minimum";
        protected const string MemberNameMaximum = "Maximum";

        public mxwNumericDesignerActionList(TControl target, TService designerService) : base(target)
        {
        }

        protected override void AddActionItems()
        {
            base.AddPropertyItem(MemberNameValue, Properties.Resources.PROP_Value, CategoryDefault, Properties.Resources.DESC_Value);
            base.AddPropertyItem(MemberNameMinimum, Properties.Resources.PROP_Minimum, CategoryDefault, Properties.Resources.DESC_Minimum);
            base.AddPropertyItem(MemberNameMaximum, Properties.Resources.PROP_Maximum, CategoryDefault, Properties.Resources.DESC_Maximum);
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

        /// <summary>
        /// Reads and writes the target's Maximum by name, so a set goes through Numeric.Maximum and
        /// flags the range as user-set.
        /// </summary>
        public double Maximum
        {
            get
            {
                return base.GetPropertyValue<double>(MemberNameMaximum);
            }
            set
            {
                base.SetPropertyValue(MemberNameMaximum, value);
            }
        }

        public double Minimum
        {
            get
            {
                return base.GetPropertyValue<double>(MemberNameMinimum);
            }
            set
            {
                base.SetPropertyValue(MemberNameMinimum, value);
            }
        }

        /// <summary>
        /// Reads and writes the target's Value by name. A change then reaches the bindings through
        /// the control's value-change handling.
        /// </summary>
        public double Value
        {
            get
            {
                return base.GetPropertyValue<double>(MemberNameValue);
            }
            set
            {
                base.SetPropertyValue(MemberNameValue, value);
            }
        }
    }
}
