/*
 * A component that acts as its own site and, through GetService, as its own menu command service,
 * so designer code that asks the site for IMenuCommandService gets this object. Every command and
 * verb method does nothing: FindCommand returns null, GlobalInvoke returns false, and Verbs is a
 * fresh empty collection unless a derived class overrides it. Disposing only raises Disposed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
  [Serializable]
  public class VerbHelper : IComponent, ISite, IMenuCommandService
  {
    #region Private member variables
    /// <summary>
    /// Not serialized, so after deserialization it stays null until Container rebuilds it.
    /// </summary>
    [NonSerialized]
    private System.ComponentModel.Container mContainer;
    #endregion

    #region Public methods
    public VerbHelper() { }
    #endregion

    #region Public events

    public event EventHandler Disposed;
    #endregion

    #region Overriden methods/properties
    #region ISite...

    [Browsable(false)]
    public System.ComponentModel.ISite Site
    {
      get
      {
        return this;
      }
      set
      {
        // The site is always this object; any attempt to assign Site throws.
        throw new Exception("I hope this is never called!");
      }
    }

    [Browsable(false)]
    public System.ComponentModel.IComponent Component
    {
      get
      {
        return this;
      }
    }

    [Browsable(false)]
    public System.ComponentModel.IContainer Container
    {
      get
      {
        if (mContainer == null)
          mContainer = new System.ComponentModel.Container();
        return mContainer;
      }
    }

    [Browsable(false)]
    public bool DesignMode
    {
      get
      {
        return false;
      }
    }

    [Browsable(false)]
    string System.ComponentModel.ISite.Name
    {
      get
      {
        return "My Name";
      }
      set
      {
      }
    }
    #endregion ISite...

    #region IServiceProvider...
    public object GetService(Type serviceType)
    {
      // Any other service type yields null.
      if (serviceType == typeof(IMenuCommandService))
        return this;
      return null;
    }
    #endregion IServiceProvider...

    public void Dispose()
    {
      if (Disposed != null)
        Disposed(this, EventArgs.Empty);
    }
    #endregion Overriden methods/properties

    #region IMenuCommandService...

    public void AddCommand(MenuCommand command)
    {
    }

    public void RemoveVerb(DesignerVerb verb)
    {
    }

    public void RemoveCommand(MenuCommand command)
    {
    }

    public MenuCommand FindCommand(CommandID commandID)
    {
      return null;
    }

    public bool GlobalInvoke(CommandID commandID)
    {
      return false;
    }

    public void ShowContextMenu(CommandID menuID, int x, int y)
    {
    }

    public void AddVerb(DesignerVerb verb)
    {
    }

    [Browsable(false)]
    public virtual DesignerVerbCollection Verbs
    {
      // Virtual, so derived classes can return their own verbs; this one builds a new empty
      // collection on every read.
      get
      {
        return new DesignerVerbCollection();
      }
    }
    #endregion
  }
}
