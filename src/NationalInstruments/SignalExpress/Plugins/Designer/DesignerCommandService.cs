using System;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// The menu command service of a design surface: the designers' verbs and commands.
    /// </summary>
    public class DesignerCommandService : MenuCommandService
    {
        public DesignerCommandService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
