using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Helper methods for editing and changing properties of designed components.
    /// </summary>
    internal class DesignUtility
    {
        /// <summary>
        /// Launch the property editor form on the given component.
        /// </summary>
        /// <param name="component">Component that has the property</param>
        /// <param name="propertyName">Property on which to launch the editing form</param>
        public static void LaunchEditor(System.ComponentModel.IComponent component, string propertyName)
        {
            // Unknown property names, properties without a UITypeEditor, and editors whose style
            // is not Modal all return without doing anything.
            System.ComponentModel.PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(component)[propertyName];
            if (pd != null)
            {
                UITypeEditor editor = pd.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
                if (editor != null)
                {
                    // One proxy serves as the editor's context, its service provider and its
                    // IWindowsFormsEditorService at once.
                    TypeDescriptorContextProxy proxy = new TypeDescriptorContextProxy(component, pd);
                    if (editor.GetEditStyle(proxy) == UITypeEditorEditStyle.Modal)
                    {
                        object oldValue = pd.GetValue(component);
                        // The editor asks the proxy for IWindowsFormsEditorService and gets the
                        // proxy back, so any dialog it opens goes through ShowDialog below.
                        object newValue = editor.EditValue(proxy, proxy, oldValue);
                        // Read-only and collection-typed properties are never written back: a
                        // collection property keeps its existing instance and the returned value
                        // is dropped.
                        if (!pd.IsReadOnly && !typeof(System.Collections.ICollection).IsAssignableFrom(pd.PropertyType))
                        {
                            // Written even when the editor returned the same value it was given.
                            pd.SetValue(component, newValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper ITypeDescriptorContext and IWindowsFormsEditorService implementation back-ed by the component/property parameters.
        /// </summary>
        private class TypeDescriptorContextProxy : 
            System.IServiceProvider,
            System.ComponentModel.ITypeDescriptorContext,
            System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            /// <summary>
            /// Each proxy is bound to a single component/property pair for one edit.
            /// </summary>
            System.ComponentModel.IComponent _component;
            System.ComponentModel.PropertyDescriptor _propertyDescriptor;
            /// <summary>
            /// Filled on first use by ComponentChangeService and kept only once a service is found;
            /// until then it is looked up again on each access.
            /// </summary>
            System.ComponentModel.Design.IComponentChangeService _componentChangeService = null;

            public TypeDescriptorContextProxy(System.ComponentModel.IComponent component, System.ComponentModel.PropertyDescriptor propertyDescriptor)
            {
                _component = component;
                _propertyDescriptor = propertyDescriptor;
            }

            object System.IServiceProvider.GetService(Type serviceType)
            {
                object result = null;
                // The editor service is always answered by the proxy itself, sited or not; every
                // other request goes to the site and yields null for an unsited component.
                if (serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
                {
                    result = this;
                }
                else if (_component.Site != null)
                {
                    result = _component.Site.GetService(serviceType);
                }
                return result;
            }

            System.ComponentModel.IContainer System.ComponentModel.ITypeDescriptorContext.Container 
            {
                get
                {
                    System.ComponentModel.IContainer container = null;
                    // An unsited component has no container, so null is returned.
                    if (_component.Site != null)
                    {
                        container = _component.Site.Container;
                    }
                    return container;
                }
            }

            object System.ComponentModel.ITypeDescriptorContext.Instance
            {
                get { return _component; }
            }

            System.ComponentModel.PropertyDescriptor System.ComponentModel.ITypeDescriptorContext.PropertyDescriptor
            {
                get { return _propertyDescriptor; }
            }

            bool System.ComponentModel.ITypeDescriptorContext.OnComponentChanging()
            {
                bool continueChange = true;
                try
                {
                    // A CheckoutException.Canceled means the change was declined and becomes a
                    // false return so the editor abandons the edit; any other checkout failure
                    // propagates.
                    ComponentChangeService.OnComponentChanging(((System.ComponentModel.ITypeDescriptorContext)this).Instance,
                        ((System.ComponentModel.ITypeDescriptorContext)this).PropertyDescriptor);
                }
                catch (System.ComponentModel.Design.CheckoutException ce)
                {
                    // Compared by reference with the shared Canceled instance, so a different
                    // CheckoutException carrying the same message is rethrown.
                    if (ce == System.ComponentModel.Design.CheckoutException.Canceled)
                    {
                        continueChange = false;
                    }
                    else
                    {
                        throw ce;
                    }
                }
                return continueChange;
            }

            void System.ComponentModel.ITypeDescriptorContext.OnComponentChanged()
            {
                // Old and new values are passed as null, so listeners learn only which property
                // changed, not its values.
                ComponentChangeService.OnComponentChanged(((System.ComponentModel.ITypeDescriptorContext)this).Instance,
                    ((System.ComponentModel.ITypeDescriptorContext)this).PropertyDescriptor, null, null);
            }        

            private System.ComponentModel.Design.IComponentChangeService ComponentChangeService
            {
                get
                {
                    if (_componentChangeService == null)
                    {
                        // The cast reaches GetService above, because ITypeDescriptorContext
                        // extends IServiceProvider; the service therefore comes from the
                        // component's site.
                        _componentChangeService = ((System.ComponentModel.ITypeDescriptorContext)this).GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
                    }
                    return _componentChangeService;
                }
            }

            /// <summary>
            /// LaunchEditor only runs editors whose style is Modal, so the drop-down members are
            /// given nothing to do.
            /// </summary>
            void System.Windows.Forms.Design.IWindowsFormsEditorService.CloseDropDown()
            {
            }

            void System.Windows.Forms.Design.IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control)
            {
            }

            System.Windows.Forms.DialogResult System.Windows.Forms.Design.IWindowsFormsEditorService.ShowDialog(System.Windows.Forms.Form dialog)
            {
                // A null dialog reports a debug failure and returns Abort instead of throwing.
                if (dialog == null)
                {
                    Shared.MessageSink.Sink.DebugFail(this, "null dialog for show dialog.");
                    return DialogResult.Abort;
                }

                DialogResult dr = DialogResult.OK;
                System.Windows.Forms.Design.IUIService uisvc = ((System.ComponentModel.ITypeDescriptorContext)this).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;

                // The handle read before the dialog opens is passed back to SetFocus after it
                // closes so focus returns where it was; a zero handle means there is nothing to
                // restore.
                IntPtr ptrFocus = Shared.Win32Helpers.GetFocus();
                // IUIService lets the host parent and show the dialog; without it the dialog is
                // shown on its own.
                if (uisvc != null)
                {
                    dr = uisvc.ShowDialog(dialog);
                }
                else
                {
                    dr = dialog.ShowDialog();
                }

                if (ptrFocus != IntPtr.Zero)
                    Shared.Win32Helpers.SetFocus(new HandleRef(this, ptrFocus));

                return dr;
            }
        }

        /// <summary>
        /// Executes a change for the specified property.  Needed for undo/redo and serialization to function.
        /// </summary>
        /// <param name="component">The component that the property belongs to.</param>
        /// <param name="propertyName">The name of the property to change.</param>
        /// <param name="value">The new value for the property on the component.</param>
        public static void SetPropertyValue(object component, String propertyName, Object value)
        {
            // propertyName must name an existing property; otherwise pd is null and the calls
            // below use it unchecked.
            System.ComponentModel.PropertyDescriptor pd =
                System.ComponentModel.TypeDescriptor.GetProperties(component)[propertyName];

            // Changing, set, then changed: this order lets undo and serialization see the value
            // both before and after the assignment.
            OnPropertyValueChanging(component, pd, value);

            pd.SetValue(component, value);

            OnPropertyValueChanged(component, pd, value);

            Refresh(component);
        }

        public static void Refresh(Object component)
        {
            // The service is found only through a site, so the refresh is skipped for unsited
            // components and for objects that are not IComponent.
            System.ComponentModel.Design.DesignerActionUIService ap = GetService(component,
                typeof(System.ComponentModel.Design.DesignerActionUIService))
                as System.ComponentModel.Design.DesignerActionUIService;
            if (ap != null)
            {
                ap.Refresh((component as IComponent));
            }
        }

        /// <summary>
        /// Get the ISite for the specified object
        /// </summary>
        public static System.ComponentModel.ISite GetSite(Object component)
        {
            Debug.Assert(component != null, "Invalid parameter!");

            System.ComponentModel.ISite site = null;

            // Objects that are not IComponent have no site and yield null.
            if (component is IComponent)
            {
                site = ((IComponent)component).Site;
            }
            return site;
        }

        /// <summary>
        /// Gets a service for the specified component by using the component's ISite implementation.
        /// </summary>
        /// <param name="component">Component to retrieve the service for.</param>
        /// <param name="serviceType">Type of service to retrieve.</param>
        /// <returns>Object implementing the requested service</returns>
        public static object GetService(Object component, Type serviceType)
        {
            Debug.Assert(component != null, "Invalid parameter!");

            object svc = null;

            System.ComponentModel.ISite site = GetSite(component);
            if (site != null)
            {
                svc = site.GetService(serviceType);
            }
            return svc;
        }

        /// <summary>
        /// Gets the IComponentChangeService and raises the ComponentChanging event.
        /// </summary>
        /// <param name="component">Component that will change property value.</param>
        /// <param name="property">Property that is about to change.</param>
        /// <param name="value">Value that the property will be changed to.</param>
        public static void OnPropertyValueChanging(Object component, PropertyDescriptor property, Object value)
        {
            Debug.Assert(component != null, "Invalid parameter!");

            if (GetSite(component) == null)
            {
                // Notify Component Change service that the property is about to change
                System.ComponentModel.Design.IComponentChangeService componentChangeService =
                GetService(component, typeof(System.ComponentModel.Design.IComponentChangeService))
                as System.ComponentModel.Design.IComponentChangeService;

                if (componentChangeService != null)
                {
                    componentChangeService.OnComponentChanging(component, property);
                }
            }
        }

        /// <summary>
        /// Gets the IComponentChangeService and raises the ComponentChanged event.
        /// </summary>
        /// <param name="component">Component that changed.</param>
        /// <param name="property">Property that changed.</param>
        /// <param name="value">New property value.</param>
        public static void OnPropertyValueChanged(Object component, PropertyDescriptor property, Object value)
        {
            Debug.Assert(component != null, "Invalid parameter!");

            if (GetSite(component) == null)
            {
                // Notify Component Change service that this component was
                // changed since the above operations cannot be applied with undo support
                System.ComponentModel.Design.IComponentChangeService componentChangeService =
                GetService(component, typeof(System.ComponentModel.Design.IComponentChangeService))
                as System.ComponentModel.Design.IComponentChangeService;

                if (componentChangeService != null)
                {
                    componentChangeService.OnComponentChanged(component, property, null, null);
                }
            }
        }
    }

    /// <summary>
    /// Represents the host for hosting tools in a design time cycle.
    /// </summary>
    public class HostSurface : System.ComponentModel.Design.DesignSurface
    {
        private BasicDesignerLoader m_Loader;

        /// <summary>
        /// Creates a new instance of HostSurface.
        /// </summary>
        public HostSurface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new instance of HostSurface with the specified parent service provider.
        /// </summary>
        /// <param name="parentProvider">Service provider object that provides services it lacks to this object.</param>
        public HostSurface(IServiceProvider parentProvider) : base(parentProvider)
        {
            // Both constructors register the same services before anything is loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Sets up required services that all designer hosts share.
        /// </summary>
        private void InitializeComponent()
        {
            // add the proper set of services for the root component's host
            AddService(typeof(System.ComponentModel.Design.DesignerOptionService), new mxwDesignerOptionService());
            AddService(typeof(System.ComponentModel.Design.IMenuCommandService), new DesignerCommandService(this));
        }

        /// <summary>
        /// Performs additional initialization on the design surface to prepare it for user interaction.
        /// </summary>
        internal void Initialize()
        {
            // A surface without a designer host is left untouched.
            if (null == (System.ComponentModel.Design.IDesignerHost)GetService(typeof(System.ComponentModel.Design.IDesignerHost)))
                return;

            // View throws when the surface has no usable view, and the cast fails if the view is
            // not a Control; either way the surface is kept as it is.
            try
            {
                ((Control)View).BackColor = System.Drawing.Color.White;
            }
            catch (Exception)
            {
                // Don't throw for this if IDesignerHost fails to create, 
                // we will just display the doc outline window without any designers in it.
            }
        }

        /// <summary>
        /// Gets or sets an interface to access the loader.
        /// </summary>
        public BasicDesignerLoader Loader
        {
            get
            {
                return m_Loader;
            }
            set
            {
                m_Loader = value;
            }
        }

        /// <summary>
        /// Gets a reference to the UserControl hosted by this HostSurface.
        /// </summary>
        public NationalInstruments.SignalExpress.Plugins.Designer.Components.mxwUserControl UserControl
        {
            get
            {
                // Only the first component in the container is examined; null is returned when the
                // container is missing, is empty, or holds another type first.
                if (ComponentContainer != null && ComponentContainer.Components.Count > 0)
                {
                    return (ComponentContainer.Components[0]) as NationalInstruments.SignalExpress.Plugins.Designer.Components.mxwUserControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a service to this design surface, exposing it through the IServiceContainer interface.
        /// </summary>
        public void AddService(Type type, object serviceInstance)
        {
            // Exposes the protected ServiceContainer; adding a second instance for a type already
            // registered throws ArgumentException.
            ServiceContainer.AddService(type, serviceInstance);
        }
    }

    /// <summary>
    /// Represents a manager for design surfaces that provides the capability to create new design surfaces.
    /// </summary>
    public class HostSurfaceManager : System.ComponentModel.Design.DesignSurfaceManager
    {
        /// <summary>
        /// Creates a new instance of HostSurfaceManager.
        /// </summary>
        public HostSurfaceManager() : base()
        {
            // Both constructors attach the same handler.
            System.ComponentModel.Design.ActiveDesignSurfaceChangedEventHandler activeDesignSurfaceChanged = HostSurfaceManager_ActiveDesignSurfaceChanged;

            ActiveDesignSurfaceChanged += activeDesignSurfaceChanged;
        }

        /// <summary>
        /// Creates a new instance of HostSurfaceManager with the specified parent service provider.
        /// </summary>
        public HostSurfaceManager(IServiceProvider parentProvider) : base(parentProvider)
        {
            ActiveDesignSurfaceChanged += new System.ComponentModel.Design.ActiveDesignSurfaceChangedEventHandler(HostSurfaceManager_ActiveDesignSurfaceChanged);
        }

        /// <summary>
        /// Creates a new design surface.
        /// </summary>
        /// <param name="parentProvider">Service provider from which this design surface can request services.</param>
        /// <returns>Design surface object.</returns>
        protected override System.ComponentModel.Design.DesignSurface CreateDesignSurfaceCore(IServiceProvider parentProvider)
        {
            return new HostSurface(parentProvider);
        }

        /// <summary>
        /// Creates a new design surface, loads it from the given state and wraps it in a HostControl.
        /// </summary>
        /// <returns>The HostControl object that contains all the components.</returns>
        public HostControl GetNewHost(byte[] state)
        {
            // CreateDesignSurface goes through CreateDesignSurfaceCore, so the result is always a
            // HostSurface; passing the manager's ServiceContainer makes its services reachable
            // from the new surface.
            HostSurface surface = (HostSurface)base.CreateDesignSurface(this.ServiceContainer);

            System.ComponentModel.Design.IDesignerHost host = (System.ComponentModel.Design.IDesignerHost)surface.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
            // initiate the loading process for this root object using the CodeDomHostLoader.
            CodeDomHostLoader loader = new CodeDomHostLoader(state);
            // Initialize runs after BeginLoad because it sets the background of View, which exists
            // only once the loader has produced a root component.
            surface.BeginLoad(loader);
            // Loader is stored only after BeginLoad, so it is null while loading is under way.
            surface.Loader = loader;
            surface.Initialize();

            return new HostControl(surface);
        }

        /// <summary>
        /// Invoked when a new design surface becomes active.
        /// </summary>
        private void HostSurfaceManager_ActiveDesignSurfaceChanged(object sender, System.ComponentModel.Design.ActiveDesignSurfaceChangedEventArgs e)
        {
        }
    }
}
