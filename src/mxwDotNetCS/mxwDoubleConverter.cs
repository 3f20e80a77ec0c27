/*
 * A double converter that replaces any parsing failure with an exception carrying the localized
 * numeric error text.
 */
using System;
using System.ComponentModel;


namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwDoubleConverter : DoubleConverter
    {

        public mxwDoubleConverter()
        {

        }

        // Overides the ConvertFrom method of TypeConverter.
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            try
            {
                return base.ConvertFrom(context, culture, value);
            }
            catch (Exception)
            {
                // The original exception is not kept as the inner exception, so callers see only
                // the resource message.
                throw new Exception(Properties.Resources.IDS_NUMERIC_ERROR);
            }
        }

    }
}
