using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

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

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ChangeService != null)
                m_ChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            base.Dispose(disposing);
        }
    }
}
