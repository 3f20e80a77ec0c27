using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Class encapsulation of the Manage My Steps Dialog Box
    /// </summary>
    public partial class ManageMyStepsDlg : Form
    {
        /// <summary>
        /// Root of folder tree
        /// </summary>
        TreeNode m_Root;

        /// <summary>
        /// Keep track of the supported task
        /// </summary>
        private long m_Task;
        /// <summary>
        /// Task for which these my steps are supported
        /// </summary>
        public long Task
        {
            get { return m_Task; }
            set { m_Task = value; }
        }

        Form m_HelpForm;

        
        /// <summary>
        /// Both events carry the full file name picked in the file dialog.
        /// </summary>
        public event EventHandler<StringEventArgs> ImportClicked;
        public event EventHandler<StringEventArgs> ExportClicked;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ManageMyStepsDlg()
        {
            // This has to come first, because the controls set up below are created inside it.
            InitializeComponent();

            // Set strings
            m_Cancel.Text = Properties.Resources.IDS_CANCEL;
            m_OK.Text = Properties.Resources.IDS_OK;
            m_Help.Text = Properties.Resources.IDS_HELP;
            m_Help.Click += new EventHandler(m_Help_Click);
            m_Picture.Image = (Image)Properties.Resources.IDI_STAR.ToBitmap();
            Text = Properties.Resources.IDS_MANAGE_MY_STEPS;
            m_Details.Text = Properties.Resources.IDS_MANAGE_MY_STEPS_HELP;
            m_Delete.Text = Properties.Resources.IDS_DELETE;
            m_Delete.Click += new EventHandler(m_Delete_Click);
            m_NewFolder.Text = Properties.Resources.IDS_NEW_FOLDER;
            m_NewFolder.Click += new EventHandler(m_NewFolder_Click);
            m_Rename.Text = Properties.Resources.IDS_RENAME;
            m_Rename.Click += new EventHandler(m_Rename_Click);
            m_ToolbarMgr.ToolClick +=new ToolClickEventHandler(m_ToolbarMgr_ToolClick);

            // Help windows are shown with this separate form as their parent rather than the
            // dialog itself.
            m_HelpForm = new Form();
            m_HelpForm.CreateControl();


            // Init the image list
            m_Palette.ImageList = new ImageList();
            // 32-bit depth keeps icon transparency. Every image added, including each step's own
            // icon, is scaled to 16x16.
            m_Palette.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_Palette.ImageList.ImageSize = new Size(16, 16);
            // The order here fixes the indexes: 0 is the folder icon and 1 is the star. Init and
            // the default node image depend on these positions.
            m_Palette.ImageList.Images.Add(Properties.Resources.IDI_FOLDER);
            m_Palette.ImageList.Images.Add(Properties.Resources.IDI_STAR);
            m_Palette.AfterSelect += new TreeViewEventHandler(m_Palette_AfterSelect);
            m_Palette.BeforeLabelEdit += new NodeLabelEditEventHandler(m_Palette_BeforeLabelEdit);
            m_Palette.AfterLabelEdit += new NodeLabelEditEventHandler(m_Palette_AfterLabelEdit);
            m_Palette.ItemDrag += new ItemDragEventHandler(m_Palette_ItemDrag);
            m_Palette.DragOver += new DragEventHandler(m_Palette_DragOver);
            m_Palette.DragDrop += new DragEventHandler(m_Palette_DragDrop);
        }

        void m_ToolbarMgr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // These keys must match the ButtonTool keys created in InitializeComponent, or the
                // click falls through and does nothing.
                case "Import":
                    {
                        OpenFileDialog OpenDlg = new OpenFileDialog();
                        OpenDlg.Filter = Properties.Resources.IDS_IMPORT_EXPORT_FAVS_FILTER;
                        if (OpenDlg.ShowDialog() == DialogResult.OK)
                        {
                            // The dialog reads and writes no file itself. It only passes the
                            // chosen path to whoever handles ImportClicked or ExportClicked, and
                            // cancelling the file dialog raises nothing.
                            Helpers.SendEvent(ImportClicked, this, new StringEventArgs(OpenDlg.FileName));
                        }
                        break;
                    }
                case "Export":
                    {
                        SaveFileDialog OpenDlg = new SaveFileDialog();
                        OpenDlg.Filter = Properties.Resources.IDS_IMPORT_EXPORT_FAVS_FILTER;
                        if (OpenDlg.ShowDialog() == DialogResult.OK)
                        {
                            Helpers.SendEvent(ExportClicked, this, new StringEventArgs(OpenDlg.FileName));
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Handle the help request
        /// </summary>
        /// <param name="e">Cancel Event</param>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            // The title-bar help button and the Help button open the same topic. Keep this call
            // and the one in m_Help_Click in step.
            Help.ShowHelp(m_HelpForm, Helpers.HelpDir + Helpers.AppendLang("\\expresswb") + ".chm", HelpNavigator.Topic, "manage_favorites_db.html");
        }

        /// <summary>
        /// Execute Help routine
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void m_Help_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(m_HelpForm, Helpers.HelpDir + Helpers.AppendLang("\\expresswb") + ".chm", HelpNavigator.Topic, "manage_favorites_db.html");
        }
        
        /// <summary>
        /// This is handled at form level so the Delete key works no matter which control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The root cannot be removed this way either. The key is still passed on to the base
            // class afterwards.
            if (keyData == Keys.Delete)
            {
                if ((m_Palette.SelectedNode != null) && (m_Palette.SelectedNode != m_Root) && !m_Palette.SelectedNode.IsEditing)
                {
                    m_Palette.SelectedNode.Remove(); 
                    // Selection falls back to the root, so AfterSelect runs again and resets the
                    // button states for a node that still exists.
                    DefaultSelect();
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handle the AfterLabelEdit
        /// </summary>
        /// <remarks>
        /// This also allows name trunaction
        /// </remarks>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Label edit Event arguments</param>
        void m_Palette_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Truncate long names
            if (e.Label != null)
            {
                if (e.Label.Length > 64)
                {
                    // The edit is cancelled so that the TreeView does not write the full e.Label
                    // over the shortened text once this handler returns. For example, a
                    // 70-character name is kept as its first 64 characters.
                    e.CancelEdit = true;
                    e.Node.Text = e.Label.Substring(0, 64);
                }
            }  
        }

        /// <summary>
        /// Handle the DragDrop
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Drag Event arguments</param>
        void m_Palette_DragDrop(object sender, DragEventArgs e)
        {
            // Check for nodes
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Get the target node
                Point TargetPoint = m_Palette.PointToClient(new Point(e.X, e.Y));

                // Get the node at a point
                TreeNode TargetNode = m_Palette.GetNodeAt(TargetPoint);

                // Check the target node for validity
                if (TargetNode != null)
                {
                    // Only untagged nodes (folders and the root) accept drops, because tagged
                    // nodes are steps. The ancestor check is done only in DragOver, and DragDrop
                    // is raised only when that handler left an allowed effect.
                    if (null == TargetNode.Tag)
                    {
                        // Get the current node
                        TreeNode DraggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

                        // Remove from the current node
                        DraggedNode.Remove();

                        // Add to the target node
                        TargetNode.Nodes.Add(DraggedNode);

                        // Expand
                        TargetNode.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Handle the DragOver
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Drag Event arguments</param>
        void m_Palette_DragOver(object sender, DragEventArgs e)
        {
            // Assume it is all wrong
            e.Effect = DragDropEffects.None;

            // Check for nodes
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Get the target node
                Point TargetPoint = m_Palette.PointToClient(new Point(e.X, e.Y));

                // Get the node at a point
                TreeNode TargetNode = m_Palette.GetNodeAt(TargetPoint);

                // Get the current node
                TreeNode DraggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

                // Check the target node for validity
                if (TargetNode != null)
                {
                    // No drops on leaves
                    if (null == TargetNode.Tag)
                    {
                        // Moves are OK
                        bool bOK = true;

                        // Go up the tree
                        for (TreeNode ScanNode = TargetNode; null != ScanNode; ScanNode = ScanNode.Parent)
                        {
                            // Check for recursion
                            if (ScanNode == DraggedNode)
                            {
                                // Bad news
                                bOK = false;
                                // If the dragged node is the target or one of its ancestors, the
                                // drop would make a node its own descendant. For example, dragging
                                // "A" onto "A\B" is refused here.
                                break;
                            }
                        }

                        // Check for recursion
                        if (bOK == true)
                        {
                            // Indicate valid move
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Handle the ItemDrag
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Item Drag Event arguments</param>
        void m_Palette_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Check on the item
            TreeNode WorkTreeNode = e.Item as TreeNode;
           
            // Check on the item
            if (WorkTreeNode != null)
            {
                // Check we are not the root
                if (WorkTreeNode != m_Root)
                {
                    // Treenode, so try drag and drop
                    DoDragDrop(e.Item, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Handle the BeforeLabelEdit
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Label edit Event arguments</param>
        void m_Palette_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // We are not the root
            if (e.Node == m_Root)
            {
                // Prevent editing at root node
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Enumerate all items the tree for valid items
        /// </summary>
        public List<MyStepTreeItem> Items
        {
            // Init must have run first, because m_Root is null until then. Every read builds a new
            // list from the tree as it is at that moment.
            get
            {
                // Create a list for the return
                List<MyStepTreeItem> Items = new List<MyStepTreeItem>();

                // Get all of the items
                GetItems(m_Root.Nodes, ref Items);

                // Return the list
                return Items;
            }
        }

        /// <summary>
        /// Gets the path portion of a node provided
        /// </summary>
        /// <param name="n">node in question to find the path of</param>
        /// <returns>The path (ex. My Steps\Favorites)</returns>
        private string GetTreeItemPath(TreeNode n)
        {
            // The parent's path is used, not the node's own, and the first segment (the root's
            // text) is cut off. For example, a parent path of "My Steps\Favorites\Scopes" becomes
            // "Favorites\Scopes", and a step directly under the root gets "". The node must have a
            // parent, which holds for every tagged node because Init hangs them all below m_Root.
            string Path = n.Parent.FullPath;
            int i = Path.IndexOf('\\');
            if (i > 0)
                Path = Path.Remove(0, i + 1);
            else
                Path = "";
            return Path;
        }

        /// <summary>
        /// Enumerate the treeview for valid items
        /// </summary>
        /// <param name="collection">Node collection</param>
        /// <param name="items">List of items so far<</param>
        private void GetItems(TreeNodeCollection collection, ref List<MyStepTreeItem> items)
        {
            // Check all nodes
            foreach (TreeNode n in collection)
            {
                // Folders carry no tag and are not returned, but their children are still scanned
                // below. The list comes out in depth-first order.
                if (n.Tag is MyStepTreeItem)
                {
                    MyStepTreeItem tag = n.Tag as MyStepTreeItem;

                    string CurrentPath = GetTreeItemPath(n);
                    // A fresh item is built from the node's current text and position, so renames
                    // and moves show up in the result. The icon and ID are carried over from the
                    // original tag.
                    MyStepTreeItem TreeItem = new MyStepTreeItem(n.Text, tag.Icon, CurrentPath, tag.ID);
                    items.Add(TreeItem);
                }

                // Scan to next level down
                GetItems(n.Nodes, ref items);
            }
        }

        /// <summary>
        /// Executes the rename
        /// </summary>        
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void m_Rename_Click(object sender, EventArgs e)
        {
            // Check on that
            if (null != m_Palette.SelectedNode)
            {
                // Check we are not root
                if (m_Palette.SelectedNode != m_Root)
                {
                    // Begin edit at this node
                    m_Palette.SelectedNode.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Executes the delete
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void m_Delete_Click(object sender, EventArgs e)
        {
            // Check on that
            if (null != m_Palette.SelectedNode)
            {
                // Check we are not root
                if (m_Palette.SelectedNode != m_Root)
                {
                    // Remove this node
                    m_Palette.SelectedNode.Remove(); DefaultSelect();
                }
            }
        }

        /// <summary>
        /// Enable and Disable button states on a selection change
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Tree view event arguments</param>
        void m_Palette_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any untagged node, including the root, can take a subfolder, but a step cannot. The
            // root can never be deleted or renamed, and the Delete, Rename and key handlers repeat
            // that root check themselves.
            m_NewFolder.Enabled = !(e.Node.Tag is MyStepTreeItem);
            // Delete and Rename stay disabled on the root, and each handler also checks for the
            // root before acting.
            m_Delete.Enabled = !(e.Node == m_Root);
            m_Rename.Enabled = !(e.Node == m_Root);
        }

        /// <summary>
        /// Executes the new folder
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void m_NewFolder_Click(object sender, EventArgs e)
        {
            // Check on that
            if (null != m_Palette.SelectedNode)
            {
                // Create the node
                TreeNode NewNode = m_Palette.SelectedNode.Nodes.Add(Properties.Resources.IDS_NEW_FOLDER);

                // Select
                m_Palette.SelectedNode = NewNode;

                // Expand 
                m_Palette.SelectedNode.Parent.Expand();

                // Edit
                NewNode.BeginEdit();
            }
        }

        /// <summary>
        /// Initialize the tree based on items
        /// </summary>
        /// <param name="items">Tree items</param>
        public void Init(List<MyStepTreeItem> items)
        {
            // Clean out the palette
            m_Palette.Nodes.Clear();

            // Add the root, as My Steps
            m_Root = m_Palette.Nodes.Add(Properties.Resources.IDS_MY_STEPS);

            // Use the star image
            m_Root.ImageIndex = 1;
            // Index 1 is the star icon, because it is the second image added in the constructor.
            // Folder nodes keep the default index 0, which is the folder icon.
            m_Root.SelectedImageIndex = 1;

            // Look through
            foreach (MyStepTreeItem item in items)
            {
                // Create the item in the tree
                TreeNode TreeItem = GetNode(item.StepPath).Nodes.Add(item.StepName);

                // Set the tag
                TreeItem.Tag = item;

                // Generate a Guid for image lookup
                Guid Picture = Guid.NewGuid();

                // Add the image   
                m_Palette.ImageList.Images.Add(Picture.ToString(), item.Icon);

                // Set the image 
                TreeItem.ImageIndex = m_Palette.ImageList.Images.IndexOfKey(Picture.ToString());
                // Each step's icon was stored under its own new GUID key and its index looked up
                // by that key. Setting the selected index to match keeps the icon from switching
                // to index 0 when the step is selected.
                TreeItem.SelectedImageIndex = TreeItem.ImageIndex;
            }

            // Expand all
            m_Palette.ExpandAll();

            // Make the selection
            DefaultSelect();
        }

        //Select Node
        private void DefaultSelect()
        {
            // Before Init the tree is empty, so there is nothing to select.
            if (m_Palette.Nodes.Count > 0)
            {
                m_Palette.SelectedNode = m_Palette.Nodes[0];
            }
        }

        /// <summary>
        /// Get a pointer to a node with a given path
        /// </summary>
        /// <param name="path">Path to node</param>
        /// <returns>Node found</returns>
        private TreeNode GetNode(string path)
        {
            // Check for root
            if (path.Length == 0)
            {
                // Root
                return m_Root;
            }
            else
            {
                // Starting point
                TreeNode CurrentNode = null;

                // Start at the top
                TreeNodeCollection CurrentCollection = m_Root.Nodes;

                // Scan the path
                foreach (string subpath in path.Split('\\'))
                {
                    // Valid path
                    if (subpath.Length > 0)
                    {
                        // Get the node
                        CurrentNode = GetNode(subpath, CurrentCollection);

                        // Go to the next level down
                        CurrentCollection = CurrentNode.Nodes;
                    }
                }

                // This is the result
                return CurrentNode;
            }
        }

        /// <summary>
        /// Find an existing folder or create a new one 
        /// </summary>
        /// <param name="sub">Node title</param>
        /// <param name="currentCollection">Node collection to search</param>
        /// <returns>New or existing node</returns>
        private TreeNode GetNode(string sub, TreeNodeCollection currentCollection)
        {
            // Check all nodes
            foreach (TreeNode node in currentCollection)
            {
                // Check on title
                if (node.Text == sub)
                {
                    // Return existing node
                    return node;
                }
            }

            // Create a new node
            return currentCollection.Add(sub);
        }

    }
}
