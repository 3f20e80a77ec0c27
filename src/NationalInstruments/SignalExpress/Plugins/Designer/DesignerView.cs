using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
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
                m_HostControl.HostSurface.Dispose();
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
            services.AddService(typeof(UndoEngine), new UndoEngineImpl(surface));

            ISelectionService selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
            selection.SelectionChanged += new EventHandler(Selection_SelectionChanged);
            surface.UserControl.TitleChanged += new EventHandler(UserControl_TitleChanged);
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

        public void Undo()
        {
            ((UndoEngineImpl)Surface.GetService(typeof(UndoEngine))).DoUndo();
        }

        public void Redo()
        {
            ((UndoEngineImpl)Surface.GetService(typeof(UndoEngine))).DoRedo();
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
