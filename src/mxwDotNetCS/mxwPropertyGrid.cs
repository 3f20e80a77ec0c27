using System;
using System.ComponentModel;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
	/// <summary>
	/// An extension of the squiggle property grid to support
	/// some non default property browsing.
	/// </summary>

	public class mxwPropertyGrid : System.Windows.Forms.PropertyGrid
	{
        DotNetObserver m_Observer;

		public mxwPropertyGrid()
		{
		}

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // mxwPropertyGrid
            //
            this.ResumeLayout(false);

        }

        #region squiggleGridOverrides

        // We have to be able to exclude event when SelectedObjects are set 
        // programmatically
        bool m_ChangingObjects = false;

        /// <summary>
        /// Hides the base property. Only assignments made through an mxwPropertyGrid reference
        /// raise the flag. SelectedObject and base-typed references do not.
        /// </summary>
        public new object[] SelectedObjects
        {
            get
            {
                return base.SelectedObjects;
            }
            set
            {
                // The base grid raises selection events while objects are being assigned. The flag
                // keeps those programmatic changes from reaching the observer.
                m_ChangingObjects = true;
                base.SelectedObjects = value;
                m_ChangingObjects = false;
            }
        }

		// First call the base version of this method (does nothing in squiggle grid)
        // Dont call this method for programmatically set objects

        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            base.OnSelectedGridItemChanged(e);

            // Uses the field because the Observer getter throws when it is null. Without an
            // observer nothing is reported.
            if (m_ChangingObjects == false && m_Observer != null)
            {
                PropertySpec Spec = null;
                // Bag-backed descriptors carry their spec directly. Any other item falls back to a
                // label lookup in the first selected bag.
                PropertyBag.PropertySpecDescriptor DescSpec = e.NewSelection.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;

                if (DescSpec != null)
                {
                    Spec = DescSpec.GetPropertySpec();
                }
                else
                {
                    // Find corresponding property in current PropertyBag (if any)
                    if (SelectedObjects.Length > 0)
                    {
                        PropertyBag bag = SelectedObjects[0] as PropertyBag;
                        if (bag != null)
                            Spec = bag.Properties.Find(e.NewSelection.Label);
                    }
                }

                if (Spec != null)
                {
                    PropertySpecEventArgs args = new PropertySpecEventArgs(Spec, null);
                    m_Observer.SendShowContextHelp(this, args);
                }
            }
        }

        /// <summary>
        /// Walks up to the top-level item, so a later search covers the whole grid and not just one
        /// branch.
        /// </summary>
        static GridItem GetParentGridItem(GridItem gItem)
        {
            GridItem gParentItem = gItem;
            GridItem gReturn = null;
            while (gParentItem != null)
            {
                gReturn = gParentItem;
                gParentItem = gParentItem.Parent;
            }

            return gReturn;
        }

        /// <summary>
        /// Depth-first search. The first item whose label matches wins, and null means no match.
        /// </summary>
        static GridItem FindGridItem(string sLabel, GridItem gridItemToSearch)
        {
            GridItem gridItemReturn = null;

            if (gridItemToSearch.Label == sLabel)
                return gridItemToSearch;

            //Search all child GridItems if there are any.
            if (gridItemToSearch.GridItems.Count > 0)
            {
                for (int i = 0; i < gridItemToSearch.GridItems.Count; i++)
                {
                    gridItemReturn = FindGridItem(sLabel, gridItemToSearch.GridItems[i]);
                    if (gridItemReturn != null)
                        return gridItemReturn;
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing if no item is selected yet or no label matches. Ancestors are expanded
        /// first so the item is visible when it gets selected.
        /// </summary>
        public void SetSelectedProperty(string name)
        {
            GridItem gridItem = SelectedGridItem;
            if (gridItem != null)
            {
                gridItem = GetParentGridItem(gridItem);

                gridItem = FindGridItem(name, gridItem);

                if (gridItem != null)
                {
                    for (GridItem temp = gridItem.Parent; temp != null; temp = temp.Parent)
                    {
                        temp.Expanded = true;
                    }
                    SelectedGridItem = gridItem;
                }
            }
        }

        [ Browsable(false)
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, EditorBrowsable(EditorBrowsableState.Never)
		]
        public DotNetObserver Observer
        {
            // Throws when unset. OnPropertyValueChanged reads the field, so an edit made
            // with no observer sends nothing.
            get
            {
                if (m_Observer == null)
                    throw new Exception("Null observer");

                return m_Observer;
            }
            set
            {
                m_Observer = value;
            }
        }


        // Each time the value changes we have to send an event up 
        // to host, so it knows to save the project
        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);
            if (m_ChangingObjects == false && m_Observer != null)
            {
                // Only real changes are sent, so re-entering the same value does not mark the
                // project dirty. object.Equals also handles null old or new values.
                if (!object.Equals(e.OldValue, e.ChangedItem.Value))
                {
                    m_Observer.SendEndChangesEventForPropertyGrid();
                }
            }
        }

        #endregion

    }
}
