using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace NationalInstruments.SignalExpress.Plugins {
	public partial class AddMyStepDlg : System.Windows.Forms.Form {
		private System.Windows.Forms.TreeNode m_Root = null;
		private System.Windows.Forms.Label m_PathLabel = null;
		private System.Windows.Forms.Button m_NewFolder = null;
		private System.Windows.Forms.TreeView m_Palette = null;
		private System.Windows.Forms.TreeNode m_ClosedSelection = null;
		public AddMyStepDlg() : base() {
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			m_OK.Text = Properties.Resources.IDS_ADD;
			m_Cancel.Text = Properties.Resources.IDS_CANCEL;
			m_Picture.Image = Properties.Resources.IDI_STAR.ToBitmap();
			this.Text = Properties.Resources.IDS_ADD_TO_MY_STEPS;
			m_Details.Text = Properties.Resources.IDS_ADD_TO_MY_STEPS_HELP;
			m_PathLabel.Text = Properties.Resources.IDS_CREATE_IN;
			m_StepNameLabel.Text = Properties.Resources.IDS_STEP_NAME;
			m_NewFolder.Text = Properties.Resources.IDS_NEW_FOLDER;
			m_NewFolder.Click += m_NewFolder_Click;
			m_StepName.MaxLength = 64;
			m_Palette.ImageList = new ImageList();
			m_Palette.ImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_Palette.ImageList.ImageSize = new Size(16, 16);
			m_Palette.ImageList.Images.Add(Properties.Resources.IDI_FOLDER);
			m_Palette.ImageList.Images.Add(Properties.Resources.IDI_STAR);
			m_Palette.AfterSelect += m_Palette_AfterSelect;
			m_Palette.BeforeLabelEdit += m_Palette_BeforeLabelEdit;
			m_Palette.AfterLabelEdit += m_Palette_AfterLabelEdit;
			m_Root = m_Palette.Nodes.Add(Properties.Resources.IDS_MY_STEPS);
			// Index 1 is the star and index 0 is the folder, as added above.
			m_Root.ImageIndex = 1;
			m_Root.SelectedImageIndex = 1;
		}
		private void m_Palette_BeforeLabelEdit(System.Object sender, System.Windows.Forms.NodeLabelEditEventArgs e) {
			// The root's text is not part of StepPath, so it stays fixed.
			if ((e.Node == m_Root)) {
				e.CancelEdit = true;
			}
		}
		private void m_Palette_AfterLabelEdit(System.Object sender, System.Windows.Forms.NodeLabelEditEventArgs e) {
			// A null label means the text was left unchanged. Longer names are cut to 64, the same
			// limit as the step name.
			if (((e.Label != null) && e.Label.Length > 64)) {
				e.CancelEdit = true;
				e.Node.Text = e.Label.Substring(0, 64);
			}
		}
		private void m_NewFolder_Click(object sender, System.EventArgs e) {
			 // if a selection
			if ((m_Palette.SelectedNode != null)) {
				TreeNode parent = m_Palette.SelectedNode;
				TreeNode newNode = m_Palette.SelectedNode.Nodes.Add(Properties.Resources.IDS_NEW_FOLDER);
				m_Palette.SelectedNode = newNode;
				// expand to see, start editing the folder name.
				parent.Expand();
				newNode.BeginEdit();
			}
		}
		private void m_Palette_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
		}
		 // Initialize the dialog
		public void Init(List<MyStepTreeItem> items, string defaultStepName) {
			StepName = defaultStepName;
			foreach (var item in items) {
				GetNode(item.StepPath);
			}
			m_Palette.ExpandAll();
			// This runs after filling, so StepPath is "" unless another folder is picked.
			DefaultSelect();
		}
		 // always at the root node.
		private void DefaultSelect() {
			if ((m_Palette.Nodes.Count > 0)) {
				m_Palette.SelectedNode = m_Palette.Nodes[0];
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Some platforms clear a tree's selection once its window is gone, so the chosen folder is kept.
			m_ClosedSelection = m_Palette.SelectedNode;
			base.OnClosing(e);
		}
		 // Get a node based on a path.
		private System.Windows.Forms.TreeNode GetNode(string path) {
			TreeNode node = null;
			TreeNodeCollection nodes = m_Root.Nodes;
			foreach (string sub in path.Split('\\')) {
				if ((sub.Length > 0)) {
					node = GetNode(sub, nodes);
					nodes = node.Nodes;
				}
			}
			return node;
		}
		/// <summary>
		/// The match is exact and case-sensitive. The first match is reused, so equal paths share
		/// one node.
		/// </summary>
		private System.Windows.Forms.TreeNode GetNode(string sub, System.Windows.Forms.TreeNodeCollection currentCollection) {
			foreach (TreeNode child in currentCollection) {
				if (child.Text == sub) {
					return child;
				}
			}
			return currentCollection.Add(sub);
		}
		public string StepName {
			get {
				return m_StepName.Text;
			}
			set {
				m_StepName.Text = value;
			}
		}
		/// <summary>
		/// The full path begins with the root's text. Dropping everything up to the first separator
		/// gives the folder path, so "My Steps\Scopes\Fast" becomes "Scopes\Fast". With the root
		/// selected there is no separator, and the result is "". A node must be selected. Once the
		/// dialog has closed, the node selected as it closed is used.
		/// </summary>
		public string StepPath {
			get {
				string path = (m_ClosedSelection ?? m_Palette.SelectedNode).FullPath;
				int index = path.IndexOf('\\');
				if ((index > 0)) {
					return path.Remove(0, index + 1);
				}
				return "";
			}
		}
	} // class
} // namespace
