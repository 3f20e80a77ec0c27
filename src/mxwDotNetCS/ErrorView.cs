/*
 * A user control that lists event items (errors, warnings, information) in a tree, shows the
 * selected item in a text browser, and lets the user jump to an item's source. Callers build nodes
 * with CreateNode and pass them to SetNodes or Clear, which marshal onto the UI thread with
 * Invoke. SetNodes flattens the tree into m_AllNodes and counts each type, and the toolbar buttons
 * show those counts. The ViewOnly bitmask then hides nodes whose type is filtered out.
 * Double-clicking a node, or using the Show button or its drop-down, raises GoToItemSource with
 * the source item's Unknown value.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ErrorView : UserControl
    {
        /// <summary>
        /// Parameterless delegate used to hand anonymous methods to Control.Invoke.
        /// </summary>
        private delegate void Func();

        HiddenTreeNode m_Root = new HiddenTreeNode();
        /// <summary>
        /// Flat pre-order list of every node, nested ones included, rebuilt by SetNodes. DoViewOnly
        /// walks this list rather than the tree, so hidden nodes are still reached.
        /// </summary>
        List<TreeNode> m_AllNodes = new List<TreeNode>();

        private IContainer components;
        private ContextMenuStrip m_ShowErrorItems;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripContainer m_ToolStripContainer;
        private ToolStrip m_ToolStrip;
        private ToolStripButton m_Errors;
        private ToolStripButton m_Warnings;
        private ToolStripButton m_Information;
        private ErrorViewTreeView m_TreeView;
        /// <summary>
        /// Bitmask of the EventType flags currently shown; each toolbar button owns one bit.
        /// </summary>
        EventType m_ViewOnly;
        private ImageList m_ImageList;
        private DropDownButton m_ShowError;
        private Button m_Close;
        private WebTextBrowser m_TextBrowser;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorView));
            this.m_ToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_ShowError = new DropDownButton();
            this.m_Close = new System.Windows.Forms.Button();
            this.m_TreeView = new ErrorViewTreeView();
            this.m_TextBrowser = new WebTextBrowser();
            this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_Errors = new System.Windows.Forms.ToolStripButton();
            this.m_Warnings = new System.Windows.Forms.ToolStripButton();
            this.m_Information = new System.Windows.Forms.ToolStripButton();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ShowErrorItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolStripContainer.ContentPanel.SuspendLayout();
            this.m_ToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.m_ToolStripContainer.SuspendLayout();
            this.m_ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ToolStripContainer
            // 
            this.m_ToolStripContainer.BottomToolStripPanelVisible = false;
            // 
            // m_ToolStripContainer.ContentPanel
            // 
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_ShowError);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_Close);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_TreeView);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_TextBrowser);
            this.m_ToolStripContainer.ContentPanel.Size = new System.Drawing.Size(451, 400);
            this.m_ToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ToolStripContainer.LeftToolStripPanelVisible = false;
            this.m_ToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStripContainer.Name = "m_ToolStripContainer";
            this.m_ToolStripContainer.RightToolStripPanelVisible = false;
            this.m_ToolStripContainer.Size = new System.Drawing.Size(451, 425);
            this.m_ToolStripContainer.TabIndex = 0;
            this.m_ToolStripContainer.Text = "toolStripContainer1";
            // 
            // m_ToolStripContainer.TopToolStripPanel
            // 
            this.m_ToolStripContainer.TopToolStripPanel.Controls.Add(this.m_ToolStrip);
            // 
            // m_ShowError
            // 
            this.m_ShowError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ShowError.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_ShowError.AutoCheck = false;
            this.m_ShowError.AutoSize = true;
            this.m_ShowError.IsDropDown = true;
            this.m_ShowError.Location = new System.Drawing.Point(271, 364);
            this.m_ShowError.Name = "m_ShowError";
            this.m_ShowError.Size = new System.Drawing.Size(79, 23);
            this.m_ShowError.TabIndex = 5;
            this.m_ShowError.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_SHOW_ERROR;
            this.m_ShowError.UseVisualStyleBackColor = true;
            this.m_ShowError.Click += new System.EventHandler(this.m_ShowError_Click);
            // 
            // m_Close
            // 
            this.m_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Close.AutoSize = true;
            this.m_Close.Location = new System.Drawing.Point(356, 364);
            this.m_Close.Name = "m_Close";
            this.m_Close.Size = new System.Drawing.Size(75, 23);
            this.m_Close.TabIndex = 5;
            this.m_Close.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CLOSE;
            this.m_Close.UseVisualStyleBackColor = true;
            // 
            // m_TreeView
            // 
            this.m_TreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TreeView.FullRowSelect = true;
            this.m_TreeView.HideSelection = false;
            this.m_TreeView.Location = new System.Drawing.Point(16, 3);
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.ShowLines = false;
            this.m_TreeView.ShowRootLines = false;
            this.m_TreeView.Size = new System.Drawing.Size(415, 170);
            this.m_TreeView.TabIndex = 3;
            this.m_TreeView.DoubleClick += new System.EventHandler(this.m_TreeView_DoubleClick);
            // 
            // m_TextBrowser
            // 
            this.m_TextBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBrowser.Item = null;
            this.m_TextBrowser.Location = new System.Drawing.Point(16, 179);
            this.m_TextBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_TextBrowser.Name = "m_TextBrowser";
            this.m_TextBrowser.Size = new System.Drawing.Size(415, 179);
            this.m_TextBrowser.TabIndex = 1;
            // 
            // m_ToolStrip
            // 
            this.m_ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.m_ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Errors,
            this.toolStripSeparator1,
            this.m_Warnings,
            this.toolStripSeparator2,
            this.m_Information});
            this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStrip.Name = "m_ToolStrip";
            this.m_ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_ToolStrip.Size = new System.Drawing.Size(451, 25);
            this.m_ToolStrip.Stretch = true;
            this.m_ToolStrip.TabIndex = 0;
            // 
            // m_Errors
            // 
            this.m_Errors.CheckOnClick = true;
            this.m_Errors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Errors.Name = "m_Errors";
            this.m_Errors.Size = new System.Drawing.Size(40, 22);
            this.m_Errors.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERRORS;
            this.m_Errors.Click += new System.EventHandler(this.ErrorTypeClick);
            // 
            // m_Warnings
            // 
            this.m_Warnings.CheckOnClick = true;
            this.m_Warnings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Warnings.Name = "m_Warnings";
            this.m_Warnings.Size = new System.Drawing.Size(56, 22);
            this.m_Warnings.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_WARNINGS;
            this.m_Warnings.Click += new System.EventHandler(this.ErrorTypeClick);
            // 
            // m_Information
            // 
            this.m_Information.CheckOnClick = true;
            this.m_Information.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Information.Name = "m_Information";
            this.m_Information.Size = new System.Drawing.Size(58, 22);
            this.m_Information.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_MESSAGES;
            this.m_Information.Click += new System.EventHandler(this.ErrorTypeClick);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "ERROR");
            this.m_ImageList.Images.SetKeyName(1, "WARNING");
            this.m_ImageList.Images.SetKeyName(2, "INFO");
            // 
            // m_ShowErrorItems
            // 
            this.m_ShowErrorItems.Name = "m_ShowErrorItems";
            this.m_ShowErrorItems.Size = new System.Drawing.Size(61, 4);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ErrorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ToolStripContainer);
            this.Name = "ErrorView";
            this.Size = new System.Drawing.Size(451, 425);
            this.m_ToolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_ToolStripContainer.ContentPanel.PerformLayout();
            this.m_ToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.m_ToolStripContainer.TopToolStripPanel.PerformLayout();
            this.m_ToolStripContainer.ResumeLayout(false);
            this.m_ToolStripContainer.PerformLayout();
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Per-type totals that InitAllNodes increments, so they must be zeroed before each
        /// rebuild.
        /// </summary>
        int m_NumErrors;
        int m_NumWarnings;
        int m_NumInfo;

        public Button Close
        {
            get { return this.m_Close; }
        }

        /// <summary>
        /// Private backing delegate for GoToItemSource, raised only through DoGoToItemSource.
        /// </summary>
        event EventItem.GoToEventSourceHandler m_GoToItemSourceHandlers;
        public event EventItem.GoToEventSourceHandler GoToItemSource
        {
            add { m_GoToItemSourceHandlers += value; }
            remove { m_GoToItemSourceHandlers -= value; }
        }

        public ErrorView()
        {
            InitializeComponent();

            // Assigned here so the ImageIndex values chosen in CreateNode resolve to the ERROR,
            // WARNING and INFO images.
            m_TreeView.ImageList = m_ImageList;

            // Each button's tag is the flag that ErrorTypeClick ORs into or masks out of ViewOnly.
            m_Errors.Tag = EventType.mxwEventError;
            m_Warnings.Tag = EventType.mxwEventWarning;
            m_Information.Tag = EventType.mxwEventInfo;

            // The setter only syncs the button check states and filtering when the value differs
            // from the current one.
            this.ViewOnly = EventType.mxwEventAll;

            m_TreeView.SelectedNodeChanged +=
                new TreeViewEventHandler(m_TreeView_SelectedNodeChanged);

            m_Errors.Image = Properties.Resources.IDI_ERROR.ToBitmap();
            m_Warnings.Image = Properties.Resources.IDI_WARNING.ToBitmap();
            m_Information.Image = Properties.Resources.IDI_INFO.ToBitmap();

            // Show stays disabled until a node is selected; the selection handler enables it and
            // decides whether it drops down.
            m_ShowError.Enabled = false;
            m_ShowError.IsDropDown = false;
            m_ShowError.ItemClicked +=
                new ToolStripItemClickedEventHandler(m_ShowError_ItemClicked);
        }

        /// <summary>
        /// The node text comes from the item's Title. A type other than error, warning or info leaves
        /// the default image index.
        /// </summary>
        public TreeNode CreateNode(EventItem item)
        {
            HiddenTreeNode node = new HiddenTreeNode();
            node.Text = item.Title;
            node.Tag = item;
            switch (item.Type)
            {
                case EventType.mxwEventError:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("ERROR");
                    break;
                case EventType.mxwEventWarning:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("WARNING");
                    break;
                case EventType.mxwEventInfo:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("INFO");
                    break;
                default:
                    break;
            }
            // Using the same index for the selected image keeps the icon unchanged when the node
            // is selected.
            node.SelectedImageIndex = node.ImageIndex;
            return node;
        }

        public void Clear()
        {
            // Invoke runs the body on the thread that owns the control's handle and blocks until
            // it finishes, so callers may come from any thread.
            this.Invoke(new Func(delegate
            {
                m_TreeView.Nodes.Clear();
                m_NumErrors = 0;
                m_NumWarnings = 0;
                m_NumInfo = 0;
                this.SetButtonText(m_Errors, m_NumErrors,
                    Properties.Resources.IDS_ERROR, Properties.Resources.IDS_ERRORS);
                this.SetButtonText(m_Warnings, m_NumWarnings,
                    Properties.Resources.IDS_WARNING, Properties.Resources.IDS_WARNINGS);
                this.SetButtonText(m_Information, m_NumInfo,
                    Properties.Resources.IDS_MESSAGE, Properties.Resources.IDS_MESSAGES);
                DoDefaultSelect();
            }));
        }

        public void SetNodes(List<TreeNode> nodes)
        {
            this.Invoke(new Func(delegate
            {
                // Remembered before the tree is replaced so the same item can be reselected
                // afterwards; GetItem returns EmptyItem when nothing is selected.
                EventItem currentItem = this.GetItem(m_TreeView.SelectedNode);

                m_NumErrors = 0;
                m_NumWarnings = 0;
                m_NumInfo = 0;

                m_TreeView.SelectedNode = null;
                m_TreeView.Nodes.Clear();
                m_TreeView.Nodes.AddRange(nodes.ToArray());
                // Passing null walks every root; as a side effect this recounts the per-type
                // totals zeroed above.
                m_AllNodes = InitAllNodes(null);
                foreach (TreeNode n in m_AllNodes)
                {
                    HiddenTreeNode node = n as HiddenTreeNode;
                    // Index is the node's position among its siblings, not in the flat list: the
                    // second child of any parent gets 1.
                    node.AbsoluteIndex = n.Index;
                }
                this.DoViewOnly();

                this.SetButtonText(m_Errors, m_NumErrors,
                    Properties.Resources.IDS_ERROR, Properties.Resources.IDS_ERRORS);
                this.SetButtonText(m_Warnings, m_NumWarnings,
                    Properties.Resources.IDS_WARNING, Properties.Resources.IDS_WARNINGS);
                this.SetButtonText(m_Information, m_NumInfo,
                    Properties.Resources.IDS_MESSAGE, Properties.Resources.IDS_MESSAGES);

                // Reference comparison, because GetItem hands back the shared EmptyItem itself
                // when there was no selection or tag.
                if ((object)currentItem != (object)EventItem.EmptyItem)
                {
                    // Only top-level nodes are searched; the first one whose item compares equal
                    // (CompareTo returns 0) is selected.
                    foreach (TreeNode n in m_TreeView.Nodes)
                    {
                        if (currentItem.CompareTo((EventItem)n.Tag) == 0)
                        {
                            m_TreeView.SelectedNode = n;
                            break;
                        }
                    }
                }
                // Falls back to the top visible node if no earlier selection was restored.
                this.DoDefaultSelect();
            }));
        }

        EventType ViewOnly
        {
            get { return m_ViewOnly; }
            set
            {
                if (m_ViewOnly != value)
                {
                    m_ViewOnly = value;
                    // Each button is checked exactly when its flag bit is set in the new mask.
                    this.m_Errors.Checked = !(0 == ((int)this.m_ViewOnly & (int)EventType.mxwEventError));
                    this.m_Warnings.Checked = !(0 == ((int)this.m_ViewOnly & (int)EventType.mxwEventWarning));
                    this.m_Information.Checked = !(0 == ((int)this.m_ViewOnly & (int)EventType.mxwEventInfo));
                    this.DoViewOnly();
                }
            }
        }

        private void SetButtonText(ToolStripButton button, int num, string singleStr, string pluralStr)
        {
            // Exactly one uses the singular text; 0 gives "0 " plus the plural, and 3 gives "3 "
            // plus the plural.
            if (num == 1)
            {
                button.Text = num + " " + singleStr;
            }
            else
            {
                button.Text = num + " " + pluralStr;
            }
        }

        private EventItem GetItem(TreeNode node)
        {
            // Returns the shared EmptyItem rather than null for a missing node or tag, so callers
            // can read its members without a null check.
            EventItem resultItem = EventItem.EmptyItem;
            if (node != null)
            {
                resultItem = (EventItem)node.Tag;
                if (resultItem == null)
                    resultItem = EventItem.EmptyItem;
            }
            return resultItem;
        }

        /// <summary>
        /// Depth-first pre-order: each node is added before its children, so a root with two
        /// children yields the root, then child one with its subtree, then child two.
        /// </summary>
        private List<TreeNode> InitAllNodes(TreeNode node)
        {
            List<TreeNode> result = new List<TreeNode>();
            if (node == null)
            {
                foreach (TreeNode tn in m_TreeView.Nodes)
                {
                    result.AddRange(this.InitAllNodes(tn));
                }
            }
            else
            {
                result.Add(node);
                EventItem item = GetItem(node);
                if (item.Type == EventType.mxwEventError)
                {
                    m_NumErrors++;
                } 
                else if (item.Type == EventType.mxwEventWarning)
                {
                    m_NumWarnings++;
                }
                else if (item.Type == EventType.mxwEventInfo)
                {
                    m_NumInfo++;
                }
                foreach (TreeNode tn in node.Nodes)
                {
                    result.AddRange(this.InitAllNodes(tn));
                }
            }
            return result;
        }

        private void DoViewOnly()
        {
            foreach (TreeNode tn in m_AllNodes)
            {
                EventItem item = tn.Tag as EventItem;
                if (item != null)
                {
                    HiddenTreeNode node = tn as HiddenTreeNode;
                    // A node is hidden when the AND of its type with the mask is zero; with the
                    // mask holding only the error bit, warning and info nodes are hidden.
                    node.Hidden = (0 == ((int)this.ViewOnly & (int)item.Type));
                }
            }
            DoDefaultSelect();
        }

        private void DoDefaultSelect()
        {
            // Only fills an empty selection, so an existing choice is never overridden.
            if (m_TreeView.SelectedNode == null)
            {
                m_TreeView.SelectedNode = m_TreeView.TopNode;
            }
        }

        private void DoGoToItemSource(mxwItem item)
        {
            if (null != m_GoToItemSourceHandlers)
            {
                // Nothing is raised without subscribers, for a null item, or when Unknown is 0, as
                // it is on the shared EmptyItem.
                if (item != null && item.Unknown != 0)
                {
                    m_GoToItemSourceHandlers(this, item.Unknown);
                }
            }
        }


        private void m_TreeView_SelectedNodeChanged(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                this.m_ShowError.Enabled = true;

                EventItem item = e.Node.Tag as EventItem;
                m_TextBrowser.Item = item;
                // A drop-down is offered only when the item has more than one source; with one
                // source a click jumps straight to it.
                this.m_ShowError.IsDropDown = (item.SourceItems.Count > 1);
            }
            else
            {
                m_TextBrowser.Item = null;
                this.m_ShowError.Enabled = false;
                this.m_ShowError.IsDropDown = false;
            }
        }

        private void ErrorTypeClick(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button.Checked)
            {
                // Checking adds this button's flag to the mask, and unchecking clears it; the
                // ViewOnly setter then re-filters.
                this.ViewOnly |= (EventType) button.Tag;
            }
            else
            {
                this.ViewOnly &= ~((EventType) button.Tag);
            }
        }

        private void m_TreeView_DoubleClick(object sender, EventArgs e)
        {
            if (m_TreeView.SelectedNode != null)
            {
                EventItem item = m_TreeView.SelectedNode.Tag as EventItem;
                if (item != null)
                {
                    DoGoToItemSource(item.SourceItem);
                }
            }
        }

        private void m_ShowError_Click(object sender, EventArgs e)
        {
            if (m_TreeView.SelectedNode != null)
            {
                EventItem item = m_TreeView.SelectedNode.Tag as EventItem;
                if (item.SourceItems.Count > 1)
                {
                    // The menu is rebuilt on every click from the current item's sources, each
                    // entry tagged with its mxwItem for m_ShowError_ItemClicked.
                    this.m_ShowError.Items.Clear();
                    foreach (mxwItem i in item.SourceItems)
                    {
                        ToolStripMenuItem t = new ToolStripMenuItem(i.Name);
                        t.Tag = i;
                        this.m_ShowError.Items.Add(t);
                    }
                }
                else
                {
                    DoGoToItemSource(item.SourceItem);
                }
            }
        }

        private void m_ShowError_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
            if (item != null)
            {
                // The tag set in m_ShowError_Click holds the chosen source; a non-mxwItem tag
                // becomes null and is ignored.
                DoGoToItemSource(item.Tag as mxwItem);
            }
        }
    }
}
