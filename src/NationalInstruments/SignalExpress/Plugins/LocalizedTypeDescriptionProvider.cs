/*
 * A type description provider that wraps whatever provider the type had when this one was built,
 * and hands out LocalizedTypeDescriptor objects around that provider's descriptors.
 * VisibleAttributes names the properties to show; while it is empty, FilterAttributes is false and
 * every property stays browsable. The generic subclass supplies the type through a parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class LocalizedTypeDescriptionProvider : TypeDescriptionProvider
  {
    private TypeDescriptionProvider m_Base;

    private List<string> m_VisibleAttributes = new List<string>();
    public List<string> VisibleAttributes
    {
      get
      {
        return m_VisibleAttributes;
      }
    }
    public bool FilterAttributes
    {
      get
      {
        return m_VisibleAttributes.Count > 0;
      }
    }

    public LocalizedTypeDescriptionProvider(Type t)
    {
      m_Base = TypeDescriptor.GetProvider(t);
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
      return new LocalizedTypeDescriptor(m_Base.GetTypeDescriptor(objectType, instance), instance, this);
    }

    public override ICustomTypeDescriptor GetExtendedTypeDescriptor(object instance)
    {
      return new LocalizedTypeDescriptor(m_Base.GetExtendedTypeDescriptor(instance), instance, this);
    }
  }

  public class LocalizedTypeDescriptionProviderT<T> : LocalizedTypeDescriptionProvider
  {
    public LocalizedTypeDescriptionProviderT()
      : base(typeof(T))
    {
    }
  }
}
