/*
 * Shows an options dialog: a tree on the left has one node per PropertyBag, and selecting a node
 * loads that bag into the property grid on the right. InitOptions rebuilds the tree, going through
 * Invoke onto the UI thread once the window handle exists, and keeps the earlier selection by
 * matching bag names. Each bag's SetValue event is forwarded to the Observer, so Observer must be
 * assigned before any value is set. OK and Cancel set DialogResult before closing, and a user
 * close with no result is treated as Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class OptionsDlg : Form
    {
        DotNetObserver m_Observer;
        bool m_Debug = false;
        public OptionsDlg()
        {
            InitializeComponent();
            // Pressing Escape clicks m_Cancel, which runs the same handler as the button.
            CancelButton = m_Cancel;
            Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_OPTIONS;
            FormBorderStyle = FormBorderStyle.FixedDialog;            
            // Turns on the description pane that the designer setup leaves hidden.
            m_PropertyGrid.HelpVisible = true;            
        }

        /// <summary>
        /// Hides Form.Size, so only callers using the OptionsDlg type see this value. The getter
        /// builds the size from the grid, tree and OK button rather than the form: with the
        /// designer sizes, width is 527+179+60=766 and height is 409+25+40=474.
        /// </summary>
        public new Size Size
        {
            get
            {
                int nHeight = m_PropertyGrid.Height + m_OK.Height + 40;
                int nWidth = m_PropertyGrid.Width + m_TreeView.Width + 60;
                return new Size(nWidth, nHeight);
            }
            set
            {
                base.Size = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer
        {
            get
            {
                // Throws instead of returning null when no observer has been assigned.
                if (m_Observer == null)
                    throw new Exception("Null observer");
                return m_Observer;
            }
            set
            {
                m_Observer = value;
                // The grid reports its edits to the same observer as the bags.
                m_PropertyGrid.Observer = m_Observer;                
            }
        }

        /// <summary>
        /// Write-only. It selects the first top-level node whose bag contains the spec, then
        /// highlights that property by name. A null value, or a spec found in no bag, leaves the
        /// selection as it was.
        /// </summary>
        public PropertySpec SelectedProperty
        {
            set
            {
                if (value == null)
                    return;

                foreach (TreeNode node in m_TreeView.Nodes)
                {
                    PropertyBag bag = node.Tag as PropertyBag;
                    if (bag.Properties.IndexOf(value) != -1)
                    {
                        m_TreeView.SelectedNode = node;
                        // The grid must already hold the bag, because SetSelectedProperty searches
                        // the grid's current items.
                        m_PropertyGrid.SelectedObject = bag;
                        m_PropertyGrid.SetSelectedProperty(value.Name);
                        break;
                    }
                }
            }
        }

        private delegate void Func();

        public void InitOptions(List<PropertyBag> list)
        {
            // Invoke needs a window handle; before the handle exists the rebuild runs directly on
            // the calling thread.
            if (IsHandleCreated)
            {
                NationalInstruments.SignalExpress.Plugins.OptionsDlg.Func method = delegate
                {
                    InternalInitOptions(list);                    
                };
                
                Invoke(method);
            }
            else
                InternalInitOptions(list);
        }

        internal void InternalInitOptions(List<PropertyBag> list)
        {
            // Remembers the selected node's text so the same bag name can be reselected after the
            // rebuild.
            string sNode = m_TreeView.SelectedNode == null ? "" : m_TreeView.SelectedNode.Text;
            // Unsubscribes the old bags, so a bag that appears again in the new list is not
            // subscribed twice and a dropped bag stops forwarding.
            foreach (TreeNode oldNode in m_TreeView.Nodes)
                ((PropertyBag)oldNode.Tag).SetValue -= new PropertySpecEventHandler(Bag_SetValue);
            m_TreeView.Nodes.Clear();
            TreeNode tempNode = null;
            foreach (PropertyBag bag in list)
            {
                tempNode = m_TreeView.Nodes.Add(bag.BagName);
                tempNode.Tag = bag;
                bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);
                // Comparison is case-sensitive. If names repeat, the last matching bag ends up
                // selected.
                if (string.Compare(bag.BagName, sNode) == 0)
                    m_TreeView.SelectedNode = tempNode;
            }
            // Falls back to the first node; an empty list leaves nothing selected.
            if (m_TreeView.SelectedNode == null && m_TreeView.Nodes.Count > 0)
                m_TreeView.SelectedNode = m_TreeView.Nodes[0];
        }

        private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Skips reassigning the bag that is already shown, so the grid is not reloaded.
            if (m_PropertyGrid.SelectedObject != e.Node.Tag)
                m_PropertyGrid.SelectedObject = e.Node.Tag;
        }

        private void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            m_Observer.SendSetValueEvent(this, e);
        }

        private void m_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public event EventHandler OnRestoreDefaults;
        
        /// <summary>
        /// Raised with the button as sender; with no subscribers the click does nothing.
        /// </summary>
        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            if (OnRestoreDefaults != null)
                OnRestoreDefaults(sender, e);
        }

        private void OptionsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers the title-bar close box and Alt+F4, so callers see Cancel instead of None.
            if (e.CloseReason == CloseReason.UserClosing && this.DialogResult == DialogResult.None)
                this.DialogResult = DialogResult.Cancel;
        }

        private void m_Help_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            // Sends the Help button through the same override that the title-bar help button
            // (HelpButton is true) uses; the args are not checked afterward.
            OnHelpButtonClicked(args);
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_PropertyGrid.Focus();
        }
        /// <summary>
        /// Setting true fills the dialog with two sample bags bound to task 5L's observer. Setting
        /// false only stores the flag.
        /// </summary>
        internal bool Debug
        {
            get
            {
                return m_Debug;
            }
            set
            {
                m_Debug = value;
                if (value)
                {
                    DotNetObserver observer = TaskManager.Manager.GetTask(5L).Observer;
                    List<PropertyBag> list = new List<PropertyBag>();
                    PropertyBag bag = new PropertyBag();
                    bag.BagName = "General Options";
                    PropertySpec ps = new PropertySpec("Show dlgs", "System.Int32");
                    ps.SetMinMax(0, 2);
                    bag.Properties.Add(ps);
                    bag[ps.Name] = 1;

                    ps = new PropertySpec("Measurement type", typeof(string), "Measurement Settings",
                        "The type of measurement being performed on this channel","True","",typeof(StringEnumConverter));
                    ps.StringVals = new string[] {"True","False"}; //Possible string values
                    bag.Properties.Add(ps);
                    bag[ps.Name] = "True";
                    list.Add(bag);
                    bag.Observer = observer;
                    bag = new PropertyBag();
                    bag.BagName = "Logging Options";

                    ps = new PropertySpec("Log on startup", "System.String");
                    bag.Properties.Add(ps);
                    bag[ps.Name] = "Yup";

                    ps = new PropertySpec("Logging Format", typeof(string), "Measurement Settings",
                        "The format to log to", "TDMS", "", typeof(StringEnumConverter));
                    ps.StringVals = new string[] { "TDMS", "HWS", "Other" }; //Possible string values
                    bag.Properties.Add(ps);
                    bag[ps.Name] = "TDMS";
                    list.Add(bag);
                    bag.Observer = observer;
                    Observer = observer;
                    InternalInitOptions(list);
                    // ps is now "Logging Format", so the Logging Options node and that row get
                    // selected.
                    SelectedProperty = ps;
                }
            }
        }
    }
}
