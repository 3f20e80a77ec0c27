using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;


using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;


using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using NationalInstruments.SignalExpress.Plugins.Properties;

using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;


#pragma warning disable 1591 // disable warnings on XML comments not present
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Provides a toolbox.
    /// </summary>
    public partial class Toolbox : UserControl, IToolboxService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Toolbox()
        {
            InitializeComponent();
            OperatingSystemVersion OSVersion = new OperatingSystemVersion();

                                    
            // Systems older than Vista get the VisualStudio2005Toolbox style. Newer ones keep the
            // style set in InitializeComponent.
            if (OSVersion < OSVersionInfo.Vista) //If OS is Windows XP.
            {
                m_Toolbox.Style = UltraExplorerBarStyle.VisualStudio2005Toolbox;
                                
            }
            
        }

        /// <summary>
        /// Initializes the toolbox.
        /// </summary>
        /// <param name="taskUnknown">The task to initialize the toolbox with.</param>
        public void Init(long taskUnknown)
        {
            // taskUnknown must identify an existing task; the result is used without a null check.
            m_Task = TaskManager.Manager.GetTask(taskUnknown);
            // If another toolbox is already registered for the task, it stays registered and this
            // one is not added.
            if (m_Task.ServiceContainer.GetService(typeof(IToolboxService)) == null)
            {
                m_Task.ServiceContainer.AddService(typeof(IToolboxService), this);
            }

            // Init the toolbox with the components.
			ToolboxItem item = new ToolboxItem(typeof(Components.Knob));
			item.DisplayName = Resources.IDS_KNOB;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Numeric));
			item.DisplayName = Resources.IDS_NUMERIC_EDIT;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Slide));
			item.DisplayName = Resources.IDS_SLIDE;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Switch));
			item.DisplayName = Resources.IDS_SWITCH;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Ring));
			item.DisplayName = Resources.IDS_RING;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Textbox));
			item.DisplayName = Resources.IDS_TEXT;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

			item = new ToolboxItem(typeof(Components.Label));
			item.DisplayName = Resources.IDS_LABEL;
			AddToolboxItem(item, Resources.IDS_CONTROLS);

            // Handlers are attached only after every item exists.
            AddEventHandlers();
        }

        #region IToolboxService methods
        /// <summary>
        /// Adds event handlers to the explorer bar's ItemClick and ItemDragging events.
        /// </summary>
        private void AddEventHandlers()
        {
            m_Toolbox.ItemClick += new ItemClickEventHandler(m_Toolbox_ItemClick);
            m_Toolbox.ItemDragging += new ItemDraggingEventHandler(m_Toolbox_ItemDragging);
        }

        /// <summary>
        /// Called when the user starts to drag an item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_Toolbox_ItemDragging(object sender, CancelableItemEventArgs e)
        {
            // The cast depends on every item's Tag holding a ToolboxItemInfo, which AddToolboxItem
            // sets.
            ToolboxItem newItem = ((ToolboxItemInfo)e.Item.Tag).Item;
            DataObject data = SerializeToolboxItem(newItem) as DataObject; ;
            try
            {
                // DoDragDrop blocks until the drop finishes. Failures during the drop are shown to
                // the user instead of propagating.
                DoDragDrop(data, DragDropEffects.Copy);
            }
            catch (Exception x)
            {
                System.Windows.Forms.MessageBox.Show(x.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when an item is clicked in the Toolbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_Toolbox_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
        }

        /// <summary>
        /// Adds the specified ToolboxItemCreatorCallback delegate to the tool box for the specified format and host.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {}

        /// <summary>
        /// Adds the specified ToolboxItemCreatorCallback delegate to the tool box using specified format.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {}

        /// <summary>
        /// Adds the specified ToolboxItem to the tool box using a specified category
        /// </summary>
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds the specified ToolboxItem to the tool box
        /// </summary>
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds the specified ToolboxItem to the tool box using the specified category name.
        /// </summary>
        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            // Add the new group if it doesn't exist.
            if (m_Toolbox.Groups.IndexOf(category) == -1)
            {
                // The group key and text are both the category name, so later lookups by category
                // use the key.
                m_Toolbox.Groups.Add(category, category);
            }

            UltraExplorerBarItem item = m_Toolbox.Groups[category].Items.Add(toolboxItem.TypeName, toolboxItem.DisplayName);
            // Without a designer host the item's type is looked up by its assembly-qualified
            // name, as not every platform's ToolboxItem does so itself.
            Type type = toolboxItem.GetType(DesignerHost) ?? Type.GetType(toolboxItem.TypeName + ", " + toolboxItem.AssemblyName);

            // Try to get the ToolBoxBitmapAttribute, set the toolboxItem's Icon from the attribute.	
            // Get the Bitmap to use for the toolbox item. 
            ToolboxBitmapAttribute attr = TypeDescriptor.GetAttributes(type)[typeof(System.Drawing.ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
            if (attr != null)
            {
                toolboxItem.Bitmap = attr.GetImage(type) as Bitmap;
                item.Settings.AppearancesSmall.Appearance.Image = attr.GetImage(type);
            }
            item.Tag = new ToolboxItemInfo(toolboxItem);
        }

        /// <summary>
        /// Adds a ToolboxItem to the tool box.
        /// </summary>
        public void AddToolboxItem(ToolboxItem toolboxItem)
        { }

        /// <summary>
        /// Gets the category names currently available in this toolbox
        /// </summary>
        public CategoryNameCollection CategoryNames
        {
            get { return null; }
        }

        /// <summary>
        /// Deserializes the specified serialized toolboxItem with the specified host, and returns the ToolboxItem.
        /// </summary>
        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            DataObject serializedItem = serializedObject as DataObject;
            // The host argument is not used. Anything other than a DataObject leads to a
            // NullReferenceException.
            return serializedItem.GetData(typeof(ToolboxItem)) as ToolboxItem;
        }

        /// <summary>
        /// Deserializes the specified serialized toolboxItem, and returns the ToolboxItem.
        /// </summary>
        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            return DeserializeToolboxItem(serializedObject, DesignerHost);
        }

        /// <summary>
        /// Gets the currently selected ToolboxItem using the specified host.
        /// </summary>
        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            if (m_Toolbox.SelectedGroup != null)
            {
                // The selection is the checked item of the selected group. SelectedToolboxItemUsed
                // clears that check.
                UltraExplorerBarItem selectedItem = m_Toolbox.SelectedGroup.CheckedItem;
                if (selectedItem != null)
                {
                    return ((ToolboxItemInfo)selectedItem.Tag).Item;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the currently selected ToolboxItem.
        /// </summary>
        public ToolboxItem GetSelectedToolboxItem()
        {
            return GetSelectedToolboxItem(null);
        }

        /// <summary>
        /// Gets a collection of ToolboxItem objects contained by the specified category for the specified host.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return null;
        }

        /// <summary>
        /// Gets a collection of ToolboxItem objects contained by the specified category.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return null;
        }

        /// <summary>
        /// Gets a collection of ToolboxItem objects contained by the specified host.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return null;
        }

        /// <summary>
        /// Gets a collection of ToolboxItem objects contained by this toolbox.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems()
        {
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized toolboxItem object is supported.
        /// </summary>
        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return false;
        }

        /// <summary>
        /// GDetermines if the specified serialized toolboxItem object is supported by the host.
        /// </summary>
        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized toolboxItem is a ToolboxItem.
        /// </summary>
        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized toolboxItem is a ToolboxItem.
        /// </summary>
        public bool IsToolboxItem(object serializedObject)
        {
            return false;
        }

        /// <summary>
        /// Removes the specified format and host from the toolbox.
        /// </summary>
        public void RemoveCreator(string format, IDesignerHost host)
        {
        }

        /// <summary>
        /// Removes the specified format from the toolbox.
        /// </summary>
        public void RemoveCreator(string format)
        {
        }

        /// <summary>
        /// Removes the ToolboxItem from the category specified
        /// </summary>
        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
        }

        /// <summary>
        /// Removes the specified item from this toolbox.
        /// </summary>
        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
        }

        /// <summary>
        /// Gets or sets the selected category in the Toolbox.
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                // Throws NullReferenceException when no group is selected.
                return m_Toolbox.SelectedGroup.Text;
            }
            set
            {
                // Select a category in the toolbox.
                if (m_Toolbox.Groups.IndexOf(value) != -1)
                {
                    // An unknown category name leaves the selection unchanged.
                    m_Toolbox.SelectedGroup = m_Toolbox.Groups[value];
                }
            }
        }

        /// <summary>
        /// Notifies the designer host that a selected toolbox item has been used.
        /// </summary>
        public void SelectedToolboxItemUsed()
        {
            if (m_Toolbox.SelectedGroup != null)
            {
                UltraExplorerBarItem selectedItem = m_Toolbox.SelectedGroup.CheckedItem;
                if (selectedItem != null)
                {
                    // Once unchecked, GetSelectedToolboxItem returns null until the user checks an
                    // item again.
                    selectedItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// Serializes the specified tool box item object.
        /// </summary>
        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            // The item is stored under its runtime type, and DeserializeToolboxItem reads it back
            // as ToolboxItem. The pair therefore matches for plain ToolboxItem instances such as
            // those Init creates.
            return new DataObject(toolboxItem);
        }

        /// <summary>
        /// Sets the clients cursor.
        /// </summary>
        public bool SetCursor()
        {
            return false;
        }

        /// <summary>
        /// Sets the specified toolboxItem to be the selected tool box item.
        /// </summary>
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
        }
        #endregion

        #region IDisposable members

        protected override void Dispose(bool disposing)
        {
            // Unregistering first means the task container no longer returns this toolbox once it
            // is disposed.
            if (m_Task != null && m_Task.ServiceContainer.GetService(typeof(IToolboxService)) == this)
            {
                m_Task.ServiceContainer.RemoveService(typeof(IToolboxService));
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the DesignerHost from the HostSurfaceManager.
        /// </summary>
        public IDesignerHost DesignerHost
        {
            get
            {
                // m_Task must already be set by Init. The property returns null when the task has
                // no HostSurfaceManager.
                HostSurfaceManager manager = (HostSurfaceManager)m_Task.ServiceContainer.GetService(typeof(HostSurfaceManager));
                if (manager != null)
                {
                    return (IDesignerHost)manager.ActiveDesignSurface.GetService(typeof(IDesignerHost));
                }
                return null;
            }
        }

	#endregion

        /// <summary>
        /// Indicates that the toolbox has been activated.
        /// </summary>
        public event EventHandler ActivateMe;
        public void Activate()
        {
            Helpers.SendEvent(ActivateMe, this, EventArgs.Empty);
        }

        private mxwTask m_Task;
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
