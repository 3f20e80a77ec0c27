/*
 * Wraps a type's property list so each property comes back as a LocalizedPropertyDescriptor. A
 * property is marked browsable only when the owning provider does not filter or lists the
 * property's name. After wrapping, an instance implementing IFilterProperties receives the
 * collection and can change it.
 */
using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
  public sealed class LocalizedTypeDescriptor : CustomTypeDescriptor
  {
    private LocalizedTypeDescriptionProvider m_Owner;
    private object m_Instance;

    #region Public methods
    public LocalizedTypeDescriptor(ICustomTypeDescriptor descriptor, object instance, LocalizedTypeDescriptionProvider owner)
      : base(descriptor)
    {
      if (descriptor == null)
        throw new ArgumentNullException("descriptor");
      m_Owner = owner;
      m_Instance = instance;
    }
    #endregion

    #region Overridden methods
    public override PropertyDescriptorCollection GetProperties()
    {
      // The parameterless form goes through the same wrapping with no attribute filter.
      return GetProperties(null);
    }

    public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      // Built from null so it starts empty and stays writable, which lets FilterProperties add or
      // remove entries.
      PropertyDescriptorCollection Col = new PropertyDescriptorCollection(null);

      foreach (PropertyDescriptor descriptor in base.GetProperties(attributes))
      {
        LocalizedPropertyDescriptor wrappedDescriptor = new LocalizedPropertyDescriptor(descriptor,
            (!m_Owner.FilterAttributes) || m_Owner.VisibleAttributes.Contains(descriptor.Name), m_Instance);
        Col.Add(wrappedDescriptor);
      }

      IFilterProperties iFilterProperties = m_Instance as IFilterProperties;
      if (iFilterProperties != null)
      {
        iFilterProperties.FilterProperties(Col);
      }

      return Col;
    }
    #endregion
  }
}
