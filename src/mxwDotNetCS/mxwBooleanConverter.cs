/*
 * A Boolean converter that shows and accepts localized true and false strings from the resources
 * in place of the default text, and offers them as the standard values with true first.
 */
using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwBooleanConverter : BooleanConverter
    {
        public mxwBooleanConverter()
        {

        }

        // Overides the ConvertTo method of TypeConverter.
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            // For a bool the resource text is returned whatever destinationType asks for; any
            // other value falls back to the base converter.
            if (value.GetType() == typeof(System.Boolean))
            {
                bool boolay = (bool)value;

                if (boolay)
                    return Properties.Resources.IDS_TRUE;
                else
                    return Properties.Resources.IDS_FALSE;
            }
            else
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

        }

        // Overides the ConvertFrom method of TypeConverter.
        public override Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {

            if (value.GetType() == typeof(System.String))
            {
                string comparisonString = (string)value;

                // Only an exact, case-sensitive match on the true string gives true; any other
                // string, including a mistyped one, becomes false rather than an error.
                if (comparisonString == Properties.Resources.IDS_TRUE)
                    return true;
                else
                    return false;
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }

        }

        public override TypeConverter.StandardValuesCollection 
            GetStandardValues(ITypeDescriptorContext context)
        {
            // Create an array of strings to return
            string truestring, falsestring;

            truestring = Properties.Resources.IDS_TRUE;
            falsestring = Properties.Resources.IDS_FALSE;


            string[] values = new string[] {truestring, falsestring};
            return new TypeConverter.StandardValuesCollection(values);
        }
    }
}
