/*
 * An expandable converter base, so property grids show the value's sub-properties; derived classes
 * name ConvertType. It claims conversion to string and InstanceDescriptor, but produces them
 * itself only for values whose exact runtime type is ConvertType. Every other case goes to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace NationalInstruments.SignalExpress.Plugins
{
  public abstract class mxwDefaultExpandableTypeConverter : ExpandableObjectConverter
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
      // Exact type match: a value of a type derived from ConvertType goes to the base conversion.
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

    protected virtual InstanceDescriptor ConvertToInstanceDescriptor(object value)
    {
      Type type = ConvertType;
      ConstructorInfo info = type.GetConstructor(Type.EmptyTypes);
      // Describes a call to the public parameterless constructor with no arguments. Setting
      // isComplete to false tells a designer serializer that the properties still need setting
      // after construction.
      return new InstanceDescriptor(info, null, false);
    }

  }
}
