using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
	/// <summary>
	/// For a panel that has a table at the top and a property grid at the bottom
	/// Includes common code to use a datagrid and property grid together
	/// </summary>
	internal class TableWithPropertyViewHelper
	{
		private mxwPropertyGrid m_PropertyGrid;
		private mxwDataGrid m_DataGrid;
		private Control m_Owner;

		private DotNetObserver m_Observer;

		/// <summary>
		/// Observer has to be assigned before any bag raises SetValue, because Bag_SetValue uses
		/// the field directly.
		/// </summary>
		public TableWithPropertyViewHelper(mxwDataGrid grid, mxwPropertyGrid properties, Control owner)
		{
			this.m_DataGrid = grid;
			this.m_PropertyGrid = properties;
			this.m_Owner = owner;

			this.m_DataGrid.SelectionChanged += new EventHandler(m_DataGrid_SelectionChanged);
			this.m_DataGrid.CellValueChanged += new DataGridViewCellEventHandler(m_DataGrid_CellValueChanged);

		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public DotNetObserver Observer
		{
			// Throws until an observer is assigned; the setter also hands the same observer to
			// both grids.
			get
			{
				if (m_Observer == null)
					throw new Exception("Null observer");
				
				return m_Observer;
			}
			set
			{
				m_Observer = value;
				m_PropertyGrid.Observer = m_Observer;
				m_DataGrid.Observer = m_Observer;
			}
		}

        /// <summary>
        /// Rebuilds the table from the given property bags and refreshes the property grid
        /// </summary>
        public void InternalGenerateTable(List<PropertyBag> list)
        {

            Stopwatch c = Stopwatch.StartNew();

            // Sorts the caller's list in place, so top-level rows follow PropertyBag's own
            // ordering.
            list.Sort();

            m_Owner.SuspendLayout();
            // Between BeginAdd and EndAdd the selection and cell handlers return early, so filling
            // the grid does not reload the property grid row by row.
            m_DataGrid.BeginAdd();
            m_DataGrid.Rows.Clear();
            m_DataGrid.Nodes.Clear();
            m_DataGrid.Columns.Clear();

            foreach (PropertyBag b in list)
            {
                RecurseAddBag(b, null);
            }

            m_DataGrid.EndAdd();

            // Loaded once after EndAdd, since the handlers skipped every change during the
            // rebuild; null when nothing is selected.
            m_PropertyGrid.SelectedObjects = m_DataGrid.GetSelectedTables() != null ? m_DataGrid.GetSelectedTables().ToArray() : null;

            m_Owner.ResumeLayout(true);
        }


		/// <summary>
		/// Adds the bag's row under parent, then its children beneath it, and returns the new node.
		/// </summary>
		private TreeGridNode RecurseAddBag(PropertyBag bag, TreeGridNode parent)
		{
			if (bag.Children.Count > 0)
			{
				// Discover all property specs on the children that might not be there
				// on the original bag
				List<PropertyBag> children = bag.RecurseGetChildren(false);

				// 'or' means the "or" of all group children properties
				// the properties don't have a unique address, 
				// but the list of properties in the bag is "new"
				PropertyBag addme = PropertyBag.CreateInternalPropertyBagSchema(children, PropertyBag.PropertyBagCreateType.or, false);
				foreach (PropertySpec spec in addme.Properties)
				{
					// Only specs missing by name are added, so properties the bag already owns
					// keep their values; added ones are flagged FakeProperty.
					if (bag.Properties.Find(spec.Name) == null)
					{
						spec.FakeProperty = true;
						bag.Properties.Add(spec);
					}
				}
			}

			TreeGridNode p = m_DataGrid.Add(bag, parent);
			// Each bag's edits are forwarded to the observer through Bag_SetValue.
			bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);

			foreach (PropertyBag child in bag.Children)
			{
				RecurseAddBag(child, p);
			}

			int icon = DotNetCSHelpers.AddIcon(m_DataGrid.ImageList, bag.IconHandle);
			// A negative index means no usable icon, so groups fall back to image 0 and leaves to
			// image 1.
			if (icon < 0)
			{
				// Use the default icons
				if (bag.Children.Count == 0)
					icon = 1;
				else
					icon = 0;
			}

			p.ImageIndex = icon;

			return p;
		}

		private void Bag_SetValue(object sender, PropertySpecEventArgs e)
		{
			m_Observer.SendSetValueEvent(this, e);
		}

		private void m_DataGrid_SelectionChanged(object sender, EventArgs e)
		{
            if (m_DataGrid.InBeginEndAdd)
            {
				return;
			}

			m_PropertyGrid.SelectedObjects = m_DataGrid.GetSelectedTables() != null ? m_DataGrid.GetSelectedTables().ToArray() : null;
		}

		void m_DataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			
			if (m_DataGrid.InBeginEndAdd)
			{
				return;
			}
			
            {
				// Reloads the selection after a cell edit so the property grid shows the new
				// value.
				m_PropertyGrid.SelectedObjects = m_DataGrid.GetSelectedTables() != null ? m_DataGrid.GetSelectedTables().ToArray() : null;
			}
		}
	}
}
