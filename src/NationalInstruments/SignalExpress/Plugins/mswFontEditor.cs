/*
 * Gives Font properties a modal editor: the property grid opens a FontDialog preset to the current
 * font and, on OK, takes the chosen font. If the context, its instance, the provider or its editor
 * service is missing, or if the dialog is cancelled, the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class mswFontEditor : UITypeEditor
  {

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      if ((context != null) && (context.Instance != null) && (provider != null))
      {
        IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
            provider.GetService(typeof(IWindowsFormsEditorService));

        if (edSvc != null)
        {
          FontDialog dialog = new FontDialog();
          Font curVal = value as Font;
          dialog.Font = curVal;

          if (dialog.ShowDialog() == DialogResult.OK)
            value = dialog.Font;
        }
      }
      return value;
    }

  }
}
