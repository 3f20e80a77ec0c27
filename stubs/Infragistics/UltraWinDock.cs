// Stand-in for the Infragistics dock manager (namespace Infragistics.Win.UltraWinDock) on Windows
// Forms: DockControls places the controls in a pane docked along a side of the host control, in
// tabs when there are several; panes given by designer code are only recorded, their controls
// being placed by that code.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation
    {
        DockedLeft,
        DockedRight,
        DockedTop,
        DockedBottom,
    }

    public enum ChildPaneStyle
    {
        TabGroup,
    }

    public enum DockAreaLayoutStyle
    {
        None,
        FillContainer,
    }

    public enum WindowStyle
    {
        Office2007,
        VisualStudio2005,
    }

    public enum DragWindowStyle
    {
        LayeredWindowWithIndicators,
    }

    public abstract class DockablePaneBase
    {
        private Size m_Size;

        public virtual Size Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public class DockableControlPane : DockablePaneBase
    {
        public DockableControlPane(Guid id, Guid parentId, int parentIndex, Guid floatingParentId, int floatingIndex)
        {
        }

        public Control Control { get; set; }
        public Rectangle OriginalControlBounds { get; set; }
        public string Text { get; set; }
    }

    public class DockAreaPane : DockablePaneBase
    {
        private readonly PanesCollection m_Panes = new PanesCollection();
        private Control m_Window;

        public DockAreaPane(DockedLocation location, Guid id)
        {
            Location = location;
        }

        internal DockAreaPane(DockedLocation location, Control window)
            : this(location, Guid.NewGuid())
        {
            m_Window = window;
        }

        public DockedLocation Location { get; private set; }

        public PanesCollection Panes { get { return m_Panes; } }

        /// <summary>
        /// The size of the docked window, for a pane that DockControls placed.
        /// </summary>
        public override Size Size
        {
            get { return m_Window != null ? m_Window.Size : base.Size; }
            set
            {
                if (m_Window != null)
                    m_Window.Size = value;
                else
                    base.Size = value;
            }
        }
    }

    public class PanesCollection : Collection<DockablePaneBase>
    {
        public void AddRange(DockablePaneBase[] panes)
        {
            foreach (DockablePaneBase pane in panes)
                Add(pane);
        }
    }

    public class DockAreasCollection : Collection<DockAreaPane>
    {
        public void AddRange(DockAreaPane[] panes)
        {
            foreach (DockAreaPane pane in panes)
                Add(pane);
        }
    }

    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly DockAreasCollection m_DockAreas = new DockAreasCollection();

        public UltraDockManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public DockAreasCollection DockAreas { get { return m_DockAreas; } }
        public Control HostControl { get; set; }
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public WindowStyle WindowStyle { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }

        /// <summary>
        /// Docks a new pane holding the controls along one side of the host control, with a
        /// splitter beside it.
        /// </summary>
        public DockAreaPane DockControls(Control[] controls, DockedLocation location, ChildPaneStyle style)
        {
            DockStyle dock = location == DockedLocation.DockedLeft ? DockStyle.Left
                           : location == DockedLocation.DockedRight ? DockStyle.Right
                           : location == DockedLocation.DockedTop ? DockStyle.Top : DockStyle.Bottom;
            Panel window = new Panel();
            window.Dock = dock;
            if (controls.Length == 1)
            {
                controls[0].Dock = DockStyle.Fill;
                window.Controls.Add(controls[0]);
            }
            else
            {
                TabControl tabs = new TabControl();
                tabs.Dock = DockStyle.Fill;
                foreach (Control control in controls)
                {
                    TabPage page = new TabPage(string.IsNullOrEmpty(control.Text) ? control.Name : control.Text);
                    control.Dock = DockStyle.Fill;
                    page.Controls.Add(control);
                    tabs.TabPages.Add(page);
                }
                window.Controls.Add(tabs);
            }
            Splitter splitter = new Splitter();
            splitter.Dock = dock;
            // Docked controls are laid out from the back of the z-order to the front, so the
            // window and its splitter go in front of what is docked already, and a control that
            // fills the rest stays in front of them.
            HostControl.Controls.Add(window);
            window.BringToFront();
            HostControl.Controls.Add(splitter);
            splitter.BringToFront();
            foreach (Control control in HostControl.Controls)
            {
                if (control.Dock == DockStyle.Fill)
                {
                    control.BringToFront();
                    break;
                }
            }

            DockAreaPane pane = new DockAreaPane(location, window);
            m_DockAreas.Add(pane);
            return pane;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// The parts of the host control the manager lays out: plain controls here.
    /// </summary>
    public class DockAreaControl : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    public class UnpinnedTabArea : DockAreaControl
    {
    }

    public class AutoHideControl : DockAreaControl
    {
    }

    public class WindowDockingArea : DockAreaControl
    {
    }

    public class DockableWindow : DockAreaControl
    {
    }
}
