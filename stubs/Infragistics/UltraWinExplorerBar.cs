// Stand-in for the Infragistics explorer bar (namespace Infragistics.Win.UltraWinExplorerBar) on
// Windows Forms: each group is a header over a column of item buttons with their images. Clicking
// an item checks it, makes its group the selected one and raises ItemClick; dragging an item raises
// ItemDragging.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum UltraExplorerBarStyle
    {
        ExplorerBar,
        VisualStudio2005Toolbox,
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item)
        {
            Item = item;
        }

        public UltraExplorerBarItem Item { get; private set; }
    }

    public class CancelableItemEventArgs : CancelEventArgs
    {
        public CancelableItemEventArgs(UltraExplorerBarItem item)
        {
            Item = item;
        }

        public UltraExplorerBarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
    public delegate void ItemDraggingEventHandler(object sender, CancelableItemEventArgs e);

    public class AppearancesSmall
    {
        private readonly Appearance m_Appearance = new Appearance();

        public Appearance Appearance { get { return m_Appearance; } }
    }

    public class ItemSettings
    {
        private readonly AppearancesSmall m_AppearancesSmall = new AppearancesSmall();

        public AppearancesSmall AppearancesSmall { get { return m_AppearancesSmall; } }
    }

    public class UltraExplorerBarItem
    {
        private readonly ItemSettings m_Settings = new ItemSettings();
        private bool m_Checked;

        internal UltraExplorerBarItem(UltraExplorerBarGroup group, string key, string text)
        {
            Group = group;
            Key = key;
            Text = text;
        }

        internal UltraExplorerBarGroup Group { get; private set; }
        internal event EventHandler Changed;

        public string Key { get; private set; }
        public string Text { get; private set; }
        public object Tag { get; set; }
        public ItemSettings Settings { get { return m_Settings; } }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (value)
                {
                    foreach (UltraExplorerBarItem other in Group.Items)
                        if (other != this)
                            other.Checked = false;
                }
                m_Checked = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }
    }

    public class ItemsCollection : Collection<UltraExplorerBarItem>
    {
        private readonly UltraExplorerBarGroup m_Group;

        internal ItemsCollection(UltraExplorerBarGroup group)
        {
            m_Group = group;
        }

        public UltraExplorerBarItem Add(string key, string text)
        {
            UltraExplorerBarItem item = new UltraExplorerBarItem(m_Group, key, text);
            Add(item);
            m_Group.Bar.Rebuild();
            return item;
        }
    }

    public class UltraExplorerBarGroup
    {
        private readonly ItemsCollection m_Items;

        internal UltraExplorerBarGroup(UltraExplorerBar bar, string key, string text)
        {
            Bar = bar;
            Key = key;
            Text = text;
            m_Items = new ItemsCollection(this);
        }

        internal UltraExplorerBar Bar { get; private set; }

        public string Key { get; private set; }
        public string Text { get; private set; }
        public ItemsCollection Items { get { return m_Items; } }

        public UltraExplorerBarItem CheckedItem
        {
            get
            {
                foreach (UltraExplorerBarItem item in m_Items)
                    if (item.Checked)
                        return item;
                return null;
            }
        }
    }

    public class GroupsCollection : Collection<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar m_Bar;

        internal GroupsCollection(UltraExplorerBar bar)
        {
            m_Bar = bar;
        }

        public int IndexOf(string key)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Key == key)
                    return i;
            return -1;
        }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup(m_Bar, key, text);
            Add(group);
            if (m_Bar.SelectedGroup == null)
                m_Bar.SelectedGroup = group;
            m_Bar.Rebuild();
            return group;
        }

        public UltraExplorerBarGroup this[string key]
        {
            get
            {
                int i = IndexOf(key);
                return i < 0 ? null : this[i];
            }
        }
    }

    public class UltraExplorerBar : Control, ISupportInitialize
    {
        private readonly GroupsCollection m_Groups;
        private readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel();

        public UltraExplorerBar()
        {
            m_Groups = new GroupsCollection(this);
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.FlowDirection = FlowDirection.TopDown;
            m_Panel.WrapContents = false;
            m_Panel.AutoScroll = true;
            Controls.Add(m_Panel);
        }

        public event ItemClickEventHandler ItemClick;
        /// <summary>
        /// Only this event and ItemClick are ever raised; the Infragistics control has many more
        /// item and group events.
        /// </summary>
        public event ItemDraggingEventHandler ItemDragging;

        /// <summary>
        /// Stored and never read, so no context menu appears whatever the value, unlike the
        /// Infragistics control, which shows its default menu when this is true.
        /// </summary>
        public bool ShowDefaultContextMenu { get; set; }
        /// <summary>
        /// Stored and never read: every style draws the same bold header over a column of buttons,
        /// whereas the Infragistics control changes its look with the style.
        /// </summary>
        public UltraExplorerBarStyle Style { get; set; }
        public GroupsCollection Groups { get { return m_Groups; } }
        public UltraExplorerBarGroup SelectedGroup { get; set; }

        /// <summary>
        /// Built again when shown, so images given to items after they were added appear.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        internal void Rebuild()
        {
            m_Panel.Controls.Clear();
            // Every group is always laid out open with all its items. The stub has no collapsing
            // of groups, unlike the Infragistics explorer bar.
            foreach (UltraExplorerBarGroup group in m_Groups)
            {
                Label header = new Label();
                header.Text = group.Text;
                header.Font = new Font(Font, FontStyle.Bold);
                header.AutoSize = true;
                m_Panel.Controls.Add(header);
                foreach (UltraExplorerBarItem item in group.Items)
                    m_Panel.Controls.Add(CreateButton(item));
            }
        }

        private Control CreateButton(UltraExplorerBarItem item)
        {
            CheckBox button = new CheckBox();
            button.Appearance = System.Windows.Forms.Appearance.Button;
            button.AutoCheck = false;
            button.Text = item.Text;
            button.Image = item.Settings.AppearancesSmall.Appearance.Image;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.Width = 150;
            button.Checked = item.Checked;
            item.Changed += delegate { button.Checked = item.Checked; };
            Point down = Point.Empty;
            button.MouseDown += delegate(object sender, MouseEventArgs e) { down = e.Location; };
            button.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                Size drag = SystemInformation.DragSize;
                if (e.Button == MouseButtons.Left && (Math.Abs(e.X - down.X) > drag.Width || Math.Abs(e.Y - down.Y) > drag.Height))
                {
                    // Cancel set by a handler is never read, so cancelling changes nothing here,
                    // unlike the Infragistics control, where cancelling ItemDragging stops the
                    // drag. The event also fires again on each further mouse move while the button
                    // is held.
                    if (ItemDragging != null)
                        ItemDragging(this, new CancelableItemEventArgs(item));
                }
            };
            button.Click += delegate
            {
                item.Checked = true;
                SelectedGroup = item.Group;
                if (ItemClick != null)
                    ItemClick(this, new ItemEventArgs(item));
            };
            return button;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
