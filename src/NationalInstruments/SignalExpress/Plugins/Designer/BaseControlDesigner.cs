using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// The designer of the operator-interface controls: its smart-tag lists come from
    /// InitializeDesignerActionList and GetDesignerActionList, and every component change on the
    /// surface is handed to the control's ImxwDesignerControl.ComponentChanged.
    /// </summary>
    public class BaseControlDesigner : ControlDesigner
    {
        private IComponentChangeService m_ChangeService;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            InitializeDesignerActionList();
            m_ChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (m_ChangeService != null)
                m_ChangeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
        }

        protected virtual void InitializeDesignerActionList()
        {
        }

        protected virtual DesignerActionList[] GetDesignerActionList()
        {
            return null;
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionList[] lists = GetDesignerActionList();
                return lists == null ? base.ActionLists : new DesignerActionListCollection(lists);
            }
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            ImxwDesignerControl control = Control as ImxwDesignerControl;
            if (control != null)
                control.ComponentChanged(sender, e);
        }

        private bool m_InDrag;

        /// <summary>
        /// A move with the mouse, which ends with a drop on the operator interface. Where the
        /// platform's drag runs to its end inside this call, a mouse move it hands on meanwhile
        /// starts no second drag, and a drag that returns without a drop there, as when the
        /// control is let go outside it, is ended by a drop where the mouse was let go.
        /// </summary>
        protected override void OnMouseDragBegin(int x, int y)
        {
            if (m_InDrag)
                return;
            m_InDrag = true;
            try
            {
                base.OnMouseDragBegin(x, y);
            }
            finally
            {
                m_InDrag = false;
            }
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            mxwUserControl parent = Control.Parent as mxwUserControl;
            if (host != null && host.InTransaction && parent != null)
                parent.DropAt(System.Windows.Forms.Control.MousePosition);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ChangeService != null)
                m_ChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            base.Dispose(disposing);
        }
    }
}
