/*
 * Hosts the view of a HostSurface as a child control that fills this user control, and keeps the
 * surface for callers that need it.
 */
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Shows the view of a design surface.
    /// </summary>
    public class HostControl : UserControl
    {
        private readonly HostSurface m_HostSurface;

        public HostControl(HostSurface hostSurface)
        {
            m_HostSurface = hostSurface;
            // The view must be a Control, or this cast throws.
            Control view = (Control)hostSurface.View;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        public HostSurface HostSurface
        {
            get { return m_HostSurface; }
        }
    }
}
