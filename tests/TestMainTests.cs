/*
 * Opens the harness's main form and clicks each item of its context menu in turn. Each click must
 * open a form, record a modal dialog, or be the Test Excel item. A timer running every 300 ms
 * closes each modal form it finds and records its type name, which lets a click that shows a modal
 * dialog return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using Xunit;

namespace Plugins.Tests
{
    public class TestMainTests
    {
        /// <summary>
        /// Each item of the harness's menu opens its screen without an exception; modal screens are
        /// closed by a timer while they are up.
        /// </summary>
        [Fact]
        public void EveryMenuItemOpensItsScreen()
        {
            Ui.Run(delegate
            {
                TestMain main = new TestMain();
                main.Show();
                Timer closer = new Timer();
                closer.Interval = 300;
                List<string> modal = new List<string>();
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        modal.Add(form.GetType().Name);
                        form.Close();
                    }
                };
                closer.Start();
                try
                {
                    // The loop below covers exactly these 11 items.
                    Assert.Equal(11, main.ContextMenuStrip.Items.Count);
                    foreach (ToolStripItem item in main.ContextMenuStrip.Items)
                    {
                        Form[] before = Application.OpenForms.Cast<Form>().ToArray();
                        int modalBefore = modal.Count;
                        item.PerformClick();
                        // DoEvents lets a modeless form that was just opened register before the
                        // open forms are compared with the earlier list.
                        Application.DoEvents();
                        Form[] opened = Application.OpenForms.Cast<Form>().Except(before).ToArray();
                        // Test Excel is allowed to open nothing.
                        Assert.True(opened.Length > 0 || modal.Count > modalBefore || item.Text == "Test Excel", item.Text + " opened nothing");
                        foreach (Form form in opened)
                            form.Close();
                    }
                    // Only these two items open modal dialogs, and in this order.
                    Assert.Equal(new[] { "OptionsDlg", "RenameDlg" }, modal);
                }
                finally
                {
                    closer.Stop();
                    main.Close();
                }
            });
        }
    }
}
