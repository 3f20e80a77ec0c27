/*
 * Converts Font values to display text for property grids. A Font going to string is formatted
 * with the IDS_FONT_STRING resource, given the font name and its size in points. Every other case
 * goes to mxwDefaultTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class mswFontConverter : mxwDefaultTypeConverter
  {
    public override Type ConvertType
    {
      get { return typeof(Font); }
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
        object value, Type destinationType)
    {
      object convValue = null;
      if (value != null && value.GetType() == ConvertType)
      {
        Font newValue = value as Font;
        if (destinationType == typeof(string) && newValue != null)
        {
          convValue = string.Format(Properties.Resources.IDS_FONT_STRING, newValue.Name,
             newValue.SizeInPoints);
        }
      }

      if (convValue == null)
        convValue = base.ConvertTo(context, culture, value, destinationType);

      return convValue;

    }
  }
}
