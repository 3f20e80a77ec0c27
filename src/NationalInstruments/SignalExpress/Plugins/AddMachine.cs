/*
 * Small dialog that collects a machine name or IP address; the caller shows it, checks the dialog
 * result and reads MachineName, optionally setting DeleteDialog first to retitle it for removal.
 */
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class AddMachine : Form
    {
        public AddMachine()
        {
            InitializeComponent();

            Text = Resources.IDS_ADD_MACHINE_TITLE;
            m_Description.Text = Resources.IDS_ADD_MACHINE_DESC;            
            m_OK.Text = Resources.IDS_OK;
            m_Cancel.Text = Resources.IDS_CANCEL;
            
            // Giving the buttons dialog results makes either click close a modal ShowDialog call
            // with that result.
            m_OK.DialogResult = DialogResult.OK;
            m_Cancel.DialogResult = DialogResult.Cancel;
        }

        public bool DeleteDialog
        {
            set
            {
                if (value)
                {
                    Text = Resources.IDS_REMOVE_MACHINE;
                }
                else
                {
                    Text = Resources.IDS_ADD_MACHINE_TITLE;
                }
            }
        }

        public string MachineName
        {
            get
            {
                return m_Name.Text;
            }
        }
    }
}
