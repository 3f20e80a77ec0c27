using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// This class is created to override some designer option, e.g. IsDirty.
    /// The "Smart Tag Actions Panel" will call "IsDirty" to know whether document is modified or not.
    /// </summary>
    internal class mxwDesignerOptionService : DesignerOptionService
    {
        /// <summary>
        /// Constructor of mxwDesignerOptionService.
        /// </summary>
        public mxwDesignerOptionService()
        {
        }

        /// <summary>
        /// This method populates all options in the option collection.
        /// </summary>
        /// <param name="options">DesignerOptionCollection.</param>
        protected override void PopulateOptionCollection(DesignerOptionCollection options)
        {
            // Options are added only for the root collection; child collections get no extra
            // entries, which avoids recursing into the collections created below.
            if (options.Parent == null)
            {
                DesignerOptions designerOptions = new DesignerOptions();

                // Create a new option collection  with "WindowsFormsDesigner" categorty so that the property
                // browser can show actions.
                designerOptions.UseSmartTags = true;
                // Enabling snap lines together with SnapToGrid lets snap lines take precedence
                // while the grid stays hidden.
                designerOptions.UseSnapLines = true;
                designerOptions.SnapToGrid = true;
                designerOptions.ShowGrid = false;
                designerOptions.ObjectBoundSmartTagAutoShow = true;

                // The path WindowsFormsDesigner\General is where the Windows Forms designer looks
                // up these options; a different name means the settings are ignored.
                DesignerOptionCollection designerOptionCollection = CreateOptionCollection(options, "WindowsFormsDesigner", null);

                // Create a new option collection with "General" so that the property
                // browser can display actions.
                CreateOptionCollection(designerOptionCollection, "General", designerOptions);
            }
        }
    }
}
