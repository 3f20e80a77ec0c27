/*
 * Provides a user control that shows a list of property bags as a table, with an optional property
 * panel beside it and a context menu for grouping, block filtering and export. GenerateTable
 * stores the list as children of a root bag and rebuilds the View By menu from the sortable
 * columns. It then hands either the flat list or a grouped list to the view helper, which fills
 * the grid. The root bag is the shared state that the View By and selected-block commands filter
 * again later without a new list. Public entry points that change the grid run their work through
 * Invoke, so other threads can call them once the control has a handle.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;

using System.Windows.Forms.Design;

using mxwDotNetCS;
using mxwDotNetCS.Helpers;
using mxwDotNetCS.Properties;


namespace mxwDotNetCS
{
    #region Table With Property Grid Control

    public class mxwTableWithPropertyView : UserControl
    {
        DotNetObserver m_Observer = null;
        /// <summary>
        /// Parent of the last list given to GenerateTable; grouping and block filtering always
        /// start again from its children, so the grid can be rebuilt without the caller.
        /// </summary>
        PropertyBag m_RootBag;
        /// <summary>
        /// Name of the column the table is grouped by; an empty string means a flat table.
        /// </summary>
        string m_ViewBy;
        ToolStrip m_RightToolStrip;
        SplitContainer m_Splitter;
        ToolStripButton m_Minimize;
        ToolStripButton m_PropertiesButton;
        mxwPropertyGrid m_PropertyGrid;
        mxwDataGrid m_DataGrid;
        ToolStripContainer m_ToolStripContainer;
        TableViewStyle m_Style;
        ToolStripComboBox m_FilterButton;
        ImageList m_ImageList;
        PropertyBag m_DebugSchema = null;

        ContextMenuStrip m_TableContextMenu;
        ToolStripMenuItem m_ViewByItem;
        ToolStripMenuItem m_ViewOnlySelectedBlockMenu;

        bool m_DebugAsserted = new bool();
        TableWithPropertyViewHelper m_ViewHelper;
        bool m_ViewOnlySelectedBlock;
        /// <summary>
        /// Compared against each top-level bag's IOwningPtr when the selected-block filter is on.
        /// </summary>
        int m_SelectedBlock;
        private ToolStripMenuItem m_ExportToMenu;
        private ToolStripMenuItem m_ExportClipboardMenu;
        private ToolStripMenuItem m_ExportExcelMenu;
        private System.ComponentModel.IContainer components;

        public mxwTableWithPropertyView()
        {
            DotNetCSHelpers.Initialize();
            InitializeComponent();

            m_ExportClipboardMenu.Image = Resources.IDI_CLIPBOARD.ToBitmap();
            m_ExportExcelMenu.Image = Resources.IDI_EXCEL.ToBitmap();
            
            m_DebugSchema = null;

            // Adds the entry that means "no filter"; the combo box is kept hidden, so the filter
            // is only reachable through code.
            m_FilterButton.Items.Add(Resources.IDS_NO_FILTER);
            m_FilterButton.Visible = false;

            m_RootBag = new PropertyBag();

            m_PropertyGrid.Font = m_DataGrid.DefaultCellStyle.Font;

            m_DataGrid.ContextMenuStrip = m_TableContextMenu;
            m_ViewBy = "";

            // Created after InitializeComponent because it needs the grid and property grid
            // instances.
            m_ViewHelper = new TableWithPropertyViewHelper(m_DataGrid, m_PropertyGrid, this);

            m_Style = new TableViewStyle();
            // The first style is applied directly, before the handler is attached; the handler
            // goes through Invoke, which needs a window handle that does not exist yet inside the
            // constructor.
            CustomizeViewToStyle();
            m_Style.StyleChanged += new EventHandler(m_Style_StyleChanged);

            // The grid shares this style object, so later style changes reach both.
            m_DataGrid.Style = Style;

            this.DoubleBuffered = true;
        }

        public mxwPropertyGrid PropertyGrid
        {
            get { return m_PropertyGrid; }
        }

        public mxwDataGrid DataGrid
        {
            get{ return m_DataGrid; }
        }

        #region == Observer Properties =================================================
     
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer
        {
            get 
            { 
                // Reading before any assignment throws, so a host must set Observer before
                // anything reads it.
                if (m_Observer == null)
                {
                    throw new Exception("Null observer");
                }
                return m_Observer; 
            }
            set 
            { 
                m_Observer = value;

                // Kept in step with the view helper so both use the same observer.
                m_ViewHelper.Observer = m_Observer;
            }
        }
        #endregion

        #region == Style ===================================================
        public TableViewStyle Style
        {
            get { return m_Style; }
        }
        #endregion

        #region == Block Specific==========================
        public bool ViewOnlySelectedBlock
        {
            get { return m_ViewOnlySelectedBlock; }
            set 
            {
                // Only a real change rebuilds the table; the menu check mark is synced here
                // because this setter can also be called from code.
                if (m_ViewOnlySelectedBlock != value)
                {
                    m_ViewOnlySelectedBlock = value;
                    m_ViewOnlySelectedBlockMenu.Checked = value;
                    DoViewOnlySelectedBlock(true);
                }
            }
        }

        public int SelectedBlock
        {
            get { return m_SelectedBlock; }
            set 
            {
                // The comparison runs on the caller's thread, but the store and rebuild run on the
                // UI thread through Invoke.
                if (m_SelectedBlock != value)
                {
                    Func newDel = new Func(
                        delegate()
                        {
                            m_SelectedBlock = value;
                            // Passing false means nothing is redrawn when the filter is off,
                            // because the full table does not depend on the selected block.
                            DoViewOnlySelectedBlock(false);
                        }
                    );

                    Invoke(newDel);
                }
            }
        }
        #endregion

        #region == View By ===================================================
        public string ViewBy
        {
            get { return m_ViewBy; }
            set 
            { 
                // Only stored; it takes effect on the next GenerateTable, and UpdateViewByList
                // clears it there if no sortable column has this name.
                m_ViewBy = value;
            }
        }
        #endregion

        #region == Columns =====================================
        
        public List<string> VisibleColumns
        {
            get { return m_DataGrid.VisibleColumns; }
            set { m_DataGrid.VisibleColumns = value; }
        }

        public List<string> InvisibleColumns
        {
            get { return m_DataGrid.InvisibleColumns; }
            set { m_DataGrid.InvisibleColumns = value; }
        }

        #endregion


        #region == ContextMenu ===============================================

        public ContextMenuStrip GlobalMenus
        {
            get { return m_TableContextMenu; }
        }
        #endregion


        /// <summary>
        /// Hides rather than overrides Control.Enabled, so the grey text and the cleared selection
        /// only happen when the call is made through this type; a call through a Control reference
        /// only sets base.Enabled.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set 
            {
                base.Enabled = value;

                m_DataGrid.Enabled = value;

                if (value)
                    m_DataGrid.ForeColor = SystemColors.WindowText;
                else
                {
                    m_DataGrid.ForeColor = SystemColors.GrayText;
                    m_DataGrid.ClearSelection();
                }
            }
        }

        #region == Generate Table ==================================

        public void GenerateTable(List<PropertyBag> list)
        {
            Func newDel = new Func(
                delegate()
                {
                    m_RootBag.ClearChildren();
                    m_RootBag.AddChildren(list);

                    // Must run before the length check below, because it clears m_ViewBy when the
                    // new list has no sortable column of that name.
                    UpdateViewByList();

                    if (m_ViewBy.Length > 0)
                    {
                        DoViewBy(m_ViewBy);
                    }
                    else
                    {
                        // This branch shows the given list as is; the selected-block filter is not
                        // applied on this path.
                        m_ViewHelper.InternalGenerateTable(list);
                    }
                }
            );
            Invoke(newDel);
        }

        // Commits any pending edit of the current cell in the table
        public void ValidateState()
        {
            // The dirty check runs on the caller's thread; only EndEdit is marshalled to the UI
            // thread.
            if (m_DataGrid.IsCurrentCellDirty)
            {
                Func newDel = new Func(
                    delegate()
                    {
                        m_DataGrid.EndEdit();
                    }
                );
                Invoke(newDel);
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #region == Constructor ==============================================
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mxwTableWithPropertyView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_RightToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_Minimize = new System.Windows.Forms.ToolStripButton();
            this.m_PropertiesButton = new System.Windows.Forms.ToolStripButton();
            this.m_Splitter = new System.Windows.Forms.SplitContainer();
            this.m_DataGrid = new mxwDotNetCS.mxwDataGrid();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_PropertyGrid = new mxwDotNetCS.mxwPropertyGrid();
            this.m_ToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_FilterButton = new System.Windows.Forms.ToolStripComboBox();
            this.m_TableContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ViewOnlySelectedBlockMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ViewByItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ExportToMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ExportExcelMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ExportClipboardMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RightToolStrip.SuspendLayout();
            this.m_Splitter.Panel1.SuspendLayout();
            this.m_Splitter.Panel2.SuspendLayout();
            this.m_Splitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).BeginInit();
            this.m_ToolStripContainer.ContentPanel.SuspendLayout();
            this.m_ToolStripContainer.RightToolStripPanel.SuspendLayout();
            this.m_ToolStripContainer.SuspendLayout();
            this.m_TableContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_RightToolStrip
            // 
            this.m_RightToolStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_RightToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.m_RightToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_RightToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Minimize,
            this.m_PropertiesButton});
            this.m_RightToolStrip.Location = new System.Drawing.Point(0, 3);
            this.m_RightToolStrip.Name = "m_RightToolStrip";
            this.m_RightToolStrip.Size = new System.Drawing.Size(24, 103);
            this.m_RightToolStrip.TabIndex = 0;
            this.m_RightToolStrip.Text = "toolStrip1";
            // 
            // m_Minimize
            // 
            this.m_Minimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_Minimize.Font = new System.Drawing.Font("Marlett", 7F);
            this.m_Minimize.Image = ((System.Drawing.Image)(resources.GetObject("m_Minimize.Image")));
            this.m_Minimize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Minimize.Name = "m_Minimize";
            this.m_Minimize.Size = new System.Drawing.Size(22, 19);
            this.m_Minimize.Text = "r";
            this.m_Minimize.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.m_Minimize.ToolTipText = global::mxwDotNetCS.Properties.Resources.IDS_MINIMIZE_TOOLTIP;
            this.m_Minimize.Click += new System.EventHandler(this.m_Minimize_Click);
            // 
            // m_PropertiesButton
            // 
            this.m_PropertiesButton.BackgroundImage = global::mxwDotNetCS.Properties.Resources.VerticalTab;
            this.m_PropertiesButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_PropertiesButton.Image = Resources.IDI_PROPERTIES;
            this.m_PropertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_PropertiesButton.Name = "m_PropertiesButton";
            this.m_PropertiesButton.Size = new System.Drawing.Size(22, 76);
            this.m_PropertiesButton.Text = global::mxwDotNetCS.Properties.Resources.IDS_PROPERTIES;
            this.m_PropertiesButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.m_PropertiesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_PropertiesButton.Click += new System.EventHandler(this.Properties_Click);
            // 
            // m_Splitter
            // 
            this.m_Splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Splitter.Location = new System.Drawing.Point(0, 0);
            this.m_Splitter.Name = "m_Splitter";
            // 
            // m_Splitter.Panel1
            // 
            this.m_Splitter.Panel1.Controls.Add(this.m_DataGrid);
            // 
            // m_Splitter.Panel2
            // 
            this.m_Splitter.Panel2.Controls.Add(this.m_PropertyGrid);
            this.m_Splitter.Panel2MinSize = 0;
            this.m_Splitter.Size = new System.Drawing.Size(660, 356);
            this.m_Splitter.SplitterDistance = 457;
            this.m_Splitter.TabIndex = 1;
            // 
            // m_DataGrid
            // 
            this.m_DataGrid.AllowUserToAddRows = false;
            this.m_DataGrid.AllowUserToDeleteRows = false;
            this.m_DataGrid.AllowUserToResizeColumns = false;
            this.m_DataGrid.AllowUserToResizeRows = false;
            this.m_DataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_DataGrid.CanChangeVisibleColumns = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_DataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_DataGrid.DefaultCellStyle = dataGridViewCellStyle2;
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
            this.m_DataGrid.Size = new System.Drawing.Size(457, 356);
            this.m_DataGrid.TabIndex = 0;
            this.m_DataGrid.ViewBy = "";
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
            // m_PropertyGrid
            // 
            this.m_PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PropertyGrid.HelpVisible = false;
            this.m_PropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_PropertyGrid.Name = "m_PropertyGrid";
            this.m_PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.m_PropertyGrid.Size = new System.Drawing.Size(199, 356);
            this.m_PropertyGrid.TabIndex = 0;
            this.m_PropertyGrid.ToolbarVisible = false;
            // 
            // m_ToolStripContainer
            // 
            // 
            // m_ToolStripContainer.ContentPanel
            // 
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_Splitter);
            this.m_ToolStripContainer.ContentPanel.Size = new System.Drawing.Size(660, 356);
            this.m_ToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStripContainer.Name = "m_ToolStripContainer";
            // 
            // m_ToolStripContainer.RightToolStripPanel
            // 
            this.m_ToolStripContainer.RightToolStripPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_ToolStripContainer.RightToolStripPanel.Controls.Add(this.m_RightToolStrip);
            this.m_ToolStripContainer.Size = new System.Drawing.Size(684, 381);
            this.m_ToolStripContainer.TabIndex = 2;
            this.m_ToolStripContainer.Text = "toolStripContainer1";
            // 
            // m_FilterButton
            // 
            this.m_FilterButton.Name = "m_FilterButton";
            this.m_FilterButton.Size = new System.Drawing.Size(80, 21);
            this.m_FilterButton.Text = "None";
            this.m_FilterButton.TextChanged += new System.EventHandler(this.m_FilterButton_TextChanged);
            // 
            // m_TableContextMenu
            // 
            this.m_TableContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ViewOnlySelectedBlockMenu,
            this.m_ViewByItem,
            this.m_ExportToMenu});
            this.m_TableContextMenu.Name = "m_TableContextMenu";
            this.m_TableContextMenu.Size = new System.Drawing.Size(292, 92);
            // 
            // m_ViewOnlySelectedBlockMenu
            // 
            this.m_ViewOnlySelectedBlockMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_ViewOnlySelectedBlockMenu.Name = "m_ViewOnlySelectedBlockMenu";
            this.m_ViewOnlySelectedBlockMenu.Size = new System.Drawing.Size(291, 22);
            this.m_ViewOnlySelectedBlockMenu.Text = global::mxwDotNetCS.Properties.Resources.IDS_VIEW_ONLY;
            this.m_ViewOnlySelectedBlockMenu.Click += new System.EventHandler(this.m_ViewOnlySelectedBlock_Click);
            // 
            // m_ViewByItem
            // 
            this.m_ViewByItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_ViewByItem.Name = "m_ViewByItem";
            this.m_ViewByItem.Size = new System.Drawing.Size(291, 22);
            this.m_ViewByItem.Text = global::mxwDotNetCS.Properties.Resources.IDS_VIEW_BY;
            // 
            // m_ExportToMenu
            // 
            this.m_ExportToMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ExportExcelMenu,
            this.m_ExportClipboardMenu});
            this.m_ExportToMenu.Name = "m_ExportToMenu";
            this.m_ExportToMenu.Size = new System.Drawing.Size(291, 22);
            this.m_ExportToMenu.Text = global::mxwDotNetCS.Properties.Resources.IDS_EXPORT_TO;
            // 
            // m_ExportExcelMenu
            // 
            this.m_ExportExcelMenu.Name = "m_ExportExcelMenu";
            this.m_ExportExcelMenu.Size = new System.Drawing.Size(163, 22);
            this.m_ExportExcelMenu.Text = global::mxwDotNetCS.Properties.Resources.IDS_EXCEL;
            this.m_ExportExcelMenu.Click += new System.EventHandler(this.m_ExportExcelMenu_Click);
            // 
            // m_ExportClipboardMenu
            // 
            this.m_ExportClipboardMenu.Name = "m_ExportClipboardMenu";
            this.m_ExportClipboardMenu.Size = new System.Drawing.Size(163, 22);
            this.m_ExportClipboardMenu.Text = global::mxwDotNetCS.Properties.Resources.IDS_CLIPBOARD;
            this.m_ExportClipboardMenu.Click += new System.EventHandler(this.m_ExportClipboardMenu_Click);
            // 
            // mxwTableWithPropertyView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_ToolStripContainer);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "mxwTableWithPropertyView";
            this.Size = new System.Drawing.Size(684, 381);
            this.m_RightToolStrip.ResumeLayout(false);
            this.m_RightToolStrip.PerformLayout();
            this.m_Splitter.Panel1.ResumeLayout(false);
            this.m_Splitter.Panel2.ResumeLayout(false);
            this.m_Splitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).EndInit();
            this.m_ToolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_ToolStripContainer.RightToolStripPanel.ResumeLayout(false);
            this.m_ToolStripContainer.RightToolStripPanel.PerformLayout();
            this.m_ToolStripContainer.ResumeLayout(false);
            this.m_ToolStripContainer.PerformLayout();
            this.m_TableContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region == Commands ==================================================

        private void Properties_Click(object sender, EventArgs e)
        {
            m_Splitter.Panel2Collapsed = false;
            // The splitter width just changed, so the last column is stretched to fill the grid's
            // new width.
            m_DataGrid.ExpandLastColumnToEdge();
        }

        private void m_Minimize_Click(object sender, EventArgs e)
        {
            m_Splitter.Panel2Collapsed = true;

            m_DataGrid.ExpandLastColumnToEdge();
        }

        private void m_ViewOnlySelectedBlock_Click(object sender, EventArgs e)
        {
            m_ViewOnlySelectedBlockMenu.Checked = !m_ViewOnlySelectedBlockMenu.Checked;
            this.ViewOnlySelectedBlock = m_ViewOnlySelectedBlockMenu.Checked;
        }


        #endregion

        private void m_FilterButton_TextChanged(object sender, EventArgs e)
        {
            string selectedItem = m_FilterButton.SelectedItem as String;

            // Selecting the "no filter" entry passes an empty string to the grid's filter.
            if (selectedItem == Resources.IDS_NO_FILTER)
                selectedItem = "";

            m_DataGrid.Filter = selectedItem;
        }


        private void m_ViewBy_ItemClicked(object sender, EventArgs e)
        {
            bool itemChecked = false;

            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                // Acts like a radio group: the clicked item toggles, and every other item is
                // unchecked. Items are matched by their text.
                foreach (ToolStripMenuItem otherItem in m_ViewByItem.DropDownItems)
                {
                    if (otherItem.Text == item.Text)
                    {
                        otherItem.Checked = !otherItem.Checked;
                        itemChecked = otherItem.Checked;
                    }
                    else
                    {
                        otherItem.Checked = false;
                    }
                }

                // Example: with A checked, clicking B checks B and groups by B; clicking A again
                // unchecks it, so itemChecked stays false and the flat root children come back.
                if (itemChecked)
                {
                    m_ViewBy = item.Text;
                    DoViewBy(item.Text);
                }
                else
                {
                    m_ViewBy = "";
                    m_ViewHelper.InternalGenerateTable(m_RootBag.Children);
                }
            }
        }

        private void m_Style_StyleChanged(object sender, EventArgs e)
        {
            Func newDel = new Func(
                delegate()
                {
                    CustomizeViewToStyle();
                }
            );

            // Invoke runs the delegate on the UI thread and waits for it; the StyleChanged event
            // may come from any thread.
            Invoke(newDel);
        }

        private delegate void Func();

        private void m_ExportExcelMenu_Click(object sender, EventArgs e)
        {
            // The grid text is put on the clipboard first, because the Paste call further down
            // pastes the clipboard into the sheet.
            DotNetCSHelpers.CopyToClipboard(this, m_DataGrid.GetClipboardString());

            try
            {
                // Get a handle to Excel
                Object oXL = null;
                try
                {
                    // Reuses a running Excel instance if one exists; a COMException here only
                    // means none is running.
                    oXL = Marshal.GetActiveObject("Excel.Application");
                }
                catch (COMException)
                {
                    oXL = null;
                }
                if (oXL == null)
                {
                    // Falls back to starting a new instance. If Excel is not registered the type
                    // is null, CreateInstance throws, and the outer catch shows the error box.
                    Type tSheets = Type.GetTypeFromProgID("Excel.Application");
                    oXL = Activator.CreateInstance(tSheets);
                }
                // All Excel access is late-bound through InvokeMember, so no interop assembly is
                // referenced.
                oXL.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, oXL, new object[] { true });

                // Get/Create the workbook object
                Object oWBs = oXL.GetType().InvokeMember("ActiveWorkbook", BindingFlags.GetProperty, null, oXL, null);
                Object oActiveSheet;

                // With no open workbook a new one is created and its first sheet is used;
                // otherwise a new worksheet is added to the active workbook.
                if (oWBs == null)
                {
                    //Create New Workbook
                    Object oWBks = oXL.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, oXL, null);
                    oWBs = oWBks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oWBks, null);
                    oActiveSheet = oWBs.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, oWBs, null);
                }
                else
                {
                    //Add sheet to active workbook
                    Object oSheets = oWBs.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, oWBs, null);
                    oActiveSheet = oSheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oSheets, null);
                }

                // Then Paste
                oActiveSheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, oActiveSheet, null);

                // Finally, change the sheet name
                object[] crapOut = { Resources.IDS_CHANNEL_VIEW };

                // Try several different sheet names, then give up
                for (int y = 1; y < 20; y++)
                {
                    // Renaming fails when the name is taken. Trace: pass 1 tries the base name and
                    // on failure sets "base 1"; pass 2 tries "base 1"; and so on. Nineteen names
                    // are tried, up to "base 18", and after that the sheet keeps Excel's default
                    // name with no error shown.
                    try
                    {
                        oActiveSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, oActiveSheet, crapOut);
                        break;
                    }
                    catch (Exception )
                    {
                        crapOut[0] = Resources.IDS_CHANNEL_VIEW + " " + y;
                    }
                }

            }
            catch (Exception )
            {
                // Any other failure in the export shows one error box; the grid text stays on the
                // clipboard.
                MessageBox.Show(this, Resources.IDS_COPY_EXCEL_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_ExportClipboardMenu_Click(object sender, EventArgs e)
        {
            DotNetCSHelpers.CopyToClipboard(this, m_DataGrid.GetClipboardString());
        }

        #region == Generate Bag View ==================================

        void DoViewOnlySelectedBlock(bool viewOnlySelectedChanged)
        {
            // Keeps only direct children of the root whose IOwningPtr equals SelectedBlock; deeper
            // descendants are not searched.
            if (ViewOnlySelectedBlock)
            {
                List<PropertyBag> list = new List<PropertyBag>();
                foreach (PropertyBag bag in m_RootBag.Children)
                {
                    if (bag.IOwningPtr == SelectedBlock)
                        list.Add(bag);
                }
                m_ViewHelper.InternalGenerateTable(list);
            }
            else if (viewOnlySelectedChanged)
            {
                m_ViewHelper.InternalGenerateTable(m_RootBag.Children);
            }
        }

        void DoViewBy(string sortCol)
        {
            try
            {
                Hashtable uniqueTable = new Hashtable();

                // Groups every leaf, at any depth, by the text of its sortCol value. A null value
                // becomes the key "", and leaves without that property are left out of the table.
                List<PropertyBag> leaves = m_RootBag.RecurseGetLeaves();
                foreach (PropertyBag bag in leaves)
                {
                    PropertySpec prop = bag.Properties.Find(sortCol);
                    if (prop != null)
                    {
                        string key = "";
                        if (prop.Value != null)
                            key = prop.Value.ToString();

                        if (uniqueTable[key] == null)
                        {
                            uniqueTable[key] = new List<PropertyBag>();
                        }
                        // Example: leaves whose values are 10, 10 and 20 give two keys, "10"
                        // holding two bags and "20" holding one.
                        List<PropertyBag> p = uniqueTable[key] as List<PropertyBag>;
                        p.Add(bag);
                    }
                }

                List<PropertyBag> partitionedList = new List<PropertyBag>();
                // Hashtable key order is unspecified, so the order of the group rows is not
                // guaranteed.
                foreach (string key in uniqueTable.Keys)
                {
                    List<PropertyBag> bags = uniqueTable[key] as List<PropertyBag>;

                    // Each group gets a parent bag whose schema is built from its members with the
                    // "or" create type; the group's key is then written to the parent's root
                    // property, so it labels the row.
                    PropertyBag parentWithSchema = PropertyBag.CreateInternalPropertyBagSchema(bags, PropertyBag.PropertyBagCreateType.or, false);
                    parentWithSchema.Children.AddRange(bags);

                    parentWithSchema.GetRootProperty().Value = key;

                    partitionedList.Add(parentWithSchema);
                }

                m_ViewHelper.InternalGenerateTable(partitionedList);
                // The grid is told which column the rows are grouped by after the rows are built.
                m_DataGrid.ViewBy = sortCol;

            }
            catch
            {
            }
        }

        void CustomizeViewToStyle()
        {
            // Maps each style flag to its control; collapsing Panel2 and hiding the right tool
            // strip remove the property panel and the button that reopens it.
            m_ViewOnlySelectedBlockMenu.Enabled = this.Style.HasFilterByActiveBlock;

            if (Style.HasPropertiesView)
            {
                m_Splitter.Panel2Collapsed = false;
                m_RightToolStrip.Show();
            }
            else
            {
                m_Splitter.Panel2Collapsed = true;
                m_RightToolStrip.Hide();          
            }

            m_DataGrid.MultiSelect = Style.HasMultiSelect;
            m_DataGrid.CanChangeVisibleColumns = Style.CanChangeVisibleColumns;
        }

        void UpdateViewByList()
        {
            bool found = false;

            List<string> uniqueList = new List<string>();
            // Merges the schemas of all descendants with the "or" create type, then keeps each
            // sortable property name once, in schema order.
            List<PropertyBag> bags = m_RootBag.RecurseGetChildren(false);
            PropertyBag bag = PropertyBag.CreateInternalPropertyBagSchema(bags, PropertyBag.PropertyBagCreateType.or, true);
            foreach (PropertySpec prop in bag.Properties)
            {
                if (prop.SortableCol && uniqueList.IndexOf(prop.Name) == -1)
                {
                    uniqueList.Add(prop.Name);
                }
            }

            // The old items are cleared each time, so every rebuild attaches the click handler to
            // new items only.
            m_ViewByItem.DropDownItems.Clear();


            if (uniqueList.Count > 0)
            {
                m_ViewByItem.Enabled = true;

                foreach (String name in uniqueList)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(name);
                    item.Name = name;
                    // The item for the current grouping column starts checked, so the menu agrees
                    // with the table after a rebuild.
                    item.Checked = name == m_ViewBy;
                    item.Click += new EventHandler(this.m_ViewBy_ItemClicked);
                    m_ViewByItem.DropDownItems.Add(item);

                    if (name.CompareTo(m_ViewBy) == 0)
                    {
                        found = true;
                    }
                }
            }
            else
            {
                m_ViewByItem.Enabled = false;
            }

            // A grouping column missing from the new list is dropped, and GenerateTable then shows
            // a flat table.
            if (!found)
            {
                m_ViewBy = "";
            }
        }


        void DebugValidateBagList(List<PropertyBag> list)
        {
            foreach (PropertyBag bag in list)
            {
                foreach (PropertySpec newProp in bag.Properties)
                {
                    PropertySpec existingProp = m_DebugSchema.Properties.Find(newProp.Name);

                    if (existingProp != null)
                    {
                        if ((newProp.DefaultVisible != existingProp.DefaultVisible ||
                           newProp.RequiredCol != existingProp.RequiredCol ||
                           newProp.SortableCol != existingProp.SortableCol ||
                           newProp.Weight != existingProp.Weight) &&
                           m_DebugAsserted == false)
                        {
                            m_DebugAsserted = true;
                        }
                    }
                    else
                        m_DebugSchema.Properties.Add(newProp);
                }

                DebugValidateBagList(bag.Children);
            }

        }

        #endregion

    }
    #endregion
}
