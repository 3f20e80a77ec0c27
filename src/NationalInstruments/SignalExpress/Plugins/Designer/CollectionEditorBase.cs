using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// A collection editor that gives its subclasses the parts of its form: the property grid of
    /// the selected item, the up and down buttons, and a call when Remove is clicked.
    /// </summary>
    public class CollectionEditorBase : CollectionEditor
    {
        private PropertyGrid m_Grid;
        private Control m_UpButton;
        private Control m_DownButton;

        public CollectionEditorBase(Type type)
            : base(type)
        {
        }

        protected PropertyGrid Grid
        {
            get { return m_Grid; }
        }

        /// <summary>
        /// Null when the form has no such button.
        /// </summary>
        protected Control UpButton
        {
            get { return m_UpButton; }
        }

        protected Control DownButton
        {
            get { return m_DownButton; }
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();
            FindParts(form);
            return form;
        }

        /// <summary>
        /// The edited items go back into the collection; the component that owns it is told of
        /// the change, so its designer sees the new items.
        /// </summary>
        protected override object SetItems(object editValue, object[] value)
        {
            object result = base.SetItems(editValue, value);
            IComponentChangeService changes = Context == null ? null : (IComponentChangeService)Context.GetService(typeof(IComponentChangeService));
            if (changes != null && Context.Instance != null)
                changes.OnComponentChanged(Context.Instance, Context.PropertyDescriptor, null, null);
            return result;
        }

        /// <summary>
        /// Called after the form has removed the selected item.
        /// </summary>
        protected virtual void OnRemoveClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Where the form lists what CreateInstance returned even when it is null, as when a
        /// subclass's picker was cancelled, that item, the one without text, is taken out as soon
        /// as the list shows it, so a cancelled Add leaves the list as it was.
        /// </summary>
        private void List_Invalidated(object sender, InvalidateEventArgs e)
        {
            ListBox list = (ListBox)sender;
            for (int i = list.Items.Count - 1; i >= 0; i--)
            {
                if (GetDisplayText(null) == list.GetItemText(list.Items[i]))
                    list.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// The buttons are known by name, or by text where the form does not name them.
        /// </summary>
        private void FindParts(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is PropertyGrid && m_Grid == null)
                    m_Grid = (PropertyGrid)control;
                else if (control is Button && (control.Name == "upButton" || control.Text == "Up"))
                    m_UpButton = control;
                else if (control is Button && (control.Name == "downButton" || control.Text == "Dn"))
                    m_DownButton = control;
                else if (control is Button && (control.Name == "removeButton" || control.Text == "Remove"))
                    control.Click += new EventHandler(OnRemoveClick);
                else if (control is ListBox)
                    control.Invalidated += new InvalidateEventHandler(List_Invalidated);
                else
                    FindParts(control);
            }
        }
    }
}
