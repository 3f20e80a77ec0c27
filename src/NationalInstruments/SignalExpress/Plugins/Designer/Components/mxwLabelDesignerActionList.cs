using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using NationalInstruments.SignalExpress.Plugins.Properties;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Allows design-time customization of the Text member
    /// </summary>
    /// <typeparam name="TControl">The type of the control.</typeparam>
    /// <typeparam name="TService">The type of the service.</typeparam>
    class mxwLabelDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
        where TControl : class, IComponent
    {
        /// <summary>
        /// Name of Text Member
        /// </summary>
        protected const string MemberNameText = "Text";

        /// <summary>
        /// Initializes a new instance of the <see cref="mxwLabelDesignerActionList&lt;TControl, TService&gt;"/> class.
        /// </summary>
        /// <param name="target">The target object for which the action list is created. You must pass the class that implements the properties for this action list.</param>
        /// <param name="designerService">The designer for the associated class. </param>
        public mxwLabelDesignerActionList(TControl target, TService designerService)
            : base(target)
        {
        }

        /// <summary>
        /// Adds the action items.
        /// </summary>
        protected override void AddActionItems()
        {
            // The smart-tag panel shows only the Text property, under the default category, with a
            // localized name and description.
            AddPropertyItem(MemberNameText, Resources.PROP_Text, CategoryDefault, Resources.DESC_Text);
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                // The target's property is read by name, so MemberNameText must equal the
                // control's property name exactly.
                return GetPropertyValue<string>(MemberNameText);
            }
            set
            {
                // The property is written by name through the base class, not by assigning the
                // control directly.
                SetPropertyValue(MemberNameText, value);
            }
        }
    }
}
