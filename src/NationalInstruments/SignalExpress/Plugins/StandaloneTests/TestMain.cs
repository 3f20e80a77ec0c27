/*
 * A launcher form whose right-click menu opens one test window or dialog per item. Each click
 * handler builds a fresh instance on every click. Most open modelessly with Show, while the
 * options and rename dialogs block with ShowDialog.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress;
using NationalInstruments.SignalExpress.Shared;


namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    public partial class TestMain : Form
    {
        public TestMain()
        {
            InitializeComponent();
            // InitializeComponent creates the menu strip but does not attach it to the form; this
            // assignment is what makes right-clicking the form show it.
            this.ContextMenuStrip = contextMenuStrip1;
        }

        private void channelViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestForm t = new TestForm();
            // Show returns at once, so clicking the item again opens another independent copy.
            t.Show();
        }

        private void sharedVarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestSharedVar t = new TestSharedVar();
            t.Show();
        }

        private void eventViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestEventViewer t = new TestEventViewer();
            t.Show();
        }

        private void viewersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestViewers t = new TestViewers();
            t.Show();
        }

        private void designerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestDesigner t = new TestDesigner();
            t.Show();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {          
            OptionsDlg dlg = new OptionsDlg();
            // Debug is set before the dialog opens so it applies for the dialog's whole lifetime.
            dlg.Debug = true;
            // ShowDialog blocks this form until the options dialog closes.
            dlg.ShowDialog();
        }

        private void myStepsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyStepTest t = new MyStepTest();
            t.Show();
        }

        private void rulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestRules t = new TestRules();
            t.Show();
        }

        private void errorViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ErrorViewDlg dlg = new ErrorViewDlg();
            dlg.Debug = true;
            dlg.Show();
        }

        private void renameDlgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameDlg dlg = new RenameDlg();
            dlg.ShowDialog();
            // NewName is read only after ShowDialog returns, once the user has closed the dialog.
            string newname = dlg.NewName;
        }

        private void testExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] data = new string[2];
            data[0] = "one data";
            data[1] = "two data";
            string[] titles = new string[2];
            titles[0] = "One";
            titles[1] = "Two";
            // The arrays pair by index: title "One" goes with "one data", and "Two" with "two
            // data".
            Helpers.CopyToExcel(null, data, titles);
        }
    }
}
