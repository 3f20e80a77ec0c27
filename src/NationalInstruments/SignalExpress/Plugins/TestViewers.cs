/*
 * Hosts one data viewer at a time in a test window and drives it with generated sample data. The
 * constructor fetches a task and a block, registers one double-typed data item, and starts with a
 * slider viewer. Each Create menu entry calls Initialize with a fresh viewer, which swaps it into
 * the form and re-applies any saved default properties. Choosing SetNumSignals replaces the
 * viewer's signals and starts a timer that keeps refreshing their values. Serialize, Deserialize
 * and the viewer's SaveProperties event exchange byte buffers with the viewer and share one file
 * in the temp folder.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinExplorerBar;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;
using Infragistics.Win.UltraWinDock;
using System.Diagnostics.CodeAnalysis;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class TestViewers : Form
	{
		/// <summary>
		/// The viewer currently on the form; Initialize replaces it, and the menu handlers and the
		/// timer read it.
		/// </summary>
		private DataView m_Viewer;
		private mxwTask m_Task;
		private mxwBlock m_Block;
		private mxwPropertyGrid m_PropertyGrid;
		private PropertyView m_PropertyView;
		/// <summary>
		/// Bytes from the last Serialize menu choice; while this is null, Deserialize falls back to
		/// the temp file.
		/// </summary>
		private byte[] m_SerializedData;
		/// <summary>
		/// Properties captured by the viewer's SaveProperties event; Initialize applies them to
		/// each viewer created afterwards.
		/// </summary>
		private byte[] m_DefaultData;
        /// <summary>
        /// Generated once per form and passed to OwningView.GetView for every viewer, so all
        /// of them use the same ID.
        /// </summary>
        private System.Guid m_OwningViewID = System.Guid.NewGuid();
		/// <summary>
		/// One dialog instance, reused for every SetNumSignals choice.
		/// </summary>
		private subViewerAddSignal m_AddSignalsForm;

		/// <summary>
		/// Not started until a SetNumSignals dialog is confirmed; from then on it rewrites every
		/// signal value on each tick.
		/// </summary>
		private System.Windows.Forms.Timer m_UpdateTimer; 

		private System.ComponentModel.IContainer components;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem setNumSignalsToolStripMenuItem;
		private ToolStripMenuItem serializeToolStripMenuItem;
		private ToolStripMenuItem deserializeToolStripMenuItem;
		private ToolStripMenuItem createToolStripMenuItem;
		private ToolStripMenuItem gaugeToolStripMenuItem;
		private ToolStripMenuItem meterToolStripMenuItem;
		private ToolStripMenuItem thermometerToolStripMenuItem;
		private ToolStripMenuItem tankToolStripMenuItem;
		private ToolStripMenuItem waveformToolStripMenuItem;
		private ToolStripMenuItem largeDisplayToolStripMenuItem;
		private ToolStripMenuItem lEDsToolStripMenuItem;
		private ToolStripMenuItem sliderToolStripMenuItem;
		private ToolStripMenuItem tableViewToolStripMenuItem;
        private ToolStripMenuItem showPropertyDialogToolStripMenuItem;

        public TestViewers()
		{
			InitializeComponent();
            m_AddSignalsForm = new subViewerAddSignal();
            // Kept with the form's components, so the timer ends with the window.
            m_UpdateTimer = new System.Windows.Forms.Timer(components);
            m_UpdateTimer.Tick += new EventHandler(m_UpdateTimer_Tick);
            
            // The task and block must exist before Initialize runs, since Initialize hands m_Task
            // to the viewer and SetNumSignals adds data to m_Block.
            m_Task = TaskManager.Manager.GetTask(5);
			m_Block = m_Task.GetBlock(12, "Create Signal", Guid.Parse("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"), Guid.NewGuid(), 12);
            m_Block.GetData(0, "Dev1_ai0", Helpers.g_LVDoubleType, Guid.NewGuid(), 0);

			Initialize(new DataView1OrN(), typeof(mswSlideViewer));
        }

        void m_UpdateTimer_Tick(object sender, EventArgs e)
        {
			Stopwatch w = new Stopwatch();
			w.Start();
			// Gives every signal a new random value, then notifies the viewer once through
			// DataChanged rather than once per signal.
			foreach (mxwData d in m_Viewer.Info.Signals.List)
			{
				d.Value = d.GetExampleData();
			}
            
            
			m_Viewer.DataChanged(); 
        }

        void m_PropertyView_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public void Initialize(DataView d, Type subType)
        {
            Initialize(d, subType, Orientation.Horizontal);
        }

        public void Initialize(DataView d, Type subType, Orientation or) 
        {
            // The old viewer is taken off the form before the new one is added, so only one viewer
            // fills the window.
            if (m_Viewer != null)
            {
                this.Controls.Remove(m_Viewer);
            }

            m_Viewer = d;
            m_Viewer.Task = m_Task;

			// A non-null subType requires d to be a DataView1OrN; graph and table views pass null
			// and skip this cast.
			if (subType != null)
			{
				DataView1OrN dataView = m_Viewer as DataView1OrN;
                dataView.ViewerType = subType;
            }
            m_Viewer.Info.OwningView = OwningView.GetView(m_OwningViewID);

            // Reapplies properties saved from an earlier viewer, so a newly created viewer starts
            // from the last saved settings.
            if (m_DefaultData != null)
            {
                m_Viewer.Deserialize(m_DefaultData, true);
            }

            if (m_Viewer.Info == null)
            {
                m_Viewer.Info = m_Viewer.CreateInfo();
            }
            
			
            m_Viewer.Dock = DockStyle.Fill;
            m_Viewer.MouseClick += new MouseEventHandler(m_Viewer_MouseClick);
            m_Viewer.SaveProperties += new EventHandler(m_Viewer_SaveProperties);
         
			this.Controls.Add(m_Viewer);
			// Index 0 puts the viewer at the top of the form's z-order.
			this.Controls.SetChildIndex(m_Viewer, 0);

            m_Viewer.Observer.ValueChanged += new EventHandler(Observer_ValueChanged);
            m_Viewer.ContextMenuStrip = contextMenuStrip1;
		}

        void m_Viewer_SaveProperties(object sender, EventArgs e)
        {
            // The bytes become the defaults for later Initialize calls and are also written to the
            // temp file that the Serialize entry uses, so whichever runs last decides the file's
            // contents.
            m_Viewer.Serialize(out m_DefaultData);
            System.IO.File.WriteAllBytes(Path.Combine(Path.GetTempPath(), "t.tmp"), m_DefaultData);
        }

        void m_Viewer_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(e.Location);
            }
        }

        void Observer_ValueChanged(object sender, EventArgs e)
        {
            
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Size is: " + m_Viewer.Size);
        }

        private void setNumSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_AddSignalsForm.ShowDialog() == DialogResult.OK)
            {
                List<mxwData> l = new List<mxwData>();
                Guid type = m_AddSignalsForm.DataType;

                for (int i = 0; i < m_AddSignalsForm.NumSignals; i++)
                {
                    // Indices run from 0 to NumSignals - 1, giving names Dev1_ai0, Dev1_ai1 and so
                    // on; fresh IDs mean GetData always creates new items here instead of reusing
                    // earlier ones.
                    mxwData d = m_Block.GetData(i, "Dev1_ai" + i, type, Guid.NewGuid(), 0);
                    d.Value = d.GetExampleData();
                    l.Add(d);
                }
                // The whole list goes to the viewer at once, after every item already holds an
                // initial value.
                m_Viewer.Info.SetData(l);

                m_Viewer.Focus();

                // UpdateRate is read as seconds: 0.5 gives a 500 ms interval. A rate under 0.001
                // truncates to 0, which Timer.Interval rejects with an exception.
                m_UpdateTimer.Interval =  (int)(1000 * m_AddSignalsForm.UpdateRate);
                m_UpdateTimer.Start();
            }
        }

        private void serializeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_Viewer.Serialize(out m_SerializedData);
            System.IO.File.WriteAllBytes(Path.Combine(Path.GetTempPath(), "t.tmp"), m_SerializedData);
        }

        private void deserializeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the temp file only when nothing was serialized in this session; if the file
            // does not exist, ReadAllBytes throws.
            if (m_SerializedData == null)
            {
                m_SerializedData = System.IO.File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "t.tmp"));
            }

            m_Viewer.Deserialize(m_SerializedData, false);
        }

        /// <summary>
        /// Each Create entry builds a new viewer and passes it through Initialize, which removes
        /// the previous viewer from the form.
        /// </summary>
        private void gaugeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswGauge));
        }

        private void meterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswMeter));
        }

        private void thermometerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswThermometer));
        }

        private void tankToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswTank));
        }

        private void waveformToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GraphDataView g = new GraphDataView();
            Initialize(g, null);
        }

        private void largeDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(LargeDataView));
        }

        private void lEDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswLED));
        }

        private void sliderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswSlideViewer));
        }

        private void tableViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new TableView(), null);
        }

        private void showPropertyDialogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog edits the current viewer; ShowDialog blocks until the dialog closes.
            PropertyDlg d = new PropertyDlg(m_Viewer);
            d.ShowDialog();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setNumSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serializeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deserializeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gaugeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thermometerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.waveformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lEDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sliderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showPropertyDialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showPropertyDialogToolStripMenuItem,
            this.toolStripMenuItem1,
            this.setNumSignalsToolStripMenuItem,
            this.serializeToolStripMenuItem,
            this.deserializeToolStripMenuItem,
            this.createToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 158);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.toolStripMenuItem1.Text = "ShowSize";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // setNumSignalsToolStripMenuItem
            // 
            this.setNumSignalsToolStripMenuItem.Name = "setNumSignalsToolStripMenuItem";
            this.setNumSignalsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.setNumSignalsToolStripMenuItem.Text = "SetNumSignals";
            this.setNumSignalsToolStripMenuItem.Click += new System.EventHandler(this.setNumSignalsToolStripMenuItem_Click);
            // 
            // serializeToolStripMenuItem
            // 
            this.serializeToolStripMenuItem.Name = "serializeToolStripMenuItem";
            this.serializeToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.serializeToolStripMenuItem.Text = "Serialize";
            this.serializeToolStripMenuItem.Click += new System.EventHandler(this.serializeToolStripMenuItem_Click);
            // 
            // deserializeToolStripMenuItem
            // 
            this.deserializeToolStripMenuItem.Name = "deserializeToolStripMenuItem";
            this.deserializeToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.deserializeToolStripMenuItem.Text = "Deserialize";
            this.deserializeToolStripMenuItem.Click += new System.EventHandler(this.deserializeToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gaugeToolStripMenuItem,
            this.meterToolStripMenuItem,
            this.thermometerToolStripMenuItem,
            this.tankToolStripMenuItem,
            this.waveformToolStripMenuItem,
            this.largeDisplayToolStripMenuItem,
            this.lEDsToolStripMenuItem,
            this.sliderToolStripMenuItem,
            this.tableViewToolStripMenuItem});
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.createToolStripMenuItem.Text = "Create";
            // 
            // gaugeToolStripMenuItem
            // 
            this.gaugeToolStripMenuItem.Name = "gaugeToolStripMenuItem";
            this.gaugeToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.gaugeToolStripMenuItem.Text = "Gauge";
            this.gaugeToolStripMenuItem.Click += new System.EventHandler(this.gaugeToolStripMenuItem_Click);
            // 
            // meterToolStripMenuItem
            // 
            this.meterToolStripMenuItem.Name = "meterToolStripMenuItem";
            this.meterToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.meterToolStripMenuItem.Text = "Meter";
            this.meterToolStripMenuItem.Click += new System.EventHandler(this.meterToolStripMenuItem_Click);
            // 
            // thermometerToolStripMenuItem
            // 
            this.thermometerToolStripMenuItem.Name = "thermometerToolStripMenuItem";
            this.thermometerToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.thermometerToolStripMenuItem.Text = "Thermometer";
            this.thermometerToolStripMenuItem.Click += new System.EventHandler(this.thermometerToolStripMenuItem_Click);
            // 
            // tankToolStripMenuItem
            // 
            this.tankToolStripMenuItem.Name = "tankToolStripMenuItem";
            this.tankToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.tankToolStripMenuItem.Text = "Tank";
            this.tankToolStripMenuItem.Click += new System.EventHandler(this.tankToolStripMenuItem_Click);
            // 
            // waveformToolStripMenuItem
            // 
            this.waveformToolStripMenuItem.Name = "waveformToolStripMenuItem";
            this.waveformToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.waveformToolStripMenuItem.Text = "Waveform";
            this.waveformToolStripMenuItem.Click += new System.EventHandler(this.waveformToolStripMenuItem_Click);
            // 
            // largeDisplayToolStripMenuItem
            // 
            this.largeDisplayToolStripMenuItem.Name = "largeDisplayToolStripMenuItem";
            this.largeDisplayToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.largeDisplayToolStripMenuItem.Text = "Large Display";
            this.largeDisplayToolStripMenuItem.Click += new System.EventHandler(this.largeDisplayToolStripMenuItem_Click);
            // 
            // lEDsToolStripMenuItem
            // 
            this.lEDsToolStripMenuItem.Name = "lEDsToolStripMenuItem";
            this.lEDsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.lEDsToolStripMenuItem.Text = "LEDs";
            this.lEDsToolStripMenuItem.Click += new System.EventHandler(this.lEDsToolStripMenuItem_Click);
            // 
            // sliderToolStripMenuItem
            // 
            this.sliderToolStripMenuItem.Name = "sliderToolStripMenuItem";
            this.sliderToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.sliderToolStripMenuItem.Text = "Slider";
            this.sliderToolStripMenuItem.Click += new System.EventHandler(this.sliderToolStripMenuItem_Click);
            // 
            // tableViewToolStripMenuItem
            // 
            this.tableViewToolStripMenuItem.Name = "tableViewToolStripMenuItem";
            this.tableViewToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.tableViewToolStripMenuItem.Text = "Table View";
            this.tableViewToolStripMenuItem.Click += new System.EventHandler(this.tableViewToolStripMenuItem_Click);
            // 
            // showPropertyDialogToolStripMenuItem
            // 
            this.showPropertyDialogToolStripMenuItem.Name = "showPropertyDialogToolStripMenuItem";
            this.showPropertyDialogToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.showPropertyDialogToolStripMenuItem.Text = "ShowPropertyDialog";
            this.showPropertyDialogToolStripMenuItem.Click += new System.EventHandler(this.showPropertyDialogToolStripMenuItem_Click);
            // 
            // TestViewers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 512);
            this.Name = "TestViewers";
            this.Text = "TestViewers";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
