using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Simple textbox-like control for Run-Time execution.
    /// </summary>
    [Designer(typeof(mxwLabelDesigner))]
    [TypeDescriptionProvider(typeof(mxwLabelTypeDescriptionProvider))]
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public class Label : System.Windows.Forms.Label, ImxwDesignerControl, IFilterProperties
    {
        mxwTask m_Task;
        ImxwDesignerManager m_Mgr;

        #region Properties

        /// <summary>
        /// Gets or sets the font of the text displayed by the control.
        /// </summary>
        /// <returns>The <see cref="T:System.Drawing.Font" /> to apply to the text displayed by the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultFont" /> property.</returns>
        [TypeConverter(typeof(mswFontConverter))]
        [Editor(typeof(mswFontEditor), typeof(UITypeEditor))]
        public override Font Font
        {
            get
            {
                // Overridden only to attach the custom font converter and editor. The value itself
                // lives in the base Font.
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Label"/> class.
        /// </summary>
        public Label()
        {
            // A new label sizes itself to its text. AutoSize stays visible in the grid so the user
            // can turn it off.
            AutoSize = true;
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.Click"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
 	        base.OnClick(e);
            this.Focus();
        }

        #region Support code for binding IO to Block Parameters

        /// <summary>
        /// Gets the bound parameters.
        /// </summary>
        /// <value>The bound parameters.</value>
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            // Returns a new empty collection on every get. A label never reports bound parameters,
            // and anything added to the returned collection is lost.
            get { return new mxwProgrammaticParameterBindingCollection(); }
        }

        /// <summary>
        /// Inits the specified task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="mgr">The MGR.</param>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            m_Task = task;
            m_Mgr = mgr;
        }

        /// <summary>
        /// finalize.
        /// </summary>
        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Components changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        public void ComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs args)
        {
        }
        /// <summary>
        /// Gets the type of the data associated with this control.
        /// </summary>
        /// <value>The type of the data.</value>
        public Guid DataType
        {
            // Reports Guid.Empty as its data type. TreeSelector offers only parameters whose Type
            // equals the control's DataType.
            get { return Guid.Empty; }
        }

        #endregion

        #region IFilterProperties Members

        /// <summary>
        /// Removes some property (that are useless in this context) from a given collection.
        /// </summary>
        /// <param name="props">The property descriptor collection to filter.</param>
        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        /// <summary>
        /// Gets the help path of this item.
        /// </summary>
        /// <param name="path">When this method returns, a path to this item's help page.</param>
        /// <returns>
        /// true if a path was returned, false if not.
        /// </returns>
        public bool GetHelpPath(out string path)
        {
            // Every label returns this same help path prefix.
            path = "OI_";
            return true;
        }

        #endregion
    }
}
