/*
 * Converts values to unsigned 32-bit integers as the base converter does. Any conversion failure
 * is replaced by a plain exception whose message comes from the IDS_NUMERIC_ERROR resource, and
 * the original exception is dropped.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwUInt32Converter : UInt32Converter
    {
        public mxwUInt32Converter()
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            try
            {
                return base.ConvertFrom(context, culture, value);
            }
            catch (Exception)
            {
                throw new Exception(Resources.IDS_NUMERIC_ERROR);
            }            
        }
    }
}
