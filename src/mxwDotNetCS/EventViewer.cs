/*
 * Shows event items in a details-mode list view, with the newest at the top, filtered by a bitmask
 * of event types and optionally limited to a maximum row count. The public methods and the LogSize
 * setter wrap their list changes in a local delegate and run it through Invoke on the control's UI
 * thread. A context menu toggles the type filters, copies events to the clipboard, opens one
 * shared details window, and raises ViewCleared and GoToItemSource for the host. The filter is
 * applied only when rows are added: changing it leaves existing rows alone and just raises
 * ViewRefresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using mxwDotNetCS.Helpers;
using mxwDotNetCS.Properties;

namespace mxwDotNetCS
{
    /// <summary>
    /// User control that implements an event viewer
    /// </summary>
    public class EventViewer : UserControl
    {
        /// <summary>
        /// Parameterless delegate that wraps a block of UI work so it can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void Func();

        /// <summary>
        /// Maximum number of rows kept. AddEvents trims only when this is above zero.
        /// </summary>
        private int m_LogSize = 0;
        /// <summary>
        /// Bitmask of accepted event types. AddEvent creates a row only when an item's Type shares
        /// at least one bit with it.
        /// </summary>
        private EventType m_ViewOnly = EventType.mxwEventAll;

        /// <summary>
        /// Single details window reused for every event shown. Selection changes and Clear update
        /// its Item even while it is hidden.
        /// </summary>
        private EventDetails m_DetailsWnd = null;
        /// <summary>
        /// Set on the first ShowEventDetails call so the centering position is computed only once.
        /// </summary>
        private bool m_DetailsWndCentered = false;
        /// <summary>
        /// Event under the pointer at the last right-button MouseDown. It is reset to null on every
        /// press elsewhere or with another button, and the Properties menu item reads it.
        /// </summary>
        private EventItem m_RightClickItem = null;
        #region Events
        /// <summary>
        /// Raised by the View Source menu item with the selected event's SourceItem.Unknown value.
        /// </summary>
        public event EventItem.GoToEventSourceHandler GoToItemSource;
        /// <summary>
        /// Raised by the Clear Log menu item. The list itself is not emptied here.
        /// </summary>
        public event EventHandler ViewCleared;
        /// <summary>
        /// Raised each time ViewOnly actually changes value.
        /// </summary>
        public event EventHandler ViewRefresh;
        #endregion /* Events */

        public EventViewer() {
            DotNetCSHelpers.Initialize();
            
            InitializeComponent();

            // Add details dialog
            m_DetailsWnd = new EventDetails();

            // Update images and tag filters
            m_ErrorsMenuItem.Image = m_ImageList.Images["Error"];
            // Each filter item's Tag holds the EventType bits that m_ViewOnly_ItemClicked adds to
            // or removes from ViewOnly.
            m_ErrorsMenuItem.Tag = EventType.mxwEventError;

            m_WarningsMenuItem.Image = m_ImageList.Images["Warning"];
            m_WarningsMenuItem.Tag = EventType.mxwEventWarning;

            m_DataLossMenuItem.Image = m_ImageList.Images["DataLoss"];
            m_DataLossMenuItem.Tag = EventType.mxwEventDataLoss;

            // Tag both alarm regular and off
            m_AlarmsMenuItem.Image = m_ImageList.Images["Alarm"];
            // Carrying both alarm bits means one menu item shows or hides alarm and alarm-off
            // events together.
            m_AlarmsMenuItem.Tag = EventType.mxwEventAlarm | EventType.mxwEventAlarmOff;

            m_InfoMenuItem.Image = m_ImageList.Images["Info"];
            m_InfoMenuItem.Tag = EventType.mxwEventInfo;

            // Matches the designer, where every filter menu item starts checked.
            m_ViewOnly = EventType.mxwEventAll;

            Icon icon = Resources.IDI_CLIPBOARD;
            // ToolStripItem.Image needs an Image, so the Icon resource is converted to a bitmap.
            m_CopyParent.Image = icon.ToBitmap();
        }

        /// <summary>
        /// Add a list of events
        /// </summary>
        /// <param name="items">List of event items.</param>
        public void AddEvents(List<EventItem> items) {
            // Both branches give the same final order: the last item of the list ends on top. For
            // items [A,B,C] in an empty view, reversedItems becomes [C,B,A] and is added in one
            // AddRange. With an existing row X, each item is inserted at index 0, giving C,B,A,X.
            // Items rejected by the filter come back as null and are skipped.
            Func func = new Func(delegate() {
                m_ListView.SuspendLayout();
                ListViewItem viewItem;
                List<ListViewItem> reversedItems = new List<ListViewItem>();
                // True when the view already has rows, not when rows were added in this call.
                bool itemsAdded = m_ListView.Items.Count > 0;
                foreach (EventItem item in items) {
                    viewItem = AddEvent(item);
                    if (viewItem != null) {
                        if (itemsAdded) {
                            m_ListView.Items.Insert(0, viewItem);
                        }
                        else {
                            reversedItems.Insert(0, viewItem);
                        }
                    }
                }

                if (false == itemsAdded) {
                    m_ListView.Items.AddRange(reversedItems.ToArray());
                }

                // Trimming removes rows from the bottom, which holds the earliest events. With
                // LogSize 3 and rows C,B,A,X, X is removed.
                if (m_LogSize > 0) {
                    while (m_ListView.Items.Count > m_LogSize) {
                        m_ListView.Items.RemoveAt(m_ListView.Items.Count - 1);
                    }
                }

                m_ListView.ResumeLayout(true);
            });
            // Invoke runs the delegate synchronously on the control's thread, so the caller waits
            // until the rows are in place.
            Invoke(func);
        }

        /// <summary>
        /// Clear the view
        /// </summary>
        public void Clear() {
            Func func = new Func(delegate() {
                m_ListView.Items.Clear();
                // Clears the details window too, so it no longer shows an event that has been
                // removed from the list.
                m_DetailsWnd.Item = null;
            });
            Invoke(func);
        }

        /// <summary>
        /// Display the properties of the selected event in the viewer.
        /// </summary>
        public void ViewProperties() {
            Func func = new Func(delegate() {
                // If an item is selected, then show it
                if (m_ListView.SelectedItems.Count > 0) {
                    // MultiSelect is false in the designer, so at most one row can be selected.
                    ShowEventDetails(m_ListView.SelectedItems[0].Tag as EventItem);
                }
            });
            Invoke(func);
        }

        #region Properties
        /// <summary>
        /// Gets or sets the maximum number of events that can be displayed.
        /// </summary>
        /// <value>The maximum number of events that will be displayed</value>
        [
        Category("Behavior"),
        Description("The maximum number of events that are displayed at a time.")
        ]
        public int LogSize {
            get {
                return m_LogSize;
            }
            set {
                m_LogSize = value;
                // On modification of the max events the current event log must be
                // updated to display the last N events (N = _LogSize)
                if (m_ListView.Items.Count > m_LogSize) {
                    Func func = new Func(delegate() {
                        int removeCount = m_ListView.Items.Count - m_LogSize;
                        for (int i = 0; i < removeCount; i++) {
                            // Removing at index m_LogSize again and again drops every row after
                            // the first N. With 10 rows and LogSize 4, removeCount is 6, and six
                            // removals at index 4 leave rows 0 to 3.
                            m_ListView.Items.RemoveAt(m_LogSize);
                        }
                    });
                    Invoke(func);
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter option for which events to display.
        /// </summary>
        /// <value>The types of events to display (default: All)</value>
        [
        Category("Behavior"),
        Description("The types of events to view.")
        ]
        public EventType ViewOnly {
            get {
                return m_ViewOnly;
            }
            set {
                // The checks are rebuilt from the new mask rather than from the clicked item, so
                // setting ViewOnly in code keeps the menu in sync. Alarms shows checked when
                // either alarm bit is set. The last step only raises ViewRefresh; rows already
                // shown are not filtered again.
                if (m_ViewOnly != value) {
                    // Update the UI if necessary
                    m_ViewOnly = value;

                    // Errors
                    m_ErrorsMenuItem.Checked = (0 != ((int)m_ViewOnly & (int)EventType.mxwEventError));

                    // Warnings
                    m_WarningsMenuItem.Checked = (0 != ((int)m_ViewOnly & (int)EventType.mxwEventWarning));

                    // DataLoss
                    m_DataLossMenuItem.Checked = (0 != ((int)m_ViewOnly & (int)EventType.mxwEventDataLoss));

                    // Alarms
                    m_AlarmsMenuItem.Checked = (0 != ((int)m_ViewOnly & ((int)EventType.mxwEventAlarm | (int)EventType.mxwEventAlarmOff)));

                    // Info
                    m_InfoMenuItem.Checked = (0 != ((int)m_ViewOnly & (int)EventType.mxwEventInfo));

                    // Update the event log with the changes based on the new state
                    // of the event filter
                    DoViewOnly();
                }
            }
        }

        /// <summary>
        /// Selected item count (1 or 0)
        /// </summary>
        [Browsable(false)]
        public int SelectedCount {
            // MultiSelect is off, so this is 0 or 1.
            get {
                return m_ListView.SelectedItems.Count;
            }
        }

        /// <summary>
        /// Gets the selected item contained in viewer
        /// </summary>
        /// <value>Event item selected in viewer; null otherwise</value>
        [Browsable(false)]
        public EventItem SelectedItem {
            get {
                if (m_ListView.SelectedItems.Count > 0) {
                    return m_ListView.SelectedItems[0].Tag as EventItem;
                }
                return null;
            }
        }
        #endregion /* Properties */

        #region Helpers
        /// <summary>
        /// Returns null when item.Type is filtered out. Name holds the item ID as text, and Tag
        /// keeps the EventItem that the click, menu and copy handlers read back.
        /// </summary>
        private ListViewItem AddEvent(EventItem item) {
            ListViewItem viewItem = null;
            if (0 != (m_ViewOnly & item.Type)) {
                string etypeString = item.EventTypeAsString();
                viewItem = new ListViewItem(etypeString, EventTypeToImageIndex(item.Type)) {
                    Name = item.ID.ToString(),
                    Tag = item,
                    SubItems = {
                                item.Timestamp, item.SourceItem.Name, item.Tag
                               },
                    ToolTipText = item.ToString()
                };
            }
            return viewItem;
        }

        /// <summary>
        /// Matches single enum values only. A combined flag value or any other value returns -1, so
        /// the row gets no image. The keys are the ones set on m_ImageList in InitializeComponent.
        /// </summary>
        private int EventTypeToImageIndex(EventType type) {
            int imageIndex = -1;
            switch (type)
            {
                case EventType.mxwEventInfo:
                    imageIndex = m_ImageList.Images.IndexOfKey("Info");
                    break;
                case EventType.mxwEventDataLoss:
                    imageIndex = m_ImageList.Images.IndexOfKey("DataLoss");
                    break;
                case EventType.mxwEventWarning:
                    imageIndex = m_ImageList.Images.IndexOfKey("Warning");
                    break;
                case EventType.mxwEventAlarm:
                    imageIndex = m_ImageList.Images.IndexOfKey("Alarm");
                    break;
                case EventType.mxwEventAlarmOff:
                    imageIndex = m_ImageList.Images.IndexOfKey("AlarmOff");
                    break;
                case EventType.mxwEventError:
                    imageIndex = m_ImageList.Images.IndexOfKey("Error");
                    break;
                default: break;
            }
            return imageIndex;
        }

        /// <summary>
        /// Only notifies subscribers; the rows in m_ListView are not changed here.
        /// </summary>
        private void DoViewOnly() {
            // Notify any consumer of our event
            if (ViewRefresh != null) {
                ViewRefresh.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// On the first call the window is offset by half the size difference in each direction.
        /// For a 670x475 control and a 400x300 window, diff is (135,87), which is added to Location
        /// before converting to screen coordinates.
        /// </summary>
        private void ShowEventDetails(EventItem item) {
            if (false == m_DetailsWndCentered) {
                m_DetailsWndCentered = true;
                Rectangle eventSize = m_DetailsWnd.Bounds, bounds = Bounds;
                Size diff = new Size((bounds.Width - eventSize.Width) / 2, (Bounds.Height - eventSize.Height) / 2);
                m_DetailsWnd.DesktopLocation = PointToScreen(Location + diff);
            }

            m_DetailsWnd.Item = item;
            if (false == m_DetailsWnd.Visible) {
                // Shown modeless with this control as owner. If it is already visible, only its
                // Item and z-order change.
                m_DetailsWnd.Show(this);
            }
            m_DetailsWnd.BringToFront();
        }
        #endregion /*Helpers*/

        /// <summary>
        /// Event handler for hooking the size changed validation of the control.
        /// Resizes the last column to fit its header.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            if (m_ListView.Columns.Count > 0) {
                // The last column is resized to fit its header text after every size change.
                m_ListView.AutoResizeColumn(m_ListView.Columns.Count - 1, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        /// <summary>
        /// Opens the details window for the row under the double-click. Clicks on empty space, or
        /// rows whose Tag is not an EventItem, are ignored.
        /// </summary>
        private void m_ListView_MouseDoubleClick(object sender, MouseEventArgs e) {
            ListViewHitTestInfo hitItem = m_ListView.HitTest(e.X, e.Y);
            if (null != hitItem.Item) {
                EventItem item = hitItem.Item.Tag as EventItem;
                if (null != item) {
                    ShowEventDetails(item);
                }
            }
        }

        /// <summary>
        /// Updates the event view based on the (filter) options selected through the 'View' menu
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void m_ViewOnly_ItemClicked(object sender, EventArgs e) {
            // The check is flipped first, and then ViewOnly is set through the property so its
            // setter rebuilds every check and raises ViewRefresh. Starting from All, unchecking
            // Alarms clears both alarm bits.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (null != item) {
                // Update the UI
                item.Checked = !(item.Checked);

                // Update the engine
                if (item.Checked) {
                    ViewOnly |= (EventType)item.Tag;
                }
                else {
                    ViewOnly &= ~((EventType)item.Tag);
                }
            }
        }

        /// <summary>
        /// Only notifies; the host decides whether to call Clear.
        /// </summary>
        private void ClearLog_Click(object sender, EventArgs e) {
            // Notify any consumer of our event
            if (ViewCleared != null) {
                ViewCleared.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs for every button press, so a left click also resets m_RightClickItem and disables
        /// Properties. View Source is enabled only when the event's SourceItem.Unknown is nonzero.
        /// </summary>
        private void m_ListView_MouseDown(object sender, MouseEventArgs e) {
            m_RightClickItem = null;
            if (MouseButtons.Right == e.Button) {
                ListViewHitTestInfo hitItem = m_ListView.HitTest(e.X, e.Y);
                if (null != hitItem.Item) {
                    m_RightClickItem = hitItem.Item.Tag as EventItem;
                }
            }
            m_PropertiesMenu.Enabled = (null != m_RightClickItem);
            bool enableViewEventItems = false;
            if (null != m_RightClickItem && 0L != m_RightClickItem.SourceItem.Unknown) {
                enableViewEventItems = true;
            }
            m_ViewEventSourceMenu.Enabled = enableViewEventItems;
        }

        /// <summary>
        /// Menu is enabled only when m_RightClickItem was set by the last MouseDown.
        /// </summary>
        private void m_PropertiesMenu_Click(object sender, EventArgs e) {
            ShowEventDetails(m_RightClickItem);
        }

        /// <summary>
        /// Keeps the details window on the selected event. When the selection becomes empty, the
        /// window keeps its last item.
        /// </summary>
        private void m_ListView_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_ListView.SelectedItems.Count > 0) {
                m_DetailsWnd.Item = m_ListView.SelectedItems[0].Tag as EventItem;
            }
        }

        /// <summary>
        /// Reads the list's current selection, not m_RightClickItem, and does nothing when no
        /// handler is attached.
        /// </summary>
        private void m_ViewEventSourceMenu_Click(object sender, EventArgs e) {
            if (m_ListView.SelectedItems.Count > 0 && GoToItemSource != null) {
                EventItem item = m_ListView.SelectedItems[0].Tag as EventItem;
                if (null != item) {
                    // Raise the event to interested parties
                    GoToItemSource(this, item.SourceItem.Unknown);
                }
            }
        }

        /// <summary>
        /// Builds a header followed by each row's ClipboardText(true), in display order from the
        /// newest row down.
        /// </summary>
        private void allEventsToolStripMenuItem_Click(object sender, EventArgs e) {
            string eventText = EventItem.GetTabbedClipboardHeader();
            foreach (ListViewItem viewItem in m_ListView.Items) {

                EventItem item = viewItem.Tag as EventItem;

                eventText += item.ClipboardText(true);
            }

            DotNetCSHelpers.CopyToClipboard(this, eventText);
        }

        /// <summary>
        /// Copies only the single selected event using ClipboardText(false). Nothing is copied when
        /// no row is selected.
        /// </summary>
        private void selectedEventToolStripMenuItem_Click(object sender, EventArgs e) {

            if (m_ListView.SelectedItems.Count > 0) {

                EventItem item = m_ListView.SelectedItems[0].Tag as EventItem;

                DotNetCSHelpers.CopyToClipboard(this, item.ClipboardText(false));
            }
        }

        #region Designer Magic
        /// <summary>
        /// Disposes the components container, which owns the context menu and image list created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image key names set near the end are the ones the constructor and
        /// EventTypeToImageIndex look up. Every filter item starts checked, matching the initial
        /// m_ViewOnly.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(EventViewer));
            m_ListView = new System.Windows.Forms.ListView();
            Type = new System.Windows.Forms.ColumnHeader();
            Timestamp = new System.Windows.Forms.ColumnHeader();
            Source = new System.Windows.Forms.ColumnHeader();
            Title = new System.Windows.Forms.ColumnHeader();
            m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            m_ViewOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_ErrorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_WarningsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_DataLossMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_AlarmsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_InfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            m_CopyParent = new System.Windows.Forms.ToolStripMenuItem();
            m_CopyAllEvents = new System.Windows.Forms.ToolStripMenuItem();
            m_CopySelectedEvent = new System.Windows.Forms.ToolStripMenuItem();
            m_ClearLogMenu = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            m_PropertiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            m_ViewEventSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            m_ImageList = new System.Windows.Forms.ImageList(components);
            m_ContextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // m_ListView
            // 
            m_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            Type,
            Timestamp,
            Source,
            Title});
            m_ListView.ContextMenuStrip = m_ContextMenu;
            m_ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ListView.FullRowSelect = true;
            m_ListView.HideSelection = false;
            m_ListView.Location = new System.Drawing.Point(0, 0);
            m_ListView.MultiSelect = false;
            m_ListView.Name = "m_ListView";
            m_ListView.ShowItemToolTips = true;
            m_ListView.Size = new System.Drawing.Size(670, 475);
            m_ListView.SmallImageList = m_ImageList;
            m_ListView.TabIndex = 0;
            m_ListView.UseCompatibleStateImageBehavior = false;
            m_ListView.View = System.Windows.Forms.View.Details;
            m_ListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(m_ListView_MouseDoubleClick);
            m_ListView.SelectedIndexChanged += new System.EventHandler(m_ListView_SelectedIndexChanged);
            m_ListView.MouseDown += new System.Windows.Forms.MouseEventHandler(m_ListView_MouseDown);
            // 
            // Type
            // 
            Type.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TYPE;
            Type.Width = 115;
            // 
            // Timestamp
            // 
            Timestamp.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TIME;
            Timestamp.Width = 137;
            // 
            // Source
            // 
            Source.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_SOURCE;
            Source.Width = 95;
            // 
            // Title
            // 
            Title.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TITLE;
            Title.Width = 297;
            // 
            // m_ContextMenu
            // 
            m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_ViewOnlyMenuItem,
            m_CopyParent,
            m_ClearLogMenu,
            toolStripSeparator1,
            m_PropertiesMenu,
            m_ViewEventSourceMenu});
            m_ContextMenu.Name = "m_ContextMenu";
            m_ContextMenu.Size = new System.Drawing.Size(175, 142);
            // 
            // m_ViewOnlyMenuItem
            // 
            m_ViewOnlyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_ErrorsMenuItem,
            m_WarningsMenuItem,
            m_DataLossMenuItem,
            m_AlarmsMenuItem,
            m_InfoMenuItem});
            m_ViewOnlyMenuItem.Name = "m_ViewOnlyMenuItem";
            m_ViewOnlyMenuItem.Size = new System.Drawing.Size(174, 22);
            m_ViewOnlyMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_VIEW_TYPES;
            // 
            // m_ErrorsMenuItem
            // 
            m_ErrorsMenuItem.Checked = true;
            m_ErrorsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            m_ErrorsMenuItem.Name = "m_ErrorsMenuItem";
            m_ErrorsMenuItem.Size = new System.Drawing.Size(141, 22);
            m_ErrorsMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_ERROR;
            m_ErrorsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_WarningsMenuItem
            // 
            m_WarningsMenuItem.Checked = true;
            m_WarningsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            m_WarningsMenuItem.Name = "m_WarningsMenuItem";
            m_WarningsMenuItem.Size = new System.Drawing.Size(141, 22);
            m_WarningsMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_WARNING;
            m_WarningsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_DataLossMenuItem
            // 
            m_DataLossMenuItem.Checked = true;
            m_DataLossMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            m_DataLossMenuItem.Name = "m_DataLossMenuItem";
            m_DataLossMenuItem.Size = new System.Drawing.Size(141, 22);
            m_DataLossMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TYPE_DATALOSS;
            m_DataLossMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_AlarmsMenuItem
            // 
            m_AlarmsMenuItem.Checked = true;
            m_AlarmsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            m_AlarmsMenuItem.Name = "m_AlarmsMenuItem";
            m_AlarmsMenuItem.Size = new System.Drawing.Size(141, 22);
            m_AlarmsMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TYPE_ALARM;
            m_AlarmsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_InfoMenuItem
            // 
            m_InfoMenuItem.Checked = true;
            m_InfoMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            m_InfoMenuItem.Name = "m_InfoMenuItem";
            m_InfoMenuItem.Size = new System.Drawing.Size(141, 22);
            m_InfoMenuItem.Text = mxwDotNetCS.Properties.Resources.IDS_EVENT_TYPE_INFO;
            m_InfoMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_CopyParent
            // 
            m_CopyParent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_CopyAllEvents,
            m_CopySelectedEvent});
            m_CopyParent.Name = "m_CopyParent";
            m_CopyParent.Size = new System.Drawing.Size(174, 22);
            m_CopyParent.Text = mxwDotNetCS.Properties.Resources.IDS_COPY;
            // 
            // m_CopyAllEvents
            // 
            m_CopyAllEvents.Name = "allEventsToolStripMenuItem";
            m_CopyAllEvents.Size = new System.Drawing.Size(157, 22);
            m_CopyAllEvents.Text = mxwDotNetCS.Properties.Resources.IDS_COPY_ALL;
            m_CopyAllEvents.ToolTipText = mxwDotNetCS.Properties.Resources.IDS_COPY_ALL_TIP;
            m_CopyAllEvents.Click += new System.EventHandler(this.allEventsToolStripMenuItem_Click);
            // 
            // m_CopySelectedEvent
            // 
            m_CopySelectedEvent.Name = "selectedEventToolStripMenuItem";
            m_CopySelectedEvent.Size = new System.Drawing.Size(157, 22);
            m_CopySelectedEvent.Text = mxwDotNetCS.Properties.Resources.IDS_COPY_SELECTED;
            m_CopySelectedEvent.ToolTipText = mxwDotNetCS.Properties.Resources.IDS_COPY_SELECTED_TIP;
            m_CopySelectedEvent.Click += new System.EventHandler(this.selectedEventToolStripMenuItem_Click);
            // 
            // m_ClearLogMenu
            // 
            m_ClearLogMenu.Image = mxwDotNetCS.Properties.Resources.IDI_CLEAR_LOG;
            m_ClearLogMenu.Name = "m_ClearLogMenu";
            m_ClearLogMenu.Size = new System.Drawing.Size(174, 22);
            m_ClearLogMenu.Text = mxwDotNetCS.Properties.Resources.IDS_CLEAR_LOG;
            m_ClearLogMenu.Click += new System.EventHandler(ClearLog_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // m_PropertiesMenu
            // 
            m_PropertiesMenu.Name = "m_PropertiesMenu";
            m_PropertiesMenu.Size = new System.Drawing.Size(174, 22);
            m_PropertiesMenu.Text = mxwDotNetCS.Properties.Resources.IDS_PROPERTIES;
            m_PropertiesMenu.Click += new System.EventHandler(this.m_PropertiesMenu_Click);
            // 
            // m_ViewEventSourceMenu
            // 
            m_ViewEventSourceMenu.Name = "m_ViewEventSourceMenu";
            m_ViewEventSourceMenu.Size = new System.Drawing.Size(174, 22);
            m_ViewEventSourceMenu.Text = mxwDotNetCS.Properties.Resources.IDS_VIEW_SOURCE;
            m_ViewEventSourceMenu.Click += new System.EventHandler(this.m_ViewEventSourceMenu_Click);
            // 
            // m_ImageList
            // 
            m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            m_ImageList.Images.SetKeyName(0, "Error");
            m_ImageList.Images.SetKeyName(1, "Warning");
            m_ImageList.Images.SetKeyName(2, "DataLoss");
            m_ImageList.Images.SetKeyName(3, "Alarm");
            m_ImageList.Images.SetKeyName(4, "Info");
            m_ImageList.Images.SetKeyName(5, "AlarmOff");
            // 
            // EventViewer
            // 
            Controls.Add(m_ListView);
            Name = "EventViewer";
            Size = new System.Drawing.Size(670, 475);
            m_ContextMenu.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// Details-mode list holding one row per displayed event, with its EventItem kept in each
        /// row's Tag.
        /// </summary>
        private ListView m_ListView;

        private ColumnHeader Type;
        private ColumnHeader Timestamp;
        private ColumnHeader Source;
        private ColumnHeader Title;
        private IContainer components;
        private ImageList m_ImageList;
        private ContextMenuStrip m_ContextMenu;
        private ToolStripMenuItem m_ClearLogMenu;
        private ToolStripMenuItem m_ViewOnlyMenuItem;
        private ToolStripMenuItem m_ErrorsMenuItem;
        private ToolStripMenuItem m_WarningsMenuItem;
        private ToolStripMenuItem m_DataLossMenuItem;
        private ToolStripMenuItem m_AlarmsMenuItem;
        private ToolStripMenuItem m_InfoMenuItem;
        private ToolStripMenuItem m_PropertiesMenu;
        private ToolStripMenuItem m_ViewEventSourceMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_CopyParent;
        private ToolStripMenuItem m_CopyAllEvents;
        private ToolStripMenuItem m_CopySelectedEvent;
        #endregion /* Designer Magic */
    }
}
