/*
 * Shows a list of PropertyBag objects as a tree in an mxwDataGrid, and keeps a linked property
 * grid and an observer told of selection and value changes. GenerateTable stores the bags under a
 * private root bag and rebuilds the "view by" menu from the sortable columns. It then fills the
 * grid through InternalGenerateTable and RecurseAddBag. Changing ViewOnlySelectedBlock,
 * SelectedBlock or the view-by choice later rebuilds the grid from that root's children. Setters
 * that may be called from other threads marshal onto the UI thread with Invoke. Import and export
 * first drop any view-by grouping, and edits made in bags reach the observer through Bag_SetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Holds m_RootBag as the parent of the current bags, so every rebuild, the view-by menu and
    /// the grouped view all read from the list last passed to GenerateTable.
    /// </summary>
    public class PropertyBagTable : UserControl
    {
        /// <summary>
        /// InitializeContextMenu must follow InitializeComponent, because it inserts items into the
        /// grid's context menu. It must also run before the HasFilterByActiveBlock setter, which
        /// touches the menu item it creates. The boolean fields start false, so assigning true
        /// passes each setter's change check and pushes the value to the grid.
        /// </summary>
        public PropertyBagTable()
        {
            InitializeComponent();
            InitializeContextMenu();

            m_DebugSchema = null;

            // The no-filter entry is the one m_FilterButton_TextChanged maps back to an empty grid
            // filter.
            m_FilterButton.Items.Add(Properties.Resources.IDS_NO_FILTER);
            m_FilterButton.Visible = false;

            m_RootBag = new PropertyBag();

            HasFilterByActiveBlock = true;
            MultiSelect = true;
            CanChangeVisibleColumns = true;
            EnableEditing = true;

            this.DoubleBuffered = true;

            // Grid events are hooked only after the setup above, so the initial settings raise no
            // selection or value handlers.
            m_DataGrid.SelectionChanged += new EventHandler(m_DataGrid_SelectionChanged);
            m_DataGrid.CellValueChanged += new DataGridViewCellEventHandler(m_DataGrid_CellValueChanged);
            m_DataGrid.BeforeImport += new EventHandler(m_DataGrid_BeforeImport);
            m_DataGrid.AfterImport += new EventHandler(m_DataGrid_AfterImport);
            m_DataGrid.BeforeExport += new EventHandler(m_DataGrid_BeforeExport);
            m_DataGrid.AfterExport += new EventHandler(m_DataGrid_AfterExport);
        }

        #region Properties

        public mxwPropertyGrid PropertyGrid
        {
            get
            {
                return m_DataGrid.PropertyGrid;
            }
            set
            {
                m_DataGrid.PropertyGrid = value;
            }
        }

        public mxwDataGrid DataGrid
        {
            get
            {
                return m_DataGrid;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer
        {
            // Throws when no observer is set. Both selection handlers read this property whenever
            // a PropertyGrid is attached, so an attached property grid needs an observer as well.
            get
            {
                if (m_Observer == null)
                {
                    throw (new Exception("Null observer"));
                }

                return m_Observer;
            }
            set
            {
                m_Observer = value;
                // The grid gets the same observer, so both hold the same reference.
                m_DataGrid.Observer = m_Observer;
            }
        }

        public bool ViewOnlySelectedBlock
        {
            get
            {
                return m_ViewOnlySelectedBlock;
            }
            // Rebuilds only on a real change and keeps the menu check mark in step with the value.
            set
            {
                if (m_ViewOnlySelectedBlock != value)
                {
                    m_ViewOnlySelectedBlock = value;
                    m_ViewOnlySelectedBlockMenu.Checked = value;

                    InternalGenerateTable(m_RootBag.Children);
                }
            }
        }

        public int SelectedBlock
        {
            get
            {
                return m_SelectedBlock;
            }
            // The change test runs on the calling thread, while the assignment and any rebuild run
            // on the UI thread; Invoke blocks until they finish. The table is rebuilt only in
            // filtered mode, since otherwise the block choice hides nothing.
            set
            {
                if (m_SelectedBlock != value)
                {
                    Invoke((Func)delegate
                            {
                                m_SelectedBlock = value;

                                if (ViewOnlySelectedBlock)
                                {
                                    InternalGenerateTable(m_RootBag.Children);
                                }
                            }
                            );
                }
            }
        }

        /// <summary>
        /// An empty string means no grouping; any other value is the name of a column used by
        /// GetViewByList to group leaves.
        /// </summary>
        private string ViewBy
        {
            get
            {
                return m_ViewBy;
            }
            set
            {
                // UpdateViewByList runs before the rebuild. If the new name is not a sortable
                // column, it clears ViewBy, which rebuilds ungrouped, and the outer call then
                // rebuilds again for the cleared value.
                if (m_ViewBy != value)
                {
                    m_ViewBy = value;

                    UpdateViewByList();

                    InternalGenerateTable(m_RootBag.Children);
                }
            }
        }

        public List<string> VisibleColumns
        {
            get
            {
                return m_DataGrid.VisibleColumns;
            }
            set
            {
                m_DataGrid.VisibleColumns = value;
            }
        }

        public List<string> InvisibleColumns
        {
            get
            {
                return m_DataGrid.InvisibleColumns;
            }
            set
            {
                m_DataGrid.InvisibleColumns = value;
            }
        }

        public ContextMenuStrip ContextMenu
        {
            get
            {
                return m_DataGrid.ContextMenuStrip;
            }
            set
            {
                m_DataGrid.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// Hides the base Enabled so that the grid and its colors follow too. The selection
        /// handlers pass !Enabled as part of the read-only flag sent to the property grid.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Disabling greys the text and clears the selection, so the property grid is no
                // longer fed selected rows from a disabled table.
                Invoke((Func)delegate
                {
                    base.Enabled = value;

                    m_DataGrid.Enabled = value;

                    if (value)
                    {
                        m_DataGrid.ForeColor = SystemColors.WindowText;
                    }
                    else
                    {
                        m_DataGrid.ForeColor = SystemColors.GrayText;
                        m_DataGrid.ClearSelection();
                    }
                }
                );
            }
        }

        public bool HasFilterByActiveBlock
        {
            get
            {
                return m_HasFilterByActiveBlock;
            }
            // Only enables or disables the view-only menu item; an already active
            // ViewOnlySelectedBlock stays as it is.
            set
            {
                if (m_HasFilterByActiveBlock != value)
                {
                    m_HasFilterByActiveBlock = value;
                    m_ViewOnlySelectedBlockMenu.Enabled = value;
                }
            }
        }

        public bool MultiSelect
        {
            get
            {
                return m_MultiSelect;
            }
            set
            {
                if (m_MultiSelect != value)
                {
                    m_MultiSelect = value;
                    m_DataGrid.MultiSelect = value;
                }
            }
        }

        public bool CanChangeVisibleColumns
        {
            get
            {
                return m_CanChangeVisibleColumns;
            }
            set
            {
                if (m_CanChangeVisibleColumns != value)
                {
                    m_CanChangeVisibleColumns = value;
                    m_DataGrid.CanChangeVisibleColumns = value;
                }
            }
        }

        public bool EnableEditing
        {
            get
            {
                return m_EnableEditing;
            }
            // The grid's ReadOnly is the inverse, and the same flag makes the property grid
            // read-only in the selection handlers.
            set
            {
                if (m_EnableEditing != value)
                {
                    m_EnableEditing = value;
                    m_DataGrid.ReadOnly = !m_EnableEditing;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The whole body runs on the UI thread through Invoke, which blocks the caller and needs
        /// the control's window handle to exist. The root's children are replaced first because
        /// UpdateViewByList and GetViewByList read m_RootBag rather than the argument.
        /// InternalGenerateTable sorts the passed list in place, so the caller's list comes back
        /// reordered.
        /// </summary>
        public void GenerateTable(List<PropertyBag> list)
        {
            Invoke((Func)delegate
            {
                m_RootBag.ClearChildren();
                m_RootBag.AddChildren(list);

                // Refreshing the menu can clear a view-by name that the new bags lack; that clear
                // itself triggers a rebuild before the one below.
                UpdateViewByList();

                InternalGenerateTable(list);

                m_DataGrid.RootBag = m_RootBag;

                // SetValue handlers are attached after each build; any earlier one is removed
                // first, so a bag passed in more than once keeps a single handler.
                foreach (PropertyBag bag in m_RootBag.RecurseGetChildren(false))
                {
                    bag.SetValue -= new PropertySpecEventHandler(Bag_SetValue);
                    bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);
                }

                // While the grid reports an import in progress, ImportBags runs against the rows
                // just rebuilt.
                if (m_DataGrid.IsImporting)
                {
                    m_DataGrid.ImportBags();
                }

                return;
            });
        }

        /// <summary>
        /// Commits an edit still open in the current cell; when the cell is not dirty, nothing
        /// happens.
        /// </summary>
        public void ValidateState()
        {
            if (m_DataGrid.IsCurrentCellDirty)
            {
                m_DataGrid.EndEdit();
            }
        }

        /// <summary>
        /// Calls the grid directly on the UI thread and marshals otherwise. The grid's BeforeImport
        /// and AfterImport events are handled below.
        /// </summary>
        public void ImportFromExcel()
        {
            if (!InvokeRequired)
            {
                m_DataGrid.ImportFromExcel();
                return;
            }
            Invoke((Func)delegate
            {
                m_DataGrid.ImportFromExcel();
                return;
            });
        }

        public void ExportToExcel()
        {
            if (!InvokeRequired)
            {
                m_DataGrid.ExportToExcel();
                return;
            }
            Invoke((Func)delegate
            {
                m_DataGrid.ExportToExcel();
                return;
            });
        }

        /// <summary>
        /// When grouping is active, clears it before exporting. The export's BeforeExport event
        /// then finds ViewBy empty and shows no second message.
        /// </summary>
        protected void DoExportToExcel()
        {
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY, Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }
            m_DataGrid.ExportToExcel();
        }
        #endregion
        #region Dispose()

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
        #region Data Members

        private DotNetObserver m_Observer;
        /// <summary>
        /// Parent of the bags from the latest GenerateTable; RecurseAddBag also adds fake column
        /// properties to these bags, and they persist across rebuilds.
        /// </summary>
        private PropertyBag m_RootBag = null;

        /// <summary>
        /// m_DebugSchema collects the first spec seen for each property name; m_DebugAsserted makes
        /// a schema mismatch be noted only once.
        /// </summary>
        private PropertyBag m_DebugSchema;
        private bool m_DebugAsserted;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Fields

        private mxwDataGrid m_DataGrid;
        private ToolStripComboBox m_FilterButton;
        private ImageList m_ImageList;
        private bool m_ViewOnlySelectedBlock;
        private ToolStripMenuItem m_ViewByItem;
        private ToolStripMenuItem m_ViewOnlySelectedBlockMenu;
        /// <summary>
        /// Compared with each bag's IOwningPtr when ViewOnlySelectedBlock is on.
        /// </summary>
        private int m_SelectedBlock;
        private string m_ViewBy = "";
        private bool m_HasFilterByActiveBlock;
        private bool m_MultiSelect;
        private bool m_CanChangeVisibleColumns;
        private bool m_EnableEditing;

        #endregion

        #region Events

        /// <summary>
        /// Raised from the grid's import events with the grid as sender. BeforeImport fires only
        /// after any view-by grouping has been cleared.
        /// </summary>
        public event EventHandler BeforeImport;
        public event EventHandler AfterImport;

        #endregion

        #region Methods

        #region Initialization

        #region InitializeComponent()
        /// <summary>
        /// Image slots 0 and 1 are the fallback icons RecurseAddBag uses for bags with children and
        /// for leaves, so their order matters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyBagTable));
            this.m_DataGrid = new mxwDataGrid();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_FilterButton = new System.Windows.Forms.ToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DataGrid
            // 
            this.m_DataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_DataGrid.CanChangeVisibleColumns = true;
            this.m_DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.m_DataGrid.Filter = "";
            this.m_DataGrid.FlattenTable = false;
            this.m_DataGrid.ImageList = this.m_ImageList;
            this.m_DataGrid.InvisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_DataGrid.InvisibleColumns")));
            this.m_DataGrid.Location = new System.Drawing.Point(0, 0);
            this.m_DataGrid.Name = "m_DataGrid";
            this.m_DataGrid.RowHeadersVisible = false;
            this.m_DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_DataGrid.Size = new System.Drawing.Size(473, 356);
            this.m_DataGrid.TabIndex = 0;
            this.m_DataGrid.VisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_DataGrid.VisibleColumns")));
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Device.ico");
            this.m_ImageList.Images.SetKeyName(1, "Channel.ico");
            this.m_ImageList.Images.SetKeyName(2, "DeviceMissing.ico");
            // 
            // m_FilterButton
            // 
            this.m_FilterButton.Name = "m_FilterButton";
            this.m_FilterButton.Size = new System.Drawing.Size(80, 21);
            this.m_FilterButton.Text = "None";
            this.m_FilterButton.TextChanged += new System.EventHandler(this.m_FilterButton_TextChanged);
            // 
            // PropertyBagTable
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_DataGrid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "mxwTableWithPropertyView";
            this.Size = new System.Drawing.Size(684, 381);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Member Functions

        #region DataGrid event handlers

        private void m_DataGrid_AfterExport(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A grouped view holds the synthetic roots built by GetViewByList. The user is told, and
        /// ViewBy is cleared, which rebuilds the ungrouped table before the grid exports it.
        /// </summary>
        private void m_DataGrid_BeforeExport(object sender, EventArgs e)
        {
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY, Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }
        }

        private void m_DataGrid_AfterImport(object sender, EventArgs e)
        {
            if (AfterImport != null)
            {
                AfterImport(sender, e);
            }
        }

        /// <summary>
        /// Clears grouping as in the export case, and only then forwards the event to subscribers.
        /// </summary>
        private void m_DataGrid_BeforeImport(object sender, EventArgs e)
        {
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY, Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }

            if (BeforeImport != null)
            {
                BeforeImport(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Forwards each bag value change with this control as sender. It reads the field rather
        /// than Observer, so with no observer the change is dropped instead of throwing.
        /// </summary>
        private void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            if (m_Observer != null)
            {
                m_Observer.SendSetValueEvent(this, e);
            }
        }

        /// <summary>
        /// Ignored while the grid is between BeginAdd and EndAdd, so a rebuild does not push
        /// partial selections. InternalGenerateTable sends one refresh after EndAdd instead.
        /// </summary>
        private void m_DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (!m_DataGrid.InBeginEndAdd)
            {
                if (PropertyGrid != null)
                {
                    PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
                }
            }
        }

        /// <summary>
        /// Re-sends the selection so the property grid shows the new cell value. As with selection,
        /// it is skipped during a rebuild.
        /// </summary>
        private void m_DataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!m_DataGrid.InBeginEndAdd)
            {
                if (PropertyGrid != null)
                {
                    PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
                }
            }
        }

        private void m_ViewOnlySelectedBlock_Click(object sender, EventArgs e)
        {
            // The check mark is flipped here, and the property setter then sees a changed value
            // and rebuilds.
            m_ViewOnlySelectedBlockMenu.Checked = !m_ViewOnlySelectedBlockMenu.Checked;
            ViewOnlySelectedBlock = m_ViewOnlySelectedBlockMenu.Checked;
        }

        private void m_FilterButton_TextChanged(object sender, EventArgs e)
        {
            // Uses SelectedItem, not Text. When nothing is selected, filter is null and that null
            // is passed to the grid.
            string filter = m_FilterButton.SelectedItem as string;
            if (filter == Properties.Resources.IDS_NO_FILTER)
            {
                filter = "";
            }
            m_DataGrid.Filter = filter;
        }

        private void m_ViewBy_ItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                // Clicking the checked column clears grouping; any other picks that column. Check
                // marks are redrawn by UpdateViewByList from the new value, not toggled here.
                if (!item.Checked)
                {
                    ViewBy = item.Text;
                }
                else
                {
                    ViewBy = "";
                }
            }
        }    
        #endregion
        #region Callers

        /// <summary>
        /// Each insert at index 0 pushes earlier items down, so the final order is view-only item,
        /// view-by item, separator, then the grid's own items.
        /// </summary>
        private void InitializeContextMenu()
        {
            m_ViewOnlySelectedBlockMenu = new ToolStripMenuItem();
            m_ViewByItem = new ToolStripMenuItem();

            m_DataGrid.ContextMenuStrip.Items.Insert(0, new ToolStripSeparator());
            m_DataGrid.ContextMenuStrip.Items.Insert(0, m_ViewByItem);
            m_DataGrid.ContextMenuStrip.Items.Insert(0, m_ViewOnlySelectedBlockMenu);

            m_ViewOnlySelectedBlockMenu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_ViewOnlySelectedBlockMenu.Name = "m_ViewOnlySelectedBlockMenu";
            m_ViewOnlySelectedBlockMenu.Size = new System.Drawing.Size(291, 22);
            m_ViewOnlySelectedBlockMenu.Text = Properties.Resources.IDS_VIEW_ONLY;
            m_ViewOnlySelectedBlockMenu.Click += new EventHandler(m_ViewOnlySelectedBlock_Click);

            m_ViewByItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_ViewByItem.Name = "m_ViewByItem";
            m_ViewByItem.Size = new System.Drawing.Size(291, 22);
            m_ViewByItem.Text = Properties.Resources.IDS_VIEW_BY;
        }

        /// <summary>
        /// Decides visibility per bag. With ViewOnlySelectedBlock off, every bag is shown. With it
        /// on, a bag is shown if its IOwningPtr matches SelectedBlock or any bag from
        /// RecurseGetChildren(false) does. Example: SelectedBlock 5, a parent owned by 2 with
        /// children owned by 5 and 3; the parent shows through its child, the child owned by 5
        /// shows, and the one owned by 3 is skipped.
        /// </summary>
        private void RecurseAddBag(PropertyBag bag, TreeGridNode parent)
        {
            bool add = !ViewOnlySelectedBlock || bag.IOwningPtr == SelectedBlock;

            if (bag.Children.Count > 0)
            {
                List<PropertyBag> children = bag.RecurseGetChildren(false);

                // Columns of the descendants are added to the parent as fake properties, so the
                // parent row has a cell for each child column. The Find check keeps later rebuilds
                // from adding them twice.
                foreach (PropertySpec spec in PropertyBag.CreateInternalPropertyBagSchema(children, PropertyBag.PropertyBagCreateType.Columns, false).Properties)
                {
                    if (bag.Properties.Find(spec.Name) == null)
                    {
                        spec.FakeProperty = true;
                        bag.Properties.Add(spec);
                    }
                }

                if (!add)
                {
                    foreach (PropertyBag child in children)
                    {
                        add |= (child.IOwningPtr == SelectedBlock);
                    }
                }
            }

            if (!add)
            {
                return;
            }

            // The node is added before recursion, because children attach to it as their parent.
            TreeGridNode node = m_DataGrid.Add(bag, parent);

            foreach (PropertyBag child in bag.Children)
            {
                RecurseAddBag(child, node);
            }

            int icon_index = SharedImageList.AddIcon(m_DataGrid.ImageList, bag.IconHandle);

            // A negative index from AddIcon falls back to slot 0 for bags with children and slot 1
            // for leaves.
            if (icon_index < 0)
            {
                if (bag.Children.Count > 0)
                {
                    icon_index = 0;
                }
                else
                {
                    icon_index = 1;
                }
            }

            node.ImageIndex = icon_index;
        }

        private void InternalGenerateTable(List<PropertyBag> list)
        {
            Stopwatch.StartNew();
            // Sorts the caller's list in place. When grouping is active, this sorted list is then
            // replaced by the grouped roots.
            list.Sort();

            this.SuspendLayout();

            // Clearing and refilling happen between BeginAdd and EndAdd, which the selection
            // handlers use to ignore events raised meanwhile.
            m_DataGrid.BeginAdd();

            m_DataGrid.Rows.Clear();
            m_DataGrid.Nodes.Clear();
            m_DataGrid.Columns.Clear();

            if (ViewBy.Length > 0)
            {
                list = GetViewByList();
            }

            foreach (PropertyBag bag in list)
            {
                RecurseAddBag(bag, null);
            }

            m_DataGrid.EndAdd();

            if (PropertyGrid != null)
            {
                // Refreshes the property grid only when it currently shows this grid's selection,
                // so a view owned by another control is left alone.
                if (PropertyGrid.CurrentOwner == m_DataGrid)
                {
                    PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
                }
            }

            this.ResumeLayout(true);
        }

        /// <summary>
        /// Groups every leaf under the root by the string form of its ViewBy property. A null value
        /// gives the key "", and leaves without that property are left out. Example: leaves whose
        /// column holds "A", "A" and "B" give two new roots: "A" with two children and "B" with
        /// one. Each root gets the group's column schema and its key as root value. Hashtable order
        /// is not defined, so groups come out in no set order. Any exception leaves only the groups
        /// built so far.
        /// </summary>
        private List<PropertyBag> GetViewByList()
        {
            List<PropertyBag> temp = new List<PropertyBag>();

            try
            {
                string viewby = ViewBy;
                Hashtable table = new Hashtable();

                foreach (PropertyBag bag in m_RootBag.RecurseGetLeaves())
                {
                    PropertySpec spec = bag.Properties.Find(viewby);

                    if (spec != null)
                    {
                        string key = "";
                        if (spec.Value != null)
                        {
                            key = spec.Value.ToString();
                        }

                        if (table[key] == null)
                        {
                            table[key] = new List<PropertyBag>();
                        }
                        (table[key] as List<PropertyBag>).Add(bag);
                    }
                }

                foreach (string key in table.Keys)
                {
                    List<PropertyBag> list = table[key] as List<PropertyBag>;
                    PropertyBag newroot = PropertyBag.CreateInternalPropertyBagSchema(list, PropertyBag.PropertyBagCreateType.Columns, false);
                    newroot.Children.AddRange(list);
                    newroot.GetRootProperty().Value = key;
                    temp.Add(newroot);
                }
            }
            catch
            {
            }


            return temp;
        }

        /// <summary>
        /// Builds a column schema across all bags and offers each sortable column once as a menu
        /// item, checking the current one. Old items are cleared first, so click handlers live only
        /// on the new items. When there are no columns or the current name is absent, ViewBy is
        /// cleared, and if it was set, the setter rebuilds the table.
        /// </summary>
        private void UpdateViewByList()
        {
            bool foundviewby = false;
            List<string> ViewByList = new List<string>();

            foreach (PropertySpec spec in PropertyBag.CreateInternalPropertyBagSchema(m_RootBag.RecurseGetChildren(false), PropertyBag.PropertyBagCreateType.Columns, true).Properties)
            {
                if (spec.SortableCol)
                {
                    if (ViewByList.IndexOf(spec.Name) == -1)
                    {
                        ViewByList.Add(spec.Name);
                    }
                }
            }

            m_ViewByItem.DropDownItems.Clear();

            if (ViewByList.Count > 0)
            {
                m_ViewByItem.Enabled = true;

                foreach (string viewby in ViewByList)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(viewby);

                    item.Name = viewby;
                    item.Checked = (viewby == ViewBy);
                    item.Click += new EventHandler(m_ViewBy_ItemClicked);

                    m_ViewByItem.DropDownItems.Add(item);

                    if (viewby.CompareTo(ViewBy) == 0)
                    {
                        foundviewby = true;
                    }
                }
            }
            else
            {
                m_ViewByItem.Enabled = false;
            }

            if (!foundviewby)
            {
                ViewBy = "";
            }
        }

        /// <summary>
        /// Compares the visibility, required, sortable and weight settings of each property with
        /// the first spec seen under that name. New names are added to the schema, and the check
        /// recurses into child bags. m_DebugSchema must be set before this runs, since the
        /// constructor leaves it null.
        /// </summary>
        private void DebugValidateBagList(List<PropertyBag> list)
        {
            foreach (PropertyBag bag in list)
            {
                foreach (PropertySpec spec in bag.Properties)
                {
                    PropertySpec current = m_DebugSchema.Properties.Find(spec.Name);
                    if (current != null)
                    {
                        if (spec.DefaultVisible != current.DefaultVisible || spec.RequiredCol != current.RequiredCol || spec.SortableCol != current.SortableCol || spec.Weight != current.Weight)
                        {
                            if (!m_DebugAsserted)
                            {
                                string text = "New:\n" + spec.SchemaString + "\nCurrent:\n" + current.SchemaString;
                                m_DebugAsserted = true;
                            }
                        }
                    }
                    else
                    {
                        m_DebugSchema.Properties.Add(spec);
                    }
                }

                DebugValidateBagList(bag.Children);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Anonymous methods have no delegate type of their own, so they are cast to this
        /// parameterless type to be passed to Control.Invoke.
        /// </summary>
        private delegate void Func();

        #endregion
    }
}
