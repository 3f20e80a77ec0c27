using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Represent a column of TreeGridView control.
    /// This column can only accept TreeGridCell
    /// </summary>
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
		internal Image _defaultNodeImage = null;

        /// <summary>
        /// Initialize a default instance of this column <see cref="TreeGridColumn"/>
        /// </summary>
        public TreeGridColumn()
        {
            // New cells in this column are cloned from this template, so every row gets a
            // TreeGridCell.
            CellTemplate = new TreeGridCell();
        }

        /// <summary>
        /// Clone the current instance of the column <see cref="TreeGridColumn"/>
        /// </summary>
        /// <returns>A new <see cref="TreeGridColumn"/> column as a clone of the original column</returns>
        public override object Clone()
        {
            TreeGridColumn treeGridCol = (TreeGridColumn)base.Clone();
            // The base clone does not know this field, so it is copied here. The clone shares the
            // same Image instance.
            treeGridCol._defaultNodeImage = _defaultNodeImage;
            return treeGridCol;
        }

        /// <summary>
        /// Get or set the default image for row node in a row within current column
        /// </summary>
        /// <remarks>Each row will maintain a node icon, if not implicitly assigned, 
        /// this icon will be used. Only full rows will show node icons</remarks>
        public Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set { _defaultNodeImage = value; }
        }

    }

}
