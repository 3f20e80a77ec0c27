/*
 * Wraps a property descriptor so property grids show a localized category, description and display
 * name, and so a property can be hidden. Value access and type information pass straight to the
 * wrapped descriptor. The three localized strings are looked up together on the first read of any
 * of them. Each one falls back to the wrapped descriptor's own text when no resource string
 * exists.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Collections;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
  public sealed class LocalizedPropertyDescriptor : PropertyDescriptor
  {
    private PropertyDescriptor m_Descriptor;
    private string m_LocalCategory;
    private string m_LocalDescription;
    private string m_LocalDisplayName;
    private bool m_Browsable;
    /// <summary>
    /// Set only once the lookups actually run; while DebugOIProperties is on it stays false, so
    /// every read skips the resources and shows the unlocalized text.
    /// </summary>
    private bool m_GotResources;
    private object m_OwningInstance;

    #region Public methods
    public LocalizedPropertyDescriptor(PropertyDescriptor baseDescriptor, bool browsable, object instance)
      : base(baseDescriptor)
    {
      if (baseDescriptor == null)
        throw new ArgumentNullException("baseDescriptor");
      m_Descriptor = baseDescriptor;
      m_Browsable = browsable;
      m_OwningInstance = instance;
    }
    #endregion

    #region Private methods
    private void GetResources(ResourceManager manager)
    {
      if (!m_GotResources)
      {
        if (DebugFeatures.DebugOIProperties)
          return;
        m_GotResources = true;
        IFilterProperties iFilterProperties = m_OwningInstance as IFilterProperties;
        string propName = m_Descriptor.Name;
        // Keys are built from names: for example, a property SampleRate in category Timing is
        // looked up as CAT_Timing, SampleRateDescription and PROP_SampleRate. A missing key yields
        // null from ResourceManager.GetString.
        m_LocalCategory = manager.GetString("CAT_" + m_Descriptor.Category);
        m_LocalDescription = manager.GetString(propName + "Description");

        string helpPath;
        // Without a description string, an owner implementing IFilterProperties can supply a help
        // path. The description then becomes a compiled-help link: the help directory, a
        // backslash, the language-specific sigxtools .chm name, then ::, the help path, the
        // property name and .html.
        if ((m_LocalDescription == null)
          && (iFilterProperties != null)
          && (iFilterProperties.GetHelpPath(out helpPath)))
        {
          string langHelpPath = Helpers.AppendLang("sigxtools");
          langHelpPath += ".chm";
          m_LocalDescription = Helpers.HelpDir + @"\" + langHelpPath + @"::" + helpPath + propName + ".html";
        }
        m_LocalDisplayName = manager.GetString("PROP_" + propName);
      }
    }
    #endregion

    #region Overridden methods/properties
    public override string Category
    {
      get
      {
        GetResources(Properties.Resources.ResourceManager);
        if (m_LocalCategory == null)
          return m_Descriptor.Category;
        return m_LocalCategory;
      }
    }

    public override string Description
    {
      get
      {
        GetResources(Properties.Resources.ResourceManager);
        if (m_LocalDescription == null)
          return m_Descriptor.Description;
        return m_LocalDescription;
      }
    }

    public override string DisplayName
    {
      get
      {
        GetResources(Properties.Resources.ResourceManager);
        if (m_LocalDisplayName == null)
          return m_Descriptor.DisplayName;
        return m_LocalDisplayName;
      }
    }

    public override bool IsBrowsable
    {
      get
      {
        // Hidden when either the constructor's flag or the wrapped descriptor's own attributes say
        // so.
        return m_Browsable && base.IsBrowsable;
      }
    }

    protected override void FillAttributes(IList attributeList)
    {
      base.FillAttributes(attributeList);

      // Adding both attributes also hides the property from tools that read attributes rather than
      // IsBrowsable.
      if (!m_Browsable)
      {
        attributeList.Add(new EditorBrowsableAttribute(EditorBrowsableState.Never));
        attributeList.Add(new BrowsableAttribute(false));
      }
    }
    #endregion

    #region Inherited methods/properties
    public override Type ComponentType
    {
      get
      {
        return m_Descriptor.ComponentType;
      }
    }

    public override bool IsReadOnly
    {
      get
      {
        return m_Descriptor.IsReadOnly;
      }
    }

    public override Type PropertyType
    {
      get
      {
        return m_Descriptor.PropertyType;
      }
    }

    public override bool CanResetValue(object component)
    {
      return m_Descriptor.CanResetValue(component);
    }

    public override object GetValue(object component)
    {
      return m_Descriptor.GetValue(component);
    }

    public override void ResetValue(object component)
    {
      m_Descriptor.ResetValue(component);
    }

    public override void SetValue(object component, object value)
    {
      m_Descriptor.SetValue(component, value);
    }

    public override bool ShouldSerializeValue(object component)
    {
      return m_Descriptor.ShouldSerializeValue(component);
    }
    #endregion
  }
}
