using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// A row of a TreeGridView that is also a node of its tree. A node has a row in the grid, is
    /// sited, only while its parent is expanded (the root is always expanded and never sited).
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridView _grid;
        private TreeGridNode _parent;
        private TreeGridNodeCollection _nodes;
        private bool _isExpanded;
        private bool _isRoot;
        private bool _isSited;
        private bool _flattened;
        private int _imageIndex = -1;

        public TreeGridNode()
        {
        }

        /// <summary>
        /// A node with a cell for each column of the grid, so its cells can be filled before it is
        /// added.
        /// </summary>
        public TreeGridNode(TreeGridView grid)
            : this()
        {
            _grid = grid;
            CreateCells(grid);
        }

        public override object Clone()
        {
            TreeGridNode node = (TreeGridNode)base.Clone();
            node._grid = _grid;
            node._imageIndex = _imageIndex;
            return node;
        }

        public TreeGridNode Parent
        {
            get { return _parent; }
            internal set { _parent = value; }
        }

        public TreeGridNodeCollection Nodes
        {
            get
            {
                if (_nodes == null)
                    _nodes = new TreeGridNodeCollection(this);
                return _nodes;
            }
        }

        public bool HasChildren
        {
            get { return (_nodes != null && _nodes.Count > 0) || VirtualChildren; }
        }

        /// <summary>
        /// Shows the node as expandable before its children are added.
        /// </summary>
        public bool VirtualChildren { get; set; }

        public bool IsRoot
        {
            get { return _isRoot; }
            set { _isRoot = value; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; }
        }

        public bool IsSited
        {
            get { return _isSited; }
        }

        /// <summary>
        /// The root is at level 0, its children at level 1.
        /// </summary>
        public int Level
        {
            get { return _parent == null ? 0 : _parent.Level + 1; }
        }

        /// <summary>
        /// The node's position among its siblings.
        /// </summary>
        public new int Index
        {
            get { return _parent == null ? 0 : _parent.Nodes.IndexOf(this); }
        }

        /// <summary>
        /// The node's row in the grid, -1 while it is not sited.
        /// </summary>
        public int RowIndex
        {
            get { return _isSited ? base.Index : -1; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                _imageIndex = value;
                if (_isSited && Cells.Count > 0)
                    _grid.InvalidateCell(Cells[0]);
            }
        }

        /// <summary>
        /// The image drawn before the node's text: the grid's image of ImageIndex, else the tree
        /// column's default image.
        /// </summary>
        public Image Image
        {
            get
            {
                if (_grid != null && _grid.ImageList != null && _imageIndex >= 0 && _imageIndex < _grid.ImageList.Images.Count)
                    return _grid.ImageList.Images[_imageIndex];
                TreeGridColumn column = _grid != null && _grid.Columns.Count > 0 ? _grid.Columns[0] as TreeGridColumn : null;
                return column == null ? null : column._defaultNodeImage;
            }
        }

        /// <summary>
        /// A flattened node is drawn without indent and expander.
        /// </summary>
        public bool Flattened
        {
            get { return _flattened; }
            set { _flattened = value; }
        }

        internal void Sited()
        {
            _isSited = true;
            _grid = DataGridView as TreeGridView;
        }

        internal void UnSited()
        {
            _isSited = false;
        }

        public bool Expand()
        {
            return _grid != null && _grid.ExpandNode(this);
        }

        public bool Collapse()
        {
            return _grid != null && _grid.CollapseNode(this);
        }

        /// <summary>
        /// The cells' values, each followed by a tab, and a line end.
        /// </summary>
        public string GetClipboardString()
        {
            StringBuilder text = new StringBuilder();
            foreach (DataGridViewCell cell in Cells)
            {
                text.Append(cell.Value);
                text.Append('\t');
            }
            text.Append("\r\n");
            return text.ToString();
        }
    }
}
