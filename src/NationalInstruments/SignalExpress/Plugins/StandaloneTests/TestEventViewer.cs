/*
 * A test form that hosts an EventViewer control and drives it from a right-click menu. The viewer
 * is created in the constructor and docked into the right-hand panel of the designer's splitter.
 * One item adds a batch of six sample events. Other items clear the viewer, toggle its summary and
 * list order, set a small log size, or add 200 batches in a row. m_ID is shared by every batch, so
 * event IDs keep rising across clicks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    public partial class TestEventViewer : Form
    {
        /// <summary>
        /// Created in code rather than in InitializeComponent, so it exists only after the
        /// constructor runs; every menu handler below dereferences it.
        /// </summary>
        EventViewer m_EventViewer;
        /// <summary>
        /// Next event ID. Test_Click takes six values per call, so the first batch uses 0 to 5 and
        /// the second uses 6 to 11.
        /// </summary>
        int m_ID;
        public TestEventViewer()
        {
            InitializeComponent();
            m_EventViewer = new EventViewer();
            // Reading Handle creates the form's window handle if it does not exist yet, so the
            // viewer gets a real handle even before the form is shown.
            m_EventViewer.ParentWnd = this.Handle;
            m_EventViewer.Dock = DockStyle.Fill;
            m_Splitter.Panel2.Controls.Add(m_EventViewer);
            // These two handlers are attached here rather than in the designer file; wiring them
            // in both places would run each handler twice per click.
            this.Test.Click += new EventHandler(Test_Click);
            this.clear2ToolStripMenuItem.Click += new EventHandler(clear2ToolStripMenuItem_Click);
            // The designer builds the menu but never assigns it, so without this line none of its
            // items can be reached.
            this.ContextMenuStrip = contextMenuStrip1;
        }

        private void clear2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_EventViewer.Clear();
        }
        /// <summary>
        /// Builds one batch covering several EventType values and all three MsgType detail formats
        /// (plain text, an HTML file path and an inline HTML string), then hands it to the viewer.
        /// </summary>
        private void Test_Click(object sender, EventArgs e)
        {
            List<EventItem> events = new List<EventItem>();


            // Captured once, so the first three events carry the same timestamp text.
            DateTime now = DateTime.Now;
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEventWarning, now.ToString(), "DAQ", "Crazy Warning", "This is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEventInfo, now.ToString(), "DAQmx", "Important Info!", "Error!!\n\nThis is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEventDataLoss, now.ToString(), "DAQ", "Some Data was Lost", "Lost some data. Oh well.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            // DateTime.Parse is given the invariant culture, so "11/14/2006" is read month
            // first on every machine.
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEventAlarm, DateTime.Parse("11/14/2006 10:53:28.123", CultureInfo.InvariantCulture).ToString(), "DAQmx", "Alarm! Alarm!", @"c:\tmp\test.html", MsgType.mxwMsgTypeHTMLFile));
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEventInfo, DateTime.Parse("11/14/2007 10:53:28.123", CultureInfo.InvariantCulture).ToString(), "DAQmx", "More info", @"<html><head><title>Untitled Document</title></head><body><p>[1/22/04]<BR>Renovated site with a focus on increasing the level of 'me-ness.' This includes the addition of a lists page, for all things required in life, and a philosophy page, for organizing the voices in my head, and relegating my failed 'Make me rich' project to the historical archives. I also managed to dredge up the first web page I created in high school to give all this a historical background. If you think my site is terrible, you can now see how bad it used to be. </p><p>[9/5/03] <br>", MsgType.mxwMsgTypeHTMLString));
            // An empty source string checks how the viewer shows a blank source column.
            events.Add(new EventItem(m_ID++, 0, EventType.mxwEvent, DateTime.Parse("11/14/2006 10:53:28", CultureInfo.InvariantCulture).ToString(), "", "Event yo", "Details string", MsgType.mxwMsgTypeTextString));

            // The whole batch goes to the viewer in a single call.
            m_EventViewer.AddEvents(events);

        }

        private void logEventViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void showHideSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_EventViewer.ShowSummary = !m_EventViewer.ShowSummary;
        }

        private void shrinkLogsizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A small limit compared with the bulk test below, which adds 200 × 6 = 1200 events.
            m_EventViewer.LogSize = 10;
        }

        private void testLotsOfEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls the Test handler directly 200 times, which advances m_ID by 1200.
            for (int i = 0; i < 200; ++i)
            {
                Test_Click(this, EventArgs.Empty);
            }
        }

        private void invertListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_EventViewer.InvertList = !m_EventViewer.InvertList;
        }
    }
}
