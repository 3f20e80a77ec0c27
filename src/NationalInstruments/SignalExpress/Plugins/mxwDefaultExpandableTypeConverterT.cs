/*
 * Binds ConvertType to the type argument, so no subclass is needed per type.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class mxwDefaultExpandableTypeConverterT<MyType> : mxwDefaultExpandableTypeConverter
  {

    public override Type ConvertType
    {
      get { return typeof(MyType); }
    }
  }
}
