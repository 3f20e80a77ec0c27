/*
 * Shows a tree of TreeGridNode rows inside a DataGridView: a node is a row in Rows only while
 * every ancestor is expanded, and collapsing removes its descendants again. ExpandNode and
 * CollapseNode raise cancellable events, then site or unsite child rows, with SiteNode working out
 * each row's position from the rows already shown. A hidden root node owns the top-level nodes,
 * and GetNodesRecursive walks the whole node tree for export and flattening, whether or not a node
 * is currently a row. A built-in context menu drives expand/collapse all, tab-separated export to
 * the clipboard or Excel, import from an Excel file through late-bound COM automation, and
 * activation of an attached property grid. Focus changes push the Tag objects of the selected
 * rows, with the Observer, to that property grid.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Data;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Reflection;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using NationalInstruments.SignalExpress.Shared;

	[System.ComponentModel.ComplexBindingProperties(), Designer(typeof(System.Windows.Forms.Design.ControlDesigner)), Docking(System.Windows.Forms.DockingBehavior.Ask)]
	public class TreeGridView : System.Windows.Forms.DataGridView
	{
		/// <summary>
		/// Handed, along with the selected rows' Tag objects, to PropertyGrid.SetSelectedObjects in
		/// Reselect; set through Observer.
		/// </summary>
		private DotNetObserver m_Observer;

        public event EventHandler BeforeImport;
        public event EventHandler AfterImport;

        public event EventHandler BeforeExport;
		public event EventHandler AfterExport;

		/// <summary>
		/// Never added to Rows. GetNodesRecursive leaves it out, CollapseNode refuses it, and
		/// UnSiteNode walks it without removing it; its Nodes are the top-level nodes.
		/// </summary>
		private TreeGridNode _root;
		internal ImageList _imageList = null;

		/// <summary>
		/// True only while ExpandNode or CollapseNode is siting or unsiting children and raising
		/// its Expanded/Collapsed event; LockVerticalScrollBarUpdate does nothing while it is set.
		/// </summary>
		private bool _inExpandCollapse = false;

		/// <summary>
		/// While true, OnMouseMove withholds mouse moves from the base grid; OnMouseUp clears it.
		/// </summary>
		internal bool _inExpandCollapseMouseCapture = false;
      
		/// <summary>
		/// Invisible, disabled holder created in OnHandleCreated; LockVerticalScrollBarUpdate hides
		/// the vertical scroll bar by reparenting it here and restores it by reparenting it back to
		/// the grid.
		/// </summary>
		private Control m_HideVerticalScrollBarControl;

		public TreeGridView()
		{
			// InitializeContextMenu is virtual and runs here, so a derived override executes
			// before the derived constructor's body.
			InitializeContextMenu();

			this.DoubleBuffered = true;

			// Users can't add, delete, reorder or resize rows or columns; rows come only from
			// siting nodes.
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = false;
			AllowUserToResizeColumns = false;
			AllowUserToResizeRows = false;
			RowHeadersVisible = false;
			ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			// Entering a cell starts editing at once; ValidateState and OnCellContentClick commit
			// such edits.
			EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			BackgroundColor = System.Drawing.SystemColors.Window;
			AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
			
			System.Windows.Forms.DataGridViewCellStyle lColumnsHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			lColumnsHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;			
			lColumnsHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
			lColumnsHeaderCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			lColumnsHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			lColumnsHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			lColumnsHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			lColumnsHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			ColumnHeadersDefaultCellStyle = lColumnsHeaderCellStyle;

			System.Windows.Forms.DataGridViewCellStyle lDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			lDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			lDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
			lDefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			lDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			lDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			lDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			lDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			DefaultCellStyle = lDefaultCellStyle;

			// New rows cloned from the template are TreeGridNode instances, which GetNodeForRow
			// and OnRowsAdded cast to.
			RowTemplate = new TreeGridNode();
			
			// The root gets this grid and starts expanded, so ExpandNode skips it unless
			// VirtualNodes is set or UnSiteAll has cleared its flag.
			_root = new TreeGridNode(this);
			_root.IsRoot = true;
			_root.IsExpanded = true;

			m_FlattenTable = false;

			Rows.CollectionChanged += delegate(object sender, CollectionChangeEventArgs e) { };
		}

		///<summary>Gets or sets the DataTable DataSource property</summary>
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		new public object DataSource
		{
			// Rows come only from nodes, so reading gives null and setting throws.
			get { return null; }
			set { throw new System.NotSupportedException("The TreeGridView does not support databinding"); }
		}

		///<summary>Gets the root node of the tree.</summary>
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public TreeGridNode Root
		{
			get { return _root; }
		}

		///<summary>Gets or sets the DataTable DataMember property.</summary>
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		new public object DataMember
		{
			get { return null; }
			set { throw new System.NotSupportedException("The TreeGridView does not support databinding"); }
		}

		/// <summary>
		/// Hidden from the designer so rows aren't serialized; the node tree is persisted through
		/// Nodes instead.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		new public DataGridViewRowCollection Rows
		{
			get { return base.Rows; }
		}

		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		new public bool VirtualMode
		{
			get { return false; }
			set { throw new System.NotSupportedException("The TreeGridView does not support virtual mode"); }
		}

		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		new public DataGridViewRow RowTemplate
		{
			get
			{
				return base.RowTemplate;
			}
			set
			{
				base.RowTemplate = value;
			}
		}
      
		/// <summary>
		/// Commits a pending edit of the current cell; does nothing when the cell isn't dirty.
		/// </summary>
		public void ValidateState()
		{
			if (IsCurrentCellDirty)
			{
				EndEdit();
			}
		}

		/// <summary>
		/// Expanding adds deeper rows whose tree cell may be wider, so column 0 is re-fitted
		/// afterwards.
		/// </summary>
		public virtual void ExpandAll()
		{
			ExpandNodeRecursive(Root);
			AutoResizeColumn(0);
		}

		public virtual void CollapseAll()
		{
			CollapseNodeRecursive(Root);
			AutoResizeColumn(0);
		}

		/// <summary>
		/// Hides the base method. An index at or past Columns.Count is ignored. The column is
		/// fitted to content plus 6 pixels; a combo box column is then widened to its widest item
		/// text plus 15, never narrowed. Example: items measuring 40.7 and 72.3 pixels give 72
		/// (truncated), then 87; a column 80 wide becomes 87, one 95 wide stays 95.
		/// </summary>
		public void AutoResizeColumn(int columnIndex)
		{
			if (Columns.Count > columnIndex)
			{
				base.AutoResizeColumn(columnIndex);
				Columns[columnIndex].Width += 6; // this is need to give the space needed for the drop-down button

				// For the DataGridViewCombobox column, we need to take care of the resizing
				// Currently, we are auto adjusting the combobox column to be same as the 
				// length of the longest item in the combo list. This can change later on.
				// The reasone for this change is because we cannot display the drop down
				// list of more than 5 items cut-off.
				if (this.Columns[columnIndex] is DataGridViewComboBoxColumn)
				{
					// Starts at -1 so that an empty Items list leaves it non-positive and the
					// width untouched.
					int maxItemStringWidth = -1;
					DataGridViewComboBoxColumn column = this.Columns[columnIndex] as DataGridViewComboBoxColumn;
					using (Graphics strw = CreateGraphics())
					{
						// Items are enumerated as strings, and each is measured with the default
						// cell font.
						foreach (string item in column.Items)
						{
							float itemStringWidth = strw.MeasureString(item, this.DefaultCellStyle.Font).Width;
							if (itemStringWidth > maxItemStringWidth)
							{
								maxItemStringWidth = (int)itemStringWidth;
							}
						}
					}
					if (maxItemStringWidth > 0)
					{
						// add 15 pixels to adjust the size of the rectangle
						maxItemStringWidth = maxItemStringWidth + 15;
						if (maxItemStringWidth > column.Width)
						{
							column.Width = maxItemStringWidth;
						}
					}
				}
			}
		}

		/// <summary>
		/// Backing field for FlattenTable; the constructor sets it to false.
		/// </summary>
		private bool m_FlattenTable = false;


		/// <summary>
		/// Raises BeforeExport, hands the text with its header line to Helpers.CopyToExcel under a
		/// resource title, then raises AfterExport; if the copy throws, AfterExport isn't raised.
		/// </summary>
		public void ExportToExcel()
		{
			Helpers.SendEvent(BeforeExport, this);
			Helpers.CopyToExcel(this, GetClipboardString(true), NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CHANNEL_VIEW);
			Helpers.SendEvent(AfterExport, this);
		}

		public void ImportFromExcel()
		{
			// Cancelling the dialog returns before BeforeImport is raised and before Excel is
			// started.
			OpenFileDialog lDialog = new OpenFileDialog();
			lDialog.Filter = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_IMPORT_EXCEL_FILE_FILTER;
			DialogResult lResult = lDialog.ShowDialog(Form.ActiveForm);
			if (lResult == DialogResult.Cancel)
			{
				return;
			}

			Helpers.SendEvent(BeforeImport, this);
			// Passed as the culture to every late-bound InvokeMember call below.
			System.Globalization.CultureInfo lCultureInfo = new System.Globalization.CultureInfo("en");
			object[,] lValues = null;
			object oXL = null;
			object oBooks = null;
			object oBook = null;
			object oSheet = null;
			object oRng = null;
			try
			{
				// Late-bound through the ProgID. If it isn't registered, GetTypeFromProgID yields
				// null, CreateInstance throws, and the catch below shows the error box.
				oXL = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                object[] args = new object[] { lDialog.FileName };

				oBooks = oXL.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, oXL, null, lCultureInfo);
				oBook = oBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, oBooks, args, lCultureInfo);

				oSheet = oBook.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, oBook, null, lCultureInfo);
				oRng = oSheet.GetType().InvokeMember("UsedRange", BindingFlags.GetProperty, null, oSheet, null, lCultureInfo);

				// The cast throws unless Value2 is a two-dimensional array, which also lands in
				// the catch.
				lValues = (object[,])oRng.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, oRng, null, lCultureInfo);
			}
			catch (Exception)
			{
				// BeforeImport has already been raised here. The finally block still releases the
				// COM objects and quits Excel before the method returns.
				MessageBox.Show(this, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_EXCEL_ERROR, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				// Release the com objects
				if (oBook != null)
				{
					// Workbook, collection, sheet and range are released first; Quit is sent and
					// the application released last, and only if it was created.
					Marshal.ReleaseComObject(oBook);
				}
				if (oBooks != null)
				{
					Marshal.ReleaseComObject(oBooks);
				}
				if (oSheet != null)
				{
					Marshal.ReleaseComObject(oSheet);
				}
				if (oRng != null)
				{
					Marshal.ReleaseComObject(oRng);
				}
				if (oXL != null)
				{
					oXL.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, oXL, null, lCultureInfo);
					Marshal.ReleaseComObject(oXL);
				}
			}

			try
			{
				// Processes queued window messages before the values are applied, so user input
				// may also be handled here.
				System.Windows.Forms.Application.DoEvents();
				// ImportExcelValues is the virtual hook that applies the cell array; any exception
				// from it shows the same error box as a failed read.
				ImportExcelValues(lValues);
			}
			catch (Exception)
			{
				MessageBox.Show(this, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_EXCEL_ERROR, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
    
		/// <summary>
		/// Builds tab-separated text. With forExcel, a two-cell header line comes first; then a
		/// line of column headers, each followed by a tab, so "Name","Value" gives
		/// "Name\tValue\t\r\n". Then each node's own text in depth-first order, including nodes
		/// hidden under collapsed parents.
		/// </summary>
		public string GetClipboardString(bool forExcel)
		{
			string lData = "";
			if (forExcel)
			{
				lData += NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXPORT_EXCEL_HEADER;
				lData += "\t";
				lData += NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXPORT_EXCEL_HEADER_INFO;
				lData += "\r\n";
			}

			foreach (DataGridViewColumn col in Columns)
			{
				lData += col.HeaderText + "\t";
			}
			lData += "\r\n";

			foreach (TreeGridNode node in GetNodesRecursive(Root))
			{
				lData += node.GetClipboardString();
			}

			return lData;
		}

		/// <summary>
		/// Preorder: a node comes before its descendants. The root is left out, so a root with no
		/// children yields an empty list. Walks Nodes, not Rows, so expansion state doesn't matter.
		/// </summary>
		internal List<TreeGridNode> GetNodesRecursive(TreeGridNode n)
		{
			List<TreeGridNode> nodeList = new List<TreeGridNode>();
			if (n != Root)
			{
				nodeList.Add(n);
			}
			foreach (TreeGridNode node in n.Nodes)
			{
				nodeList.AddRange(GetNodesRecursive(node));
			}		

			return nodeList;
		}

		[Description("Returns the TreeGridNode for the given DataGridViewRow")]
		public TreeGridNode GetNodeForRow(DataGridViewRow row)
		{
			// Gives null for a row that isn't a TreeGridNode.
			return row as TreeGridNode;
		}

		[Description("Returns the TreeGridNode for the given DataGridViewRow")]
		public TreeGridNode GetNodeForRow(int index)
		{
			// Rows[index] throws for an index outside the rows.
			return GetNodeForRow(Rows[index]);
		}

		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			base.OnRowsAdded(e);

			// Visits the added range from last to first: RowIndex 4 with RowCount 3 visits rows 6,
			// 5, 4, calling Sited on each that is a TreeGridNode.
			for (int index = e.RowCount-1; index >= 0; index--)
			{
				TreeGridNode node = Rows[e.RowIndex + index] as TreeGridNode;
				if (node != null)
				{
					node.Sited();
				}
			}
		}

		protected internal void UnSiteAll()
		{
			UnSiteNode(_root);
		}

		/// <summary>
		/// Children first, then the node's expanded flag is cleared, its row removed if present,
		/// and UnSited called. A node that is neither sited nor root is skipped with its whole
		/// subtree. Since each unsited node is marked collapsed, collapsing A and expanding it
		/// again shows A's children collapsed.
		/// </summary>
		protected internal virtual void UnSiteNode(TreeGridNode node)
		{
			// The root passes this test and its flag is cleared too, so after UnSiteAll the root
			// counts as collapsed.
			if (node.IsSited || node.IsRoot)
			{
				foreach (TreeGridNode child in node.Nodes)
				{
					UnSiteNode(child);
				}
				node.IsExpanded = false;
				if (!node.IsRoot)
				{
					if (Rows.Contains(node))
					{
						Rows.Remove(node);
					}
					node.UnSited();
				}
			}
		}

		/// <summary>
		/// Post-order, so each deeper level raises its own Collapsing/Collapsed events before its
		/// parent does; already collapsed nodes and the root are no-ops in CollapseNode.
		/// </summary>
		protected internal virtual void CollapseNodeRecursive(TreeGridNode node)
		{
			foreach (TreeGridNode child in node.Nodes)
			{
				CollapseNodeRecursive(child);
			}
			CollapseNode(node);
		}

		/// <summary>
		/// Returns false when the node is already collapsed, is the root, or a NodeCollapsing
		/// handler cancels; otherwise it unsites the children and returns true. Cell 0 is
		/// invalidated so the node's own row is redrawn.
		/// </summary>
		protected internal virtual bool CollapseNode(TreeGridNode node)
		{
			if (node.IsExpanded && node != Root)
			{
				CollapsingEventArgs collapsing = new CollapsingEventArgs(node);
				OnNodeCollapsing(collapsing);
				if (!collapsing.Cancel)
				{
					SuspendLayout();

					_inExpandCollapse = true;
					node.IsExpanded = false;

					foreach (TreeGridNode child in node.Nodes)
					{
						UnSiteNode(child);
					}
					CollapsedEventArgs collapsed = new CollapsedEventArgs(node);
					OnNodeCollapsed(collapsed);
					_inExpandCollapse = false;

					ResumeLayout(true);
					InvalidateCell(node.Cells[0]);
				}
				return !collapsing.Cancel;
			}
			return false;
		}

		/// <summary>
		/// Picks the row index for a node from its previous sibling, or from its parent when it is
		/// the first child under a non-root parent; a first top-level node goes to row 0. From that
		/// anchor it steps down past rows at the node's level or deeper, i.e. the sibling and its
		/// shown descendants. Example: rows A (level L, row 0), A1 (L+1, row 1), A1a (L+2, row 2),
		/// B (L, row 3); siting A2 anchors at A1, steps to A1a, then stops at B, giving index 3.
		/// </summary>
		protected internal virtual void SiteNode(TreeGridNode node)
		{
			int index = -1;
			// Set before the insert, so Sited, reached from OnRowsAdded during the insert, sees
			// this grid.
			node._grid = this;
			TreeGridNode tempRow;

			if ((node.Parent != null) && (!node.Parent.IsRoot))
			{
				if (node.Index > 0)
				{
					tempRow = node.Parent.Nodes[node.Index - 1];
				}
				else
				{
					tempRow = node.Parent;
				}
			}
			else if (node.Index > 0)
			{
				tempRow = node.Parent.Nodes[node.Index - 1];
			}
			else
			{
				tempRow = null;
			}

			if (tempRow != null)
			{
				while (tempRow.Level >= node.Level)
				{
					// Stops at the last row; that row is still at the node's level or deeper, so
					// the final branch inserts after it.
					if (tempRow.RowIndex >= Rows.Count - 1)
						break;
					tempRow = Rows[tempRow.RowIndex + 1] as TreeGridNode;
				}
				// With the parent as anchor the loop doesn't move, since the parent is shallower,
				// and the node goes right under it.
				if (tempRow == node.Parent)
				{
					index = tempRow.RowIndex + 1;
				}
				else if (tempRow.Level < node.Level)
				{
					index = tempRow.RowIndex;
				}
				else
				{
					index = tempRow.RowIndex + 1;
				}
			}
			else
			{
				index = 0;
			}
			SiteNode(node, index);
		}

		/// <summary>
		/// Inserts the whole collection at index, then sites each expanded node's children right
		/// under it. RowIndex is read after the earlier insertions, so it already reflects rows
		/// added for previous siblings.
		/// </summary>
		protected internal virtual void SiteNodes(TreeGridNodeCollection nodes, int index)
		{
			if (index < Rows.Count)
			{
				Rows.InsertRange(index, (DataGridViewRow[])nodes.ToArray());
			}
			else
			{
				Rows.AddRange((DataGridViewRow[])nodes.ToArray());
			}

			foreach (TreeGridNode node in nodes)
			{
				if (node.IsExpanded)
				{
					SiteNodes(node.Nodes, node.RowIndex + 1);
				}
			}
		}

		protected internal virtual void SiteNode(TreeGridNode node, int index)
		{
			// An index at or past the end appends instead of inserting.
			if (index < Rows.Count)
			{
				Rows.Insert(index, node);
			}
			else
			{
				Rows.Add(node);
			}
		}


		/// <summary>
		/// Preorder: a node's children must be rows before their own children are placed, since
		/// SiteNode positions rows relative to sited rows. DoEvents keeps the window responsive
		/// between nodes and lets other messages be handled in between.
		/// </summary>
		protected internal virtual void ExpandNodeRecursive(TreeGridNode node)
		{
			ExpandNode(node);
			Application.DoEvents();
			foreach (TreeGridNode child in node.Nodes)
			{
				ExpandNodeRecursive(child);
			}
		}

		protected internal virtual bool ExpandNode(TreeGridNode node)
		{
			// An already expanded node is skipped unless VirtualNodes is set, in which case
			// NodeExpanding is raised again so a handler can supply nodes.
			if (node.IsExpanded == false || _virtualNodes == true)
			{
				ExpandingEventArgs expanding = new ExpandingEventArgs(node);
				OnNodeExpanding(expanding);
				if (!expanding.Cancel)
				{
					SuspendLayout();

					_inExpandCollapse = true;

					// The flag is set before siting, and the children are read after
					// NodeExpanding, so nodes a handler added are sited in this same expansion.
					node.IsExpanded = true;
					foreach (TreeGridNode child in node.Nodes)
					{
						SiteNode(child);
					}

					ExpandedEventArgs expanded = new ExpandedEventArgs(node);
					OnNodeExpanded(expanded);
					_inExpandCollapse = false;

					ResumeLayout(true);
					// Returns true unless a handler cancelled; false also when the node was
					// skipped.
					InvalidateCell(node.Cells[0]);
				}
				return !expanding.Cancel;
			}
			return false;
		}

		/// <summary>
		/// One entry per selected row, in SelectedRows order, holding that row's Tag (null where
		/// none is set); Reselect hands this array to the property grid.
		/// </summary>
		public virtual object[] SelectedObjects
		{
			get
			{
				object[] selectedObjects = new object[this.SelectedRows.Count];

				int i = 0;

				foreach (DataGridViewRow selectedRow in this.SelectedRows)
				{
					selectedObjects[i++] = selectedRow.Tag;
				}

				return selectedObjects;
			}
		}

		#region Overrides

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Right and Left on a tree cell expand or collapse its node and consume the key; on
			// other cells, and for other keys, the base grid handles them.
			TreeGridCell cell = CurrentCell as TreeGridCell;
			if (e.KeyCode == Keys.Right)
			{
				if (cell != null)
				{
					cell.OwningNode.Expand();
					e.Handled = true;
					return;
				}
			}
			else if (e.KeyCode == Keys.Left)
			{
				if (cell != null)
				{
					cell.OwningNode.Collapse();
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);
			// A click on a check box is committed at once, also where the platform only marks the
			// cell as being edited.
			if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
			{
				EndEdit();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Let's stop propagating mouse move events to stop problems with editing cells.
			_inExpandCollapseMouseCapture = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
            // Let's stop the mouse move event from being sent to the base if we are busy
			// expanding or collapsing.
			if (!_inExpandCollapseMouseCapture)
			{
				base.OnMouseMove(e);
			}		
		}

		#endregion

		#region NodeExpanding

		public event ExpandingEventHandler NodeExpanding;

		/// <summary>
		/// Raised before anything changes; setting Cancel stops the expansion and makes ExpandNode
		/// return false.
		/// </summary>
		protected virtual void OnNodeExpanding(ExpandingEventArgs e)
		{
			if (NodeExpanding != null)
			{
				NodeExpanding(this, e);
			}
		}

		#endregion

		#region NodeExpanded
          
		public event ExpandedEventHandler NodeExpanded;
      
		/// <summary>
		/// Raised after the children are rows but before layout resumes and _inExpandCollapse is
		/// cleared.
		/// </summary>
		protected virtual void OnNodeExpanded(ExpandedEventArgs e)
		{
			if (NodeExpanded != null)
			{
				NodeExpanded(this, e);
			}
		}

		#endregion

		#region NodeCollapsing

		public event CollapsingEventHandler NodeCollapsing;

		/// <summary>
		/// Raised before anything changes; setting Cancel leaves the node expanded and makes
		/// CollapseNode return false.
		/// </summary>
		protected virtual void OnNodeCollapsing(CollapsingEventArgs e)
		{
			if (NodeCollapsing != null)
			{
				NodeCollapsing(this, e);
			}
		}

		#endregion

		#region NodeCollapsed
      
		public event CollapsedEventHandler NodeCollapsed;
      
		protected virtual void OnNodeCollapsed(CollapsedEventArgs e)
		{
			if (NodeCollapsed != null)
			{
				NodeCollapsed(this, e);
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		protected virtual void OnAfterImport()
		{
			// Raises AfterImport with empty arguments when a handler is attached.
			if (AfterImport != null)
			{
				AfterImport(this, EventArgs.Empty);
			}
		}

		protected virtual void ImportExcelValues(object[,] values)
		{
			throw new Exception("The method or operation is not implemented.");
		}      

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);

			// Created each time the handle is created; LockVerticalScrollBarUpdate moves the
			// scroll bar into it.
			m_HideVerticalScrollBarControl = new Control();
			m_HideVerticalScrollBarControl.Visible = false;
			m_HideVerticalScrollBarControl.Enabled = false;
			m_HideVerticalScrollBarControl.TabStop = false;
			this.Controls.Add( m_HideVerticalScrollBarControl );
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
			// Pushes the current selection to the property grid without refreshing the editing
			// control.
			Reselect(false);
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);
		}

		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			base.OnRowEnter(e);
			// Entering a row in CellSelect mode, or entering an unselected row in FullRowSelect
			// mode, switches to FullRowSelect and selects that whole row.
			if (SelectionMode == System.Windows.Forms.DataGridViewSelectionMode.CellSelect ||
				(SelectionMode == DataGridViewSelectionMode.FullRowSelect && !Rows[e.RowIndex].Selected))
			{
				SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
				Rows[e.RowIndex].Selected = true;
			}
		}

		protected void LockVerticalScrollBarUpdate(bool lockUpdate)
		{
			// Ignored while a node is expanding or collapsing; callers pass true to hide the
			// scroll bar and false to put it back.
			if (!_inExpandCollapse)
			{
				if (lockUpdate)
				{
					this.VerticalScrollBar.Parent = m_HideVerticalScrollBarControl;
				}
				else
				{
					this.VerticalScrollBar.Parent = this;
				}
			}
		}

		///<summary>Resets the selection. Use sparingly as it causes list refreshes.</summary>
		protected virtual void Reselect(bool refreshEdit)
		{
			// A check box is edited without an editing control, and some platforms fail to
			// refresh such a cell.
			if (refreshEdit && EditingControl != null)
			{
				RefreshEdit();
			}
			// Without an attached property grid nothing is pushed; otherwise it gets the Observer,
			// the selected Tags, the inverse of Enabled and this grid.
			if (PropertyGrid != null)
			{
				PropertyGrid.SetSelectedObjects(Observer, SelectedObjects, !Enabled, this);
			}
		}

		[Category("Data"), 
		Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor)), 
		Description("The collection of root nodes in the treelist."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TreeGridNodeCollection Nodes
		{
			// The root's children, i.e. the top-level nodes; the designer serializes their
			// content.
			get { return _root.Nodes; }
		}		

		///<summary>Gets the currently selected node</summary>
		public TreeGridNode CurrentRow
		{ 
			get 
			{ 
				// Hides the base property; null when there is no current row or it isn't a
				// TreeGridNode.
				return base.CurrentRow as TreeGridNode; 
			} 
		}

		private bool _virtualNodes = false;
		[DefaultValue(false), Description("Causes nodes to always show as expandable. Use the NodeExpanding event to add nodes.")]
		public bool VirtualNodes
		{
			get { return _virtualNodes; }
			set { _virtualNodes = value; }
		}

		/// <summary>Returns the currently selected node.</summary>
		public TreeGridNode CurrentNode
		{
			get
			{
				return this.CurrentRow;
			}
		}

		private bool _showLines = true;
		[DefaultValue(true)]
		public bool ShowLines
		{
			get
			{
				return _showLines;
			}
			set
			{
				// Repaints only on an actual change.
				if (value != _showLines)
				{
					_showLines = value;
					Invalidate();
				}
			}

		}

		/// <summary>Gets or sets the ImageList property.</summary>
		public ImageList ImageList 
		{
			get { return _imageList; }
			set { _imageList = value; }
		}

		/// <summary>
		/// Hides the base property. Reading gives the number of top-level nodes, not rows. Setting
		/// appends that many new nodes rather than resizing, so setting 3 with 2 nodes present
		/// leaves 5; zero or a negative value adds none.
		/// </summary>
		public int RowCount
		{
			get { return Nodes.Count; }
			set
			{
				for (int i = 0; i < value; i++)
				{
					Nodes.Add(new TreeGridNode());
				}
			}
		}

		public bool FlattenTable
		{
			get { return m_FlattenTable; }
			set
			{
				// On a change, tree lines are turned off while flattened and the flag is pushed to
				// every node in the tree, shown or not.
				if (value != m_FlattenTable)
				{
					m_FlattenTable = value;
					ShowLines = !value;

					foreach (TreeGridNode node in GetNodesRecursive(Root))
					{
						node.Flattened = value;
					}
				}
			}
		}

		public DotNetObserver Observer
		{
			get
			{
				return m_Observer;
			}

			set
			{
				m_Observer = value;
			}
		}

		/// <summary>
		/// Optional; Reselect and the Properties menu item do nothing while it is null.
		/// </summary>
		public mxwPropertyGrid PropertyGrid { get; set; }

		private ToolStripMenuItem m_ExpandAllMenu;
		private ToolStripMenuItem m_CollapseAllMenu;
		private ToolStripMenuItem m_ExportToMenu;
		private ToolStripMenuItem m_ExportClipboardMenu;
		private ToolStripMenuItem m_ExportExcelMenu;
		private ToolStripMenuItem m_ImportFromMenu;
		private ToolStripMenuItem m_ImportFromExcelMenu;
		private ToolStripMenuItem m_PropertiesMenu;

		/// <summary>
		/// Replaces ContextMenuStrip with a new menu: expand all and collapse all, export and
		/// import submenus, and Properties. Layout is suspended while items are added.
		/// </summary>
		protected virtual void InitializeContextMenu()
		{
			ContextMenuStrip = new ContextMenuStrip();

			m_ExpandAllMenu = new ToolStripMenuItem();
			m_CollapseAllMenu = new ToolStripMenuItem();
			m_ExportToMenu = new ToolStripMenuItem();
			m_ImportFromMenu = new ToolStripMenuItem();
			m_ImportFromExcelMenu = new ToolStripMenuItem();
			m_ExportExcelMenu = new ToolStripMenuItem();
			m_ExportClipboardMenu = new ToolStripMenuItem();
			m_PropertiesMenu = new ToolStripMenuItem();

			ContextMenuStrip.SuspendLayout();

			ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				m_ExpandAllMenu,
				m_CollapseAllMenu,
				new ToolStripSeparator(),
				m_ExportToMenu,
				m_ImportFromMenu,
				new ToolStripSeparator(),
				m_PropertiesMenu});
			ContextMenuStrip.Name = "m_TableContextMenu";
			ContextMenuStrip.Size = new System.Drawing.Size(292, 70);

			m_ExpandAllMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXPAND_ALL;
			m_ExpandAllMenu.Click += new EventHandler(m_ExpandAllMenu_Click);

			m_CollapseAllMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COLLAPSE_ALL;
			m_CollapseAllMenu.Click += new EventHandler(m_CollapseAllMenu_Click);


			m_ExportToMenu.DropDownItems.AddRange(new ToolStripItem[] {
				m_ExportExcelMenu,
				m_ExportClipboardMenu});
			m_ExportToMenu.Name = "m_ExportToMenu";
			m_ExportToMenu.Size = new System.Drawing.Size(291, 22);
			m_ExportToMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXPORT_TO;

			m_ExportExcelMenu.Name = "m_ExportExcelMenu";
			m_ExportExcelMenu.Size = new System.Drawing.Size(163, 22);
			m_ExportExcelMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXCEL;
			m_ExportExcelMenu.Click += new EventHandler(m_ExportExcelMenu_Click);

			m_ImportFromMenu.DropDownItems.AddRange(new ToolStripItem[] { m_ImportFromExcelMenu });
			m_ImportFromMenu.Name = "m_ImportFromMenu";
			m_ImportFromMenu.Size = new System.Drawing.Size(291, 22);
			m_ImportFromMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_IMPORT_FROM;

			m_ImportFromExcelMenu.Name = "m_ImportFromExcelMenu";
			m_ImportFromExcelMenu.Size = new System.Drawing.Size(163, 22);
			m_ImportFromExcelMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXCEL;
			m_ImportFromExcelMenu.Click += new EventHandler(m_ImportFromExcelMenu_Click);

			m_ExportClipboardMenu.Name = "m_ExportClipboardMenu";
			m_ExportClipboardMenu.Size = new System.Drawing.Size(163, 22);
			m_ExportClipboardMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CLIPBOARD;
			m_ExportClipboardMenu.Click += new EventHandler(m_ExportClipboardMenu_Click);

			m_PropertiesMenu.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PROPERTIES;
			m_PropertiesMenu.Click += new EventHandler(OnPropertiesClicked);

			ContextMenuStrip.ResumeLayout(false);

			System.Drawing.Icon lIcon = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_CLIPBOARD;
			m_ExportClipboardMenu.Image = lIcon.ToBitmap();
			lIcon = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_EXCEL;
			m_ExportExcelMenu.Image = lIcon.ToBitmap();
			// The Excel icon is converted twice, so each menu item gets its own bitmap.
			m_ImportFromExcelMenu.Image = lIcon.ToBitmap();
		}

		void m_CollapseAllMenu_Click(object sender, EventArgs e)
		{
			CollapseAll();
		}

		void m_ExpandAllMenu_Click(object sender, EventArgs e)
		{
			ExpandAll();
		}

		void m_ImportFromExcelMenu_Click(object sender, EventArgs e)
		{
			ImportFromExcel();
		}

		void m_ExportExcelMenu_Click(object sender, EventArgs e)
		{
			ExportToExcel();
		}

		void m_ExportClipboardMenu_Click(object sender, EventArgs e)
		{
			// Clipboard text omits the two header cells and raises no export events.
			Helpers.CopyToClipboard(this, GetClipboardString(false));
		}

		private void OnPropertiesClicked(object sender, EventArgs e)
		{
			// Only brings the grid forward; the selection is pushed to it by Reselect.
			if (PropertyGrid != null)
			{ 
				PropertyGrid.Activate();
			}
		}

	}
}
