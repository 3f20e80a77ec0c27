/*
 * Wraps an earlier type-descriptor filter service: attributes, events and properties are first
 * passed to the wrapped service when there is one. After that, properties of an mxwUserControl
 * that contain Locked have that property set to true on the component. Every filter returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;


using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	#region designer
	public class mxwUserControlFilterService : System.ComponentModel.Design.ITypeDescriptorFilterService
	{
		/// <summary>
		/// The wrapped service. It may be null, for example after the parameterless constructor, in
		/// which case the filters skip it.
		/// </summary>
		public System.ComponentModel.Design.ITypeDescriptorFilterService m_OldService;
		public mxwUserControlFilterService(){}
		public mxwUserControlFilterService(System.ComponentModel.Design.ITypeDescriptorFilterService oldService_)
		{
			m_OldService = oldService_;
		}

		#region ITypeDescriptorFilterService Members

		public bool FilterAttributes(System.ComponentModel.IComponent component, System.Collections.IDictionary attributes)
		{
			if (m_OldService != null)
				return m_OldService.FilterAttributes(component, attributes);
			// With no wrapped service the attributes pass unchanged. Returning true means the
			// filtered results may be cached.
			return true;
		}

		public bool FilterEvents(System.ComponentModel.IComponent component, System.Collections.IDictionary events)
		{
			if (m_OldService != null)
				m_OldService.FilterEvents(component, events);
			return true;
		}

		public bool FilterProperties(System.ComponentModel.IComponent component, System.Collections.IDictionary properties)
		{
			if (m_OldService != null)
				m_OldService.FilterProperties(component, properties);

			// Runs on every property filtering, so the user control's Locked value is set to true
			// each time its properties are filtered.
			if (component is mxwUserControl && properties.Contains ("Locked"))
				((System.ComponentModel.PropertyDescriptor)properties["Locked"]).SetValue(component, true);
			
			return true;
		}

		#endregion
	}
	#endregion
}
