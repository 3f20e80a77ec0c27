/*
 * Windows Forms harness that hosts a channel view and a property view for one task, fills the
 * hardware table with generated demo devices and channels, and holds shared-variable experiments.
 * The constructor builds the layout and wires the task's property grid and observer into the
 * channel view. It then adds context-menu items whose handlers rebuild m_AllChannels through
 * GetDemoDev and GetDemoChannel and pass the list to GenerateTable. Both demo builders share
 * m_AllChannels and clear it on each run. The variable tests create, write and inspect network
 * variables under a process named TestProc, and the constructor deletes that process at startup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;
namespace NationalInstruments.SignalExpress.Plugins.Standalone_Tests
{
	public class TestForm : Form
	{
		/// <summary>
		/// Top-level rows handed to the hardware table. The list is created lazily and cleared by
		/// each demo builder, so a new demo replaces the previous rows rather than appending to
		/// them.
		/// </summary>
		private List<PropertyBag> m_AllChannels;
		private ToolStripMenuItem dMMDemoToolStripMenuItem;
		private ToolStripMenuItem demoToolStripMenuItem;
		private ToolStripMenuItem m_SharedVarViewItem;
		private SplitContainer m_SplitContainer;
		private Browser m_Browser;
		/// <summary>
		/// Task fetched in the constructor. Its service container, observer and Unknown object feed
		/// the grid and the views.
		/// </summary>
		private mxwTask m_Task;
		private ChannelView m_ChannelView;
		private PropertyView m_PropertyView;
		/// <summary>
		/// Dispose only disposes this container when it is non-null.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Creates variables TestVar and TestWaveVar in TestProc and builds two 50-sample waveforms
		/// with a one-tick regular interval. It then connects a buffered writer to TestVar, writes
		/// 5.3 and disconnects.
		/// </summary>
		private void WriteVariableTest()
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			DotNetCSHelpers.CreateVariable("TestProc", "TestVar", true, false);
			stopwatch.Reset();
			DotNetCSHelpers.CreateVariable("TestProc", "TestWaveVar", true, false);
			stopwatch.Reset();
			AnalogWaveform<double>[] array = new AnalogWaveform<double>[2];
			AnalogWaveform<double> analogWaveform = new AnalogWaveform<double>(50);
			AnalogWaveform<double> analogWaveform2 = new AnalogWaveform<double>(50);
			analogWaveform.Timing = WaveformTiming.CreateWithRegularInterval(new TimeSpan(1L), default(DateTime));
			analogWaveform2.Timing = WaveformTiming.CreateWithRegularInterval(new TimeSpan(1L), default(DateTime));
			array[0] = analogWaveform;
			array[1] = analogWaveform2;
			((IServiceProvider)analogWaveform).GetService(typeof(NationalInstruments.Restricted.IAnalogWaveformService<double[]>));
			// MakeArrayType gives AnalogWaveform<double>[]. Array types expose a constructor that
			// takes the length, so invoking it with 2 returns a two-element array of nulls.
			Type t = analogWaveform.GetType().MakeArrayType();
			ConstructorInfo constructor = t.GetConstructor(new Type[]
			{
				typeof(int)
			});
			constructor.Invoke(new object[]
			{
				2
			});
			// The path names the local machine, then the process, then the variable. Connect must
			// come before WriteValue, and Disconnect closes the link afterwards.
			NetworkVariableBufferedWriter<object> networkVariableBufferedWriter = new NetworkVariableBufferedWriter<object>("\\\\localhost\\TestProc\\TestVar");
			stopwatch.Reset();
			networkVariableBufferedWriter.Connect();
			stopwatch.Reset();
			double value = 5.3;
			networkVariableBufferedWriter.WriteValue(value);
			stopwatch.Reset();
			networkVariableBufferedWriter.Disconnect();
		}
		/// <summary>
		/// Makes sure TestProc exists and runs: it is created if absent and started otherwise. The
		/// method then creates variable TestName, sets SingleWriter to false and deletes the
		/// variable. Any exception ends the test without a report.
		/// </summary>
		private void CreateVariableTest()
		{
			try
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				if (!ServerProcess.Exists("TestProc"))
				{
					ServerProcess.Create("TestProc", true);
				}
				else
				{
					ServerProcess.Start("TestProc");
				}
				stopwatch.Reset();
				ServerVariableInfo serverVariableInfo = ServerVariable.Create("TestProc", "TestName");
				stopwatch.Reset();
				serverVariableInfo.SingleWriter = false;
				serverVariableInfo.Delete();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Depth-first walk over the browser tree from item. Each item that SharedVarInfo
		/// recognises as a shared variable is validated, then every subitem is visited recursively.
		/// Each call has its own catch, so a failure at one node drops only that node's subtree,
		/// and the parent's loop goes on with the siblings.
		/// </summary>
		private void VariableTest(BrowserItem item)
		{
			try
			{
				SharedVarInfo sharedVarInfo = new SharedVarInfo(null, item);
				if (sharedVarInfo.IsSharedVariable())
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					sharedVarInfo.Validate();
				}
				Stopwatch stopwatch2 = new Stopwatch();
				stopwatch2.Start();
				BrowserItem[] subitems = this.m_Browser.GetSubitems(item);
				this.m_Browser.GetSubitems(item);
				BrowserItem[] array = subitems;
				for (int i = 0; i < array.Length; i++)
				{
					BrowserItem item2 = array[i];
					this.VariableTest(item2);
				}
			}
			catch (Exception)
			{
			}
		}
		public TestForm()
		{
			this.InitializeComponent();
			// Removes any existing TestProc process before the form is used.
			DotNetCSHelpers.DeleteProcess("TestProc");
			base.WindowState = FormWindowState.Maximized;
			mxwPropertyGrid mxwPropertyGrid = new mxwPropertyGrid();
			mxwPropertyGrid.Dock = DockStyle.Fill;
			this.m_Task = TaskManager.Manager.GetTask(3L);
			mxwPropertyGrid.Init(this.m_Task);
			// Registers the grid in the task's service container under the PropertyGrid type, so
			// requests to the task for that service get this grid.
			this.m_Task.ServiceContainer.AddService(typeof(PropertyGrid), mxwPropertyGrid);
			this.m_PropertyView = new PropertyView();
			this.m_PropertyView.Init(this.m_Task.Unknown);
			this.m_ChannelView = new ChannelView();
			this.m_ChannelView.Dock = DockStyle.Fill;
			this.m_SplitContainer = new SplitContainer();
			this.m_SplitContainer.Panel1.Controls.Add(this.m_ChannelView);
			this.m_SplitContainer.Panel2.Controls.Add(this.m_PropertyView);
			this.m_SplitContainer.Dock = DockStyle.Fill;
			this.Controls.Add(this.m_SplitContainer);
			// The channel view sits in Panel1, the left pane in the default vertical orientation,
			// and gets 500 pixels.
			this.m_SplitContainer.SplitterDistance = 500;
			// One observer object is shared by the channel view and the shared-variable manager,
			// so both report through the task's observer.
			DotNetObserver observer = this.m_Task.Observer;
			this.m_ChannelView.Observer = observer;
			this.m_ChannelView.PropertyGrid = mxwPropertyGrid;
			this.m_ChannelView.SharedVarTable.Dock = DockStyle.Fill;
			this.m_ChannelView.SharedVarTable.Manager = SharedVarManager.GetManager(this.m_Task);
			this.m_ChannelView.SharedVarTable.Manager.Observer = observer;
			// Must run after m_ChannelView is built, because it adds items to the context menus of
			// its HWTable grid and SharedVarTable.
			this.InitDemoOptions();
		}
		/// <summary>
		/// Creates the menu items and their click handlers. DMM Demo and Shared Vars go on the
		/// hardware grid's context menu, and Add machine and Remove machine go on the
		/// shared-variable table's menu.
		/// </summary>
		internal void InitDemoOptions()
		{
			this.dMMDemoToolStripMenuItem = new ToolStripMenuItem();
			this.dMMDemoToolStripMenuItem.Name = "dMMDemoToolStripMenuItem";
			this.dMMDemoToolStripMenuItem.Size = new Size(138, 22);
			this.dMMDemoToolStripMenuItem.Text = "DMM Demo";
			this.dMMDemoToolStripMenuItem.Click += new EventHandler(this.dMMDemoToolStripMenuItem_Click);
			this.demoToolStripMenuItem = new ToolStripMenuItem();
			this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
			this.demoToolStripMenuItem.Size = new Size(138, 22);
			this.demoToolStripMenuItem.Text = "Demo";
			this.demoToolStripMenuItem.Click += new EventHandler(this.m_ChannelsButton_Click);
			this.m_SharedVarViewItem = new ToolStripMenuItem();
			this.m_SharedVarViewItem.Text = "Shared Vars";
			this.m_SharedVarViewItem.Click += new EventHandler(this.m_SharedVarViewItem_Click);
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
			toolStripMenuItem.Text = "Add machine";
			toolStripMenuItem.Click += new EventHandler(this.addMachine_Click);
			ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem();
			toolStripMenuItem2.Text = "Remove machine";
			toolStripMenuItem2.Click += new EventHandler(this.removeMachine_Click);
			this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(this.dMMDemoToolStripMenuItem);
			this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(this.m_SharedVarViewItem);
			this.m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(toolStripMenuItem);
			this.m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(toolStripMenuItem2);
		}
		private void addMachine_Click(object sender, EventArgs e)
		{
			AddMachine addMachine = new AddMachine();
			if (addMachine.ShowDialog() == DialogResult.OK)
			{
				this.m_ChannelView.SharedVarTable.AddMachine(addMachine.MachineName);
			}
		}
		/// <summary>
		/// Reuses the AddMachine dialog for removal and passes the entered name to RemoveMachine
		/// only when the dialog returns OK.
		/// </summary>
		private void removeMachine_Click(object sender, EventArgs e)
		{
			AddMachine addMachine = new AddMachine();
			if (addMachine.ShowDialog() == DialogResult.OK)
			{
				this.m_ChannelView.SharedVarTable.RemoveMachine(addMachine.MachineName);
			}
		}
		/// <summary>
		/// Switches the visible view to the shared-variable table before refreshing it, so the
		/// refresh targets the table being shown.
		/// </summary>
		private void m_SharedVarViewItem_Click(object sender, EventArgs e)
		{
			this.m_ChannelView.VisibleViewType = ChannelView.ViewType.SharedVarTable;
			this.m_ChannelView.SharedVarTable.RefreshView();
		}
		private void dMMDemoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Stopwatch.StartNew();
			this.InitDMMDemo();
		}
		private void m_ChannelsButton_Click(object sender, EventArgs e)
		{
			Stopwatch.StartNew();
			this.InitDemo(true);
		}
		/// <summary>
		/// Builds a three-level tree. DMM1 and DMM2 each own Switch0 to Switch2, and each switch
		/// owns 128 channels named DMMn/ai0 to ai127. That gives 2×3×128 = 768 channels under 2
		/// top-level rows. Every node's IOwningPtr is set to its DMM index, 1 or 2.
		/// </summary>
		private void InitDMMDemo()
		{
			if (this.m_AllChannels == null)
			{
				this.m_AllChannels = new List<PropertyBag>();
			}
			this.m_AllChannels.Clear();
			for (int i = 1; i < 3; i++)
			{
				string info = "DMM" + i;
				PropertyBag demoDev = this.GetDemoDev(info, false);
				demoDev.IOwningPtr = (long)i;
				for (int j = 0; j < 3; j++)
				{
					string info2 = "Switch" + j;
					PropertyBag demoDev2 = this.GetDemoDev(info2, false);
					demoDev.AddChild(demoDev2);
					demoDev2.IOwningPtr = (long)i;
					for (int k = 0; k < 128; k++)
					{
						string info3 = info + "/ai" + k;
						PropertyBag demoChannel = this.GetDemoChannel(info3, false, info);
						demoChannel.IOwningPtr = (long)i;
						demoDev2.AddChild(demoChannel);
					}
				}
				this.m_AllChannels.Add(demoDev);
			}
			this.m_ChannelView.HWTable.GenerateTable(this.m_AllChannels);
		}
		/// <summary>
		/// With flat true, the list gets 3×330 = 990 channel rows, Dev1/ai0 to Dev3/ai329, added
		/// directly. With flat false, it gets three device rows that each own 330 channels. Every
		/// device and its channels take IOwningPtr 1 to 3 from the device index.
		/// </summary>
		private void InitDemo(bool flat)
		{
			// Must be set first, because GetDemoDev and GetDemoChannel copy HWTable.Observer into
			// each bag they build.
			this.m_ChannelView.HWTable.Observer = this.m_Task.Observer;
			if (this.m_AllChannels == null)
			{
				this.m_AllChannels = new List<PropertyBag>();
			}
			this.m_AllChannels.Clear();
			for (int i = 1; i < 4; i++)
			{
				string text = "Dev" + i;
				PropertyBag demoDev = this.GetDemoDev(text, false);
				demoDev.IOwningPtr = (long)i;
				if (!flat)
				{
					this.m_AllChannels.Add(demoDev);
				}
				for (int j = 0; j < 330; j++)
				{
					string name = text + "/ai" + j;
					PropertyBag demoChannel = this.GetDemoChannel(name, false, text);
					demoChannel.IOwningPtr = (long)i;
					if (!flat)
					{
						demoDev.AddChild(demoChannel);
					}
					else
					{
						this.m_AllChannels.Add(demoChannel);
					}
				}
			}
			// This channel never gets IOwningPtr set and has an empty device name.
			this.m_AllChannels.Add(this.GetDemoChannel("TestNULL_IOwningPtr", false, ""));
			// Dev9 uses the short three-entry measurement list and holds two channels. It is added
			// as a whole in both modes.
			PropertyBag demoDev2 = this.GetDemoDev("Dev9", true);
			demoDev2.AddChild(this.GetDemoChannel("Dev9/ai10", true, "Dev9"));
			demoDev2.AddChild(this.GetDemoChannel("Dev9/ai1", true, "Dev9"));
			this.m_AllChannels.Add(demoDev2);
			// A second Dev1 is merged into the main list through MergeLists. In flat mode its
			// channels ai10 and ai1 go straight into m_AllChannels with an empty device, and only
			// the bare Dev1 row goes through the merge.
			List<PropertyBag> list = new List<PropertyBag>();
			PropertyBag demoDev3 = this.GetDemoDev("Dev1", false);
			if (!flat)
			{
				demoDev3.AddChild(this.GetDemoChannel("Dev1/ai10", false, "Dev1"));
				demoDev3.AddChild(this.GetDemoChannel("Dev1/ai1", false, "Dev1"));
			}
			else
			{
				this.m_AllChannels.Add(this.GetDemoChannel("Dev1/ai10", false, ""));
				this.m_AllChannels.Add(this.GetDemoChannel("Dev1/ai1", false, ""));
			}
			list.Add(demoDev3);
			PropertyBag.MergeLists(this.m_AllChannels, list);
			// The list is cleared between merges, so each MergeLists call sees only the entries
			// meant for it.
			list.Clear();
			// The TestMerge device row is added directly, and then a channel with the same name is
			// merged in. Next, TestMerge_NoMerge is merged with no row of that name already
			// present.
			this.m_AllChannels.Add(this.GetDemoDev("TestMerge", false));
			list.Add(this.GetDemoChannel("TestMerge", false, "TestMerge"));
			PropertyBag.MergeLists(this.m_AllChannels, list);
			list.Clear();
			list.Add(this.GetDemoDev("TestMerge_NoMerge", false));
			PropertyBag.MergeLists(this.m_AllChannels, list);
			this.m_ChannelView.HWTable.GenerateTable(this.m_AllChannels);
		}
		/// <summary>
		/// Builds one device row. Read-only Name and hidden Device both hold name, alongside a
		/// fixed read-only device type, Monitor and Record actions, clock settings, a Path using a
		/// file-name editor, and a sortable Measurement type choice. Name gets weight -2 and
		/// Measurement type gets -1.
		/// </summary>
		private PropertyBag GetDemoDev(string name, bool oddMeasType)
		{
			PropertyBag propertyBag = new PropertyBag();
			propertyBag.Observer = this.m_ChannelView.HWTable.Observer;
			PropertySpec propertySpec = new PropertySpec("Name", typeof(string), "Device Info", "Logical name of the device.", name);
			propertySpec.Attributes = new Attribute[]
			{
				ReadOnlyAttribute.Yes
			};
			propertySpec.Weight = -2.0;
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Device", typeof(string), "Channel Info", "Owning device.", name);
			propertySpec.Attributes = new Attribute[]
			{
				ReadOnlyAttribute.Yes
			};
			propertySpec.DefaultVisible = false;
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Device Type", typeof(string), "Device Info", "Device model name.", "PCI-6221");
			propertySpec.Attributes = new Attribute[]
			{
				ReadOnlyAttribute.Yes
			};
			propertySpec.Value = "PCI-6221";
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Monitor", "System.Boolean", "Actions", "Monitors every channel on the device.", false);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Record", "System.Boolean", "Actions", "Records data from every channel on the device.", false);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Samples to Read", typeof(double), "Clock Settings", "Specifies the number of samples to read.");
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Rate (Hz)", typeof(double), "Clock Settings", "Rate (Hz) specifies the sampling rate in Hertz. If you are using an external clock, Rate (Hz) specifies the maximum expected rate of your signal.");
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Path", typeof(string), "Path settings", "file dialog.", "C:\\tmp", typeof(FileNameEditor), "");
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Measurement type", typeof(string), "Measurement Settings", "The type of measurement being performed on this channel", "Voltage", "", typeof(StringEnumConverter));
			// oddMeasType selects a three-entry list instead of the fourteen standard types. The
			// initial value Voltage appears in both lists.
			if (oddMeasType)
			{
				propertySpec.StringVals = new string[]
				{
					"Voltage",
					"Other",
					"Stuff"
				};
			}
			else
			{
				propertySpec.StringVals = new string[]
				{
					"Voltage",
					"Iex Thermistor",
					"RTD",
					"Strain",
					"Thermocouple",
					"Vex Thermistor",
					"Current",
					"Resistance",
					"Frequency",
					"LVDT",
					"RVDT",
					"Acceleration",
					"Custom Voltage with Excitation",
					"Sound Pressure"
				};
			}
			propertySpec.Weight = -1.0;
			propertySpec.SortableCol = true;
			propertyBag.Properties.Add(propertySpec);
			// Values are set through the indexer only after every spec has been added. Samples to
			// Read (4000) and Rate (Hz) (20000) get their values only here, because their specs
			// were built without a default.
			propertyBag["Monitor"] = false;
			propertyBag["Record"] = false;
			propertyBag["Samples to Read"] = 4000.0;
			propertyBag["Rate (Hz)"] = 20000.0;
			propertyBag["Measurement type"] = "Voltage";
			return propertyBag;
		}
		/// <summary>
		/// Same pattern as GetDemoDev, but for a channel. Device holds the owning device's name and
		/// is sortable and hidden by default. Min value and Max value replace the clock and path
		/// settings and start at -5.0 and 5.0.
		/// </summary>
		private PropertyBag GetDemoChannel(string name, bool oddMeasType, string device)
		{
			PropertyBag propertyBag = new PropertyBag();
			propertyBag.Observer = this.m_ChannelView.HWTable.Observer;
			PropertySpec propertySpec = new PropertySpec("Name", typeof(string), "Channel Info", "Logical name of the channel.", name);
			propertySpec.Attributes = new Attribute[]
			{
				ReadOnlyAttribute.Yes
			};
			propertySpec.Weight = -2.0;
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Device", typeof(string), "Channel Info", "Owning device.", device);
			propertySpec.Attributes = new Attribute[]
			{
				ReadOnlyAttribute.Yes
			};
			propertySpec.SortableCol = true;
			propertySpec.DefaultVisible = false;
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Monitor", "System.Boolean", "Actions", "Monitors this channel.", false);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Record", "System.Boolean", "Actions", "Records data from this channel.", false);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Min value", typeof(double), "Channel Settings", "Min is the minimum value expected from your measurement after scaling.", -5);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Max value", typeof(double), "Channel Settings", "Max is the maximum value expected from your measurement after scaling.", 5);
			propertyBag.Properties.Add(propertySpec);
			propertySpec = new PropertySpec("Measurement type", typeof(string), "Measurement Settings", "The type of measurement being performed on this channel", "Voltage", "", typeof(StringEnumConverter));
			if (oddMeasType)
			{
				propertySpec.StringVals = new string[]
				{
					"Voltage",
					"Other",
					"Stuff"
				};
			}
			else
			{
				propertySpec.StringVals = new string[]
				{
					"Voltage",
					"Iex Thermistor",
					"RTD",
					"Strain",
					"Thermocouple",
					"Vex Thermistor",
					"Current",
					"Resistance",
					"Frequency",
					"LVDT",
					"RVDT",
					"Acceleration",
					"Custom Voltage with Excitation",
					"Sound Pressure"
				};
			}
			propertySpec.Weight = -1.0;
			propertySpec.SortableCol = true;
			propertyBag.Properties.Add(propertySpec);
			propertyBag["Monitor"] = false;
			propertyBag["Record"] = false;
			propertyBag["Min value"] = -5.0;
			propertyBag["Max value"] = 5.0;
			propertyBag["Measurement type"] = "Voltage";
			return propertyBag;
		}
		/// <summary>
		/// Disposes the designer components only on explicit disposal and when the container
		/// exists, then lets Form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Sets only size, scaling and names; the constructor adds the child controls after this
		/// call.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(648, 419);
			this.Name = "TestForm";
			this.Text = "TestForm";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
