using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.NetworkVariable;
using Microsoft.Win32;

namespace NationalInstruments.SignalExpress.Plugins
{
    // Shared Vars tree grid view
    public class SharedVarChannelView : TreeGridView
    {
        TreeGridColumn m_TreeColumn;
        DataGridViewTextBoxColumn m_PathColumn;
        DataGridViewCheckBoxColumn m_AcquireColumn;
        DataGridViewTextBoxColumn m_UpdateRateColumn;

        /// <summary>
        /// These indexes must match the order in which columns are added in InitializeComponent.
        /// </summary>
        static int s_NameColIndex = 0;
        static int s_PathColIndex = 1;
        static int s_AcquireColIndex = 2;
        static int s_UpdateRateColIndex = 3;

        Browser m_Browser;
        /// <summary>
        /// This maps each info to its row so that manager events can find and update the right row.
        /// RefreshView must clear it together with the rows.
        /// </summary>
        Dictionary<SharedVarInfo, TreeGridNode> m_SharedVarRows = new Dictionary<SharedVarInfo, TreeGridNode>();
        bool m_InValueChanged = false;

        SharedVarManager m_Manager;
        public SharedVarManager Manager
        {
            get
            {
                if (m_Manager == null)
                {
                    // The manager is created lazily and needs m_Task. The constructor sets m_Task
                    // before RefreshView first touches Manager.
                    MessageSink.Sink.DebugAssert(m_Task != null, this, "Cannot create SharedVarView without Task.");
                    m_Manager = SharedVarManager.GetManager(m_Task);
                    m_Manager.Observer = Observer;
                    m_Browser = m_Manager.Browser;
                    m_Manager.ItemRemoved += new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemRemoved);
                    m_Manager.ItemAdded += new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemAdded);
                    m_Manager.ItemUpdateRateChanged += new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemUpdateRateChanged);
                    m_Manager.GetChildrenAsyncComplete += new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_GetChildrenAsyncComplete);
                    if (Observer != null)
                    {
                        Observer.SendObjectCreated(m_Manager);
                    }
                }
                return m_Manager;
            }
        }

        mxwTask m_Task;

        System.Windows.Forms.Timer m_ExpandAllTimer = new System.Windows.Forms.Timer();

        public SharedVarChannelView(mxwTask task, DotNetObserver observer)
        {
            // m_Task and Observer must be set before RefreshView, because the first Manager access
            // copies Observer and needs the task.
            m_Task = task;
            Observer = observer;

            InitializeComponent();

            m_ExpandAllTimer.Interval = 10000;
            m_ExpandAllTimer.Tick += new EventHandler(m_ExpandAllTimer_Tick);
            RefreshView();
        }

        protected override void Dispose(bool disposing)
        {
            // The manager is shared by the task and outlives this table, so a table that is gone
            // stops listening to it.
            if (disposing && m_Manager != null)
            {
                m_Manager.ItemRemoved -= new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemRemoved);
                m_Manager.ItemAdded -= new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemAdded);
                m_Manager.ItemUpdateRateChanged -= new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_ItemUpdateRateChanged);
                m_Manager.GetChildrenAsyncComplete -= new EventHandler<SharedVarInfoChangedEventArgs>(m_Manager_GetChildrenAsyncComplete);
            }
            base.Dispose(disposing);
        }

        public void RefreshView()
        {
            this.Rows.Clear();
            this.Nodes.Clear();
            m_SharedVarRows.Clear();

            // Image indexes follow the order images are added in InitializeComponent: 0 VAR, 1
            // NETWORK, 2 COMPUTER, 3 FOLDER, 4 FAIL_COMPUTER. So the local root shows as a
            // computer and the remote root as the network.
            AddNode(Browser.LocalRoot, "localhost", 2);
            AddNode(Browser.RemoteRoot, Properties.Resources.IDS_NETWORK_NEIGHBORHOOD, 1);
        }
        public void AddMachine(string name)
        {
            try
            {
                Browser.RegisterMachine(name);
                RefreshView();
            }
            catch (Exception)
            {

            }
        }
        public void RemoveMachine(string name)
        {
            try
            {
                Browser.UnregisterMachine(name);
                RefreshView();
            }
            catch (Exception)
            {
            }
        }

        private SharedVarInfo AddNode(BrowserItem browserItem, string name, int imageIndex)
        {
            SharedVarInfo item = Manager.GetSharedVar(browserItem);
            item.Name = name;
            item.ImageIndex = imageIndex;

            this.Nodes.Add(AddNode(item));

            return item;
        }
        private TreeGridNode AddNode(SharedVarInfo info)
        {
            TreeGridNode node = new TreeGridNode(this);

            node.ImageIndex = info.ImageIndex;
            node.Cells[s_NameColIndex].Value = info.Name;

            // Folder acquire cells are read-only. A folder's value is only derived from its
            // children in ValidateChildren.
            if (info.BrowserItem.ItemType != BrowserItemType.Folder)
            {
                node.Cells[s_AcquireColIndex].Value = info.Acquire;
            }
            else
            {
                node.Cells[s_AcquireColIndex].ReadOnly = true;
                node.Cells[s_AcquireColIndex].Style.BackColor = SystemColors.InactiveBorder;
            }

            node.Cells[s_PathColIndex].Value = info.Path;
            if (info.Acquire)
            {
                DoSetUpdateRateCell(node, info);
            }
            else
            {
                node.Cells[s_UpdateRateColIndex].ReadOnly = true;
                node.Cells[s_UpdateRateColIndex].Value = null;
            }

            node.Tag = info;
            // Non-leaf rows start with virtual children, and OnNodeExpanding fills them on demand.
            node.VirtualChildren = !info.BrowserItem.IsLeaf;
            m_SharedVarRows[info] = node;

            return node;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ImageList = new ImageList();
            this.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList.Images.Add("VAR", global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_SHARED_VAR);
            this.ImageList.Images.Add("NETWORK", global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_NETWORK);
            this.ImageList.Images.Add("COMPUTER", global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_COMPUTER);
            this.ImageList.Images.Add("FOLDER", global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_FOLDER);
            this.ImageList.Images.Add("FAIL_COMPUTER", global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_FAIL_CONNECT);
            m_TreeColumn = new TreeGridColumn();
            this.Columns.Add(m_TreeColumn);
            m_TreeColumn.ReadOnly = true;
            m_TreeColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            m_TreeColumn.HeaderText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_SHARED_VAR_BROWSE_COLUMN;
            m_TreeColumn.Name = m_TreeColumn.HeaderText;
            m_TreeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            m_TreeColumn.MinimumWidth = 200;

            m_PathColumn = new DataGridViewTextBoxColumn();
            this.Columns.Add(m_PathColumn);
            m_PathColumn.HeaderText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_SHARED_VAR_PATH;
            m_PathColumn.Name = m_PathColumn.HeaderText;
            m_PathColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            m_PathColumn.Visible = false;

            m_AcquireColumn = new DataGridViewCheckBoxColumn();
            this.Columns.Add(m_AcquireColumn);
            m_AcquireColumn.HeaderText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_SHARED_VAR_ACQUIRE_COLUMN;
            m_AcquireColumn.Name = m_AcquireColumn.HeaderText;
            m_AcquireColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            m_AcquireColumn.MinimumWidth = 100;

            m_UpdateRateColumn = new DataGridViewTextBoxColumn();
            this.Columns.Add(m_UpdateRateColumn);
            m_UpdateRateColumn.HeaderText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_SHARED_VAR_RATE_COLUMN;
            m_UpdateRateColumn.Name = m_UpdateRateColumn.HeaderText;
            m_UpdateRateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            m_UpdateRateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_UpdateRateColumn.MinimumWidth = 100;
            m_UpdateRateColumn.ValueType = typeof(double);
            // The rows' cells are made from the template, which some platforms do not give the
            // column's type; a blank cell would then hand on the typed text unparsed.
            m_UpdateRateColumn.CellTemplate.ValueType = typeof(double);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every 10 seconds the whole tree is re-expanded while any node still has unloaded
        /// children. The timer stops once none are left.
        /// </summary>
        void m_ExpandAllTimer_Tick(object sender, EventArgs e)
        {
            foreach (TreeGridNode node in GetNodesRecursive(this.Root))
            {
                if (node.VirtualChildren)
                {
                    // base.ExpandAll is called instead of this.ExpandAll so the timer is not
                    // restarted from inside its own tick.
                    base.ExpandAll();
                    return;
                }
            }
            m_ExpandAllTimer.Stop();
        }

        void m_Manager_ItemUpdateRateChanged(object sender, SharedVarInfoChangedEventArgs e)
        {
            TreeGridNode node = null;
            if (m_SharedVarRows.TryGetValue(e.Item, out node))
            {
                DoSetUpdateRateCell(node, e.Item);
                Reselect(true);
            }
        }
        void m_Manager_ItemRemoved(object sender, SharedVarInfoChangedEventArgs e)
        {
            TreeGridNode node = null;
            if (m_SharedVarRows.TryGetValue(e.Item, out node))
            {
                node.Cells[s_AcquireColIndex].Value = e.Item.Acquire;

                node.Cells[s_UpdateRateColIndex].ReadOnly = true;
                node.Cells[s_UpdateRateColIndex].Value = null;

                Reselect(true);
            }
        }
        void m_Manager_ItemAdded(object sender, SharedVarInfoChangedEventArgs e)
        {
            TreeGridNode node = null;
            if (m_SharedVarRows.TryGetValue(e.Item, out node))
            {
                node.Cells[s_AcquireColIndex].Value = e.Item.Acquire;
                node.Cells[s_UpdateRateColIndex].ReadOnly = false;
                DoSetUpdateRateCell(node, e.Item);

                Reselect(true);
            }
        }
        void m_Manager_GetChildrenAsyncComplete(object sender, SharedVarInfoChangedEventArgs e)
        {
            TreeGridNode node = null;
            if (m_SharedVarRows.TryGetValue(e.Item, out node))
            {
                // This replaces the name that had the loading suffix added when the expand was
                // requested.
                node.Cells[s_NameColIndex].Value = e.Item.Name;
                node.ImageIndex = e.Item.ImageIndex;

                foreach (SharedVarInfo item in e.Item.GetChildren())
                {
                    node.Nodes.Add(AddNode(item));
                }
                node.VirtualChildren = false;
            }
            // While expand-all is in progress, each async completion expands the new children and
            // restarts the 10-second wait.
            if (m_ExpandAllTimer.Enabled)
            {
                this.ExpandAll();
                m_ExpandAllTimer.Stop();
                m_ExpandAllTimer.Start();
            }
        }
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (this.CurrentCell != null)
            {
                // Entering edit mode right away lets a single click toggle a checkbox or edit a
                // rate.
                this.BeginEdit(true);
            }
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // The bad edit is cancelled and our own message shown. Passing false stops the grid
            // from showing its default error dialog as well.
            CancelEdit();
            MessageBox.Show(Properties.Resources.IDS_NUMERIC_ERROR);
            base.OnDataError(false, e);
        }

        protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            // This way, we can capture check box changes, and get them through to OnCellValueChanged
            base.OnCurrentCellDirtyStateChanged(e);
            if (IsCurrentCellDirty)
            {
                // Committing at once makes a checkbox or combo change raise OnCellValueChanged
                // without waiting for the cell to lose focus.
                if (this.CurrentCell.GetType().Equals(typeof(DataGridViewCheckBoxCell)) || this.CurrentCell.GetType().Equals(typeof(DataGridViewComboBoxCell)))
                {
                    EndEdit();
                }
            }
        }
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            // m_InValueChanged stops cell writes made by UpdateRow and the manager handlers from
            // being handled again as user edits.
            if (IsCurrentCellInEditMode && !m_InValueChanged)
            {
                //Lock the tree while we are making changes so we dont get multiple notifications
                this.Enabled = false;
                Manager.DoBeginChanges();
                m_InValueChanged = true;
                TreeGridNode node = this.CurrentRow;
                // Some platforms commit a check box click without marking the cell dirty; the
                // change of the current cell itself is the user's edit too.
                if (node != null && (IsCurrentCellDirty || CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex)))
                    this.UpdateRow(node, e.ColumnIndex, node.Cells[e.ColumnIndex].Value);
                m_InValueChanged = false;
                this.Refresh();
                Manager.DoEndChanges();
                this.Enabled = true;
                Reselect(true);
            }
        }

        void UpdateRow(TreeGridNode row, int column, object value)
        {
            SharedVarInfo info = row.Tag as SharedVarInfo;
            if (column == s_AcquireColIndex)
            {
                // The cell is rewritten with the value actually stored, because SetAcquire may
                // refuse when the variable cannot be reached.
                info.SetAcquire((bool)value);
                row.Cells[s_AcquireColIndex].Value = info.Acquire;
            }
            else if (column == s_UpdateRateColIndex)
            {
                info.SetUpdateRate((double)value);
                DoSetUpdateRateCell(row, info);
            }
            // As in Reselect, a check box, which has no editing control, is not refreshed.
            if (EditingControl != null)
                RefreshEdit();
        }

        static void DoSetUpdateRateCell(TreeGridNode row, SharedVarInfo info)
        {
            // The rate cell is blank when the item is not acquiring, or when acquiring children
            // have different rates.
            if (info.UpdateRateInvalid || !info.Acquire)
            {
                row.Cells[s_UpdateRateColIndex].Value = null;
            }
            else
            {
                row.Cells[s_UpdateRateColIndex].Value = info.UpdateRate;
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (this.PropertyGrid != null)
            {
                this.PropertyGrid.SetSelectedObjects(this.Observer, SelectedObjects, !this.Enabled, this);
            }
        }
        protected override void InitializeContextMenu()
        {
            base.InitializeContextMenu();
        }

        public override void ExpandAll()
        {
            base.ExpandAll();
            m_ExpandAllTimer.Start();
        }

        protected override void OnNodeExpanding(ExpandingEventArgs e)
        {
            base.OnNodeExpanding(e);
            SharedVarInfo si = e.Node.Tag as SharedVarInfo;
            if (e.Node.VirtualChildren)
            {
                // Don't do async calls if we will have to get them later anyway            
                if (m_InValueChanged || si.ChildItemsEnumerated)
                {
                    foreach (SharedVarInfo item in si.GetChildren())
                    {
                        e.Node.Nodes.Add(AddNode(item));
                    }
                }
                else
                {
                    // The loading suffix stays until GetChildrenAsyncComplete rewrites the name.
                    e.Node.Cells[s_NameColIndex].Value = si.Name + Properties.Resources.IDS_LOADING_APPEND;
                    si.GetChildrenAsync();
                }

                // The flag is cleared right away so a second expand before the async reply does
                // not request the children again.
                e.Node.VirtualChildren = false;
            }
        }

        protected override void ImportExcelValues(object[,] values)
        {
            if (values != null)
            {
                System.String HeaderPath = Properties.Resources.IDS_EXPORT_EXCEL_HEADER;
                int rowLow = values.GetLowerBound(0);
                int rowHigh = values.GetUpperBound(0);
                int colLow = values.GetLowerBound(1);
                int colHigh = values.GetUpperBound(1);
                int row;
                //Find the header row in the first column of the excel data
                for (row = rowLow; row <= rowHigh; row++)
                {
                    if ((System.String)values[row, colLow] == HeaderPath) break;
                }
                if (row >= rowHigh)
                {
                    MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXCEL_CANT_FIND_HEADER, Properties.Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // We got enough for a header line and at least one set of values to try and process
                // Start the observer change so that when we set Shared Var information
                // we dont fire off many individual update events.
                this.Observer.SendBeginChangesEvent(this);

                int header = row++; // Remember the row for the header line
                for (int column = row + 1; column <= rowHigh; column++)
                {
                    System.String path = "";
                    bool acq = false;
                    // The default rate matches the SharedVarInfo default of 0.1, so a blank rate
                    // cell leaves a new variable at its usual rate.
                    double rate = 0.1;
                    try
                    {
                        for (int j = colLow; j <= colHigh; j++)
                        {
                            System.String fieldName = (System.String)values[row, j];
                            Object excelValue = values[column, j];
                            // We only set values if the cell has a value in excel.   If the spreadsheet has empty cells then our defaults
                            // are the right values to use.   This way if we export from a DAQmx, we will set the Acquire and Path column,
                            // but not the Update Rate since it is blank.   The only thing that will then be done is to "Acquire" the variable which
                            // was our intent anyway.
                            if (excelValue != null)
                            {
                                if (fieldName == Properties.Resources.IDS_SHARED_VAR_ACQUIRE_COLUMN)
                                    acq = (System.Boolean)excelValue;
                                else if (fieldName == Properties.Resources.IDS_SHARED_VAR_PATH)
                                    path = (System.String)excelValue;
                                else if (fieldName == Properties.Resources.IDS_SHARED_VAR_RATE_COLUMN)
                                    rate = (double)excelValue;
                            }
                        }
                        // If we didnt process a variable, we could not do anything, just continue
                        if (acq == true && path != null)
                        {
                            SharedVarInfo info = Manager.GetSharedVar(path);
                            info.SetAcquire(acq);
                            info.SetUpdateRate(rate);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Done with importing, stop the event suppression and Notify Listeners
                this.Observer.SendEndChangesEvent(this);
            }
        }
    }

    // The Shared Variable tree in Signal Express connects a tree to Shared Variables Acquisition Settings.
    // It allows you to select a list of shared variables and folders and set the options about their acquisition.
    // This class is used to represent a single Shared Variable, or a folder in this tree.

    [TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<SharedVarInfo>))]
    public class SharedVarInfo : IFilterProperties
    {
        // Enumeration of all the possible results of the Validate method.
        public enum ConnectionResult
        {
            Unknown = 0,
            Success = 1,
            Failure = 2,
            UnsupportedType = 3,
        }

        string m_Name;
        bool m_Acquire;
        double m_UpdateRate = 0.1;
        string m_Path;
        BrowserItem m_BrowserItem;
        int m_ImageIndex;
        Guid m_DataType;
        List<SharedVarInfo> m_Children = new List<SharedVarInfo>();
        bool m_ChildItemsEnumerated = false;
        long m_OwningBlock;
        SharedVarManager m_Manager;
        ConnectionResult m_LastConnectionResult;
        SharedVarInfo m_Parent;
        bool m_UpdateRateInvalid = false;

        public event EventHandler AcquireChanged;
        public event EventHandler UpdateRateChanged;
        public event EventHandler GetChildrenAsyncComplete;

        [Browsable(false)]
        public SharedVarInfo Parent
        {
            get
            {
                return m_Parent;
            }
            internal set
            {
                m_Parent = value;
            }
        }

        // Indicates if the selected UpdateRate of the parent is not correct only
        // for thiose children which have their Acquire property set to true
        [Browsable(false)]
        public bool UpdateRateInvalid
        {
            get
            {
                return m_UpdateRateInvalid;
            }
            private set
            {
                if (m_UpdateRateInvalid != value)
                {
                    m_UpdateRateInvalid = value;
                    Helpers.SendEvent(UpdateRateChanged, this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        public ConnectionResult LastConnectionResult
        {
            get
            {
                return m_LastConnectionResult;
            }
            private set
            {
                m_LastConnectionResult = value;
            }
        }

        [Browsable(false)]
        public SharedVarManager Manager
        {
            get
            {
                return m_Manager;
            }
        }

        [Browsable(false)]
        public long OwningBlock
        {
            get
            {
                return m_OwningBlock;
            }
            set
            {
                m_OwningBlock = value;
            }
        }

        [Browsable(false)]
        public Guid DataType
        {
            get
            {
                return m_DataType;
            }
        }

        [ReadOnly(true)]
        [Category("Location")]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [Category("Location")]
        public string Path
        {
            get
            {
                if (m_BrowserItem != null)
                    return BrowserItem.Path;
                else
                    return m_Path;
            }
        }

        [Category("Monitoring")]
        public bool Acquire
        {
            get
            {
                return m_Acquire;
            }
            set
            {
                if (m_Acquire != value)
                {
                    // The property grid path opens a change batch before applying. Programmatic
                    // callers use SetAcquire so they can batch on their own.
                    this.Manager.Observer.SendBeginChangesEventForPropertyGrid();
                    SetAcquire(value);
                }
            }
        }

        public bool SetAcquire(bool value)
        {
            return SetAcquire(value, false);
        }

        public bool SetAcquire(bool value, bool force)
        {
            if (m_Acquire == value)
                return m_Acquire;

            // Only turning a variable on needs a connection check. Turning it off, or changing a
            // folder, never validates.
            if (value && IsSharedVariable())
            {
                // This is a variable, so see if it can be accessed
                ConnectionResult result = Validate();
                if (result != ConnectionResult.Success)
                {
                    // Error connecting to the variable.
                    return m_Acquire;
                }
            }

            // If this is a toplevel group, we need to figure out if all the children
            // in the tree are set or not.
            bool somethingNeedsSetting = false;
            if (!IsSharedVariable())
            {
                foreach (SharedVarInfo child in GetChildren())
                {
                    // SetAcquire returns the child's resulting value, which may differ from the
                    // one asked for if the child could not connect. If any child ends up different
                    // from this folder's current value, the folder must change too. For example, a
                    // folder is false and one of three children validates to true: two children
                    // return false and one returns true, so the folder is updated.
                    somethingNeedsSetting |= child.SetAcquire(value) != m_Acquire;
                }
            }

            // Our list had nothing to do with our Acquire property getting set.
            // But if we are told to force, or if we got set to "acquire", but
            // we could not get any children, then we again need to set our value.
            if (IsSharedVariable() || somethingNeedsSetting || force)
            {
                // validate is true here so the change is passed up to the parent and every
                // ancestor's summary is recomputed.
                DoSetAcquire(value, true);
            }
            return m_Acquire;
        }

        // Use this method to set the Acquire property, when the values themselves are known and validated.
        // This will mostly be used when DoUpdateSettings occurs from a stored Block when we already know
        // the values and there is no need to validate them since they were correct at Store time and the
        // DataType is known not to change.
        private void DoSetAcquire(bool value, bool validate)
        {
            if (m_Acquire == value)
                return;
            m_Acquire = value;

            Helpers.SendEvent(AcquireChanged, this, EventArgs.Empty);
            if (Parent != null && validate)
            {
                Parent.ValidateChildren();
            }
        }

        // Loop through the tree validating all the parent/child values.   Any change in a child up the chain needs to be validated
        // to possibly update the parents value.
        private void ValidateChildren()
        {
            if (!IsSharedVariable())
            {
                List<SharedVarInfo> children = GetChildren();
                if (children.Count == 0)
                {
                    // A folder with no children can never count as acquired.
                    DoSetAcquire(false, false);
                }
                else
                {
                    // Seed both flags from the first child. After the loop, foundTrue means all
                    // children acquire and foundFalse means none do. A mix leaves the folder's
                    // Acquire unchanged.
                    bool foundTrue = children[0].Acquire;
                    bool foundFalse = !children[0].Acquire;
                    // NaN means no acquiring child has been seen yet. Only acquiring children take
                    // part in the rate comparison.
                    double foundUpdateRate = double.NaN;
                    bool updateError = false;
                    foreach (SharedVarInfo child in children)
                    {
                        foundTrue &= child.Acquire;
                        foundFalse &= !child.Acquire;
                        updateError |= child.UpdateRateInvalid;
                        if (child.Acquire)
                        {
                            // Equals is used because NaN == NaN is always false in .NET, while
                            // double.NaN.Equals(double.NaN) is true.
                            if (foundUpdateRate.Equals(double.NaN))
                                foundUpdateRate = child.UpdateRate;
                            else
                                updateError |= (foundUpdateRate != child.UpdateRate);
                        }
                    }

                    if (updateError)
                    {
                        UpdateRateInvalid = true;
                    }
                    else
                    {
                        UpdateRateInvalid = false;
                        if (!foundUpdateRate.Equals(double.NaN))
                            DoSetUpdateRate(foundUpdateRate, false);
                    }

                    // These two checks only move the folder when all children agree, so a partly
                    // selected folder keeps whatever value it had.
                    if (foundTrue && Acquire == false)
                        DoSetAcquire(true, false);
                    if (foundFalse && Acquire == true)
                        DoSetAcquire(false, false);
                }
            }

            // Always go up the tree, even if the update rate did not change in this node,
            // we may have changed Acquire and this would invalidate the parents value.   Or in the
            // case of a moved variable, the value may have changed BELOW us.
            if (Parent != null)
                Parent.ValidateChildren();
        }

        [Category("Monitoring")]
        public double UpdateRate
        {
            get
            {
                return m_UpdateRate;
            }
            set
            {
                // Setting through the property grid opens a change batch first. Code paths call
                // SetUpdateRate directly to avoid that.
                if (m_UpdateRate != value && m_Acquire)
                {
                    this.Manager.Observer.SendBeginChangesEventForPropertyGrid();
                    SetUpdateRate(value);
                }
            }
        }

        public void SetUpdateRate(double value)
        {
            // Rate changes are ignored unless this node is acquiring. Children that are not
            // acquiring also ignore the value, so only selected variables under a folder take the
            // new rate.
            if (m_UpdateRate != value && m_Acquire)
            {
                if (!IsSharedVariable())
                {
                    foreach (SharedVarInfo child in GetChildren())
                    {
                        child.SetUpdateRate(value);
                    }
                }
                DoSetUpdateRate(value, true);
            }
        }

        // Use this method to set the UpdateRate property, when the values themselves are known and validated.
        // This will mostly be used when DoUpdateSettings occurs from a stored Block when we already know
        // the values and there is no need to validate them since they were correct at Store time and the
        // DataType is known not to change.
        private void DoSetUpdateRate(double value, bool validate)
        {
            if (m_UpdateRate == value)
                return;
            m_UpdateRate = value;

            Helpers.SendEvent(UpdateRateChanged, this, EventArgs.Empty);
            if (Parent != null && validate)
            {
                Parent.ValidateChildren();
            }
        }

        [Browsable(false)]
        public BrowserItem BrowserItem
        {
            get
            {
                return m_BrowserItem;
            }
            set
            {
                m_BrowserItem = value;
            }
        }

        [Browsable(false)]
        public int ImageIndex
        {
            get
            {
                return m_ImageIndex;
            }
            set
            {
                m_ImageIndex = value;
            }
        }

        [Browsable(false)]
        public bool ChildItemsEnumerated
        {
            get
            {
                return m_ChildItemsEnumerated;
            }
            private set
            {
                m_ChildItemsEnumerated = value;
            }
        }

        #region Construction

        // A shared variable info object can be created/initiailized by only a path.
        // In this case, it may be a legitimate path to a folder or variable, or it may be
        // a string from the rdt file.   The rdt may be for other DevNet name spaces, other SignalExpress
        // instances, or lv targets.   The BrowserItem is set to null in the constructor which sets this up.
        // If the rdt really is archaic and random strings, then the BrowserItem stays null, and is also invalid.
        // If the rdt represents a real SharedVariable, then when DoUpdateSettings is called, we will make sure
        // the path is valid and if not, this object will properly initialize its browserItem.
        public SharedVarInfo(SharedVarManager manager, string path)
        {
            m_Manager = manager;
            m_Path = path;
        }

        public SharedVarInfo(SharedVarManager manager, BrowserItem item)
            : this(manager, item, item.Name)
        {
        }

        public SharedVarInfo(SharedVarManager manager, BrowserItem item, string name)
            : this(manager, item, name, -1)
        {
        }

        public SharedVarInfo(SharedVarManager manager, BrowserItem item, string name, int imageIndex)
        {
            m_Manager = manager;
            m_Manager.Browser.GetSubitemsCompleted += new EventHandler<GetSubitemsCompletedEventArgs>(m_Browser_GetSubitemsCompleted);
            m_BrowserItem = item;
            m_Name = name;
            if (imageIndex != -1)
                m_ImageIndex = imageIndex;
            else
            {
                switch (this.BrowserItem.ItemType)
                {
                    // Default image indexes match the image list order: 0 variable, 2 computer, 3
                    // folder.
                    case BrowserItemType.VariableSingleProcess:
                        m_ImageIndex = 0;
                        break;
                    case BrowserItemType.Computer:
                        m_ImageIndex = 2;
                        break;
                    default:
                        m_ImageIndex = 3;
                        break;
                }
            }
        }

        // We rarely call the following ResetBrowserItem method, except in the case where we are loading an RDT.   We may get saved Shared Variable items that
        // got into the tree, but may no longer exist.  We cant just throw those away, because we want to mark their locations in the tree.   To do this
        // we create a BrowserItem for the variable, and when the async call is made to gather the name and values, we find we cant connect, and then
        // as a last resort, we reset the browser item to null, we will attempt to re-establish this in DoUpdateSettings.   The reconnection in DoUpdateSettings
        // assumes we have a valid-connect-able SharedVariable, and then gets the proper BrowerItem set to contain the datatype and connection parameters.
        public void Reset(BrowserItem browserItem)
        {
            // Clearing the children and the enumerated flag forces the next GetChildren to query
            // the new browser item.
            m_BrowserItem = browserItem;
            m_Name = browserItem.Name;
            m_Children.Clear();
            ChildItemsEnumerated = false;
        }

        #endregion

        #region Methods

        // Sets a the parent for this, (and this as the child for the parent).
        public void AddChild(SharedVarInfo child)
        {
            // Contains prevents duplicates when both the synchronous and asynchronous paths
            // enumerate the same folder. Parent is reassigned either way.
            if (!m_Children.Contains(child))
                m_Children.Add(child);
            child.Parent = this;
        }

        public List<SharedVarInfo> GetChildren()
        {
            if (!ChildItemsEnumerated)
            {
                if (m_BrowserItem != null)
                {
                    try
                    {
                        foreach (BrowserItem item in m_Manager.Browser.GetSubitems(m_BrowserItem))
                        {
                            SharedVarInfo info = Manager.GetSharedVar(item);
                            AddChild(info);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Enumeration failures are swallowed, but the flag is still set, so a broken
                    // folder is not queried again on each call.
                    ChildItemsEnumerated = true;
                }
            }

            return m_Children;
        }

        public void GetChildrenAsync()
        {
            if (m_BrowserItem != null)
            {
                m_Manager.Browser.GetSubitemsAsync(m_BrowserItem, this);
            }
        }

        // It is expected this is only called from the DoUpdateSettings and RefreshConfigurationImp methodss so that when the block
        // starts, or wants to refresh its data type info, the shared variables here are setup correctly.   These call into the tree to
        // get the sub-tree refreshed if the names and types has changed since the shared variables may be in different location on this
        // machine, or on a different machine entirely.
        public SharedVarInfo.ConnectionResult Validate()
        {
            ConnectionResult result = ConnectionResult.Success;
            try
            {
                Type t = m_BrowserItem.GetVariableType();
                if (t == typeof(Object))
                {
                    // When the browser reports only Object, one value is read from the variable to
                    // learn its real type. This needs the variable to be reachable and to hold
                    // data; otherwise the exception path reports Failure.
                    NetworkVariableBufferedSubscriber<Object> subsc = new NetworkVariableBufferedSubscriber<Object>(Path);
                    subsc.Connect();
                    t = subsc.ReadData().GetValue().GetType();
                    subsc.Disconnect();
                }
                m_DataType = DotNetCSHelpers.GetLVTypeGuid(t);
                if (t == null)
                {
                    result = ConnectionResult.Failure;
                }
                else if (m_DataType == Guid.Empty)
                {
                    result = ConnectionResult.UnsupportedType;
                }
            }
            catch (Exception)
            {
                result = ConnectionResult.Failure;
            }

            // Any result other than Success is reported to the manager, and the manager clears
            // acquisition for this item.
            if (result != ConnectionResult.Success)
            {
                // Remove acquire and diagram arrow on node if there is a problem connecting
                Manager.SetConnectError(this, result);
            }

            LastConnectionResult = result;
            return result;
        }

        public bool IsSharedVariable()
        {
            BrowserItem item = this.BrowserItem;
            bool result = false;
            if (item != null)
            {
                if (item.ItemType == BrowserItemType.VariableSingleProcess || item.ItemType == BrowserItemType.VariableClientServerMultiProcess || item.ItemType == BrowserItemType.VariableListProcess)
                {
                    result = true;
                }
            }

            return result;
        }

        void m_Browser_GetSubitemsCompleted(object sender, GetSubitemsCompletedEventArgs e)
        {
            // Every SharedVarInfo subscribes to the same browser event. GetChildrenAsync passes
            // this object as the user state, so only the requester handles its own completion.
            if (e.UserState != this)
                return;

            // The item is marked enumerated even on error, so a later GetChildren returns the
            // cached, possibly empty, list instead of asking again. Only Reset clears this.
            ChildItemsEnumerated = true;
            if (e.Error == null && e.Items != null)
            {
                foreach (BrowserItem item in e.Items)
                {
                    this.AddChild(Manager.GetSharedVar(item));
                }
            }
            else
            {
                // Index 4 is the FAIL_COMPUTER image, shown when enumeration fails or returns
                // nothing.
                m_ImageIndex = 4;
            }
            if (GetChildrenAsyncComplete != null)
            {
                GetChildrenAsyncComplete(this, EventArgs.Empty);
            }
        }
        #endregion

        // Filter out the UpdateRate property if the Shared Var is not Acquired, or if the variable contains multiple UpdateRate 
        // setting in its children.
        //  The UpdateRate property of a SharedVarInfo object is only valid when we are reading the variable
        //  (Acquire == true) and all the UpdateRates of the children in a folder/computer are the same.   We filter
        //  this from the Property Grid to prevent confusion.
        public void FilterProperties(PropertyDescriptorCollection props)
        {
            if (!Acquire || UpdateRateInvalid)
            {
                // The key "UpdateRate" must match the property name, or nothing is removed from
                // the grid.
                props.Remove(props["UpdateRate"]);
            }
        }

        public bool GetHelpPath(out string path)
        {
            path = "SharedVarChannelView_";
            return true;
        }
    }
}
