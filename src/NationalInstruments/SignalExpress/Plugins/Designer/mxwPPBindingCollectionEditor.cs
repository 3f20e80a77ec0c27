/*
 * Customizes the designer's collection form for programmatic parameter bindings: it hides the
 * reordering buttons, wires the help button, and tracks grid selection. Adding an item opens a
 * TreeSelector dialog and builds a boolean, enum or double binding based on the chosen parameter's
 * type. The new binding is set up inside a designer transaction, between component-changing and
 * component-changed notifications. Removals and additions are recorded in two lists that live as
 * long as the editor instance and are handed to every later TreeSelector.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

using NationalInstruments.UI;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.UI.WindowsForms;

using NationalInstruments.SignalExpress.Shared;



#pragma warning disable 1591 // disable warnings on XML comments not present
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// A CollectionEditor for the Programmatic Parameters
    /// </summary>
    internal class mxwPPBindingCollectionEditor : CollectionEditorBase
    {
        /// <summary>
        /// Updated only by Grid_SelectedObjectsChanged: on each selection change the current value
        /// shifts into m_PrevSelectedBinding.
        /// </summary>
        mxwProgrammaticParameterBinding m_SelectedBinding;
        mxwProgrammaticParameterBinding m_PrevSelectedBinding;
        Form m_HelpForm;
        /// <summary>
        /// Filled with bindings, but entries are also removed by parameter (Remove(Parameter)), so
        /// each parameter should appear at most once here.
        /// </summary>
        mxwProgrammaticParameterBindingCollection m_RemovedBindings = new mxwProgrammaticParameterBindingCollection();
        mxwProgrammaticParameterBindingCollection m_AddedBindings = new mxwProgrammaticParameterBindingCollection();
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">The mxwProgrammaticParameterBindingCollection type</param>
        public mxwPPBindingCollectionEditor(System.Type type)
            : base(type)
        {
            // Serves only as the parent window for Help.ShowHelp; CreateControl forces its handle
            // to exist before help is shown.
            m_HelpForm = new Form();
            m_HelpForm.CreateControl(); // Just to make sure Control IDs are created.
        }

        /// <summary>
        /// Partially implements the collectioneditor.
        /// </summary>
        /// <returns>The CollectionEditorControl to be displayed</returns>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm rv = base.CreateCollectionForm();
            rv.HelpButtonClicked += new CancelEventHandler(form_HelpButtonClicked);            
            rv.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PPEditorTitle;

            // These grid handlers are attached each time a collection form is created, on the
            // editor's shared Grid.
            Grid.SelectedObjectsChanged += new EventHandler(Grid_SelectedObjectsChanged);

            Grid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(Grid_SelectedGridItemChanged);
            // Hide the up and down button. Reordering this list is not supported.
            if (UpButton != null)
            {
                UpButton.Visible = false;
            }
            if (DownButton != null)
            {
                DownButton.Visible = false;
            }
            return rv;
        }

        void Grid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            // Expands any expandable property as soon as it is selected, so nested values such as
            // a double binding's Scale show without an extra click.
            if (Grid.SelectedGridItem != null && Grid.SelectedGridItem.Expandable)
            {
                Grid.SelectedGridItem.Expanded = true;
            }
        }        
        /// <summary>
        /// Tracks the currently and previously selected bindings when the grid selection changes.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">E.</param>
        void Grid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            m_PrevSelectedBinding = m_SelectedBinding;
            m_SelectedBinding = Grid.SelectedObject as mxwProgrammaticParameterBinding;

            // Selecting a binding again takes its parameter back out of the removed list, so the
            // selector no longer treats it as removed.
            if (m_SelectedBinding != null && m_RemovedBindings.Contains(m_SelectedBinding.Parameter))
            {
                m_RemovedBindings.Remove(m_SelectedBinding.Parameter);
            }
        }
        /// <summary>
        /// When user clicks the removebutton the binding is removed.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">E.</param>
        protected override void OnRemoveClick(System.Object sender, EventArgs e)
        {
            base.OnRemoveClick(sender, e);
            // Records m_PrevSelectedBinding rather than m_SelectedBinding, so the binding taken as
            // removed is whatever was selected before the latest selection change.
            if (m_PrevSelectedBinding != null)
            {
                m_RemovedBindings.Add(m_PrevSelectedBinding);
                m_AddedBindings.Remove(m_PrevSelectedBinding);                
            }            
        }
        void form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // The path is the help directory plus a language-specific file name ending in .chm,
            // opened at a fixed topic page.
            Help.ShowHelp(m_HelpForm, Helpers.HelpDir + Helpers.AppendLang("\\expresswb") + ".chm", HelpNavigator.Topic, "Bound_Param_DB.html");
        }
        /// <summary>
        /// Creates and populates new programmatic binding.
        /// </summary>
        /// <param name="itemType">The type of the instance</param>
        /// <returns>The created instance</returns>
        protected override Object CreateInstance(System.Type itemType)
        {
            IWindowsFormsEditorService editorSvc = GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            
            IUIService UIService = (IUIService)GetService(typeof(IUIService));

            // At least one dialog service is required; when both exist, editorSvc is preferred at
            // the ShowDialog step below.
            if (editorSvc == null && UIService == null)
            {
                MessageSink.Sink.DebugFail(this, "Could not get ui service.");
                return null;
            }

            mxwTask task = (mxwTask)GetService(typeof(mxwTask));
             TreeSelector sel = new TreeSelector();

            // The context instance may be the designer control itself, or a designer action
            // context that wraps it.
            ImxwDesignerControl designer = Context.Instance as ImxwDesignerControl;
            if (designer == null)
            {
                //Should work for both Component Instance type as well as VI instance type
                IDesignerActionContextService designerActionContext = Context.Instance as IDesignerActionContextService;
                if (designerActionContext != null)
                {
                    designer = designerActionContext.Context as ImxwDesignerControl;
                }
            }
            if (designer == null)
            {
                MessageSink.Sink.DebugFail(this, "Could not get ImxwDesignerControl.");
                return null;
            }
                
            // The selector receives the running added and removed lists, so choices made earlier
            // in this editing session are reflected in it.
            sel.Init(task, designer, Guid.Empty, m_AddedBindings,m_RemovedBindings);
            DialogResult result;

            if (editorSvc != null)
            {
                result = editorSvc.ShowDialog(sel);
            }
            else
            {
                result = UIService.ShowDialog(sel);
            }

            if (result == DialogResult.OK)
            {
				object binding = null;
				// A boolean parameter gets a boolean binding and an enum parameter gets an enum
				// binding; every other type falls to the double binding, which applies a
				// LinearScale.
				if (sel.Value.Type == Helpers.g_LVBooleanType)
				{
					binding = base.CreateInstance(typeof(mxwBooleanProgrammaticParameterBinding));
				}
                else if(sel.Value.Type == Helpers.g_LVEnumType)
                {
                    binding = base.CreateInstance(typeof(mxwEnumProgrammaticParameterBinding));
                }
                else
                {
                    binding = base.CreateInstance(typeof(mxwDoubleProgrammaticParameterBinding));
                }

                IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;

                // Order matters: the changing notification is raised, then the transaction wraps
                // setting the parameter ID and the owner-only initialization, and the changed
                // notification is raised after commit.
                svc.OnComponentChanging(binding, null);
                DesignerTransaction t = host.CreateTransaction("Binding");

                mxwProgrammaticParameterBinding ppBinding = binding as mxwProgrammaticParameterBinding;

                ppBinding.SetBindingParameter(sel.Value);
                // Sets the designer as owner without data binding the parameter.
                ppBinding.InitWithoutBind(task, designer);

                t.Commit();
                svc.OnComponentChanged(binding, null, null, null);
                // Marks the binding as added and clears its parameter from the removed list, so
                // one parameter never sits in both.
                m_AddedBindings.Add(ppBinding);
                m_RemovedBindings.Remove(ppBinding.Parameter);
                
                return binding;
            }
            // A cancelled dialog returns null, and no binding is created.
            return null;

        }
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
