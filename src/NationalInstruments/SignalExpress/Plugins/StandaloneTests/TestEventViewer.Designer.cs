namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    partial class TestEventViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Test = new System.Windows.Forms.ToolStripMenuItem();
            this.clear2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logEventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shrinkLogsizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLotsOfEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Splitter = new System.Windows.Forms.SplitContainer();
            this.invertListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.m_Splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Test,
            this.clear2ToolStripMenuItem,
            this.logEventViewerToolStripMenuItem,
            this.showHideSummaryToolStripMenuItem,
            this.shrinkLogsizeToolStripMenuItem,
            this.testLotsOfEventsToolStripMenuItem,
            this.invertListToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(148, 180);
            // 
            // Test
            // 
            this.Test.Name = "Test";
            this.Test.Size = new System.Drawing.Size(147, 22);
            this.Test.Text = "Test";
            // 
            // clear2ToolStripMenuItem
            // 
            this.clear2ToolStripMenuItem.Name = "clear2ToolStripMenuItem";
            this.clear2ToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.clear2ToolStripMenuItem.Text = "Clear 2";
            // 
            // logEventViewerToolStripMenuItem
            // 
            this.logEventViewerToolStripMenuItem.Name = "logEventViewerToolStripMenuItem";
            this.logEventViewerToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.logEventViewerToolStripMenuItem.Text = "Log Event Viewer";
            this.logEventViewerToolStripMenuItem.Click += new System.EventHandler(this.logEventViewerToolStripMenuItem_Click);
            // 
            // showHideSummaryToolStripMenuItem
            // 
            this.showHideSummaryToolStripMenuItem.Name = "showHideSummaryToolStripMenuItem";
            this.showHideSummaryToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.showHideSummaryToolStripMenuItem.Text = "Show/Hide Summary";
            this.showHideSummaryToolStripMenuItem.Click += new System.EventHandler(this.showHideSummaryToolStripMenuItem_Click);
            // 
            // shrinkLogsizeToolStripMenuItem
            // 
            this.shrinkLogsizeToolStripMenuItem.Name = "shrinkLogsizeToolStripMenuItem";
            this.shrinkLogsizeToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.shrinkLogsizeToolStripMenuItem.Text = "Shrink logsize";
            this.shrinkLogsizeToolStripMenuItem.Click += new System.EventHandler(this.shrinkLogsizeToolStripMenuItem_Click);
            // 
            // testLotsOfEventsToolStripMenuItem
            // 
            this.testLotsOfEventsToolStripMenuItem.Name = "testLotsOfEventsToolStripMenuItem";
            this.testLotsOfEventsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.testLotsOfEventsToolStripMenuItem.Text = "Test Lots of Events";
            this.testLotsOfEventsToolStripMenuItem.Click += new System.EventHandler(this.testLotsOfEventsToolStripMenuItem_Click);
            // 
            // m_Splitter
            // 
            this.m_Splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Splitter.Location = new System.Drawing.Point(0, 0);
            this.m_Splitter.Name = "m_Splitter";
            this.m_Splitter.Size = new System.Drawing.Size(549, 434);
            this.m_Splitter.SplitterDistance = 183;
            this.m_Splitter.TabIndex = 1;
            // 
            // invertListToolStripMenuItem
            // 
            this.invertListToolStripMenuItem.Name = "invertListToolStripMenuItem";
            this.invertListToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.invertListToolStripMenuItem.Text = "InvertList";
            this.invertListToolStripMenuItem.Click += new System.EventHandler(this.invertListToolStripMenuItem_Click);
            // 
            // TestEventViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 434);
            this.Controls.Add(this.m_Splitter);
            this.Name = "TestEventViewer";
            this.Text = "TestEventViewer";
            this.contextMenuStrip1.ResumeLayout(false);
            this.m_Splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem Test;
        private System.Windows.Forms.ToolStripMenuItem clear2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logEventViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideSummaryToolStripMenuItem;
        private System.Windows.Forms.SplitContainer m_Splitter;
        private System.Windows.Forms.ToolStripMenuItem shrinkLogsizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLotsOfEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem invertListToolStripMenuItem;
    }
}
