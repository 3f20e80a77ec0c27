using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Filters Type attributes and properties for Label control.
    /// Only restricted set of attributes and properties will be displayed in design-time.
    /// </summary>
    public class mxwLabelTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwLabelTypeDescriptionProvider"/> class.
        /// </summary>
        public mxwLabelTypeDescriptionProvider()
            : base(typeof(Label))
        {
            // Only these Label properties remain visible at design time. A property must be listed
            // here by its exact name to appear in the grid.
            VisibleAttributes.Add("ForeColor");
            VisibleAttributes.Add("BackColor");
            VisibleAttributes.Add("BorderStyle");
            VisibleAttributes.Add("Font");
            VisibleAttributes.Add("Text");
            VisibleAttributes.Add("AutoSize");
        }
    }
}
