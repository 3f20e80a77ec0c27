// Stand-in for the Infragistics toolbar manager (namespace Infragistics.Win.UltraWinToolbars) on
// Windows Forms: each toolbar becomes a tool strip (a menu strip for the main menu bar) in the dock
// area of its position, with a button or menu per tool. A tool placed on a toolbar or in a popup
// menu takes its caption and its own tools from the root tool of the same key in the manager's
// Tools; a click raises ToolClick with the clicked tool's key.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    public enum RuntimeCustomizationOptions
    {
        None,
    }

    public enum ToolbarStyle
    {
        Office2003,
    }

    public enum GrabHandleStyle
    {
        Hidden,
    }

    public enum ToolDisplayStyle
    {
        TextOnlyAlways,
    }

    public class SharedProps
    {
        public string Caption { get; set; }
    }

    public abstract class ToolBase
    {
        private readonly SharedProps m_SharedProps = new SharedProps();

        protected ToolBase(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        public SharedProps SharedProps { get { return m_SharedProps; } }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection m_Tools = new ToolsCollection();

        public PopupMenuTool(string key)
            : base(key)
        {
        }

        public ToolsCollection Tools { get { return m_Tools; } }
    }

    public class ToolsCollection : Collection<ToolBase>
    {
        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
                Add(tool);
        }

        public ToolBase this[string key]
        {
            get
            {
                foreach (ToolBase tool in this)
                    if (tool.Key == key)
                        return tool;
                return null;
            }
        }
    }

    public class UltraToolbar
    {
        private readonly ToolsCollection m_Tools = new ToolsCollection();

        public UltraToolbar(string key)
        {
            Key = key;
            DockedPosition = DockedPosition.Top;
        }

        public string Key { get; private set; }
        public string Text { get; set; }
        /// <summary>
        /// DockedColumn and DockedRow are stored and never read. Toolbars of one side appear in
        /// collection order, not at the row and column where the Infragistics manager places them.
        /// </summary>
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public bool IsMainMenuBar { get; set; }
        public DockedPosition DockedPosition { get; set; }

        public ToolsCollection NonInheritedTools { get { return m_Tools; } }
    }

    public class ToolbarsCollection : Collection<UltraToolbar>
    {
        public void AddRange(UltraToolbar[] toolbars)
        {
            foreach (UltraToolbar toolbar in toolbars)
                Add(toolbar);
        }
    }

    /// <summary>
    /// None of these settings is read by the stub. Grab handles are always hidden and tools always
    /// show text only, whatever is set, whereas the Infragistics manager applies them.
    /// </summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly ToolbarsCollection m_Toolbars = new ToolbarsCollection();
        private readonly ToolsCollection m_Tools = new ToolsCollection();
        private readonly ToolbarSettings m_Settings = new ToolbarSettings();
        private readonly List<UltraToolbarsDockArea> m_Areas = new List<UltraToolbarsDockArea>();
        private bool m_Initialized = true;

        public UltraToolbarsManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ToolClickEventHandler ToolClick;

        public int DesignerFlags { get; set; }
        /// <summary>
        /// Only stored. Toolbars show only in dock areas whose ToolbarsManager is set to this
        /// manager, while the Infragistics manager docks itself within this container.
        /// </summary>
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        /// <summary>
        /// Style and RuntimeCustomizationOptions are only stored: there is no Office2003 look and
        /// no runtime customizing, whatever the values.
        /// </summary>
        public ToolbarStyle Style { get; set; }

        public ToolbarsCollection Toolbars { get { return m_Toolbars; } }
        public ToolsCollection Tools { get { return m_Tools; } }
        public ToolbarSettings ToolbarSettings { get { return m_Settings; } }

        public void BeginInit()
        {
            m_Initialized = false;
        }

        public void EndInit()
        {
            m_Initialized = true;
            foreach (UltraToolbarsDockArea area in m_Areas)
                Fill(area);
        }

        internal void AddArea(UltraToolbarsDockArea area)
        {
            m_Areas.Add(area);
            if (m_Initialized)
                Fill(area);
        }

        private void Fill(UltraToolbarsDockArea area)
        {
            area.Controls.Clear();
            foreach (UltraToolbar toolbar in m_Toolbars)
            {
                if (toolbar.DockedPosition != area.DockedPosition)
                    continue;
                ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                strip.Text = toolbar.Text;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Dock = area.Dock == DockStyle.Left || area.Dock == DockStyle.Right ? DockStyle.Fill : DockStyle.Top;
                foreach (ToolBase tool in toolbar.NonInheritedTools)
                    strip.Items.Add(CreateItem(tool, !toolbar.IsMainMenuBar));
                area.Controls.Add(strip);
                if (area.Dock == DockStyle.Top || area.Dock == DockStyle.Bottom)
                    area.Height = strip.PreferredSize.Height;
            }
        }

        private ToolStripItem CreateItem(ToolBase instance, bool onToolbar)
        {
            ToolBase root = m_Tools[instance.Key] ?? instance;
            string text = root.SharedProps.Caption ?? instance.SharedProps.Caption ?? instance.Key;
            PopupMenuTool popup = root as PopupMenuTool;
            if (popup != null)
            {
                ToolStripDropDownItem menu = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton(text) : new ToolStripMenuItem(text);
                foreach (ToolBase child in popup.Tools)
                    menu.DropDownItems.Add(CreateItem(child, false));
                return menu;
            }
            ToolStripItem item = onToolbar ? (ToolStripItem)new ToolStripButton(text) : new ToolStripMenuItem(text);
            item.DisplayStyle = ToolStripItemDisplayStyle.Text;
            item.Click += delegate
            {
                if (ToolClick != null)
                    ToolClick(this, new ToolClickEventArgs(instance));
            };
            return item;
        }
    }

    /// <summary>
    /// The band along one side of the container where the manager shows its toolbars.
    /// </summary>
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition m_Position;
        private UltraToolbarsManager m_Manager;

        public DockedPosition DockedPosition
        {
            get { return m_Position; }
            set
            {
                m_Position = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left
                     : value == DockedPosition.Right ? DockStyle.Right
                     : value == DockedPosition.Top ? DockStyle.Top : DockStyle.Bottom;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return m_Manager; }
            set
            {
                m_Manager = value;
                if (value != null)
                    value.AddArea(this);
            }
        }
    }
}
