/*
 * Extends the WinForms PropertyGrid for a task: it finds the grid registered in a task's service
 * container, tracks an optional owner of the current selection, and reports user edits to a
 * DotNetObserver. SelectedObjects is wrapped with a flag so changes raised while objects are
 * swapped are not reported. The observer is either set directly or, on first read, taken from the
 * task passed to Init. Service requests go first to the active design surface's designer host,
 * then to the base grid.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel.Design;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Plugins.Designer;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwPropertyGrid : PropertyGrid
    {
        private DotNetObserver m_Observer;
        private bool m_ChangingObjects = false;
        private mxwTask m_Task;
        private object m_CurrentOwner = null;
        public event EventHandler ActivateMe;

        public mxwPropertyGrid()
        {
            HelpVisible = false;            
            Name = "Properties";                       
            PropertySort = PropertySort.Categorized;
            ToolbarVisible = false;            
        }

        /// <summary>
        /// Needed before DesignerHost can return a host, and before Observer is read if none was
        /// set.
        /// </summary>
        public void Init(mxwTask task)
        {
            m_Task = task;
        }

        /// <summary>
        /// Null task gives null; the cast throws if the registered PropertyGrid service is another
        /// type.
        /// </summary>
        public static mxwPropertyGrid GetPropertyGrid(mxwTask task)
        {
            if (task != null)
                return (mxwPropertyGrid)task.ServiceContainer.GetService(typeof(PropertyGrid));
            else
                return null;
        }


        public void Activate()
        {
            // With no subscribers nothing happens.
            if (ActivateMe != null)
                ActivateMe(this, EventArgs.Empty);
        }

        public object CurrentOwner
        {
            get{ return m_CurrentOwner; }
        }

        public bool ChangingObjects
        {
            get
            {
                return m_ChangingObjects;
            }
        }

        /// <summary>
        /// Null when there is no task, no HostSurfaceManager, or no active design surface.
        /// </summary>
        public IDesignerHost DesignerHost
        {
            get
            {
                if (m_Task != null)
                {
                    HostSurfaceManager hostList = (HostSurfaceManager)m_Task.ServiceContainer.GetService(typeof(HostSurfaceManager));
                    if (hostList != null && hostList.ActiveDesignSurface != null)
                        return (IDesignerHost)hostList.ActiveDesignSurface.GetService(typeof(IDesignerHost));
                }
                return null;
            }
        }

        public new object[] SelectedObjects
        {
            get
            {
                return base.SelectedObjects;
            }
            set
            {
                // OnPropertyValueChanged checks this flag while the base setter runs.
                m_ChangingObjects = true;
                base.SelectedObjects = value;
                m_ChangingObjects = false;
            }
        }

        public void SetSelectedObjects(DotNetObserver observer, object[] objects, bool readOnly)
        {
            // Cleared first so the three-argument overload leaves no owner, and the owner overload
            // then sets its own.
            m_CurrentOwner = null;
            Observer = observer;
            SelectedObjects = objects;
            // A read-only selection disables the whole control, not single rows.
            Enabled = !readOnly;
        }

        public void SetSelectedObjects(DotNetObserver observer, object[] objects, bool readOnly, object owner)
        {
            SetSelectedObjects(observer, objects, readOnly);
            m_CurrentOwner = owner;
        }

        /// <summary>
        /// Needs an existing selection to reach the root. It climbs to the root, searches
        /// depth-first by label, and expands every ancestor so the row is visible. With no
        /// selection or no matching label nothing changes, and the first match in search order
        /// wins.
        /// </summary>
        public void SetSelectedProperty(string name)
        {
            GridItem selectedItem = SelectedGridItem;
            if (selectedItem != null)
            {
                selectedItem = GetParentGridItem(selectedItem);
                selectedItem = FindGridItem(name, selectedItem);
                if (selectedItem != null)
                {
                    for (GridItem parent = selectedItem.Parent; parent != null; parent = parent.Parent)
                    {
                        parent.Expanded = true;
                    }
                    SelectedGridItem = selectedItem;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer
        {
            get
            {
                // Reads the task set by Init and caches its observer; with neither an observer nor
                // a task set, this throws.
                if (m_Observer == null)
                    m_Observer = m_Task.Observer;
                return m_Observer;
            }
            set
            {
                m_Observer = value;
            }
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);

            // Not reported while objects are being swapped, or when object.Equals finds the old
            // and new values equal, for example when the same text is entered again.
            if (!m_ChangingObjects && !object.Equals(e.OldValue, e.ChangedItem.Value))
                Observer.SendEndChangesEventForPropertyGrid();
        }

        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            base.OnSelectedGridItemChanged(e);
        }

        private static GridItem GetParentGridItem(GridItem gItem)
        {
            // Gives back the topmost item; null input returns null.
            GridItem parentItem = gItem;
            GridItem resultItem = null;
            while (parentItem != null)
            {
                resultItem = parentItem;
                parentItem = parentItem.Parent;
            }
            return resultItem;
        }

        private static GridItem FindGridItem(string sLabel, GridItem gridItemToSearch)
        {
            // Label match is exact and case-sensitive.
            if (gridItemToSearch.Label == sLabel)
                return gridItemToSearch;
            if (gridItemToSearch.GridItems.Count > 0)
            {
                for (int i = 0; i < gridItemToSearch.GridItems.Count; i++)
                {
                    GridItem result = FindGridItem(sLabel, gridItemToSearch.GridItems[i]);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }
        protected override object GetService(Type service)
        {
            // Lets grid editors ask for this grid as a service.
            if (service == typeof(mxwPropertyGrid))
                return this;
            if (DesignerHost != null)
            {
                object service2 = DesignerHost.GetService(service);
                if (service2 != null)
                    return service2;
            }
            return base.GetService(service);
        }

    }
}
