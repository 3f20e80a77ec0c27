using System;
using System.Linq;
using System.ComponentModel.Design;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Base for smart-tag action lists on one component; the panel is rebuilt from scratch on every
    /// GetSortedActionItems call, so subclasses add items there rather than caching them.
    /// </summary>
    internal abstract class DesignerActionListBase<TControl> : DesignerActionList, IServiceProvider, IDesignerActionContextService where TControl : class, IComponent
    {
        #region Private Fields

        protected const string MemberNameID = "ID";
        protected static readonly string CategoryDefault = String.Empty;

        private TControl m_Target;

        // stores the list of items (ActionItem)
        // shown in the SmartTagPanel of the control
        private DesignerActionItemCollection _list;

        #endregion
        #region Constructor

        /// <summary>
        /// The designer action list using the control.
        /// </summary>
        /// <param name="target">The control.</param>
        public DesignerActionListBase(TControl target)
            : base(target)
        {
            m_Target = target;
            _list = new DesignerActionItemCollection();
            // If you want the SmartTag to be shown by default by Visual Studio 
            // when switching to Design mode this property needs to be true.
            this.AutoShow = false;

            // Subscribes so the panel refreshes when the edited component changes elsewhere; no
            // handler is ever removed, so the service keeps this list alive.
            IComponentChangeService componentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (componentChangeService != null)
            {
                componentChangeService.ComponentChanged += OnComponentChanged;
            }
        }

        #endregion

        #region Public Properties

        internal TControl Target
        {
            get
            {
                return m_Target;
            }
        }

        #endregion

        #region Abstract Methods

        protected abstract void AddActionItems();

        #endregion

        #region Overriden SmartTag (DesignerActionList) Methods

        /// <summary>
        /// Method that returns a collection of DesignerActionItems that represent
        /// items to be shown in the SmartTag panel.
        /// </summary>
        /// <returns>The collection of DesignerActionItems.</returns>
        public sealed override DesignerActionItemCollection GetSortedActionItems()
        {
            // Clearing first keeps repeated calls from showing the same items twice; default items
            // always come before the subclass items.
            _list.Clear();
            this.AddDefaultItems();
            this.AddActionItems();

            // Return the list of DesignerActionItems. 
            return _list;
        }

        #endregion

        #region Event Handlers

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            try
            {
                // Only changes to this list's own component trigger a refresh, not changes to
                // other components on the surface.
                if (e.Component == this.Context)
                {
                    this.Refresh();
                }
            }
            catch (ObjectDisposedException)
            {
                // This exception throws if the control was disposed. 
                // We do nothing in this case.
            }
        }

        #endregion

        #region ActionItem Helper Methods

        public void AddTextItem(string displayName, string category)
        {
            _list.Add(new DesignerActionTextItem(displayName, category));
        }

        public void AddHeaderItem(string displayName)
        {
            // DesignerActionHeaderItem uses the display name as its category, so items grouped
            // under a header must pass the same string as their category.
            _list.Add(new DesignerActionHeaderItem(displayName));
        }

        public void AddAppearanceHeaderItem()
        {
            this.AddHeaderItem(NationalInstruments.SignalExpress.Plugins.Properties.Resources.CAT_Appearance);
        }

        public void AddBehaviorHeaderItem()
        {
            this.AddHeaderItem(NationalInstruments.SignalExpress.Plugins.Properties.Resources.CAT_Behavior);
        }

        public void AddMethodItem(string memberName, string displayName, string category, string description, bool includeAsDesignerVerb)
        {
            _list.Add(new DesignerActionMethodItem(this, memberName, displayName, category, description, includeAsDesignerVerb));
        }

        public void AddPropertyItem(string memberName)
        {
            this.AddPropertyItem(memberName, memberName);
        }

        public void AddPropertyItem(string memberName, string displayName)
        {
            // Uses the empty default category, and the description comes from the property's
            // DescriptionAttribute on Target.
            this.AddPropertyItem(memberName, displayName, CategoryDefault, this.GetPropertyDescription(memberName));
        }

        public void AddPropertyItem(string memberName, string displayName, string category, string description)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, description));
        }

        public void AddPropertyItem(object component, string memberName, string displayName, string category)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, this.GetPropertyDescription(component, memberName)));
        }

        /// <summary>
        /// Lets the tooltip text be taken from a different property than the one being edited.
        /// </summary>
        public void AddPropertyItem(object component, string memberName, string displayName, string descriptionMemberName, string category)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, this.GetPropertyDescription(component, descriptionMemberName)));
        }

        /// <summary>
        /// Gets a list of ActionItems that are about to be added to the SmartTagPanel.
        /// This property allows other classes that are derived from this class
        /// to easily add ActionItems to the SmartTagPanel without knowing much
        /// information about the base class.
        /// </summary>
        protected DesignerActionItemCollection Items
        {
            get
            {
                return _list;
            }
        }

        protected virtual void AddDefaultItems()
        {
        }

        #endregion

        #region UIHierarchyElement Specific Properties (override as needed)

        public string ID
        {
            get
            {
                // Returns null when the component has no string property named ID, since
                // GetPropertyValue falls back to default.
                return this.GetPropertyValue<string>(MemberNameID);
            }
            set
            {
                this.SetPropertyValue(MemberNameID, value);
            }
        }

        #endregion

        #region IServiceProvider Methods

        /// <summary>
        /// Virtual so subclasses can supply services the base DesignerActionList cannot resolve;
        /// the constructor already calls it.
        /// </summary>
        public virtual object GetService(Type serviceType)
        {
            return base.GetService(serviceType);
        }

        #endregion

        /// <summary>
        /// Shortcut property to get at the control being edited
        /// </summary>
        public virtual object Context
        {
            get
            {
                return this.Target;
            }
        }

        #region Property Item Helpers

        /// <summary>
        /// Shortcut method to get at the description attribute for the given property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The value of the description attribute for the property.</returns>
        protected string GetPropertyDescription(string propertyName)
        {
            return this.GetPropertyDescription(this.Target, propertyName);
        }

        /// <summary>
        /// Gets the description attribute for the specified property.
        /// </summary>
        /// <param name="component">The component whose properties are about to be accessed.</param>
        /// <param name="propertyName">The property name you are trying to get a description for.</param>
        /// <returns>The description of the specified property.</returns>
        protected string GetPropertyDescription(object component, string propertyName)
        {
            // Goes through TypeDescriptor, so designer-filtered or shadowed properties are found,
            // not only CLR properties. Returns an empty string when the property or its attribute
            // is absent.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(component)[propertyName];
            if (descriptor != null)
            {
                DescriptionAttribute attribute = descriptor.Attributes[typeof(DescriptionAttribute)] as DescriptionAttribute;
                if (attribute != null)
                {
                    return attribute.Description;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        /// <typeparam name="TProperty">Type representing the type of the property you are getting the value of.</typeparam>
        /// <param name="propertyName">The name of the property to get.</param>
        /// <returns>Returns a value for the specified property.</returns>
        /// <remarks>This is a simplification of the process for getting at property values.</remarks>
        protected TProperty GetPropertyValue<TProperty>(string propertyName)
        {
            return this.GetPropertyValue<TProperty>(this.Target, propertyName);
        }

        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        /// <typeparam name="TProperty">Type representing the type of the property you are getting the value of.</typeparam>
        /// <param name="component">The component whose properties are about to be accessed</param>
        /// <param name="propertyName">The name of the property to get.</param>
        /// <returns>Returns a value for the specified property.</returns>
        /// <remarks>This is a simplification of the process for getting at property values.</remarks>
        protected TProperty GetPropertyValue<TProperty>(object component, string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            object value = null;
            TProperty propValue = default(TProperty);

            if (property != null)
            {
                value = property.GetValue(component);
                // A missing property or a value of another type both yield default(TProperty); a
                // stored null also does, because "is" fails on null.
                if (value is TProperty)
                {
                    propValue = (TProperty)value;
                }
            }

            return propValue;
        }

        /// <summary>
        /// Sets the value for the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property to set the value of.</param>
        /// <param name="value">The value of the property to set.</param>
        protected void SetPropertyValue(string propertyName, object value)
        {
            this.SetPropertyValue(this.Target, propertyName, value);
        }

        /// <summary>
        /// Sets the value for the specified property.
        /// </summary>
        /// <param name="component">The component whose properties are about to be accessed</param>
        /// <param name="propertyName">The name of the property to set the value of.</param>
        /// <param name="value">The value of the property to set.</param>
        protected void SetPropertyValue(object component, string propertyName, object value)
        {
            // No null check: an unknown property name makes the SetValue call below throw
            // NullReferenceException.
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            // Changing and changed notifications bracket the write so undo and dirty tracking see
            // it; the order must stay changing, set, changed.
            this.OnPropertyValueChanging(component, property, value);
            property.SetValue(component, value);
            this.OnPropertyValueChanged(component, property, value);
            // Refresh is needed so the panel shows values that depend on the one just set.
            this.Refresh();
        }

        /// <summary>
        /// Refreshes the DesignerActionUIService to refresh the SmartTag for the control.
        /// </summary>
        protected virtual void Refresh()
        {
            DesignerActionUIService service = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            if (service != null)
            {
                service.Refresh(this.Component);
            }
        }

        #endregion

        #region Misc Helpers

        protected ISite GetSite(object component)
        {
            ISite potentialSite = null;
            if (component is IComponent)
            {
                potentialSite = ((IComponent)component).Site;
            }
            return potentialSite;
        }

        protected virtual void OnPropertyValueChanging(object component, PropertyDescriptor property, object value)
        {
            // Only unsited components are announced here; for a sited component,
            // PropertyDescriptor.SetValue raises the change events itself, so doing it here too
            // would report the change twice.
            if (GetSite(component) == null)
            {
                IComponentChangeService service = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (service != null)
                {
                    service.OnComponentChanging(component, property);
                }
            }
        }

        protected virtual void OnPropertyValueChanged(object component, PropertyDescriptor property, object value)
        {
            if (GetSite(component) == null)
            {
                IComponentChangeService service = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (service != null)
                {
                    // Old and new values are passed as null, so listeners learn only which
                    // property changed.
                    service.OnComponentChanged(component, property, null, null);
                }
            }
        }

        #endregion
    }
}
