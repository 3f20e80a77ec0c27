/*
 * A text column whose cells are created from a TreeGridCell template and which carries a default
 * node image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace mxwDotNetCS
{
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage;

        public TreeGridColumn()
        {
          
           CellTemplate = new TreeGridCell();
        }
       
        /// <summary>
        /// The base Clone does not copy this derived field, so it is copied by hand to keep the
        /// image on cloned columns.
        /// </summary>
        public override object Clone()
        {
            TreeGridColumn result = (TreeGridColumn)base.Clone();
            result._defaultNodeImage = _defaultNodeImage;
            return result;
        }

        public Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set
            {
                _defaultNodeImage = value;                
            }
        }
    }
}
