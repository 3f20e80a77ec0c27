/*
 * A resizable tool-window dialog hosts an ErrorView that fills the client area, and it hides
 * rather than closes so the same instance can be shown again. The ErrorView's Close button always
 * hides the form, and a user close also only hides it unless Debug is on. Turning Debug on
 * attaches a context menu. That menu's Demo1 entry builds sample EventItems, turns each into a
 * tree node through the view's CreateNode, and hands the whole list to SetNodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ErrorViewDlg : System.Windows.Forms.Form
    {

        /// <summary>
        /// Backs Debug and starts false, so by default a user close hides the dialog and no context
        /// menu is attached.
        /// </summary>
        private bool m_Debug = false;

        internal bool Debug
        {
            get { return m_Debug; }
            set
            {
                m_Debug = value;
                // Only true attaches the menu; setting false later leaves an already attached menu
                // in place.
                if (value)
                {
                    this.m_ErrorView.ContextMenuStrip = this.m_ContextMenu;
                }
            }
        }

        private void m_Demo1_Click(object sender, EventArgs e)
        {
            // This runs on every click, so clicking Demo1 twice registers the empty handler twice.
            this.m_ErrorView.GoToItemSource += new EventItem.GoToEventSourceHandler(m_ErrorView_GoToItemSource);
            List<EventItem> events = new List<EventItem>();
            events.Add(new EventItem(1, 17, EventType.mxwEventWarning, "Today 1:30", "DAQ", "Crazy Warning", "This is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            events.Add(new EventItem(2, 55, EventType.mxwEventInfo, "Today 2:30", "DAQmx", "Important Info!", "Error!!\n\nThis is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            events.Add(new EventItem(5, 0, EventType.mxwEventInfo, "11/14/2006 10:53:29", "DAQmx", "More info", "<html><head><title>Untitled Document</title></head><body><p>[1/22/04]<BR>Renovated site with a focus on increasing the level of 'me-ness.' This includes the addition of a lists page, for all things required in life, and a philosophy page, for organizing the voices in my head, and relegating my failed 'Make me rich' project to the historical archives. I also managed to dredge up the first web page I created in high school to give all this a historical background. If you think my site is terrible, you can now see how bad it used to be. </p><p>[9/5/03] <br>", MsgType.mxwMsgTypeHTMLString));
            events.Add(new EventItem(6, 0, EventType.mxwEventError, "11/14/2006 10:53:29", "DAQmx", "SuperBad Error", "<P>Error batman!</P><P>ERROR!</P>", MsgType.mxwMsgTypeHTMLString));

            mxwItem i = new mxwItem();
            i.Name = "Create Signal";
            i.Unknown = 72;

            // Only the first sample event gets a source item.
            events[0].SourceItems.Add(i);

            List<TreeNode> nodes = new List<TreeNode>();
            // All nodes are built first and then passed to SetNodes as one list, rather than added
            // one at a time.
            foreach (EventItem eventItem in events)
            {
                TreeNode node = this.m_ErrorView.CreateNode(eventItem);
                nodes.Add(node);
            }

            this.m_ErrorView.SetNodes(nodes);

            
        }

        private void m_ErrorView_GoToItemSource(object sender, long srcUnknown)
        {
            
        }

        public ErrorView ErrorView
        {
            get { return m_ErrorView; }
            set { m_ErrorView = value; }
        }

        public ErrorViewDlg()
        {
            // Runs before InitializeComponent, so the helper setup happens before any child
            // control is created.
            DotNetCSHelpers.Initialize();
            InitializeComponent();
            // Must follow InitializeComponent, because that is where m_ErrorView is created;
            // before it the field is null.
            this.m_ErrorView.Close.Click += new EventHandler(Close_Click);
        }

        private void Close_Click(object sender, EventArgs e)
        {
            this.Hide();
            
        }

        private void ErrorViewDlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a user-initiated close is intercepted, and only when Debug is off; closes for
            // other reasons, such as application exit, go through normally.
            if (e.CloseReason == CloseReason.UserClosing && !Debug)
            {
                this.Hide();
                // Cancelling keeps the form and the nodes it shows alive for the next Show.
                e.Cancel = true;
            }
        }

        private IContainer components;
        private ErrorView m_ErrorView;
        private ContextMenuStrip m_ContextMenu;
        private ToolStripMenuItem m_Demo1;

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu is constructed with the components container, so Dispose releases it
        /// together with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_Demo1 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorView = new ErrorView();
            this.m_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Demo1});
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(119, 26);
            // 
            // m_Demo1
            // 
            this.m_Demo1.Name = "m_Demo1";
            this.m_Demo1.Size = new System.Drawing.Size(118, 22);
            this.m_Demo1.Text = "Demo1";
            this.m_Demo1.Click += new System.EventHandler(this.m_Demo1_Click);
            //
            // m_ErrorView
            //
            this.m_ErrorView.Dock = DockStyle.Fill;
            this.m_ErrorView.Location = new System.Drawing.Point(0, 0);
            this.m_ErrorView.Name = "m_ErrorView";
            this.m_ErrorView.Size = new System.Drawing.Size(296, 379);
            this.m_ErrorView.TabIndex = 0;
            // 
            // ErrorViewDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 379);
            this.Controls.Add(this.m_ErrorView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(250, 300);
            this.Name = "ErrorViewDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.IDS_ERROR_LIST;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorViewDlg_FormClosing);
            this.m_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }     
}
