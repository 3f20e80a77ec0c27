/*
 * A non-expandable base converter whose derived classes name ConvertType. It claims conversion to
 * string and InstanceDescriptor, but produces them only for values whose exact runtime type is
 * ConvertType. Every other case passes to TypeConverter.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace NationalInstruments.SignalExpress.Plugins
{
  public abstract class mxwDefaultTypeConverter : TypeConverter
  {

    public abstract Type ConvertType
    {
      get;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      bool retVal = false;

      //Use default behavior to support expected string and complexType conversions
      if ((destinationType == typeof(string))
          || (destinationType == typeof(InstanceDescriptor)))
      {
        retVal = true;
      }
      else
        retVal = base.CanConvertTo(context, destinationType);


      return retVal;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      object convValue = null;
      // Null or derived-type values, and other destination types, leave convValue null and go to
      // the base conversion.
      if (value != null && value.GetType() == ConvertType)
      {
        if (destinationType == typeof(string))
        {
          convValue = value.ToString();
        }
        /* Generates code that matches the constructor for a serializable object */
        else if (destinationType == typeof(InstanceDescriptor))
        {
          convValue = ConvertToInstanceDescriptor(value);
        }
      }

      if (convValue == null)
        convValue = base.ConvertTo(context, culture, value, destinationType);

      return convValue;
    }

    /// <summary>
    /// Virtual, so a derived converter can describe a constructor with arguments. By default it
    /// uses the public parameterless constructor with no arguments and marks the description
    /// incomplete.
    /// </summary>
    protected virtual InstanceDescriptor ConvertToInstanceDescriptor(object value)
    {
      Type type = ConvertType;
      ConstructorInfo info = type.GetConstructor(Type.EmptyTypes);
      return new InstanceDescriptor(info, null, false);
    }
  }
}
