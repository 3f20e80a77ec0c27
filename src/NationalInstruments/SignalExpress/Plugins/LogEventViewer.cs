/*
 * Shows logged events in a list, one row per event with type, time and details columns, with the
 * newest events first. The class overrides the column, context menu, row and details hooks of
 * EventViewer, and each hook here only builds rows and menus: selecting an event shows no extra
 * details.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class LogEventViewer : EventViewer
	{
		private System.ComponentModel.IContainer components = null;

		public LogEventViewer()
		{
			InitializeComponent();

			//by default event view should log latest events first.
			InvertList = true;
		}

		/// <summary>
		/// Widths are in pixels, and the column order must match the order of the sub-items added
		/// in GetListViewItem.
		/// </summary>
		protected override void AddColumns()
		{
			//Add the column heads
			ListView.Columns.Add(Resources.IDS_EVENT_TYPE, 115); 
			ListView.Columns.Add(Resources.IDS_EVENT_TIME, 137); 
			ListView.Columns.Add(Resources.IDS_EVENT_DETAILS, 95);
		}

		protected override void InitializeContextMenu()
		{
			ListView.ContextMenuStrip.Items.AddRange(new ToolStripItem[] {m_ViewOnlyMenuItem, m_CopyParent});
		}

		protected override void ShowEventDetails(EventItem item)
		{
		}

		/// <summary>
		/// The row's Name holds the event ID as a string, so the row can be found by key, and Tag
		/// keeps the EventItem itself.
		/// </summary>
		protected override ListViewItem GetListViewItem(EventItem item)
		{
			ListViewItem lvItem = new ListViewItem(item.EventTypeAsString(), EventTypeToImageIndex(item.Type));
			lvItem.Name = item.ID.ToString();
			lvItem.Tag = item;
			// Sub-items follow the main text in column order, so the timestamp fills the second
			// column and the details fill the third.
			lvItem.SubItems.Add(item.Timestamp);
			lvItem.SubItems.Add(item.Details);
			lvItem.ToolTipText = item.ToString();
			return lvItem;
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LogEventViewer
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LogEventViewer";
			this.Size = new System.Drawing.Size(368, 304);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
