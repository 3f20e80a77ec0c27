/*
 * Defines a multiline text box for the form designer that takes part in the designer-control
 * contract without binding to any parameter, with its designer, property-visibility provider and
 * smart-tag action list. Init only stores the task and manager. BoundParameters always hands back
 * a new empty collection, and DataType is Guid.Empty. The Font property is overridden only to
 * attach a custom type converter and editor.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    using NationalInstruments.SignalExpress.Shared;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    [TypeDescriptionProvider(typeof(mxwTextTypeDescriptionProvider)), Designer(typeof(mxwTextDesigner)), ToolboxBitmap(typeof(TextBox))]
    public class Textbox : TextBox, ImxwDesignerControl, IFilterProperties
    {
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        /// <summary>
        /// Configured for multi-line entry: a vertical scroll bar, drag and drop, and Enter and Tab
        /// kept as text instead of moving focus.
        /// </summary>
        public Textbox()
        {
            base.Multiline = true;
            base.ScrollBars = ScrollBars.Vertical;
            base.AllowDrop = true;
            base.AcceptsReturn = true;
            base.AcceptsTab = true;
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

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            this.m_Task = task;
            this.m_Mgr = mgr;
        }

        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Returns a new empty collection on every read, so anything added to it is not kept.
        /// </summary>
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                return new mxwProgrammaticParameterBindingCollection();
            }
        }

        /// <summary>
        /// Guid.Empty marks this control as carrying no data type.
        /// </summary>
        public Guid DataType
        {
            get
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Overridden only to attach the custom converter and editor; both accessors defer to the
        /// base Font.
        /// </summary>
        [TypeConverter(typeof(mswFontConverter)), Editor(typeof(mswFontEditor), typeof(UITypeEditor))]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }
    }

    /// <summary>
    /// Designer for Textbox. GetDesignerActionList returns null until InitializeDesignerActionList
    /// has run.
    /// </summary>
    public class mxwTextDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        protected override void InitializeDesignerActionList()
        {
            Textbox componentChanged = base.Control as Textbox;
            MessageSink.Sink.DebugAssert(componentChanged != null, this, "no Text.");
            mxwTextDesignerActionList<Textbox, mxwTextDesigner> item = new mxwTextDesignerActionList<Textbox, mxwTextDesigner>(componentChanged, this);
            this.m_ActionList = new DesignerActionList[] { item };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }
    }

    /// <summary>
    /// Names the Textbox properties that the base localized provider treats as visible, including
    /// Text and ReadOnly.
    /// </summary>
    public class mxwTextTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        public mxwTextTypeDescriptionProvider() : base(typeof(Textbox))
        {
            base.VisibleAttributes.Add("ForeColor");
            base.VisibleAttributes.Add("BackColor");
            base.VisibleAttributes.Add("BorderStyle");
            base.VisibleAttributes.Add("Font");
            base.VisibleAttributes.Add("Text");
            base.VisibleAttributes.Add("ReadOnly");
        }
    }

    /// <summary>
    /// Smart-tag panel with a single Text item that reads and writes the target's Text by name.
    /// </summary>
    internal class mxwTextDesignerActionList<TControl, TService> : DesignerActionListBase<TControl> where TControl : class, IComponent
    {
        protected const string MemberNameText = "Text";

        public mxwTextDesignerActionList(TControl target, TService designerService) : base(target)
        {
        }

        protected override void AddActionItems()
        {
            base.AddPropertyItem(MemberNameText, Properties.Resources.PROP_Text, CategoryDefault, Properties.Resources.DESC_Text);
        }

        public string Text
        {
            get
            {
                return base.GetPropertyValue<string>(MemberNameText);
            }
            set
            {
                base.SetPropertyValue(MemberNameText, value);
            }
        }
    }
}
