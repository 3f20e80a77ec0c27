using System.Collections;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The child nodes of a TreeGridNode. A node added to an expanded or root owner that is in the
    /// grid gets its row at once.
    /// </summary>
    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridNode _owner;
        private readonly List<TreeGridNode> _list = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridNode owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public TreeGridNode this[int index]
        {
            get { return _list[index]; }
        }

        public int IndexOf(TreeGridNode node)
        {
            return _list.IndexOf(node);
        }

        public TreeGridNode Add(TreeGridNode node)
        {
            node.Parent = _owner;
            if (node._grid == null)
                node._grid = _owner._grid;
            _list.Add(node);

            TreeGridView grid = _owner._grid;
            if (grid != null && (_owner.IsRoot || (_owner.IsSited && _owner.IsExpanded)))
                grid.SiteNode(node);
            else if (_owner.IsSited)
                grid.InvalidateCell(_owner.Cells[0]);
            return node;
        }

        /// <summary>
        /// Removes every child, with the rows of those in the grid.
        /// </summary>
        public void Clear()
        {
            TreeGridView grid = _owner._grid;
            if (grid != null)
            {
                foreach (TreeGridNode node in _list)
                    grid.UnSiteNode(node);
            }
            _list.Clear();
        }

        public TreeGridNode[] ToArray()
        {
            return _list.ToArray();
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
