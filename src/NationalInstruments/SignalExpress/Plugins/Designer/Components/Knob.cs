/*
 * A knob control for a designer that keeps its numeric range in step with a collection of
 * programmatic parameter bindings and passes user interaction on to them. Each range change goes
 * through UpdateRange. UpdateRange uses the bindings' own min/max until the user sets Minimum or
 * Maximum, and in every case it coerces both bounds through the bindings. Init supplies the task
 * and manager, initializes each binding and seeds it with the current value. After that, mouse
 * down and mouse up bracket a value-change session, and each value change is pushed to every
 * binding. A type description provider limits the visible properties to a fixed list, and an
 * action list exposes Value, Minimum, Maximum and a bound-parameter editor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.SignalExpress.Shared; 
using NationalInstruments.SignalExpress.Plugins.Properties;
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    [Designer(typeof(mxwKnobDesigner)),
    TypeDescriptionProvider(typeof(mxwKnobTypeDescriptionProvider)),
    ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.Knob))]
    public class Knob : NationalInstruments.UI.WindowsForms.Knob, ImxwDesignerControl, IFilterProperties
    {
        /// <summary>
        /// The setter replaces the whole collection. Init, UpdateRange and the mouse and value
        /// handlers all iterate whichever instance is current.
        /// </summary>
        private mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("ParameterBinding")]
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get { return m_BoundParameters; }
            set { m_BoundParameters = value; }
        }

        public Knob()
        {
            // Values outside Range are clamped to its bounds rather than rejected.
            OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
        }
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;
        /// <summary>
        /// Once Minimum or Maximum has been set, UpdateRange no longer takes defaults from the
        /// bindings. Nothing shown here clears this flag.
        /// </summary>
        private bool m_UserSetRange;

        [Category("Range")]
        public double Minimum
        {
            get
            {
                return Range.Minimum;
            }
            set
            {
                m_UserSetRange = true;
                // For example, with Range 0..10, setting Minimum = 2 calls UpdateRange(2, 10), and
                // each bound is then coerced by the bindings.
                this.UpdateRange(value, Range.Maximum);
            }
        }
        [Category("Range")]
        public double Maximum
        {
            get
            {
                return Range.Maximum;
            }
            set
            {
                // Maximum and minimum values are assigned separately in the property grid. 
                // Hence Maximum must be coerced
                m_UserSetRange = true;
                this.UpdateRange(Range.Minimum, value);
            }

        }

        /// <summary>
        /// If the user has not set a bound and GetMinMax succeeds, the requested min and max are
        /// discarded in favour of the bindings' defaults. Either way, both bounds pass through
        /// CoerceMin and CoerceMax before a new Range is built.
        /// </summary>
        void UpdateRange(double min, double max)
        {
            double defaultMin, defaultMax;
            if (!m_UserSetRange && m_BoundParameters.GetMinMax(out defaultMin, out defaultMax))
            {
                min = defaultMin;
                max = defaultMax;
            }
            Range = new NationalInstruments.UI.Range(m_BoundParameters.CoerceMin(min),
                            m_BoundParameters.CoerceMax(max));
        }

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            m_Task = task;
            m_Mgr = mgr;

            // Each binding receives the task and this control, then the current value, so it
            // starts in sync with the knob.
            foreach (mxwProgrammaticParameterBinding pb in m_BoundParameters)
            {
                pb.Init(task, this);
                pb.ValueChange(Value);
            }
            // This runs after the loop, so the bindings are already initialized when their min/max
            // and coercion are consulted.
            UpdateRange(Range.Minimum, Range.Maximum);
        }


        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Any component change re-applies the current range, so updated binding defaults or
        /// coercion limits take effect.
        /// </summary>
        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
            UpdateRange(Range.Minimum, Range.Maximum);
        }

        public Guid DataType
        {
            get { return Helpers.g_LVDoubleType; }
        }

        #region IFilterProperties Members

        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        #endregion
        #region Help overloads
        /// <summary>
        /// Always reports the same help path and returns true.
        /// </summary>
        public bool GetHelpPath(out string path)
        {
            path = "OI_";
            return true;
        }
        #endregion
        #region Properties overrides
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Pressing the mouse opens a value-change session on each binding, and OnMouseUp
            // closes it with EndValueChange.
            foreach (mxwProgrammaticParameterBinding pb in m_BoundParameters)
            {
                pb.BeginValueChange();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (mxwProgrammaticParameterBinding pb in m_BoundParameters)
            {
                pb.EndValueChange();
            }

        }
        /// <summary>
        /// After the base handler runs, each new value is forwarded to every binding.
        /// </summary>
        protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            base.OnAfterChangeValue(e);
            foreach (mxwProgrammaticParameterBinding pb in m_BoundParameters)
            {
                pb.ValueChange(Value);
            }
        }
        #endregion
    }
    /// <summary>
    /// Property names listed here are the ones made visible for Knob. Minimum and Maximum are the
    /// properties declared on Knob, not the underlying Range.
    /// </summary>
    public class mxwKnobTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        public mxwKnobTypeDescriptionProvider()
            : base(typeof(Knob))
        {
            VisibleAttributes.Add("KnobStyle");
            VisibleAttributes.Add("Border");
            VisibleAttributes.Add("Value");
            VisibleAttributes.Add("PointerColor");
            VisibleAttributes.Add("ForeColor");
            VisibleAttributes.Add("BackColor");
            VisibleAttributes.Add("DialColor");
            VisibleAttributes.Add("CoercionMode");
            VisibleAttributes.Add("CoercionInterval");
            VisibleAttributes.Add("InteractionMode");
            VisibleAttributes.Add("BoundParameters");
            VisibleAttributes.Add("ScaleBaseLineColor");
            VisibleAttributes.Add("ScaleType");
            VisibleAttributes.Add("ScaleBaseLineVisible");
            VisibleAttributes.Add("ScaleVisible");
            VisibleAttributes.Add("ScaleArc");
            VisibleAttributes.Add("Minimum");
            VisibleAttributes.Add("Maximum");
        }
    }
}

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Smart-tag action list for the knob control, giving quick access to its value, range and
    /// bindings.
    /// </summary>
    class mxwKnobDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
        where TControl : class, IComponent
    {
        
            protected const string MemberNameBoundParameters = "BoundParameters";
            protected const string MemberNameValue = "Value";
            protected const string MemberNameMinimum = "Minimum";
            protected const string MemberNameMaximum = "Maximum";
            public mxwKnobDesignerActionList(TControl target, TService designerService)
                : base(target)
            {
            }
            /// <summary>
            /// Adds property items for Value, Minimum and Maximum and a method item that opens the
            /// bound-parameter editor, all in the default category.
            /// </summary>
            protected override void AddActionItems()
            {
                AddPropertyItem(MemberNameValue, Resources.PROP_Value, CategoryDefault,
                    Resources.DESC_Value);

               
                AddPropertyItem(MemberNameMinimum, Resources.PROP_Minimum, CategoryDefault,
                    Resources.DESC_Minimum);

                AddPropertyItem(MemberNameMaximum, Resources.PROP_Maximum, CategoryDefault,
                    Resources.DESC_Maximum);

                AddMethodItem("EditBoundParameters", Resources.VERB_BoundParameters, CategoryDefault,
                    GetPropertyDescription(MemberNameBoundParameters), false);

            }
            /// <summary>
            /// Clears the current action items before launching the collection editor for the
            /// target's BoundParameters property.
            /// </summary>
            public void EditBoundParameters()
            {
                Items.Clear();
                DesignUtility.LaunchEditor(Target, MemberNameBoundParameters);
            }
            /// <summary>
            /// This property and the two below read and write the target's member of the same name
            /// through the base class helpers, using the name constants above.
            /// </summary>
            public double Value
            {
                get { return GetPropertyValue<double>(MemberNameValue); }
                set { SetPropertyValue(MemberNameValue, value); }
            }
            public double Minimum
            {
                get { return GetPropertyValue<double>(MemberNameMinimum); }
                set { SetPropertyValue(MemberNameMinimum, value); }
            }
            public double Maximum
            {
                get { return GetPropertyValue<double>(MemberNameMaximum); }
                set { SetPropertyValue(MemberNameMaximum, value); }
            }
    }
}
