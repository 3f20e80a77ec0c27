/*
 * Drives the event viewer and error view test forms through their click handlers and reads their
 * private lists back through Priv to check what is shown, in what order and with what counts. Each
 * test runs its UI work inside Ui.Run, and the summary test spreads its steps over several Ui.Run
 * calls with Ui.Pump between them. The Test button's six sample events are the shared fixture:
 * most assertions name their titles, types and details directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using Xunit;

namespace Plugins.Tests
{
    public class EventTests
    {
        /// <summary>
        /// Returns titles in the order the sorted list keeps its keys, which the tests take as the
        /// order the viewer lists them in.
        /// </summary>
        private static List<string> VisibleTitles(EventViewer viewer)
        {
            return Priv.Get<SortedList<EventItem, EventItem>>(viewer, "m_VisibleEvents").Keys.Select(i => i.Title).ToList();
        }

        /// <summary>
        /// The Event Viewer screen's Test adds six events, listed newest first and counted by
        /// type; a second Test, on a machine that writes the day first, keeps the six look-alikes
        /// too, as two equal events are both kept;
        /// the selected event copies with its details.
        /// </summary>
        [Fact]
        public void TestAddsSixEventsNewestFirstAndCountsThem()
        {
            Ui.Run(delegate
            {
                using (TestEventViewer form = new TestEventViewer())
                {
                    form.Show();
                    EventViewer viewer = Priv.Get<EventViewer>(form, "m_EventViewer");
                    // One Test click adds the six sample events that every later count in this
                    // test builds on.
                    Priv.Click(form, "Test_Click");

                    List<string> titles = VisibleTitles(viewer);
                    Assert.Equal(6, titles.Count);
                    Assert.Equal("Event yo", titles[0]);
                    Assert.Equal("Crazy Warning", titles[5]);
                    Assert.Equal("2 Information Messages", viewer.GetNumTypeString(EventType.mxwEventInfo));
                    Assert.Equal("1 Warning", viewer.GetNumTypeString(EventType.mxwEventWarning));

                    string all = (string)Priv.Call(viewer, "GetAllEventsClipboardText");
                    Assert.True(all.IndexOf("Event yo") < all.IndexOf("Crazy Warning"));
                    Assert.Contains("Lost some data", all);

                    // Runs the second Test click under en-GB, where dates are written day first;
                    // the count of 12 below shows none of the six repeated titles replaced an
                    // earlier event.
                    Ui.InCulture("en-GB", delegate { Priv.Click(form, "Test_Click"); });
                    Assert.Equal(12, VisibleTitles(viewer).Count);
                    List<EventItem> twins = new List<EventItem>();
                    for (int i = 0; i < 2; i++)
                        twins.Add(new EventItem(99, 0, EventType.mxwEventError, "now", "DAQ", "Twin", "Same details", MsgType.mxwMsgTypeTextString));
                    // Two EventItems built from the same arguments; both must be kept, so the
                    // viewer does not merge entries that compare as equal.
                    viewer.AddEvents(twins);
                    Assert.Equal(2, VisibleTitles(viewer).Count(t => t == "Twin"));

                    // Selecting row 0 in the list view must make a Twin the viewer's SelectedItem,
                    // so the newly added twins sort ahead of the twelve sample events.
                    Priv.Get<ListView>(viewer, "m_ListView").SelectedIndices.Add(0);
                    Assert.Equal("Twin", viewer.SelectedItem.Title);
                    string selected = viewer.SelectedItem.GetClipboardText(true);
                    Assert.Contains("Twin", selected);
                    Assert.Contains("Same details", selected);
                }
            });
        }

        /// <summary>
        /// Unticking a title in the summary hides its events, and ticking it shows them again.
        /// </summary>
        [Fact]
        public void SummaryCheckBoxHidesAndShowsItsTitle()
        {
            TestEventViewer form = null;
            EventViewer viewer = null;
            // A Func rather than a stored item, so each call looks the row up again in the summary
            // view, matched by the text of its second column.
            Func<ListViewItem> important = () => Priv.Get<ListView>(viewer, "m_SummaryView").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "Important Info!");
            // The form is created outside a using block because the test needs it across several
            // Ui.Run calls; the finally block disposes it inside its own Ui.Run.
            Ui.Run(delegate
            {
                form = new TestEventViewer();
                form.Show();
                viewer = Priv.Get<EventViewer>(form, "m_EventViewer");
                Priv.Click(form, "Test_Click");
                Priv.Click(form, "showHideSummaryToolStripMenuItem_Click");
                important().Checked = false;
            });
            Ui.Pump();
            try
            {
                Ui.Run(delegate
                {
                    Assert.DoesNotContain("Important Info!", VisibleTitles(viewer));
                    // Six sample events minus the one hidden title leaves 5.
                    Assert.Equal(5, VisibleTitles(viewer).Count);
                    Assert.False(important().Checked);
                    important().Checked = true;
                });
                Ui.Pump();
                Ui.Run(delegate { Assert.Contains("Important Info!", VisibleTitles(viewer)); });
            }
            finally
            {
                Ui.Run(delegate { form.Dispose(); });
            }
        }

        /// <summary>
        /// Copy All puts each value under its own column heading, the details last.
        /// </summary>
        [Fact]
        public void CopyAllRowsFollowTheColumns()
        {
            Ui.Run(delegate
            {
                using (TestEventViewer form = new TestEventViewer())
                {
                    EventViewer viewer = Priv.Get<EventViewer>(form, "m_EventViewer");
                    Priv.Click(form, "Test_Click");
                    string[] lines = ((string)Priv.Call(viewer, "GetAllEventsClipboardText")).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> header = lines[0].Split('\t').ToList();
                    string[] warning = lines.Single(l => l.Contains("Crazy Warning")).Split('\t');
                    // Each value is found through its heading's index, so the check holds whatever
                    // order the columns are written in.
                    Assert.Equal("Warning", warning[header.IndexOf("Type")]);
                    Assert.Equal("Crazy Warning", warning[header.IndexOf("Title")]);
                    Assert.StartsWith("This is a long details string.", warning[header.IndexOf("Details")]);
                }
            });
        }

        /// <summary>
        /// The type filter shows only the chosen type and keeps the counts of all; a smaller log
        /// drops the oldest events.
        /// </summary>
        [Fact]
        public void FilterAndLogSizeKeepTheRightEvents()
        {
            Ui.Run(delegate
            {
                using (TestEventViewer form = new TestEventViewer())
                {
                    EventViewer viewer = Priv.Get<EventViewer>(form, "m_EventViewer");
                    Priv.Click(form, "Test_Click");

                    // ViewOnly takes a flag combination; only the warning and data-loss events
                    // stay visible, while the info count still reports both info messages.
                    viewer.ViewOnly = EventType.mxwEventWarning | EventType.mxwEventDataLoss;
                    Assert.Equal(new[] { "Some Data was Lost", "Crazy Warning" }, VisibleTitles(viewer));
                    Assert.Equal("2 Information Messages", viewer.GetNumTypeString(EventType.mxwEventInfo));

                    // Casting -1 sets every flag bit, so every event type is shown again before
                    // the log is shrunk.
                    viewer.ViewOnly = (EventType)(-1);
                    // With a log size of 2, only the two newest of the six remain: "Event yo" and
                    // "More info".
                    viewer.LogSize = 2;
                    Assert.Equal(new[] { "Event yo", "More info" }, VisibleTitles(viewer));
                }
            });
        }

        /// <summary>
        /// The Error View's Demo1 counts its entries by type, and a toggle hides the entries of its
        /// type.
        /// </summary>
        [Fact]
        public void ErrorViewDemoCountsAndFiltersEntries()
        {
            Ui.Run(delegate
            {
                using (ErrorViewDlg dlg = new ErrorViewDlg())
                {
                    // Debug is set before Show, as the Demo1 handler is clicked on the shown
                    // dialog straight after.
                    Priv.Set(dlg, "Debug", true);
                    dlg.Show();
                    Priv.Click(dlg, "m_Demo1_Click");
                    ErrorView view = dlg.ErrorView;
                    ToolStripButton errors = Priv.Get<ToolStripButton>(view, "m_Errors");
                    ToolStripButton warnings = Priv.Get<ToolStripButton>(view, "m_Warnings");
                    ToolStripButton messages = Priv.Get<ToolStripButton>(view, "m_Information");
                    Assert.Equal("1 Error", errors.Text);
                    Assert.Equal("1 Warning", warnings.Text);
                    Assert.Equal("2 Messages", messages.Text);

                    // Clicking the Warnings button hides the warning entries; the nodes stay in
                    // m_AllNodes and are only flagged Hidden.
                    warnings.PerformClick();
                    // Each node's Tag holds the EventItem it displays, which is where the title of
                    // the hidden node is read.
                    List<HiddenTreeNode> hidden = Priv.Get<List<TreeNode>>(view, "m_AllNodes").Cast<HiddenTreeNode>().Where(n => n.Hidden).ToList();
                    Assert.Equal(new[] { "Crazy Warning" }, hidden.Select(n => ((EventItem)n.Tag).Title));
                }
            });
        }
    }
}
