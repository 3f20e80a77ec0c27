/*
 * Defines a drop-down list control whose choices and selection come from a single bound parameter,
 * with its designer, smart-tag action list and property-visibility provider as nested types. The
 * single binding is also held in a collection, which is what BoundParameters exposes; the
 * BoundParameter setter swaps the binding in both places. Init clears the items, initializes the
 * binding against the task, fills the list from the parameter's string values, and then selects
 * either by matching text or by numeric index. Each later selection change pushes the selected
 * item into the binding.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    using NationalInstruments.SignalExpress.Shared;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    [TypeDescriptionProvider(typeof(Ring.mxwRingTypeDescriptionProvider)), ToolboxBitmap(typeof(ComboBox)), Designer(typeof(Ring.mxwRingDesigner))]
    public class Ring : ComboBox, ImxwDesignerControl, IFilterProperties
    {
        private mxwProgrammaticParameterBinding m_BoundParameter = new mxwProgrammaticParameterBinding();
        private mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        public Ring()
        {
            // DropDownList prevents free typing, so a selection can only be one of the listed
            // items.
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            // Puts the initial binding into the collection so that the field and the collection
            // start out holding the same object.
            this.m_BoundParameters.Add(this.m_BoundParameter);
            this.m_BoundParameters.ItemRemoved += new EventHandler<ParamRemovedEventArgs>(this.m_BoundParameters_ItemRemoved);
        }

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
        /// The items are cleared first so that a repeated Init does not append the parameter's
        /// strings a second time.
        /// </summary>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            base.Items.Clear();
            this.m_Task = task;
            this.m_Mgr = mgr;
            this.m_BoundParameter.Init(task, this);
            if (this.m_BoundParameter.Parameter != null)
            {
                base.Items.AddRange(this.m_BoundParameter.Parameter.StringVals);
                string val = this.m_BoundParameter.Parameter.Value as string;
                if (val != null)
                {
                    // Selection by exact text. Example: with items {"Low","High"} and value
                    // "High", index 1 is selected. When no item matches, FindStringExact returns
                    // -1, which clears the selection.
                    base.SelectedIndex = base.FindStringExact(val);
                }
                else if (this.m_BoundParameter.Parameter.Value is IConvertible)
                {
                    // A non-string value is treated as an index: for example, value 1 selects the
                    // second item. An index outside the item list makes the SelectedIndex setter
                    // throw.
                    base.SelectedIndex = Convert.ToInt32(this.m_BoundParameter.Parameter.Value);
                }
            }
        }

        public void mxwFinalize()
        {
        }

        /// <summary>
        /// When an item is removed from the collection, the field is given a fresh, uninitialized
        /// binding.
        /// </summary>
        private void m_BoundParameters_ItemRemoved(object sender, ParamRemovedEventArgs e)
        {
            this.m_BoundParameter = new mxwProgrammaticParameterBinding();
        }

        /// <summary>
        /// Sends the selected item object to the binding after the base handler runs. The item is
        /// null when the selection is cleared.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            this.m_BoundParameter.ValueChange(base.SelectedItem);
        }

        /// <summary>
        /// Hidden from serialization. Only BoundParameter is persisted, and its setter keeps this
        /// collection in step with it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                return this.m_BoundParameters;
            }
        }

        [Editor(typeof(TreeUITypeEditor), typeof(UITypeEditor)), MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("ParameterBinding")]
        public mxwProgrammaticParameterBinding BoundParameter
        {
            get
            {
                return this.m_BoundParameter;
            }
            set
            {
                // The reference check avoids removing and re-adding the same binding. Otherwise,
                // the old binding is taken out of the collection and the new one added, so the
                // collection keeps exactly the current binding.
                if (this.m_BoundParameter != value)
                {
                    this.m_BoundParameters.Remove(this.m_BoundParameter);
                    this.m_BoundParameter = value;
                    this.m_BoundParameters.Add(this.m_BoundParameter);
                }
            }
        }

        /// <summary>
        /// This control always reports Helpers.g_LVEnumType as its data type.
        /// </summary>
        public Guid DataType
        {
            get
            {
                return Helpers.g_LVEnumType;
            }
        }

        /// <summary>
        /// Smart-tag panel with a single verb that opens the tree editor for BoundParameter.
        /// </summary>
        internal class mxwRingDesignerActionList<TControl, TService> : DesignerActionListBase<TControl> where TControl : class, IComponent
        {
            protected const string MemberNameBoundParameter = "BoundParameter";

            public mxwRingDesignerActionList(TControl target, TService designerService) : base(target)
            {
            }

            protected override void AddActionItems()
            {
                base.AddMethodItem("EditBoundParameter", Properties.Resources.VERB_BoundParameter, CategoryDefault, base.GetPropertyDescription(MemberNameBoundParameter), false);
            }

            /// <summary>
            /// Clears the panel's items, then launches the editor on the target's BoundParameter
            /// property.
            /// </summary>
            public void EditBoundParameter()
            {
                base.Items.Clear();
                DesignUtility.LaunchEditor(base.Target, MemberNameBoundParameter);
            }
        }

        /// <summary>
        /// Designer for Ring. The action list must be built in InitializeDesignerActionList before
        /// GetDesignerActionList returns it; until then it is null.
        /// </summary>
        public class mxwRingDesigner : BaseControlDesigner
        {
            private DesignerActionList[] m_ActionList;

            protected override void InitializeDesignerActionList()
            {
                Ring component = base.Control as Ring;
                MessageSink.Sink.DebugAssert(component != null, this, "no Ring.");
                mxwRingDesignerActionList<Ring, mxwRingDesigner> item = new mxwRingDesignerActionList<Ring, mxwRingDesigner>(component, this);
                this.m_ActionList = new DesignerActionList[] { item };
            }

            protected override DesignerActionList[] GetDesignerActionList()
            {
                MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
                return this.m_ActionList;
            }
        }

        /// <summary>
        /// Names the Ring properties that the base localized provider treats as visible.
        /// </summary>
        public class mxwRingTypeDescriptionProvider : LocalizedTypeDescriptionProvider
        {
            public mxwRingTypeDescriptionProvider() : base(typeof(Ring))
            {
                base.VisibleAttributes.Add("ForeColor");
                base.VisibleAttributes.Add("BackColor");
                base.VisibleAttributes.Add("Border");
                base.VisibleAttributes.Add("BoundParameter");
            }
        }
    }
}
