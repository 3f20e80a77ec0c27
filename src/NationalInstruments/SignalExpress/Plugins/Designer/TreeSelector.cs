/*
 * Shows a modal dialog that lists a task's blocks and their parameters as a tree, keeping only the
 * branches that lead to a parameter which can be bound to a given control. TreeUITypeEditor opens
 * it from a property grid. Init must run before the dialog is shown: it fills the tree through
 * RecurseAddParams and preselects the node whose parameter ID matches the starting value.
 * Selecting a node enables OK only when that node's parameter type equals the control's DataType.
 * When the dialog returns OK, EditValue reads Value and builds a new binding from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using NationalInstruments;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Allows selection of a parameter on an existing Op
    /// </summary>
    public class TreeSelector : Form
    {
        /// <summary>
        /// ID of the parameter to preselect; RecurseAddParams compares each parameter's ID against
        /// it.
        /// </summary>
        private Guid m_CurrentValue;
        /// <summary>
        /// Selection saved in OnFormClosed, which Value uses when the tree no longer reports a
        /// selection.
        /// </summary>
        private TreeNode m_ClosedSelection;
        /// <summary>
        /// Both lists start empty, so the three-argument Init works without them. An allowed
        /// parameter is shown even if it would not be bindable, and a disallowed one is always
        /// hidden.
        /// </summary>
        private mxwProgrammaticParameterBindingCollection m_AllowCollection = new mxwProgrammaticParameterBindingCollection();
        private mxwProgrammaticParameterBindingCollection m_DisallowCollection = new mxwProgrammaticParameterBindingCollection();
        /// <summary>
        /// Control being bound. Its DataType and BoundParameters decide which parameters appear, so
        /// Init must set it before the tree is built.
        /// </summary>
        private ImxwDesignerControl m_Ctrl;
        private Form m_HelpForm;

        private IContainer components = null;
        private TreeView m_Tree;
        private Button m_Cancel;
        private Button m_OK;
        private System.Windows.Forms.Label m_HelpText;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeSelector"/> class.
        /// </summary>
        public TreeSelector()
        {
            InitializeComponent();

            Text = Resources.IDS_SELECT_PP;
            m_HelpText.Text = Resources.IDS_SELECT_PP_HELP;
            CancelButton = m_Cancel;
            AcceptButton = m_OK;
            m_Tree.ImageList 
                = m_Tree.StateImageList
                = SharedImageList.GlobalImageList;
            // OK stays disabled until m_Tree_AfterSelect sees a node whose parameter type matches
            // the control.
            m_OK.Enabled = false;
            ShowIcon = false;

            // The help is shown on a separate form that lives as long as this one.
            // It is never closed; it is reused each time the help button is pressed.
            m_HelpForm = new Form();
            m_HelpForm.CreateControl();
        }

        /// <summary>
        /// Initializes the specified obj.
        /// </summary>
        /// <param name="task">task</param>
        /// <param name="obj">The ctrl.</param>
        /// <param name="initialValue">The initial value.</param>
        /// <param name="disallowCollection">The disallow collection.</param>
        /// <param name="allowCollection">The allow collection.</param>
        public void Init(mxwTask task, ImxwDesignerControl obj, Guid initialValue, 
                        mxwProgrammaticParameterBindingCollection disallowCollection, mxwProgrammaticParameterBindingCollection allowCollection)
        {
            // The filters are stored before delegating, because RecurseAddParams reads them while
            // the tree is built.
            m_DisallowCollection = disallowCollection;
            m_AllowCollection = allowCollection;
            Init(task, obj, initialValue);
        }

        /// <summary>
        /// Initializes the specified obj.
        /// </summary>
        /// <param name="task">task</param>
        /// <param name="obj">The ctrl.</param>
        /// <param name="initialValue">The initial value.</param>
        public void Init(mxwTask task, ImxwDesignerControl obj, Guid initialValue)
        {
            m_CurrentValue = initialValue;
            m_Ctrl = obj;

            // Each block becomes a top-level node and is removed again if none of its parameters
            // survive. Block nodes get no Tag, so selecting one makes Value return null.
            foreach (mxwBlock block in task.Blocks)
            {
                TreeNode node = m_Tree.Nodes.Add(block.Unknown.ToString(), block.Name, block.ImageIndex);
                node.SelectedImageIndex = block.ImageIndex;
                if (!RecurseAddParams(node, block.Parameters))
                    m_Tree.Nodes.Remove(node);
            }

        }

        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            // The help window is parented to the hidden m_HelpForm and opens a fixed topic in a
            // help file whose name is adjusted for the language.
            Help.ShowHelp(m_HelpForm, Helpers.HelpDir + Helpers.AppendLang("\\expresswb") + ".chm",
                                HelpNavigator.Topic, "Bound_Param_Editor.html");
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public mxwProgrammaticParameter Value
        {
            get
            {
                // Falls back to the selection captured at close. A node whose Tag is not a
                // parameter, such as a block node, yields null.
                TreeNode selected = m_Tree.SelectedNode ?? m_ClosedSelection;
                if (selected != null)
                    return selected.Tag as mxwProgrammaticParameter;
                else
                    return null;
            }
        }

        /// <summary>
        /// Some platforms clear a tree's selection once its window is gone, so the selection is
        /// kept as the dialog closes.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_ClosedSelection = m_Tree.SelectedNode;
            base.OnFormClosed(e);
        }

        // True if we found something that could be bound to the control, or
        // one of its children (in which case we want to show it)

        /// <summary>
        /// Recurses the add params.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="list">The list.</param>
        /// <returns>R recurse the add params.</returns>
        protected bool RecurseAddParams(TreeNode parent, mxwPPCollection list)
        {
            // Becomes true once any parameter in this list is kept, which tells the caller to keep
            // its own node.
            bool returnVal = false;

            foreach (mxwProgrammaticParameter parm in list)
            {
                bool show = false;

                string name = parm.Name;

                // A parameter that has sub-parameters and a string value is labelled with that
                // value instead of its Name.
                if (parm.Value is String && parm.SubParameters.Count > 0)
                    name = parm.Value as String;

                TreeNode node = parent.Nodes.Add(parm.Unknown.ToString(), name, parm.ImageIndex);
                node.SelectedImageIndex = parm.ImageIndex;
                node.Tag = parm;

                // Children are added first, both sub-parameters and grouped parameters under the
                // same node. A parameter that cannot be bound itself still stays visible when a
                // descendant is kept, so the user can reach that descendant.
                show |= RecurseAddParams(node, parm.SubParameters);
                show |= RecurseAddParams(node, parm.GroupedParameters);

                // Bindable means the type matches the control, the parameter is not bound
                // elsewhere, it is usable in the interface, and it is not already bound to this
                // control.
                if (parm.Type == m_Ctrl.DataType &&
                    !parm.IsBound && parm.CanUseInOI &&
                    !m_Ctrl.BoundParameters.Contains(parm))
                    show = true;

                if (m_AllowCollection.Contains(parm))
                    show = true;

                // The disallow check runs last, so it overrides the allow list, the bindable test
                // and kept descendants. For example, a parameter found in both lists is removed
                // together with its whole subtree.
                if (m_DisallowCollection.Contains(parm))
                    show = false;

                if (!show)
                    parent.Nodes.Remove(node);
                else
                {
                    returnVal = true;
                    // Preselects the node matching the starting ID. Only kept nodes are compared,
                    // so a hidden match leaves nothing selected.
                    if (parm.ID == m_CurrentValue)
                                m_Tree.SelectedNode = node;
                }
            }

            return returnVal;
        }

        private void m_Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // OK follows the latest selection. A node kept only for its descendants, or an allowed
            // parameter of another type, leaves OK disabled.
            if (e.Node != null)
            {
                mxwProgrammaticParameter param = e.Node.Tag as mxwProgrammaticParameter;

                if (param != null && param.Type == m_Ctrl.DataType)
                    m_OK.Enabled = true;
                else
                    m_OK.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_Tree = new TreeView();
            this.m_Cancel = new Button();
            this.m_OK = new Button();
            this.m_HelpText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Tree
            // 
            this.m_Tree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_Tree.Location = new Point(12, 30);
            this.m_Tree.Name = "m_Tree";
            this.m_Tree.Size = new Size(394, 271);
            this.m_Tree.TabIndex = 0;
            this.m_Tree.AfterSelect += new TreeViewEventHandler(this.m_Tree_AfterSelect);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_Cancel.DialogResult = DialogResult.Cancel;
            this.m_Cancel.Location = new Point(331, 312);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new Size(75, 23);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = Resources.IDS_CANCEL;
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_OK.DialogResult = DialogResult.OK;
            this.m_OK.Location = new Point(250, 312);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new Size(75, 23);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = Resources.IDS_OK;
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_HelpText
            // 
            this.m_HelpText.AutoSize = true;
            this.m_HelpText.Location = new Point(12, 10);
            this.m_HelpText.Name = "m_HelpText";
            this.m_HelpText.Size = new Size(84, 13);
            this.m_HelpText.TabIndex = 2;
            this.m_HelpText.Text = "Step parameters";
            // 
            // TreeSelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(418, 347);
            this.Controls.Add(this.m_HelpText);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Tree);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TreeSelector";
            this.ShowInTaskbar = false;
            this.Text = "Bound Parameter Editor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Modal editor that lets the user pick a parameter binding
    /// </summary>
    public class TreeUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the value.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // If the context, the instance, the provider or the editor service is missing, the
            // incoming value is returned unchanged.
            if (context != null && context.Instance != null && provider != null)
            {
                IWindowsFormsEditorService editorService =
                    (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (editorService != null)
                {
                    // The task comes from the provider's services, and Init enumerates its Blocks.
                    mxwTask task = (mxwTask)provider.GetService(typeof(mxwTask));
                    TreeSelector ui = new TreeSelector();

                    ImxwDesignerControl ctrl = (context.Instance as ImxwDesignerControl);

                    // The incoming value is read as a binding, and its ParameterID selects the
                    // starting node.
                    Guid start = (value as mxwProgrammaticParameterBinding).ParameterID;

                    // The three-argument Init is used, so the allow and disallow lists stay empty
                    // here.
                    ui.Init(task, ctrl, start);

                    if (editorService.ShowDialog(ui) == DialogResult.OK)
                    {
                        // On OK a new binding is built from the chosen parameter and initialised
                        // with the task and control without binding. On Cancel the original object
                        // is returned.
                        mxwProgrammaticParameterBinding binding = new mxwProgrammaticParameterBinding();
                        binding.SetBindingParameter(ui.Value);
                        binding.InitWithoutBind(task, ctrl);
                        value = binding;
                    }
                }
            }

            return value;
        }
    }
}
