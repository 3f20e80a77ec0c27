/*
 * Plain form that only hosts the shared-variable view, which its designer part lays out.
 */
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    public partial class TestSharedVar : Form
    {
        public TestSharedVar()
        {
            InitializeComponent();
        }
    }
}
