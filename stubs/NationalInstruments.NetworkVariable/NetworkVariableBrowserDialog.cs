// Stand-in for the vendor's network variable browser dialog (namespace
// NationalInstruments.NetworkVariable.WindowsForms): a tree of the machines, processes and
// variables the Browser lists, from which the user picks one or, with MultipleSelect, several
// variables.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NationalInstruments.NetworkVariable.WindowsForms
{
    public class NetworkVariableBrowserDialog : Component
    {
        private List<string> m_SelectedLocations = new List<string>();

        public NetworkVariableBrowserDialog(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool MultipleSelect { get; set; }

        /// <summary>
        /// The first chosen path; the tree opens on it.
        /// </summary>
        public string SelectedLocation { get; set; }

        public string[] SelectedLocations
        {
            get { return m_SelectedLocations.ToArray(); }
        }

        public void Reset()
        {
            SelectedLocation = null;
            m_SelectedLocations.Clear();
            MultipleSelect = false;
        }

        public DialogResult ShowDialog()
        {
            Browser browser = new Browser();
            using (Form form = new Form())
            {
                TreeView tree = new TreeView();
                tree.Dock = DockStyle.Fill;
                tree.CheckBoxes = MultipleSelect;
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                FlowLayoutPanel buttons = new FlowLayoutPanel();
                buttons.Dock = DockStyle.Bottom;
                buttons.FlowDirection = FlowDirection.RightToLeft;
                buttons.Height = 35;
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Text = "Browse for Variable";
                form.Size = new System.Drawing.Size(400, 450);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(tree);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                foreach (BrowserItem root in new BrowserItem[] { Browser.LocalRoot, Browser.RemoteRoot })
                    tree.Nodes.Add(AddNode(browser, root));
                tree.ExpandAll();

                if (form.ShowDialog() != DialogResult.OK)
                    return DialogResult.Cancel;

                m_SelectedLocations.Clear();
                if (MultipleSelect)
                    CollectChecked(tree.Nodes);
                else if (tree.SelectedNode != null && ((BrowserItem)tree.SelectedNode.Tag).IsLeaf)
                    m_SelectedLocations.Add(((BrowserItem)tree.SelectedNode.Tag).Path);
                SelectedLocation = m_SelectedLocations.Count > 0 ? m_SelectedLocations[0] : SelectedLocation;
                return DialogResult.OK;
            }
        }

        private TreeNode AddNode(Browser browser, BrowserItem item)
        {
            TreeNode node = new TreeNode(item.Name);
            node.Tag = item;
            if (!item.IsLeaf)
            {
                foreach (BrowserItem child in browser.GetSubitems(item))
                    node.Nodes.Add(AddNode(browser, child));
            }
            else if (item.Path == SelectedLocation)
            {
                node.Checked = MultipleSelect;
            }
            return node;
        }

        private void CollectChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && ((BrowserItem)node.Tag).IsLeaf)
                    m_SelectedLocations.Add(((BrowserItem)node.Tag).Path);
                CollectChecked(node.Nodes);
            }
        }
    }
}
