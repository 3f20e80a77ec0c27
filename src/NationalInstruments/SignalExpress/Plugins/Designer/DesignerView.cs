using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// The operator-interface designer of a task: a design surface whose root is an
    /// mxwUserControl, with undo, saving and loading, and a run mode in which a live copy of the
    /// design drives the parameters the controls are bound to.
    /// </summary>
    public class DesignerView : UserControl, ImxwDesignerManager
    {
        private mxwTask m_Task;
        private HostSurfaceManager m_HostSurfaceMgr;
        private HostControl m_HostControl;
        private mxwUserControl m_RunControl;

        public event EventHandler TitleChanged;

        public HostSurfaceManager HostSurfaceMgr
        {
            get { return m_HostSurfaceMgr; }
        }

        /// <summary>
        /// The name of the operator interface.
        /// </summary>
        public string Title
        {
            get { return m_HostControl == null ? null : m_HostControl.HostSurface.UserControl.Name; }
        }

        /// <summary>
        /// Creates the design surface of an empty operator interface for the task. The surfaces
        /// find the services of the task's container, the toolbox and property grid among them.
        /// </summary>
        public void Init(long task)
        {
            m_Task = TaskManager.Manager.GetTask(task);
            ServiceContainer services = new ServiceContainer(m_Task.ServiceContainer);
            services.AddService(typeof(ITypeResolutionService), new TypeResolutionService());
            services.AddService(typeof(IUIService), new DesignerUIService(FindForm()));
            services.AddService(typeof(INameCreationService), new NameCreationService());
            services.AddService(typeof(ComponentSerializationService), new CodeDomHostLoader.SerializationService());
            m_HostSurfaceMgr = new HostSurfaceManager(services);
            m_Task.ServiceContainer.RemoveService(typeof(HostSurfaceManager));
            m_Task.ServiceContainer.AddService(typeof(HostSurfaceManager), m_HostSurfaceMgr);
            ShowHost(m_HostSurfaceMgr.GetNewHost(null));
        }

        private HostSurface Surface
        {
            get { return m_HostControl.HostSurface; }
        }

        private void ShowHost(HostControl hostControl)
        {
            if (m_HostControl != null)
            {
                Controls.Remove(m_HostControl);
                // The command service is taken down first, while the surface can still serve the
                // services it lets go of.
                HostSurface old = m_HostControl.HostSurface;
                IDisposable commands = (IDisposable)old.GetService(typeof(IMenuCommandService));
                ((IServiceContainer)old.GetService(typeof(IServiceContainer))).RemoveService(typeof(IMenuCommandService));
                commands.Dispose();
                old.Dispose();
                m_HostControl.Dispose();
            }
            m_HostControl = hostControl;
            m_HostControl.Dock = DockStyle.Fill;
            Controls.Add(m_HostControl);

            HostSurface surface = hostControl.HostSurface;
            IServiceContainer services = (IServiceContainer)surface.GetService(typeof(IServiceContainer));
            ITypeDescriptorFilterService filter = (ITypeDescriptorFilterService)surface.GetService(typeof(ITypeDescriptorFilterService));
            services.RemoveService(typeof(ITypeDescriptorFilterService));
            services.AddService(typeof(ITypeDescriptorFilterService), new mxwUserControlFilterService(filter));
            services.AddService(typeof(UndoEngine), new UndoEngineImpl(new UndoServices(surface)));

            ISelectionService selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
            selection.SelectionChanged += new EventHandler(Selection_SelectionChanged);
            surface.UserControl.TitleChanged += new EventHandler(UserControl_TitleChanged);
            // Where the framework's designer does not take a toolbox drop on its surface itself,
            // the operator interface gets it, and the tool is placed here.
            surface.UserControl.DragEnter += new DragEventHandler(UserControl_DragOver);
            surface.UserControl.DragOver += new DragEventHandler(UserControl_DragOver);
            surface.UserControl.DragDrop += new DragEventHandler(UserControl_DragDrop);
            m_HostSurfaceMgr.ActiveDesignSurface = surface;
            UserControl_TitleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The selected controls go to the property grid; the operator interface itself shows only
        /// the properties its wrapper offers.
        /// </summary>
        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            mxwPropertyGrid grid = mxwPropertyGrid.GetPropertyGrid(m_Task);
            if (grid == null)
                return;
            ArrayList selected = new ArrayList(((ISelectionService)sender).GetSelectedComponents());
            for (int i = 0; i < selected.Count; i++)
            {
                mxwUserControl root = selected[i] as mxwUserControl;
                if (root != null)
                    selected[i] = root.Properties;
            }
            grid.SetSelectedObjects(m_Task.Observer, selected.ToArray(), false, this);
        }

        private void UserControl_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolboxItem)))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Creates the dropped tool through the root designer, then moves it to the drop point. A
        /// control moved with the mouse is dropped here too, and its designer places it.
        /// </summary>
        private void UserControl_DragDrop(object sender, DragEventArgs e)
        {
            IDesignerHost host = (IDesignerHost)Surface.GetService(typeof(IDesignerHost));
            IToolboxService toolbox = (IToolboxService)Surface.GetService(typeof(IToolboxService));
            IToolboxUser root = host.GetDesigner(host.RootComponent) as IToolboxUser;
            ToolboxItem item = toolbox == null || !e.Data.GetDataPresent(typeof(ToolboxItem)) ? null : toolbox.DeserializeToolboxItem(e.Data, host);
            if (root == null || item == null)
                return;
            root.ToolPicked(item);
            Control control = ((ISelectionService)Surface.GetService(typeof(ISelectionService))).PrimarySelection as Control;
            if (control != null && control != host.RootComponent)
                TypeDescriptor.GetProperties(control)["Location"].SetValue(control, ((Control)sender).PointToClient(new Point(e.X, e.Y)));
        }

        private void UserControl_TitleChanged(object sender, EventArgs e)
        {
            if (TitleChanged != null)
                TitleChanged(this, EventArgs.Empty);
        }

        public bool IsInDesignMode()
        {
            return m_RunControl == null;
        }

        /// <summary>
        /// Replaces the surface by a live copy of the design, whose controls are bound to their
        /// parameters.
        /// </summary>
        public void Run()
        {
            if (m_RunControl != null)
                return;
            m_RunControl = (mxwUserControl)CodeDomHostLoader.Load(Serialize(),
                delegate(Type type, string name) { return (IComponent)Activator.CreateInstance(type); });
            m_RunControl.Dock = DockStyle.Fill;
            m_HostControl.Visible = false;
            Controls.Add(m_RunControl);
            m_RunControl.Init(m_Task, this);
        }

        /// <summary>
        /// Leaves run mode and shows the surface again.
        /// </summary>
        public void Design()
        {
            if (m_RunControl == null)
                return;
            m_RunControl.mxwFinalize();
            Controls.Remove(m_RunControl);
            m_RunControl.Dispose();
            m_RunControl = null;
            m_HostControl.Visible = true;
        }

        public byte[] Serialize()
        {
            return ((CodeDomHostLoader)Surface.Loader).GetState();
        }

        /// <summary>
        /// Loads a saved design in place of the current one; null loads an empty one.
        /// </summary>
        public void Deserialize(byte[] state)
        {
            Design();
            ShowHost(m_HostSurfaceMgr.GetNewHost(state));
        }

        /// <summary>
        /// The surface is repainted after an undo or redo, as some platforms leave the selection
        /// frame of a moved control where it was.
        /// </summary>
        public void Undo()
        {
            ((UndoEngineImpl)Surface.GetService(typeof(UndoEngine))).DoUndo();
            Surface.UserControl.Refresh();
        }

        public void Redo()
        {
            ((UndoEngineImpl)Surface.GetService(typeof(UndoEngine))).DoRedo();
            Surface.UserControl.Refresh();
        }

        /// <summary>
        /// The surface's services as the undo engine sees them: it is told of changes to
        /// components only, as some platforms' engines fail on a change to anything else, such as
        /// a control's binding.
        /// </summary>
        private class UndoServices : IServiceProvider, IComponentChangeService
        {
            private readonly IServiceProvider m_Provider;
            private readonly IComponentChangeService m_Changes;

            public UndoServices(IServiceProvider provider)
            {
                m_Provider = provider;
                m_Changes = (IComponentChangeService)provider.GetService(typeof(IComponentChangeService));
            }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IComponentChangeService) ? this : m_Provider.GetService(serviceType);
            }

            public event ComponentEventHandler ComponentAdded { add { m_Changes.ComponentAdded += value; } remove { m_Changes.ComponentAdded -= value; } }
            public event ComponentEventHandler ComponentAdding { add { m_Changes.ComponentAdding += value; } remove { m_Changes.ComponentAdding -= value; } }
            public event ComponentEventHandler ComponentRemoved { add { m_Changes.ComponentRemoved += value; } remove { m_Changes.ComponentRemoved -= value; } }
            public event ComponentEventHandler ComponentRemoving { add { m_Changes.ComponentRemoving += value; } remove { m_Changes.ComponentRemoving -= value; } }
            public event ComponentRenameEventHandler ComponentRename { add { m_Changes.ComponentRename += value; } remove { m_Changes.ComponentRename -= value; } }

            /// <summary>
            /// The filtering handler given to the surface for each of the engine's handlers, so
            /// that the engine can also stop listening, as it does while it undoes.
            /// </summary>
            private readonly Dictionary<Delegate, Delegate> m_Filters = new Dictionary<Delegate, Delegate>();

            public event ComponentChangingEventHandler ComponentChanging
            {
                add
                {
                    ComponentChangingEventHandler filter = delegate(object sender, ComponentChangingEventArgs e) { if (e.Component is IComponent) value(sender, e); };
                    m_Filters[value] = filter;
                    m_Changes.ComponentChanging += filter;
                }
                remove
                {
                    Delegate filter;
                    if (m_Filters.TryGetValue(value, out filter))
                        m_Changes.ComponentChanging -= (ComponentChangingEventHandler)filter;
                    m_Filters.Remove(value);
                }
            }

            public event ComponentChangedEventHandler ComponentChanged
            {
                add
                {
                    ComponentChangedEventHandler filter = delegate(object sender, ComponentChangedEventArgs e) { if (e.Component is IComponent) value(sender, e); };
                    m_Filters[value] = filter;
                    m_Changes.ComponentChanged += filter;
                }
                remove
                {
                    Delegate filter;
                    if (m_Filters.TryGetValue(value, out filter))
                        m_Changes.ComponentChanged -= (ComponentChangedEventHandler)filter;
                    m_Filters.Remove(value);
                }
            }

            public void OnComponentChanging(object component, MemberDescriptor member)
            {
                m_Changes.OnComponentChanging(component, member);
            }

            public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
            {
                m_Changes.OnComponentChanged(component, member, oldValue, newValue);
            }
        }

        /// <summary>
        /// Names new controls after their type: knob1, knob2 ...
        /// </summary>
        private class NameCreationService : INameCreationService
        {
            public string CreateName(IContainer container, Type dataType)
            {
                string baseName = char.ToLowerInvariant(dataType.Name[0]) + dataType.Name.Substring(1);
                int i = 1;
                while (container != null && container.Components[baseName + i] != null)
                    i++;
                return baseName + i;
            }

            public bool IsValidName(string name)
            {
                if (string.IsNullOrEmpty(name) || !char.IsLetter(name[0]))
                    return false;
                foreach (char c in name)
                {
                    if (!char.IsLetterOrDigit(c) && c != '_' && c != ' ')
                        return false;
                }
                return true;
            }

            public void ValidateName(string name)
            {
                if (!IsValidName(name))
                    throw new ArgumentException("Invalid name: " + name);
            }
        }
    }
}
