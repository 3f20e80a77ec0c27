/*
 * A standalone test form that hosts an EventViewer control and fills it with sample events. The
 * constructor first runs InitializeComponent, then creates the viewer, hands it this form's window
 * handle, places it at the origin with a fixed 600x300 size, adds it to the form's controls and
 * wires the context menu. Choosing "Test" builds six sample EventItems and passes them to the
 * viewer in a single AddEvents call. Together the samples cover warning, info, data loss, alarm
 * and plain event types and the text string, HTML file and HTML string message kinds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Standalone_Tests
{
	public class TestEventViewer : Form
	{
		#region Fields

		// SIGNALEXPRESS INTEGRATION - Reuse the existing component (test)
		private EventViewer m_EventViewer;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem Test;
		private System.Windows.Forms.ToolStripMenuItem clear2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem logEventViewerToolStripMenuItem;
		#endregion

		#region C-tor and d-tor

		/// <summary>
		/// InitializeComponent must run first because the menu items wired below are created there;
		/// reading this.Handle then forces the form's window handle to be created if it does not
		/// yet exist.
		/// </summary>
		public TestEventViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// SIGNALEXPRESS INTEGRATION
			// We want to instantiate our component from the this class' constructor...
			m_EventViewer = new EventViewer();
			// We need a TopLevel window so it can inject messages using WM_CLOSE and thus
			// close the parent UITask (TEST)
			m_EventViewer.ParentWnd = this.Handle;
			// ...and manipulate it before adding it onto our custom UIMessageUtility...
			m_EventViewer.Dock = System.Windows.Forms.DockStyle.None;
			m_EventViewer.Location = new System.Drawing.Point(0, 0);
			// This is larger than the 292x266 client area set in InitializeComponent, so part of
			// the viewer lies outside the form until it is enlarged.
			m_EventViewer.Size = new System.Drawing.Size(600, 300);
			// ...which we finally add somewhere (here in the this class' Controls, whereas we would
			// actually add ourselves it in our own container - RunningObject Panel for instance)
			this.Controls.Add(m_EventViewer);
			// These two Click handlers are attached here rather than in InitializeComponent; also
			// attaching them there would make each click run twice.
			Test.Click += new EventHandler(Test_Click);
			clear2ToolStripMenuItem.Click += new EventHandler(clear2ToolStripMenuItem_Click);

			// The menu belongs to the form itself, not to the viewer control.
			this.ContextMenuStrip = contextMenuStrip1;
		}

		private void clear2ToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void Test_Click(object sender, EventArgs e)
		{
			// A new list is built on every click, so each click sends the viewer six more items,
			// again numbered 1 to 6.
			List<EventItem> eventItems = new List<EventItem>();
					
			eventItems.Add(new EventItem( 1, 0, EventType.mxwEventWarning, "Today 1:30", "DAQ", "Crazy Warning","This is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString ));

			eventItems.Add(new EventItem( 2, 0, EventType.mxwEventInfo, "Today 2:30", "DAQmx","Important Info!","Error!!\n\nThis is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString ));

			eventItems.Add(new EventItem( 3, 0, EventType.mxwEventDataLoss, "Today 1:30", "DAQ","Some Data was Lost","Lost some data. Oh well.\nIt goes on several line", MsgType.mxwMsgTypeTextString ));

			// This item's detail is a file path paired with the HTML file message type, while the
			// next item carries its markup inline with the HTML string type.
			eventItems.Add(new EventItem( 4, 0, EventType.mxwEventAlarm, "11/14/2006 10:53:28", "DAQmx", "Alarm! Alarm!", "c:\\tmp\\test.html", MsgType.mxwMsgTypeHTMLFile ));

			eventItems.Add(new EventItem( 5, 0, EventType.mxwEventInfo, "11/14/2006 10:53:29", "DAQmx", "More info", @"<html><head><title>Untitled Document</title></head><body><p>[1/22/04]<BR>Renovated site with a focus on increasing the level of 'me-ness.' This includes the addition of a lists page, for all things required in life, and a philosophy page, for organizing the voices in my head, and relegating my failed 'Make me rich' project to the historical archives. I also managed to dredge up the first web page I created in high school to give all this a historical background. If you think my site is terrible, you can now see how bad it used to be. </p><p>[9/5/03] <br>", MsgType.mxwMsgTypeHTMLString ));
			
			// An empty source string and the plain mxwEvent type check how the viewer shows a
			// blank field.
			eventItems.Add(new EventItem( 6, 0, EventType.mxwEvent, "11/2007", "", "More info", "Details string", MsgType.mxwMsgTypeTextString ));

			m_EventViewer.AddEvents(eventItems);
		}

		private void logEventViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}



		#endregion

		#region Managed resources destruction

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the form also disposes its child controls, including m_EventViewer,
			// through the base Form disposal; components holds only the context menu.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Test = new System.Windows.Forms.ToolStripMenuItem();
            this.clear2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logEventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Test,
            this.clear2ToolStripMenuItem,
            this.logEventViewerToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(144, 92);
            // 
            // Test
            // 
            this.Test.Name = "Test";
            this.Test.Size = new System.Drawing.Size(143, 22);
            this.Test.Text = "Test";
            // 
            // clear2ToolStripMenuItem
            // 
            this.clear2ToolStripMenuItem.Name = "clear2ToolStripMenuItem";
            this.clear2ToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.clear2ToolStripMenuItem.Text = "Clear 2";
            // 
            // logEventViewerToolStripMenuItem
            // 
            this.logEventViewerToolStripMenuItem.Name = "logEventViewerToolStripMenuItem";
            this.logEventViewerToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.logEventViewerToolStripMenuItem.Text = "Log Event Viewer";
            this.logEventViewerToolStripMenuItem.Click += new System.EventHandler(this.logEventViewerToolStripMenuItem_Click);
            // 
            // TestEventViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "TestEventViewer";
            this.Text = "TestEventViewer";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
