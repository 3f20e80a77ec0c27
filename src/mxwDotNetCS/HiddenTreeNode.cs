/*
 * Provides a tree node that can take itself out of its tree while hidden and later put itself back
 * in order. Hiding records the parent node and tree view, then removes the node. Showing it again
 * returns it to that parent, or to the tree's root, before the first sibling with a larger
 * AbsoluteIndex.
 */
using System;
using System.Windows.Forms;

#pragma warning disable 1591

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// This class provides a tree node that is able to hide itself.
	/// </summary>
	public class HiddenTreeNode : TreeNode
	{
		#region Member Variables
		private bool m_Hidden;
		private HiddenTreeNode m_HiddenParent;
		/// <summary>
		/// Ordering key used only when unhiding; callers must assign it.
		/// </summary>
		private long m_AbsoluteIndex;
		// We need to store the containing tree view if the node is hidden.
		private TreeView m_HiddenTreeView;
		#endregion
		#region Properties
		public long AbsoluteIndex
		{
			get { return m_AbsoluteIndex; }
			set { m_AbsoluteIndex = value; }
		}

		public HiddenTreeNode HiddenParent
		{
			get { return m_HiddenParent; }
			set { m_HiddenParent = value; }
		}

		public bool Hidden
		{
			get { return m_Hidden; }
			set { 
				if (m_Hidden != value)
				{
					m_Hidden = value;
					if (m_Hidden)
					{
						// Read before Remove, because a removed node no longer reports its Parent
						// or TreeView.
						HiddenParent = Parent as HiddenTreeNode;
						m_HiddenTreeView = TreeView;
						Remove();
					}
					else
					{
						bool inserted = false;
						TreeNodeCollection nodes = (HiddenParent == null ? m_HiddenTreeView.Nodes : HiddenParent.Nodes);
						foreach (TreeNode t in nodes)
						{
							HiddenTreeNode tn = t as HiddenTreeNode;
							// E.g. siblings with indexes 1, 4, 7 and this node at 5: it goes
							// before 7, giving 1, 4, 5, 7; with no larger index it is appended.
							if (tn.AbsoluteIndex > this.AbsoluteIndex)
							{
								nodes.Insert(tn.Index, this);
								inserted = true;
								break;
							}
						}
						if (!inserted)
						{
							nodes.Add(this);
						}
						
					}
				}
			}
		}
		#endregion
		#region Constructors
		public HiddenTreeNode() : base()
		{
		}
		#endregion
	}
}
#pragma warning restore 1591
