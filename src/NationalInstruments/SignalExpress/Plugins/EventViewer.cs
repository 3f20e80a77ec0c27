/*
 * Shows a filtered, virtual list of logged events in a WinForms control, with an optional checkbox
 * summary above it that groups events by title. Events come in through AddEvents, which moves to
 * the UI thread and calls DoAddEvents. That method stores each event in m_Events, groups it under
 * its title in m_SummaryList, adds it to m_VisibleEvents if it passes the type mask and its title
 * is checked, and bumps a per-type counter. Any filter, size or order change calls RefreshView,
 * which trims the stored events to LogSize, clears everything except the title visibility flags,
 * and feeds the survivors back through AddEvents. The virtual ListView reads rows by index from
 * m_VisibleEvents through a small cache of ListViewItems.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Virtual list of logged events with an optional per-title summary.
    /// </summary>
    public class EventViewer : UserControl
    {
        /// <summary>
        /// Bit mask of EventType flags; an event is listed only if its Type shares a bit with this
        /// mask. The constructor sets it to mxwEventAll directly, so the menu checks come from the
        /// designer defaults rather than the ViewOnly setter.
        /// </summary>
        private EventType               m_ViewOnly;
        private EventDetails            m_DetailsWnd;
        /// <summary>
        /// Event under the cursor at the last mouse press, or null. It is reset on every press and
        /// used by the Properties menu.
        /// </summary>
        private EventItem               m_RightClickItem;
        /// <summary>
        /// Raw window handle, wrapped by ParentWndHelper so it can own the details window when that
        /// window is shown.
        /// </summary>
        private IntPtr                  m_Parent;
        private bool                    m_HasSummary;

        /// <summary>
        /// Upper bound on the events kept in m_Events. RefreshView drops entries beyond this index
        /// in sorted order.
        /// </summary>
        private int m_LogSize = 1024;
        /// <summary>
        /// Every stored event, whether filtered out or not, keyed by itself, so the order comes
        /// from EventItem's comparison. SortedList.Add throws if an item compares equal to one
        /// already stored.
        /// </summary>
        private SortedList<EventItem, EventItem> m_Events = new SortedList<EventItem, EventItem>();
        /// <summary>
        /// The subset of m_Events that passes ShouldAddItem. The virtual list indexes into this
        /// through GetItemForIndex.
        /// </summary>
        private SortedList<EventItem, EventItem> m_VisibleEvents = new SortedList<EventItem, EventItem>();

        /// <summary>
        /// Used to store a summary of each title in the event log
        /// </summary>
        private DictionaryList<string, EventItem> m_SummaryList = new DictionaryList<string, EventItem>();

        /// <summary>
        /// Used to keep track of whether an item should be displayed or not.
        /// The summary view allows the user to turn individual event log 
        /// messages on or off.
        /// </summary>
        private Dictionary<string, bool> m_SummaryListVisible = new Dictionary<string, bool>();

        /// <summary>
        /// Used to store the count of each event on the viewed tab
        /// </summary>
        private int m_NumErrors = 0;
        /// <summary>
        /// These counters tally every stored event, not just the visible ones, because AddToCount
        /// runs for each added item before any filtering. DoClear resets them.
        /// </summary>
        private int m_NumWarnings = 0;
        private int m_NumDataLoss = 0;
        private int m_NumAlarms = 0;
        private int m_NumInfos = 0;
        private int m_NumEvents = 0;

        #region Virtual Support.
        /// <summary>
        /// Rows built for the index range the list last asked to cache. It is set to null whenever
        /// the visible list changes, so stale rows are not served.
        /// </summary>
        ListViewItem[] myCache; //array to cache items for the virtual list

        /// <summary>
        /// Visible-list index held in myCache[0]; a row index i is cached at myCache[i -
        /// firstItem].
        /// </summary>
        private int firstItem; //stores the index of the first item on the cache
        #endregion

        /// <summary>
        /// When true, row 0 shows the last entry of m_VisibleEvents instead of the first.
        /// </summary>
        private bool m_InvertList = false;



        /// <summary>
        /// Owns the context menu and image list so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Virtual-mode list of visible events, in the lower split panel.
        /// </summary>
        private ListView m_ListView;
        private ImageList m_ImageList;
        private ContextMenuStrip m_ContextMenu;
        private ToolStripMenuItem m_ClearLogMenu;
        protected ToolStripMenuItem m_ViewOnlyMenuItem;
        private ToolStripMenuItem m_ErrorsMenuItem;
        private ToolStripMenuItem m_WarningsMenuItem;
        private ToolStripMenuItem m_DataLossMenuItem;
        private ToolStripMenuItem m_AlarmsMenuItem;
        private ToolStripMenuItem m_InfoMenuItem;
        private ToolStripMenuItem m_EventMenuItem;
        private ToolStripMenuItem m_PropertiesMenu;
        private ToolStripMenuItem m_ViewEventSourceMenu;
        private ToolStripSeparator toolStripSeparator1;
        protected ToolStripMenuItem m_CopyParent;
        private ToolStripMenuItem m_CopyAllEvents;
        private ToolStripMenuItem m_CopySelectedEvent;
        /// <summary>
        /// Checkbox list with one row per title, in the upper split panel, which is collapsed
        /// unless ShowSummary is true.
        /// </summary>
        private ListView m_SummaryView;
        private SplitContainer m_SplitContainer;
        private Label m_SummaryLabel;
        private Label m_EventsLabel;

        #region Public event hooks

        /// <summary>
        /// Used when the user right clicks on an item and wants to view the source
        /// </summary>
        public event EventItem.GoToEventSourceHandler GoToItemSource;
        /// <summary>
        /// Raised by the Clear Log menu. The control does not clear itself here; the subscriber is
        /// expected to call Clear.
        /// </summary>
        public event EventHandler ViewCleared;
        /// <summary>
        /// Raised with the EventItem as sender before the details window is shown.
        /// </summary>
        public event EventHandler ItemDoubleClicked;

        #endregion

        /// <summary>
        /// Wires the type-filter menu items to their images and EventType tags, then builds the
        /// columns and context menu and switches the list to virtual mode. Each Tag is the mask
        /// that m_ViewOnly_ItemClicked ORs in or clears. The Alarms item carries both alarm flags,
        /// so one click toggles alarm on and off events together. DoHasSummaryChanged runs while
        /// m_HasSummary is still false, so the summary panel starts collapsed. The virtual-mode
        /// handlers must be attached before any rows are requested, or the list has no way to get
        /// its items.
        /// </summary>
        public EventViewer()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // A single details window is reused for every event. ShowEventDetails and selection
            // changes only swap its Item.
            this.m_DetailsWnd       = new EventDetails();

            // ViewOnly is a bit mask.
            //
            this.m_ErrorsMenuItem.Image = this.m_ImageList.Images["Error"];
            this.m_ErrorsMenuItem.Tag   = EventType.mxwEventError;

            this.m_WarningsMenuItem.Image   = this.m_ImageList.Images["Warning"];
            this.m_WarningsMenuItem.Tag     = EventType.mxwEventWarning;

            this.m_DataLossMenuItem.Image   = this.m_ImageList.Images["DataLoss"];
            this.m_DataLossMenuItem.Tag     = EventType.mxwEventDataLoss;

            this.m_AlarmsMenuItem.Image = this.m_ImageList.Images["Alarm"];
            this.m_AlarmsMenuItem.Tag   = EventType.mxwEventAlarm | EventType.mxwEventAlarmOff;

            this.m_InfoMenuItem.Image   = this.m_ImageList.Images["Info"];
            this.m_InfoMenuItem.Tag     = EventType.mxwEventInfo;

            this.m_EventMenuItem.Image = this.m_ImageList.Images["Event"];
            this.m_EventMenuItem.Tag   = EventType.mxwEvent;

            this.m_ViewOnly             = EventType.mxwEventAll;


            // The icon is converted to a bitmap because a ToolStripMenuItem image must be an
            // Image.
            Icon clipboardIcon = Plugins.Properties.Resources.IDI_CLIPBOARD;
            this.m_CopyParent.Image = clipboardIcon.ToBitmap();
            this.m_SummaryLabel.Text = Properties.Resources.IDS_SUMMARY;
            this.m_EventsLabel.Text = Properties.Resources.IDS_EVENTS;

            this.AddColumns();
            this.InitializeContextMenu();
            DoHasSummaryChanged();

            // Virtual mode.
            m_ListView.VirtualMode = true;
            // In virtual mode the ListView asks for each row through this event. Without a handler
            // it cannot display anything.
            m_ListView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(m_ListView_RetrieveVirtualItem);
            m_ListView.CacheVirtualItems += new CacheVirtualItemsEventHandler(m_ListView_CacheVirtualItems);
            m_SummaryView.ItemCheck += new ItemCheckEventHandler(m_SummaryView_ItemCheck);
            m_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(m_ContextMenu_Opening);
        }

        #region Properties


        /// <summary>
        /// Whether to list the event in reverse order (most recent events first.)
        /// </summary>
        public bool InvertList
        {
            // Changing the order rebuilds the view through RefreshView, so cached rows and the
            // visible list match the new index mapping.
            get { return m_InvertList; }
            set
            {
                if (m_InvertList != value)
                {
                    m_InvertList = value;
                    RefreshView();
                }
            }
        } // InvertList

        /// <summary>
        /// Adds a collection of events to the event viewer.
        /// </summary>
        public void AddEvents(List<EventItem> items)
        {
            // Control.Invoke blocks until the UI thread has run DoAddEvents, so on return the
            // events are in the view.
            if (this.InvokeRequired)
            {
                // Need to invoke to the approprate thread.
                //
                Func del = delegate { DoAddEvents(items); };
                this.Invoke(del);
            }
            else
            {
                DoAddEvents(items);
            }
        }

        /// <summary>
        /// Must run on the UI thread. For each item, the title's visibility flag is added before
        /// ShouldAddItem reads it, because ShouldAddItem indexes m_SummaryListVisible and would
        /// throw for an unseen title. New titles start visible. If the store then holds more than
        /// LogSize events, RefreshView trims and re-adds everything. Otherwise only the virtual
        /// size and summary are updated.
        /// </summary>
        private void DoAddEvents( List<EventItem> items )
        {
            foreach (EventItem item in items)
            {
                m_Events.Add(item, item);

                // Add the item to the summary and its visibility.
                this.m_SummaryList.AddItem(item.Title, item);

                // Only the first event of a title creates its flag. Later events keep whatever the
                // user set in the summary, and RefreshView leaves these flags alone so user
                // choices survive a rebuild.
                if (!this.m_SummaryListVisible.ContainsKey(item.Title))
                {
                    this.m_SummaryListVisible.Add(item.Title, true);
                }

                if (ShouldAddItem(item))
                {
                    m_VisibleEvents.Add(item, item);
                }

                AddToCount(item);
            }
            // Trim the log if we are over the log size.
            //
            if (m_Events.Count > m_LogSize)
            {
                // Regenerate the list.
                //
                RefreshView();
            }
            else
            {
                // The cache is dropped because the indexes of existing rows can shift when new
                // items sort in between them.
                myCache = null;
                // When the count has not changed, assigning the same size may not make the control
                // re-request rows. Passing through 0 forces it to discard and fetch them again.
                if (m_ListView.VirtualListSize == m_VisibleEvents.Count)
                {
                    // I need to do this so .net does not get confused...
                    //
                    m_ListView.VirtualListSize = 0;
                }
                m_ListView.VirtualListSize = m_VisibleEvents.Count;
                // The summary is rebuilt in full each time, clearing and re-adding one row per
                // title.
                RefreshSummaryView();
            }
        }

        /// <summary>
        /// Adds one to the counter that matches the exact Type value. Alarm-off events count as
        /// alarms. A Type that matches no case, such as a combined mask, is not counted anywhere.
        /// </summary>
        void AddToCount(EventItem item)
        {
            EventType type = item.Type;
            switch (type)
            {
                case EventType.mxwEvent:
                    m_NumEvents++;
                    break;

                case EventType.mxwEventInfo:
                    m_NumInfos++;
                    break;

                case EventType.mxwEventAlarm:
                case EventType.mxwEventAlarmOff:
                    m_NumAlarms++;
                    break;

                case EventType.mxwEventDataLoss:
                    m_NumDataLoss++;
                    break;

                case EventType.mxwEventError:
                    m_NumErrors++;
                    break;

                case EventType.mxwEventWarning:
                    m_NumWarnings++;
                    break;
            }
        }

        /// <summary>
        /// Gets the summary text for the specified type. 
        /// </summary>
        ///
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetNumTypeString(EventType type)
        {
            // Types with no case return this empty string.
            string ret = "";

            // Only exact single-type values match. Both alarm values report the shared alarm
            // count. For example, with 3 errors, mxwEventError gives IDS_PLURAL_ERRORS formatted
            // with 3.
            switch (type)
            {
                case EventType.mxwEventInfo:
                    ret = FormatNumericString(m_NumInfos, Plugins.Properties.Resources.IDS_SINGLE_INFO, Plugins.Properties.Resources.IDS_PLURAL_INFOS);
                    break;

                case EventType.mxwEventDataLoss:
                    ret = FormatNumericString(m_NumDataLoss, Plugins.Properties.Resources.IDS_SINGLE_DATALOSS, Plugins.Properties.Resources.IDS_PLURAL_DATALOSS);
                    break;

                case EventType.mxwEventWarning:
                    ret = FormatNumericString(m_NumWarnings, Plugins.Properties.Resources.IDS_SINGLE_WARNING, Plugins.Properties.Resources.IDS_PLURAL_WARNINGS);
                    break;

                case EventType.mxwEventAlarm:
                case EventType.mxwEventAlarmOff:
                    ret = FormatNumericString(m_NumAlarms, Plugins.Properties.Resources.IDS_SINGLE_ALARM, Plugins.Properties.Resources.IDS_PLURAL_ALARMS);
                    break;

                case EventType.mxwEventError:
                    ret = FormatNumericString(m_NumErrors, Plugins.Properties.Resources.IDS_SINGLE_ERROR, Plugins.Properties.Resources.IDS_PLURAL_ERRORS);
                    break;

                case EventType.mxwEvent:
                    ret = FormatNumericString(m_NumEvents, Plugins.Properties.Resources.IDS_SINGLE_EVENT, Plugins.Properties.Resources.IDS_PLURAL_EVENTS);
                    break;
            }

            return ret;
        }

        public void Clear()
        {
            // Invoke blocks, so the view is empty when Clear returns.
            if (this.InvokeRequired)
            {
                // Need to invoke to the approprate thread.
                //
                Func del = delegate { DoClear(true); };
                this.Invoke(del);
            }
            else
            {
                DoClear(true);
            }
        }

        /// <summary>
        /// Empties the event stores and counters. It also clears the summary when clearSummary is
        /// true. RefreshView passes false because it clears m_SummaryList itself while keeping the
        /// visibility flags in m_SummaryListVisible. VirtualListSize is zeroed first so the list
        /// stops asking for rows from the collections being cleared. The details window is detached
        /// so it does not keep showing a removed event.
        /// </summary>
        protected void DoClear(bool clearSummary)
        {
            this.m_ListView.VirtualListSize = 0;
            this.m_DetailsWnd.Item = null;

            m_Events.Clear();
            m_VisibleEvents.Clear();

            this.m_NumErrors = 0;
            this.m_NumWarnings = 0;
            this.m_NumDataLoss = 0;
            this.m_NumAlarms = 0;
            this.m_NumInfos = 0;
            this.m_NumEvents = 0;

            if (clearSummary)
            {
                this.m_SummaryList.Clear();
                this.m_SummaryListVisible.Clear();

                this.m_SummaryView.Items.Clear();
            }
        }

        /// <summary>
        /// Open up event properties dialog for current item.
        /// </summary>
        public void ViewProperties()
        {
            // Runs DoViewProperties on the UI thread and waits for it to finish.
            if (this.InvokeRequired)
            {
                // Need to invoke to the approprate thread.
                //
                Func del = delegate { DoViewProperties(); };
                this.Invoke(del);
            }
            else
            {
                DoViewProperties();
            }
        }

        /// <summary>
        /// Does nothing when no row is selected. Otherwise it shows the first selected event in the
        /// shared details window.
        /// </summary>
        protected void DoViewProperties()
        {
            if (this.SelectedItem != null)
            {
                ShowEventDetails(this.SelectedItem);
            }

        }

        /// <summary>
        /// Whether to display a summary of event types with the messages.
        /// </summary>
        public bool ShowSummary
        {
            get
            {
                return this.m_HasSummary;
            }
            set
            {
                // Setting the same value returns early, so the panel layout is only touched on a
                // real change.
                if (this.m_HasSummary == value)
                {
                    return;
                }
                this.m_HasSummary = value;
                if (this.InvokeRequired)
                {
                    // Need to invoke to the approprate thread.
                    //
                    Func del = delegate { DoHasSummaryChanged(); };
                    this.Invoke(del);
                }
                else
                {
                    DoHasSummaryChanged();
                }
            }// set
        } // ShowSummary

        /// <summary>
        /// Handle of parent window pased to details UI.
        /// </summary>
        public IntPtr ParentWnd
        {
            // Only stored here. It is read when the details window is first shown.
            get { return this.m_Parent; }
            set { this.m_Parent = value; }
        }

        /// <summary>
        /// Maximum number of events to remember in the control.
        /// </summary>
        public int LogSize
        {
            get { return m_LogSize; }
            set 
            { 
                // The new size is stored before the check, so RefreshView trims to it. The check
                // uses the list's row count, which in virtual mode is VirtualListSize, the number
                // of visible events. It can therefore skip the trim when filtered-out events push
                // m_Events past the limit; in that case the next DoAddEvents trims.
                m_LogSize = value;
                if (m_ListView.Items.Count > m_LogSize)
                {
                    if (this.InvokeRequired)
                    {
                        // Need to invoke to the approprate thread.
                        //
                        Func del = delegate { RefreshView(); };
                        this.Invoke(del);
                    }
                    else
                    {
                        RefreshView();
                    }
                }
            }
        } // LogSize

        /// <summary>
        /// Filter on which events to add/show.
        /// </summary>
        public EventType ViewOnly
        {
            get {  return m_ViewOnly; }
            set 
            {
                // Unchanged masks return early to avoid a needless rebuild.
                if (this.m_ViewOnly == value)
                {
                    return;
                }
                
                m_ViewOnly = value;
                // Each menu check is derived from the mask, so setting ViewOnly in code keeps the
                // menu in step. The alarm item is checked if either alarm bit is set.
                this.m_ErrorsMenuItem.Checked   = (this.m_ViewOnly & EventType.mxwEventError) != 0;
                this.m_WarningsMenuItem.Checked = (this.m_ViewOnly & EventType.mxwEventWarning) != 0;
                this.m_DataLossMenuItem.Checked = (this.m_ViewOnly & EventType.mxwEventDataLoss) != 0;
                this.m_AlarmsMenuItem.Checked   = (this.m_ViewOnly & (EventType.mxwEventAlarm | EventType.mxwEventAlarmOff)) != 0;
                this.m_InfoMenuItem.Checked     = (this.m_ViewOnly & EventType.mxwEventInfo) != 0;
                this.m_EventMenuItem.Checked = (this.m_ViewOnly & EventType.mxwEvent) != 0;

                // Refresh this to show events of new type.
                RefreshView();
            }
        } // ViewOnly

        /// <summary>
        /// Number of currently selected events.
        /// </summary>
        public int SelectedCount
        {
            get 
            { 
                // MultiSelect is off in the designer, so this is 0 or 1.
                return this.m_ListView.SelectedIndices.Count; 
            }
        }//SelectedCount

        /// <summary>
        /// First selected item or NULL.
        /// </summary>
        public EventItem SelectedItem
        {
            get
            {
                // Maps the first selected virtual index through GetItemForIndex, so InvertList is
                // honoured.
                if (this.m_ListView.SelectedIndices.Count > 0)
                {
                    return GetItemForIndex(this.m_ListView.SelectedIndices[0]);
                }
                return null;
            }
        }//SelectedItem

        /// <summary>
        /// The internal ListView object
        /// </summary>
        protected ListView ListView
        {
            get { return m_ListView; }
        }

        #endregion


        #region Protected Methods / Properties

        /// <summary>
        /// Looks up the image by key rather than by fixed position. Unlike the counters, AlarmOff
        /// gets its own image here. Any Type with no case, or a key missing from the list, gives
        /// -1, which shows no image.
        /// </summary>
        protected int EventTypeToImageIndex(EventType type)
        {
            int result = -1;

            switch (type)
            {
                case EventType.mxwEventInfo:
                    result = m_ImageList.Images.IndexOfKey("Info");
                    break;

                case EventType.mxwEventDataLoss:
                    result = m_ImageList.Images.IndexOfKey("DataLoss");
                    break;

                case EventType.mxwEventWarning:
                    result = m_ImageList.Images.IndexOfKey("Warning");
                    break;

                case EventType.mxwEventAlarm:
                    result = m_ImageList.Images.IndexOfKey("Alarm");
                    break;

                case EventType.mxwEventAlarmOff:
                    result = m_ImageList.Images.IndexOfKey("AlarmOff");
                    break;

                case EventType.mxwEventError:
                    result = m_ImageList.Images.IndexOfKey("Error");
                    break;

                case EventType.mxwEvent:
                    result = m_ImageList.Images.IndexOfKey("Event");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns all of the events in the current view as a string, separated
        /// by tabs.
        /// </summary>
        ///
        /// <returns></returns>
        protected virtual string GetAllEventsClipboardText()
        {
            // Append each item.
            //
            string list = "";

            // Header row: each column caption followed by a tab. Subclasses that add columns are
            // picked up automatically.
            foreach (ColumnHeader column in ListView.Columns)
            {
                list += column.Text + "\t";
            }

            // The extra header matches the details text that GetClipboardText(true) appends. It is
            // added only when the Properties item is in the menu, which InitializeContextMenu
            // arranges unless a subclass overrides it.
            if (this.m_ContextMenu.Items.Contains(this.m_PropertiesMenu))
            {
                list += Plugins.Properties.Resources.IDS_EVENT_DETAILS + "\t";
            }

            list += "\r\n";


            // Rows follow the sorted order of m_VisibleEvents, not the on-screen order, so
            // InvertList does not affect the copy.
            foreach (var item in this.m_VisibleEvents.Keys)
            {
                list += item.GetClipboardText(true);
            }

            return list;
        }

        /// <summary>
        /// Gets the ListViewItem for the specified index.  
        /// </summary>
        /// 
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual ListViewItem GetListItemForIndex(int index)
        {
            // Called by both cache fill and cache misses. It builds a new ListViewItem each time.
            EventItem item = GetItemForIndex(index);
            return GetListViewItem(item);
        }

        /// <summary>
        /// Gets the Event for the visible list index provided.
        /// </summary>
        /// 
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual EventItem GetItemForIndex(int index)
        {
            // An index past the end reports a debug failure and returns null rather than throwing.
            // This can happen when the list asks for a row just after the visible set shrank.
            if (index >= this.m_VisibleEvents.Count)
            {
                // Invalid index, probably thread mismatch.
                MessageSink.Sink.DebugFail(this, "Invalid item index on virtual event viewer.");
                return null;
            }
            int realIndex = index;
            if (this.InvertList)
            {
                // With 5 visible events, screen row 0 maps to entry 4 and row 4 maps to entry 0.
                realIndex = m_VisibleEvents.Count - index - 1;
            }
            return m_VisibleEvents.Values[realIndex];
        }

        /// <summary>
        /// Creates a ListViewItem for EventItem
        /// </summary>
        /// 
        /// <param name="item"></param>
        /// <returns></returns>
        protected virtual ListViewItem GetListViewItem(EventItem item)
        {
            // The column order here must match AddColumns: type text with icon, then timestamp,
            // source name and title. Tag holds the EventItem so mouse handlers can get it back
            // from a hit-tested row.
            return new ListViewItem(item.EventTypeAsString(), EventTypeToImageIndex(item.Type))
            {
                Name = item.ID.ToString(),
                Tag = item,
                SubItems = { item.Timestamp, item.SourceItem.Name, item.Title },
                ToolTipText = item.ToString(),
            };
        }

        /// <summary>
        /// Refreshes the events displayed.  If there are more than were specified, then 
        /// the code will clear older ones.
        /// </summary>
        private void RefreshView()
        {
            // Get the current list of events and remove the older ones to the log size.
            var events = new List<EventItem>(m_Events.Values);
            // Keeps the first m_LogSize entries in sorted order. For example, with 1030 stored
            // events and a log size of 1024, numToRemove is 6 and indexes 1024 to 1029 are
            // removed.
            int numToRemove = events.Count - m_LogSize;

            if (numToRemove > 0)
            {
                events.RemoveRange(m_LogSize, numToRemove);
            }

            // Clear the events.
            DoClear(false);

            // Reset the summary list since it gets re-created.
            this.m_SummaryList.Clear();

            // Re-add the events so all counts get accounted for properly.
            AddEvents(events);
        }

        /// <summary>
        /// Add the summary summary display.
        /// </summary>
        private void RefreshSummaryView()
        {
            // Each summary row stands for one title group. Its type and icon come from the group's
            // first event, and its count is the group's size.
            this.m_SummaryView.Items.Clear();

            foreach (var list in this.m_SummaryList.Values)
            {
                ListViewItem item = GetSummaryListViewItem(list[0], list.Count);

                // Assigning Checked raises ItemCheck. The handler sees no change in the flag and
                // so does not start another refresh.
                item.Checked = this.m_SummaryListVisible[list[0].Title];

                this.m_SummaryView.Items.Add(item);
            }
        }

        /// <summary>
        /// SubItems[1] must stay the title, because m_SummaryView_ItemCheck reads the title from
        /// that position to find its visibility flag.
        /// </summary>
        protected virtual ListViewItem GetSummaryListViewItem(EventItem item, int count)
        {
            return new ListViewItem(item.EventTypeAsString(), EventTypeToImageIndex(item.Type))
            {
                Name = item.ID.ToString(),
                Tag = item,
                SubItems = { item.Title, count.ToString() },
            };
        }

        /// <summary>
        /// Subscribers are notified before the details window is shown, and the window is shown
        /// whether or not anyone subscribed.
        /// </summary>
        protected virtual void OnItemDoubleClicked(EventItem item)
        {
            if (this.ItemDoubleClicked != null)
            {
                this.ItemDoubleClicked(item, EventArgs.Empty);
            }
            ShowEventDetails(item);
        }


        //
        // Helper functions.
        //
        protected virtual void InitializeContextMenu()
        {
            // Copy to the context strip so when we show it we can plumb in individual properties.
            this.m_ContextMenu.Items.AddRange( new ToolStripItem[] {
                                              this.m_ViewOnlyMenuItem, this.m_CopyParent, this.m_ClearLogMenu, this.toolStripSeparator1, 
                                              this.m_PropertiesMenu, this.m_ViewEventSourceMenu});
        }

        /// <summary>
        /// The event-list column order must match the subitems set in GetListViewItem. The summary
        /// columns must match GetSummaryListViewItem. The count column is centred.
        /// </summary>
        protected virtual void AddColumns()
        {
            // Add the columns to the list view. 
            //
            this.m_ListView.Columns.Add( Plugins.Properties.Resources.IDS_EVENT_TYPE , 115  );
            this.m_ListView.Columns.Add( Plugins.Properties.Resources.IDS_EVENT_TIME    , 137  );
            this.m_ListView.Columns.Add( Plugins.Properties.Resources.IDS_EVENT_SOURCE  , 95   );
            this.m_ListView.Columns.Add( Plugins.Properties.Resources.IDS_EVENT_TITLE   ,  297  );

            this.m_SummaryView.Columns.Add(Plugins.Properties.Resources.IDS_EVENT_TYPE, 115);
            this.m_SummaryView.Columns.Add(Plugins.Properties.Resources.IDS_EVENT_TITLE, 150);
            this.m_SummaryView.Columns.Add(Plugins.Properties.Resources.IDS_EVENT_COUNT, 100);
            this.m_SummaryView.Columns[2].TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Determines whether an event should be added to the visible list
        /// based on the current filter preferences.
        /// </summary>
        /// 
        /// <param name="item"></param>
        /// <returns></returns>
        protected virtual bool ShouldAddItem(EventItem item)
        {
            // An event must pass both the type mask and its title's checkbox. The title flag is
            // only read once the type test passes.
            bool ret = ((m_ViewOnly & item.Type) != 0);
            if (ret)
            {
                ret = this.m_SummaryListVisible[item.Title];
            }

            return ret;
        }

        /// <summary>
        /// The window is positioned and shown only the first time, or after it was hidden. Later
        /// calls just change its item and bring it forward.
        /// </summary>
        protected virtual void ShowEventDetails(EventItem item)
        {
            this.m_DetailsWnd.Item = item;
            if (m_DetailsWnd.Visible == false)
            {
                IWin32Window window = new ParentWndHelper(this.ParentWnd);
                Helpers.CenterParent(m_DetailsWnd, window);
                m_DetailsWnd.Show(window);
            }
            m_DetailsWnd.BringToFront();
        }
        #endregion

        /// <summary>
        /// Window has been resized update any sizeable captions.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The base call comes first so the new size is already applied before columns are
            // resized.
            base.OnSizeChanged(e);

            if (m_ListView.Columns.Count > 0)
            {
                // The title column is last, so it is stretched across the remaining width.
                Helpers.FillLastColumn(m_ListView);
            }

            if (m_SummaryView.Columns.Count > 0)
            {
                // The summary title column takes the width minus 200, with a minimum of 200. A
                // 500-pixel control gives 300; a 350-pixel control gives 150, which is raised to
                // 200.
                int columnWidth = this.Size.Width - 200;
                columnWidth = Math.Max(columnWidth, 200);

                this.m_SummaryView.Columns[1].Width = columnWidth;

                // Call this after to make the last column aligned to the right properly.
                this.m_SummaryView.AutoResizeColumn(m_SummaryView.Columns.Count - 1, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        protected void DoHasSummaryChanged()
        {
            this.m_SplitContainer.Panel1Collapsed = !this.m_HasSummary;
        }


        #region Virtual support.

        /// <summary>
        /// Rebuilds the cache unless the requested range lies inside the current one. Indexes are
        /// inclusive, so a request for 10 to 19 builds 10 rows with firstItem 10.
        /// </summary>
        private void m_ListView_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            //We've gotten a request to refresh the cache.
            //First check if it's really neccesary.
            if (myCache != null && e.StartIndex >= firstItem && 
                e.EndIndex <= firstItem + myCache.Length)
            {
                //If the newly requested cache is a subset of the old cache, 
                //no need to rebuild everything, so do nothing.
                return;
            }

            //Now we need to rebuild the cache.
            firstItem = e.StartIndex;
            int length = e.EndIndex - e.StartIndex + 1; //indexes are inclusive
            myCache = new ListViewItem[length];

            //Fill the cache with the appropriate ListViewItems.
            for (int x = 0; x < length; x++)
            {
                myCache[x] = GetListItemForIndex(e.StartIndex + x);
            }
        }

        /// <summary>
        /// Serves rows from the cache when the index falls in [firstItem, firstItem + length).
        /// Otherwise it builds the row directly, without changing the cache.
        /// </summary>
        private void m_ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            //A cache hit, so get the ListViewItem from the cache instead of making a new one.
            if (myCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + myCache.Length)
            {
                e.Item = myCache[e.ItemIndex - firstItem];
            }
            else
            {
                //A cache miss, so create a new ListViewItem and pass it back.
                e.Item = GetListItemForIndex(e.ItemIndex);
            }
        }
        #endregion

        #region UI Event Handling Functions.


        /// <summary>
        /// Item double clicked in the list show its details.
        /// </summary>
        private void m_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a double-click on an actual row, whose Tag is an EventItem, is handled. Clicks
            // on empty space are ignored.
            ListViewHitTestInfo info = m_ListView.HitTest(e.X, e.Y);
            if (info.Item != null)
            {
                EventItem item = info.Item.Tag as EventItem;
                if (item != null)
                {
                    OnItemDoubleClicked(item);
                }
            }
        }

        /// <summary>
        /// Flips the clicked item's check and then sets or clears its Tag bits in ViewOnly. The
        /// setter then sets every check again from the mask and rebuilds the view. For example,
        /// clearing Warnings from mxwEventAll leaves all other bits set and hides warning events.
        /// </summary>
        private void m_ViewOnly_ItemClicked(object sender, EventArgs e)
        {
            var msgBoxItem = sender as ToolStripMenuItem;

            if (msgBoxItem != null)
            {
                // Toggle the message box visibility.
                msgBoxItem.Checked = !msgBoxItem.Checked;

                if (msgBoxItem.Checked)
                {
                    ViewOnly |= (EventType)msgBoxItem.Tag;
                }
                else
                {
                    ViewOnly &= ~((EventType)msgBoxItem.Tag);
                }
            }
        }

        /// <summary>
        /// Clear all event messages.
        /// </summary>
        private void ClearLog_Click(object sender, EventArgs e)
        {
            // Only raises ViewCleared. Nothing happens if no one subscribes.
            if (this.ViewCleared != null)
            {
                this.ViewCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Store the event under the mouse click.  This way we can show the correct context menu.
        /// </summary>
        private void m_ListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Reset up the item under the cursor.
            this.m_RightClickItem = null;
            
            // Only do on the right click.
            //
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Work out which event was under the mouse.
                //
                ListViewHitTestInfo testInfo = this.m_ListView.HitTest(e.X, e.Y);
                if (testInfo.Item != null)
                {
                    // Store the item under the mouse.
                    //
                    this.m_RightClickItem = testInfo.Item.Tag as EventItem;
                }
            }

            // Enable / Disable options as required based on what happened with the cursor.
            bool hasItem = (this.m_RightClickItem != null);
            // Copy Selected and Properties depend on having a row under the right click. A left
            // click or a click on empty space disables them.
            this.m_CopySelectedEvent.Enabled = hasItem;
            this.m_PropertiesMenu.Enabled = hasItem;

            bool hasSource = false;
            // View Source is enabled only when the event's SourceItem.Unknown is non-zero. That
            // same value is passed to GoToItemSource.
            if (hasItem && this.m_RightClickItem.SourceItem.Unknown != 0)
            {
                hasSource = true;
            }

            this.m_ViewEventSourceMenu.Enabled = hasSource;
        }

        private void m_PropertiesMenu_Click(object sender, EventArgs e)
        {
            // Uses the item stored at the right-click, which is non-null whenever this menu item
            // is enabled.
            ShowEventDetails(this.m_RightClickItem);
        }

        /// <summary>
        /// Change out the details whenever the selection changes.
        /// </summary>
        private void m_ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the details window showing the newly selected event. The bounds check skips
            // indexes that are no longer in the visible set.
            if (m_ListView.SelectedIndices.Count > 0)
            {
                int index = m_ListView.SelectedIndices[0];

                if (index < m_VisibleEvents.Count)
                {
                    this.m_DetailsWnd.Item = GetItemForIndex(index);
                }
            }
        }

        /// <summary>
        /// Acts on the current selection rather than the right-clicked item, and only when someone
        /// subscribes.
        /// </summary>
        private void m_ViewEventSourceMenu_Click(object sender, EventArgs e)
        {
            if (GoToItemSource != null)
            {
                EventItem item = this.SelectedItem;

                if (item != null)
                {
                    GoToItemSource(this, item.SourceItem.Unknown);
                }
            }
        }

        private void allEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the header row plus every visible event, as built by
            // GetAllEventsClipboardText.
            Helpers.CopyToClipboard(this, this.GetAllEventsClipboardText());
        }

        private void selectedEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the first selected event only, with its details included.
            if (SelectedItem != null)
            {
                Helpers.CopyToClipboard(this, SelectedItem.GetClipboardText(true));
            }
        }

        /// <summary>
        /// The filter items show current counts. They are updated each time the menu opens, not as
        /// events arrive.
        /// </summary>
        private void m_ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.m_ErrorsMenuItem.Text = FormatNumericString(this.m_NumErrors, Plugins.Properties.Resources.IDS_SINGLE_ERROR, Plugins.Properties.Resources.IDS_PLURAL_ERRORS);
            this.m_WarningsMenuItem.Text = FormatNumericString(this.m_NumWarnings, Plugins.Properties.Resources.IDS_SINGLE_WARNING, Plugins.Properties.Resources.IDS_PLURAL_WARNINGS);
            this.m_DataLossMenuItem.Text = FormatNumericString(this.m_NumDataLoss, Plugins.Properties.Resources.IDS_SINGLE_DATALOSS, Plugins.Properties.Resources.IDS_PLURAL_DATALOSS);
            this.m_AlarmsMenuItem.Text = FormatNumericString(this.m_NumAlarms, Plugins.Properties.Resources.IDS_SINGLE_ALARM, Plugins.Properties.Resources.IDS_PLURAL_ALARMS);
            this.m_InfoMenuItem.Text = FormatNumericString(this.m_NumInfos, Plugins.Properties.Resources.IDS_SINGLE_INFO, Plugins.Properties.Resources.IDS_PLURAL_INFOS);
            this.m_EventMenuItem.Text = FormatNumericString(this.m_NumEvents, Plugins.Properties.Resources.IDS_SINGLE_EVENT, Plugins.Properties.Resources.IDS_PLURAL_EVENTS);
        }

        /// <summary>
        /// A count of exactly 1 uses the singular text as is. Any other count, including 0, uses
        /// pluralString as a format string with the count as its argument.
        /// </summary>
        private string FormatNumericString(int number, string singularString, string pluralString)
        {
            if (number == 1)
            {
                return singularString;
            }
            else
            {
                return String.Format(pluralString, number);
            }           
        }

        /// <summary>
        /// Handles when the summary view items are (un)checked which toggles the visibility 
        /// of the particular type.
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SummaryView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before Checked changes, so the new state comes from e.NewValue. The
            // title is read from the summary row's second column.
            string title = this.m_SummaryView.Items[e.Index].SubItems[1].Text;

            bool visible = (e.NewValue == CheckState.Checked);

            // Only a real change is stored, which keeps the Checked assignments in
            // RefreshSummaryView from starting a loop of refreshes.
            if (this.m_SummaryListVisible[title] != visible)
            {
                this.m_SummaryListVisible[title] = visible;

                // Only refresh the view if different than the current view. RefreshView rebuilds
                // the summary list, so it runs once the list has finished checking the item.
                BeginInvoke(new Func(RefreshView));
            }
        }
        #endregion

        #region Windows Form Designer generated code
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container owns the context menu and image list built in
            // InitializeComponent.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventViewer));
            this.m_ListView = new System.Windows.Forms.ListView();
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ViewOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_WarningsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DataLossMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AlarmsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_InfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EventMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyParent = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAllEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopySelectedEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ClearLogMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_PropertiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ViewEventSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SummaryView = new System.Windows.Forms.ListView();
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_SummaryLabel = new System.Windows.Forms.Label();
            this.m_EventsLabel = new System.Windows.Forms.Label();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ListView
            // 
            this.m_ListView.ContextMenuStrip = this.m_ContextMenu;
            this.m_ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ListView.FullRowSelect = true;
            this.m_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ListView.HideSelection = false;
            this.m_ListView.Location = new System.Drawing.Point(0, 13);
            this.m_ListView.MultiSelect = false;
            this.m_ListView.Name = "m_ListView";
            this.m_ListView.ShowItemToolTips = true;
            this.m_ListView.Size = new System.Drawing.Size(670, 336);
            this.m_ListView.SmallImageList = this.m_ImageList;
            this.m_ListView.TabIndex = 0;
            this.m_ListView.UseCompatibleStateImageBehavior = false;
            this.m_ListView.View = System.Windows.Forms.View.Details;
            this.m_ListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ListView_MouseDoubleClick);
            this.m_ListView.SelectedIndexChanged += new System.EventHandler(this.m_ListView_SelectedIndexChanged);
            this.m_ListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ListView_MouseDown);
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Error");
            this.m_ImageList.Images.SetKeyName(1, "Warning");
            this.m_ImageList.Images.SetKeyName(2, "DataLoss");
            this.m_ImageList.Images.SetKeyName(3, "Alarm");
            this.m_ImageList.Images.SetKeyName(4, "Info");
            this.m_ImageList.Images.SetKeyName(5, "AlarmOff");
            this.m_ImageList.Images.SetKeyName(6, "Event");
            // 
            // m_ViewOnlyMenuItem
            // 
            this.m_ViewOnlyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ErrorsMenuItem,
            this.m_WarningsMenuItem,
            this.m_DataLossMenuItem,
            this.m_AlarmsMenuItem,
            this.m_InfoMenuItem,
            this.m_EventMenuItem});
            this.m_ViewOnlyMenuItem.Name = "m_ViewOnlyMenuItem";
            this.m_ViewOnlyMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_ViewOnlyMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_VIEW_TYPES;
            // 
            // m_ErrorsMenuItem
            // 
            this.m_ErrorsMenuItem.Checked = true;
            this.m_ErrorsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_ErrorsMenuItem.Name = "m_ErrorsMenuItem";
            this.m_ErrorsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_ErrorsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR;
            this.m_ErrorsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_WarningsMenuItem
            // 
            this.m_WarningsMenuItem.Checked = true;
            this.m_WarningsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_WarningsMenuItem.Name = "m_WarningsMenuItem";
            this.m_WarningsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_WarningsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_WARNING;
            this.m_WarningsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_DataLossMenuItem
            // 
            this.m_DataLossMenuItem.Checked = true;
            this.m_DataLossMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_DataLossMenuItem.Name = "m_DataLossMenuItem";
            this.m_DataLossMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_DataLossMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_DATALOSS;
            this.m_DataLossMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_AlarmsMenuItem
            // 
            this.m_AlarmsMenuItem.Checked = true;
            this.m_AlarmsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_AlarmsMenuItem.Name = "m_AlarmsMenuItem";
            this.m_AlarmsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_AlarmsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_ALARM;
            this.m_AlarmsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_InfoMenuItem
            // 
            this.m_InfoMenuItem.Checked = true;
            this.m_InfoMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_InfoMenuItem.Name = "m_InfoMenuItem";
            this.m_InfoMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_InfoMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_INFO;
            this.m_InfoMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_EventMenuItem
            // 
            this.m_EventMenuItem.Checked = true;
            this.m_EventMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_EventMenuItem.Name = "m_EventMenuItem";
            this.m_EventMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_EventMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT;
            this.m_EventMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_CopyParent
            // 
            this.m_CopyParent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CopyAllEvents,
            this.m_CopySelectedEvent});
            this.m_CopyParent.Name = "m_CopyParent";
            this.m_CopyParent.Size = new System.Drawing.Size(174, 22);
            this.m_CopyParent.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY;
            // 
            // m_CopyAllEvents
            // 
            this.m_CopyAllEvents.Name = "m_CopyAllEvents";
            this.m_CopyAllEvents.Size = new System.Drawing.Size(157, 22);
            this.m_CopyAllEvents.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_ALL;
            this.m_CopyAllEvents.ToolTipText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_ALL_TIP;
            this.m_CopyAllEvents.Click += new System.EventHandler(this.allEventsToolStripMenuItem_Click);
            // 
            // m_CopySelectedEvent
            // 
            this.m_CopySelectedEvent.Name = "m_CopySelectedEvent";
            this.m_CopySelectedEvent.Size = new System.Drawing.Size(157, 22);
            this.m_CopySelectedEvent.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_SELECTED;
            this.m_CopySelectedEvent.ToolTipText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_SELECTED_TIP;
            this.m_CopySelectedEvent.Click += new System.EventHandler(this.selectedEventToolStripMenuItem_Click);
            // 
            // m_ClearLogMenu
            // 
            this.m_ClearLogMenu.Image = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_CLEAR_LOG;
            this.m_ClearLogMenu.Name = "m_ClearLogMenu";
            this.m_ClearLogMenu.Size = new System.Drawing.Size(174, 22);
            this.m_ClearLogMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CLEAR_LOG;
            this.m_ClearLogMenu.Click += new System.EventHandler(this.ClearLog_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // m_PropertiesMenu
            // 
            this.m_PropertiesMenu.Name = "m_PropertiesMenu";
            this.m_PropertiesMenu.Size = new System.Drawing.Size(174, 22);
            this.m_PropertiesMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PROPERTIES;
            this.m_PropertiesMenu.Click += new System.EventHandler(this.m_PropertiesMenu_Click);
            // 
            // m_ViewEventSourceMenu
            // 
            this.m_ViewEventSourceMenu.Name = "m_ViewEventSourceMenu";
            this.m_ViewEventSourceMenu.Size = new System.Drawing.Size(174, 22);
            this.m_ViewEventSourceMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_VIEW_SOURCE;
            this.m_ViewEventSourceMenu.Click += new System.EventHandler(this.m_ViewEventSourceMenu_Click);
            // 
            // m_SummaryView
            // 
            this.m_SummaryView.CheckBoxes = true;
            this.m_SummaryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SummaryView.FullRowSelect = true;
            this.m_SummaryView.HideSelection = false;
            this.m_SummaryView.Location = new System.Drawing.Point(0, 13);
            this.m_SummaryView.MultiSelect = false;
            this.m_SummaryView.Name = "m_SummaryView";
            this.m_SummaryView.ShowItemToolTips = true;
            this.m_SummaryView.Size = new System.Drawing.Size(670, 109);
            this.m_SummaryView.SmallImageList = this.m_ImageList;
            this.m_SummaryView.TabIndex = 1;
            this.m_SummaryView.UseCompatibleStateImageBehavior = false;
            this.m_SummaryView.View = System.Windows.Forms.View.Details;
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_SummaryView);
            this.m_SplitContainer.Panel1.Controls.Add(this.m_SummaryLabel);
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.m_ListView);
            this.m_SplitContainer.Panel2.Controls.Add(this.m_EventsLabel);
            this.m_SplitContainer.Size = new System.Drawing.Size(670, 475);
            this.m_SplitContainer.SplitterDistance = 122;
            this.m_SplitContainer.TabIndex = 2;
            // 
            // m_SummaryLabel
            // 
            this.m_SummaryLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_SummaryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SummaryLabel.Location = new System.Drawing.Point(0, 0);
            this.m_SummaryLabel.Name = "m_SummaryLabel";
            this.m_SummaryLabel.Size = new System.Drawing.Size(670, 13);
            this.m_SummaryLabel.TabIndex = 2;
            this.m_SummaryLabel.Text = "Summary";
            this.m_SummaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_EventsLabel
            // 
            this.m_EventsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_EventsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EventsLabel.Location = new System.Drawing.Point(0, 0);
            this.m_EventsLabel.Name = "m_EventsLabel";
            this.m_EventsLabel.Size = new System.Drawing.Size(670, 13);
            this.m_EventsLabel.TabIndex = 3;
            this.m_EventsLabel.Text = "Events";
            this.m_EventsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EventViewer
            // 
            this.Controls.Add(this.m_SplitContainer);
            this.Name = "EventViewer";
            this.Size = new System.Drawing.Size(670, 475);
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            this.m_SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Parameterless void delegate used to marshal work to the UI thread with Invoke and
        /// BeginInvoke.
        /// </summary>
        private delegate void Func();
    }
}
