/*
 * Tree view that raises its own SelectedNodeChanged event, with the new node, whenever the
 * selection is set through its hiding SelectedNode property. OnAfterSelect sends the selected node
 * back through that setter.
 */
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    internal class ErrorViewTreeView : TreeView
    {
        private TreeViewEventHandler m_SelectedNodeChanged;
        public event TreeViewEventHandler SelectedNodeChanged
        {
            add
            {
                this.m_SelectedNodeChanged = (TreeViewEventHandler)System.Delegate.Combine(this.m_SelectedNodeChanged, value);
            }
            remove
            {
                this.m_SelectedNodeChanged = (TreeViewEventHandler)System.Delegate.Remove(this.m_SelectedNodeChanged, value);
            }
        }

        /// <summary>
        /// Declared with new, so code holding the control as a plain TreeView sets the base
        /// property directly and skips this setter.
        /// </summary>
        public new TreeNode SelectedNode
        {
            get
            {
                return base.SelectedNode;
            }

            set
            {
                base.SelectedNode = value;

                if (this.m_SelectedNodeChanged != null)
                    this.m_SelectedNodeChanged(this, new TreeViewEventArgs(value));
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            this.SelectedNode = e.Node;
        }
    }
}
