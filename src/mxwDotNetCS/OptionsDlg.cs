using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
	/// <summary>
	/// A general dialog to support multiple PropertyBag sets in a single dialog.
	/// propertyBags are managed with a tree to the left of the control and a standard
	/// property grid to the right.
	/// 
	/// The General arrangement was taken from MS Office's Tools | Options dialog
	/// 
	/// The dialog communicates with its parent through the observer, which receives
	/// notification of values updated in the property bags.
	/// </summary>
	public class OptionsDlg : System.Windows.Forms.Form
	{
        #region Object Model
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private mxwPropertyGrid m_PropertyGrid;
        private System.Windows.Forms.TreeView m_TreeView;
        private System.Windows.Forms.Button m_RestoreDefaults;

        DotNetObserver m_Observer;

        #endregion



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Window Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_OK = new System.Windows.Forms.Button();
            m_Cancel = new System.Windows.Forms.Button();
            m_TreeView = new System.Windows.Forms.TreeView();
            m_RestoreDefaults = new System.Windows.Forms.Button();
            m_PropertyGrid = new mxwDotNetCS.mxwPropertyGrid();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.AutoSize = true;
            this.m_OK.Location = new System.Drawing.Point(564, 431);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(80, 25);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = mxwDotNetCS.Properties.Resources.IDS_OK;
            this.m_OK.UseVisualStyleBackColor = true;
            this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.AutoSize = true;
            this.m_Cancel.Location = new System.Drawing.Point(650, 431);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(80, 25);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = mxwDotNetCS.Properties.Resources.IDS_CANCEL;
            this.m_Cancel.UseVisualStyleBackColor = true;
            this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
            // 
            // m_TreeView
            // 
            this.m_TreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left))));
            this.m_TreeView.HideSelection = false;
            this.m_TreeView.Location = new System.Drawing.Point(13, 12);
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.Size = new System.Drawing.Size(179, 409);
            this.m_TreeView.TabIndex = 4;
            this.m_TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterSelect);
            // 
            // m_RestoreDefaults
            // 
            this.m_RestoreDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RestoreDefaults.AutoSize = true;
            this.m_RestoreDefaults.Location = new System.Drawing.Point(433, 431);
            this.m_RestoreDefaults.Name = "m_RestoreDefaults";
            this.m_RestoreDefaults.Size = new System.Drawing.Size(125, 25);
            this.m_RestoreDefaults.TabIndex = 5;
            this.m_RestoreDefaults.Text = mxwDotNetCS.Properties.Resources.IDS_RESTORE_DEFAULTS;
            this.m_RestoreDefaults.UseVisualStyleBackColor = true;
            this.m_RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
            // 
            // m_PropertyGrid
            // 
            this.m_PropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PropertyGrid.Location = new System.Drawing.Point(203, 12);
            this.m_PropertyGrid.Name = "m_PropertyGrid";
            this.m_PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.m_PropertyGrid.Size = new System.Drawing.Size(527, 409);
            this.m_PropertyGrid.TabIndex = 2;
            this.m_PropertyGrid.ToolbarVisible = false;
            // 
            // OptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 466);
            this.Controls.Add(this.m_RestoreDefaults);
            this.Controls.Add(this.m_TreeView);
            this.Controls.Add(this.m_PropertyGrid);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDlg_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public OptionsDlg()
        {
            DotNetCSHelpers.Initialize();

            // Required for Windows Form Designer support
            InitializeComponent();

            // Escape triggers m_Cancel, which sets Cancel and closes the dialog.
            CancelButton = m_Cancel;

            Text = mxwDotNetCS.Properties.Resources.IDS_OPTIONS;
            // Set after InitializeComponent so it overrides the designer's values.
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// The getter computes the size from the child controls instead of reading the form's own
        /// size; the setter passes straight through. With a 527x409 grid, a 25-high OK button and a
        /// 179-wide tree, it gives 766x474. It hides Form.Size only for callers holding an
        /// OptionsDlg reference.
        /// </summary>
        public new Size Size
        {
            get
            {
                int height = m_PropertyGrid.Height + m_OK.Height + 40;
                int width = m_PropertyGrid.Width + m_TreeView.Width + 60;

                Size size = new Size(width, height);
                return size;
            }
            set
            {
                base.Size = value;
            }
        }


        #endregion

        #region Accessors
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DotNetObserver Observer
        {
            get
            {
                if (m_Observer == null)
                    throw new Exception("Null observer");

                return m_Observer;
            }
            set
            {
                m_Observer = value;
                // Forwarded so the grid can also report context help and edits to the host.
                m_PropertyGrid.Observer = m_Observer;
            }
        }

        /// <summary>
        /// Write-only. It selects the first bag whose Properties contains the spec, and does
        /// nothing if none does. Every tree node's Tag must be a PropertyBag.
        /// </summary>
        public PropertySpec SelectedProperty
        {
            set
            {
                if (value == null)
                    return;

                // Find the bag with this property and set it
                foreach (TreeNode node in m_TreeView.Nodes)
                {
                    PropertyBag bag = node.Tag as PropertyBag;
                    int index = bag.Properties.IndexOf(value);
                    if (index > -1)
                    {
                        // Select it
                        m_TreeView.SelectedNode = node;
                        // Must be assigned before SetSelectedProperty, because that search starts
                        // from the grid's current selection.
                        m_PropertyGrid.SelectedObject = bag;

                        // Now to fully set things up we have to expand the items of the selected property
                        m_PropertyGrid.SetSelectedProperty(value.Name);

                        break;
                    }
                }
            }
        }

        // We use a delegate (Func) which allows for a function pointer 
        // to this function to executed on the original thread
        // of this window.
        private delegate void Func();
        #endregion

        #region Methods

        /// <summary>
        /// This function is called in response to the PropertySheet.Load function
        /// only at that point in time do we have a list of property bags to present
        /// to the page
        /// </summary>
        /// <param name="list"></param>
        public void InitOptions(List<PropertyBag> list)
        {
            // Once a handle exists, the work is marshalled to the window's thread. Invoke blocks
            // until that work is done. Before the handle exists Invoke cannot be used, so the call
            // is made directly.
            if (IsHandleCreated)
            {
                // need to invoke the original thread

                // we must pass an instance of function to the Invoke method
                // using an anonymous delegate we create a function which calls this instance of the 
                // function with the parameter
                Func func = delegate() { InternalInitOptions(list); };
                this.Invoke(func);
            }
            else
            {
                // this function can be called as the original thread
                // instantiate the rest
                InternalInitOptions(list);
            }
        }

        // This is the real instance processing routine from the InitOptions function
        // which will execute on the original thread of the window
        internal void InternalInitOptions(List<PropertyBag> list)
        {
            // remember the name of the currently selected node
            string nameSelected = m_TreeView.SelectedNode == null ? "" : m_TreeView.SelectedNode.Text;

            foreach (TreeNode oldNode in m_TreeView.Nodes)
            {
                ((PropertyBag)oldNode.Tag).SetValue -= new PropertySpecEventHandler(Bag_SetValue);
            }
            m_TreeView.Nodes.Clear();
            TreeNode tnSelected = null;

            // read off the tree objects
            foreach (PropertyBag bag in list)
            {
                tnSelected = m_TreeView.Nodes.Add(bag.BagName);
                tnSelected.Tag = bag;

                // setup observer pattern
                bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);

                // If several bags share the name, the last one stays selected.
                if (bag.BagName.CompareTo(nameSelected) == 0)
                {
                    m_TreeView.SelectedNode = tnSelected;
                }
            }

            if (m_TreeView.SelectedNode == null && m_TreeView.Nodes.Count > 0)
            {
                m_TreeView.SelectedNode = m_TreeView.Nodes[0];
            }
        }

        // A delegate to let the client of this window known that the client
        // should restore defaults
        public event EventHandler OnRestoreDefaults;

        #endregion

        #region Event Handlers
        // When a new tree item is selected we have to read this
        // item from the selected property bags
        private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reassigning the same object would rebuild the grid and lose the current row.
            if (m_PropertyGrid.SelectedObject != e.Node.Tag)
            {
                m_PropertyGrid.SelectedObject = e.Node.Tag;
            }
        }

        // When the client changes a property value within
        // the property grid we have to notify the client
        // of process by using a delegate. 
        void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            // Observer must be set before any bag value changes; this handler uses the field with
            // no null check.
            m_Observer.SendSetValueEvent(this, e);
        }

        private void m_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            if (OnRestoreDefaults != null)
            {
                OnRestoreDefaults(sender, e);
            }
        }

        private void OptionsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close from the title bar leaves DialogResult as None. Mapping it to Cancel gives
            // callers the same result as the Cancel button.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (DialogResult == DialogResult.None)
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Gives keyboard focus to the grid so property editing starts right away.
            m_PropertyGrid.Focus();

        }
        #endregion

        bool m_Debug;   // member as to whether we are in debug mode

        #region Tests

        /// <summary>
        /// Setting true fills the dialog with two sample bags. Setting false only clears the flag
        /// and leaves the contents as they are.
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
                    DotNetObserver observer = DotNetObserver.GetObserver(5);
                    List<PropertyBag> list = new List<PropertyBag>();
                    PropertyBag bag = new PropertyBag();
                    bag.BagName = "General Options";
                    PropertySpec spec = new PropertySpec("Show dlgs", "System.Int32");
                    bag.Properties.Add(spec);
                    bag[spec.Name] = 1;

                    spec = new PropertySpec("Measurement type", typeof(string),
                                        "Measurement Settings", "The type of measurement being performed on this channel",
                                        "True", "", typeof(StringEnumConverter));

                    spec.StringVals = new string[] { "True", "False" };
                    bag.Properties.Add(spec);
                    bag[spec.Name] = "True";

                    list.Add(bag);
                    bag.Observer = observer;
                    bag = new PropertyBag();
                    bag.BagName = "Logging Options";
                    spec = new PropertySpec("Log on startup", "System.String");
                    bag.Properties.Add(spec);
                    bag[spec.Name] = "Yup";
                    spec = new PropertySpec("Logging Format", typeof(string), "Measurement Settings",
                                          "The format to log to", "TDMS", "", typeof(StringEnumConverter));
                    spec.StringVals = new string[] { "TDMS", "HWS", "Other" };
                    bag.Properties.Add(spec);
                    bag[spec.Name] = "TDMS";

                    list.Add(bag);
                    bag.Observer = observer;

                    // Assigned before the tree is built, because the bags' SetValue handler
                    // forwards through the observer.
                    Observer = observer;

                    InternalInitOptions(list);

                    // Runs last, once the tree holds the bags. It selects "Logging Format" in the
                    // second bag.
                    SelectedProperty = spec;
                }

            }
        }
        #endregion
    }
}
