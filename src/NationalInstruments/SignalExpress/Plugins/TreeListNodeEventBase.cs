using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Represent a base node event arg
    /// </summary>
    public class TreeGridNodeEventBase
    {
        /// <summary>
        /// Set only by the constructor. The node cannot be changed afterwards.
        /// </summary>
        TreeGridNode _node;

        /// <summary>
        /// Initialize a new instance of node event base object
        /// </summary>
        public TreeGridNodeEventBase(TreeGridNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Get the node to which this event apply
        /// </summary>
        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    /// <summary>
    /// Represent an event arg for collapsing event
    /// </summary>
    public class CollapsingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Deriving from CancelEventArgs lets a handler set Cancel to stop the collapse. The node
        /// is held here because the class cannot also derive from TreeGridNodeEventBase.
        /// </summary>
        TreeGridNode _node;

        /// <summary>
        /// Private, so the args cannot be built without a node.
        /// </summary>
        CollapsingEventArgs()
        {
        }

        /// <summary>
        /// Initialize a new instance of collapsing event arg
        /// </summary>
        public CollapsingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Get the node to which this event apply
        /// </summary>
        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }

    }

    /// <summary>
    /// Represent an event arg for Collapsed event
    /// </summary>
    public class CollapsedEventArgs : TreeGridNodeEventBase
    {
        /// <summary>
        /// Initialize a new instance of collapsed event arg
        /// </summary>
        public CollapsedEventArgs(TreeGridNode node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// Represent an event arg for Expanding event
    /// </summary>
    public class ExpandingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Deriving from CancelEventArgs lets a handler set Cancel to stop the expansion. The node
        /// is held here because the class cannot also derive from TreeGridNodeEventBase.
        /// </summary>
        TreeGridNode _node;

        /// <summary>
        /// Private, so the args cannot be built without a node.
        /// </summary>
        ExpandingEventArgs()
        {
        }

        /// <summary>
        /// Initialize a new instance of expanding event arg
        /// </summary>
        public ExpandingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Get the node to which this event apply
        /// </summary>
        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }

    }

    /// <summary>
    /// Represent an event arg for Expanded event
    /// </summary>
    public class ExpandedEventArgs : TreeGridNodeEventBase
    {
        /// <summary>
        /// Initialize a new instance of expanded event arg
        /// </summary>
        public ExpandedEventArgs(TreeGridNode node)
            : base(node)
        {
        }
    }

}
