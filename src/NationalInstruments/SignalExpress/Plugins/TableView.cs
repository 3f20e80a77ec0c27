/*
 * Shows signals as name/value rows in a virtual-mode `ListView`, building rows only when the list
 * asks for them. `GetItemForIndex` builds one row from `Info.GetDataFromIndex` using the view's
 * numeric format and colours an alarmed row's name cell red. `CacheVirtualItems` prebuilds a block
 * of rows that `RetrieveVirtualItem` serves from before it builds any row fresh. The signal, info
 * and data change overrides all go through `UpdateView`, which drops the cache and the signal
 * count before resizing the list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;


namespace NationalInstruments.SignalExpress.Plugins
{
	[System.ComponentModel.DesignerCategoryAttribute("Windows Forms")]
	public partial class TableView : DataView
	{
		private IContainer components;

        private ListView m_ListView;
        private ColumnHeader Signal;
        private ColumnHeader Value;

        /// <summary>
        /// -1 means "not yet counted"; `NumberOfSignals` refills it from `Info` on its next read.
        /// </summary>
        private int m_NumberOfSignals = -1;
		/// <summary>
		/// Cached rows for indexes `firstItem` through `firstItem + myCache.Length - 1`; null means
		/// nothing is cached.
		/// </summary>
		private ListViewItem[] myCache;
		private int firstItem;
		/// <summary>
		/// A never-shown item whose default `BackColor` is used to restore the name cell when a row
		/// leaves alarm.
		/// </summary>
		private ListViewItem m_DefaultListViewItem;

        #region Constructor
		public TableView()
		{
			InitializeComponent();
            m_ListView.Columns[0].Text = Resources.IDS_SIGNAL;
            m_ListView.Columns[1].Text = Resources.IDS_VALUE;
            m_ListView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(m_ListView_RetrieveVirtualItem);
            m_ListView.CacheVirtualItems += new CacheVirtualItemsEventHandler(m_ListView_CacheVirtualItems);
            // The empty strip exists only to catch right-clicks; its `Opening` handler always
            // cancels it.
            m_ListView.ContextMenuStrip = new ContextMenuStrip();
            m_ListView.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            m_DefaultListViewItem = new ListViewItem();
		}
		#endregion

        /// <summary>
        /// Suppresses the list's own menu and instead raises the view's mouse-click handling as a
        /// single right-click. `Control.MousePosition` is in screen coordinates and is passed on
        /// without conversion to client coordinates.
        /// </summary>
        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
	        System.Drawing.Point ScreenPoint = Control.MousePosition;
            MouseEventArgs MouseArgs = new MouseEventArgs(
                                MouseButtons.Right, 1, ScreenPoint.X, ScreenPoint.Y, 0);
            this.OnMouseClick(this, MouseArgs);
        }

        public int NumberOfSignals
        {
            get
            {
                //The ListView.VirtualListSize can't be -1 set it zero or a
                //positive number before the SignalNames have been added.  This gets the 
                //SignalNames once and then just pulls them from a variable.
                if (m_NumberOfSignals == -1)
                {
                    m_NumberOfSignals = Info.NumberOfDataPoints;
                }
                return m_NumberOfSignals;
            }
        }

        public override DataViewInfo CreateInfo()
        {
            return new TableViewInfo();
        }

        public TableViewInfo MyInfo
        {
            get
            {
                return Info as TableViewInfo;
            }
        }

        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            UpdateView();
        }

        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            UpdateView();
        }

        protected override void DoDataChanged()
        {
            base.DoDataChanged();
            UpdateView();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResizeLastColumn();
        }

        protected override void DoFinalAlterations()
        {
            base.DoFinalAlterations();
        }

        /// <summary>
        /// Does nothing when `Info` is not a `TableViewInfo`, since `MyInfo` is then null.
        /// </summary>
        private void ResizeLastColumn()
        {
            if (MyInfo == null)
            {
                return;
            }

            if (m_ListView.Columns.Count > 0)
            {
                Helpers.FillLastColumn(m_ListView);
             }
         }

         /// <summary>
         /// Rebuilds the cache only when the requested range is not already held. For example,
         /// `StartIndex` 10 and `EndIndex` 14 give a length of 5, and items 10 to 14 are stored
         /// with `firstItem` set to 10. Each rebuild replaces the whole previous cache.
         /// </summary>
         private void m_ListView_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
         {
			// Second & subsequent calls back for cache - check StartIndex to find if it's within the current cache
			if (myCache != null && e.StartIndex >= firstItem && e.EndIndex <= firstItem + myCache.Length )
			{
				return;
			}
			
			// First call back for cache - load the cache.
			 firstItem = e.StartIndex;
			 int length = e.EndIndex - e.StartIndex + 1;
			 myCache = new ListViewItem[length];
			 for( int i = 0; i < length; i++)
			 {
			 	myCache[ i] = GetItemForIndex(e.StartIndex + i);
			 }

         }

         /// <summary>
         /// An index outside the cache is built fresh for this request but is not stored. A later
         /// request for it therefore builds it again.
         /// </summary>
         private void m_ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
         {
			// Check if request is in the cache
			 if( myCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + myCache.Length )
			 {
			 	e.Item = myCache[ e.ItemIndex - firstItem];		// Return a cached item
			 }
			 else
			 {
			 	e.Item = GetItemForIndex(e.ItemIndex);			// Return a new item - not in the cache
			 }
		}

        /// <summary>
        /// If `GetDataFromIndex` returns false, the item comes back with no text or value subitem
        /// and shows as a blank row. `SubItems[0]` is the item's own name cell, so only that cell
        /// is coloured.
        /// </summary>
        private ListViewItem GetItemForIndex(int index)
        {
            ListViewItem item = new ListViewItem();

            mxwData data;
            int error;
            string str;
            string name;
            if (Info.GetDataFromIndex(index, MyInfo.NumericFormat, out data, out error, out name, out str))
            {
                item.Text = name;
                item.SubItems.Add(str);

                if (data.AlarmState.Equals(true))
                {
                    item.SubItems[0].BackColor = Color.Red;
                }
                else
                {
                    item.SubItems[0].BackColor = m_DefaultListViewItem.BackColor;
                }
            }
            return item;
        }

        /// <summary>
        /// The cache and count are cleared before `VirtualListSize` is set, so any callbacks the
        /// resize triggers read the new data instead of stale rows.
        /// </summary>
        private void UpdateView()
        {
            myCache = null;  // make sure cache is dumped.
            m_NumberOfSignals = -1; // re-count number of signals
			try
            {
                // Because the count was just reset, this reads `Info.NumberOfDataPoints` again. If
                // the assignment throws, the exception is swallowed and the list keeps its
                // previous size.
                m_ListView.VirtualListSize = NumberOfSignals;
            }
            catch (Exception) { }
            ResizeLastColumn();

            // Resizing and the final alterations run even when setting the size failed, and
            // `Refresh` then repaints with whatever size the list has.
            FinalAlterations();
            this.Refresh();
        }

	}
}
