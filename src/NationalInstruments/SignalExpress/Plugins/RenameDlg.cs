/*
 * Dialog that edits a single name: the designer builds the text box and OK/Cancel buttons, the
 * constructor swaps in resource texts, and NewName reads and writes the box.
 */
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class RenameDlg : Form
    {
        public RenameDlg()
        {
            InitializeComponent();

            Text = Properties.Resources.IDS_RENAME_DLG;
            m_Label.Text = Properties.Resources.IDS_RENAME_DESC;
            m_OK.Text = Properties.Resources.IDS_OK;
            m_Cancel.Text = Properties.Resources.IDS_CANCEL;
        }

        /// <summary>
        /// The box's MaxLength of 64 limits typing only; text assigned here is not truncated.
        /// </summary>
        public string NewName
        {
            get
            {
                return this.m_Name.Text;
            }
            set { this.m_Name.Text = value; }
        }
    }
}
