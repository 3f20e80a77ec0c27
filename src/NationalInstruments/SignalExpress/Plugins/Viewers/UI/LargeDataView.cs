/*
 * A data view showing a read-only, multiline text box that fills the control; TextValue reads and
 * writes its text.
 */
using System.Windows.Forms;


namespace NationalInstruments.SignalExpress.Plugins.Viewers.UI
{
    public partial class LargeDataView:DataView
    {
        public LargeDataView()
        {
            // Builds m_TextBox, which TextValue uses directly.
            InitializeComponent();
        }

        public string TextValue
        {
            get
            {
                return m_TextBox.Text;
            }
            set
            {
                m_TextBox.Text = value;
            }
        }
    }
}
