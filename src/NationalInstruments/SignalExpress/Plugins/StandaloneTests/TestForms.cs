/*
 * A test form for the channel and property views of the signal plugin. The constructor takes one
 * task from TaskManager and registers a fresh property grid as that task's PropertyGrid service.
 * It places a ChannelView and a PropertyView side by side, then adds demo items to the context
 * menus of the hardware and shared-variable tables. The demo handlers fill m_AllChannels with
 * generated PropertyBag trees and pass the list to ChannelView or its HWTable to build a table.
 * GetDemoDev and GetDemoChannel read the HWTable's observer, so construction must finish before
 * any demo runs. Separate helpers create, write, browse and delete network variables under a
 * server process named TestProc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    public partial class TestForm : Form
    {
        /// <summary>
        /// Shared by both demo builders. InitDemo always empties it first, while InitDMMDemo keeps
        /// its contents in alternate mode and appends new devices after them.
        /// </summary>
        List<PropertyBag> m_AllChannels;

        /// <summary>
        /// Creates TestVar and TestWaveVar in TestProc, then builds two 50-sample waveforms. A
        /// buffered writer is then connected to TestVar, writes one double and disconnects; Connect
        /// has to come before WriteValue.
        /// </summary>
        void WriteVariableTest()
        {
            Stopwatch w = new Stopwatch();
            w.Start();

            DotNetCSHelpers.CreateVariable("TestProc", "TestVar", true, false);
            w.Reset();

            DotNetCSHelpers.CreateVariable("TestProc", "TestWaveVar", true, false);
            w.Reset();

            AnalogWaveform<double>[] waveforms = new AnalogWaveform<double>[2];
            AnalogWaveform<double> waveform1 = new AnalogWaveform<double>(50);
            AnalogWaveform<double> waveform2 = new AnalogWaveform<double>(50);
            // new TimeSpan(1) is one tick (100 ns), and new DateTime() is DateTime.MinValue, so
            // samples are spaced one tick apart from the minimum date.
            waveform1.Timing = NationalInstruments.WaveformTiming.CreateWithRegularInterval(new TimeSpan(1), new DateTime());
            waveform2.Timing = NationalInstruments.WaveformTiming.CreateWithRegularInterval(new TimeSpan(1), new DateTime());

            waveforms[0] = waveform1;
            waveforms[1] = waveform2;

            object obj = ((IServiceProvider)waveform1).GetService(typeof(NationalInstruments.Restricted.IAnalogWaveformService<double[]>));
            // MakeArrayType yields AnalogWaveform<double>[], and invoking its int constructor with
            // 2 creates a two-element array whose entries are null.
            Type waveformType = waveform1.GetType().MakeArrayType();
            object arrayOfWaveforms = waveformType.GetConstructor(new Type[] { typeof(int) }).Invoke(new object[] { 2 });

            // The escaped literal is the path \\localhost\TestProc\TestVar, which names the
            // variable created at the top of this method.
            NetworkVariableBufferedWriter<object> writer = new NetworkVariableBufferedWriter<object>("\\\\localhost\\TestProc\\TestVar");

            w.Reset();
            writer.Connect();
            w.Reset();
            double value = 5.3;

            writer.WriteValue(value);
            w.Reset();


            writer.Disconnect();
        }

        /// <summary>
        /// Ensures TestProc exists and is running by creating it when absent and otherwise starting
        /// it. It then creates TestName, clears SingleWriter and deletes the variable again. Any
        /// exception ends the method without being reported.
        /// </summary>
        void CreateVariableTest()
        {
            try 
            { 
                Stopwatch w = new Stopwatch();

                w.Start();

                if (!NationalInstruments.NetworkVariable.ServerProcess.Exists("TestProc"))
                {
                    NationalInstruments.NetworkVariable.ServerProcess.Create("TestProc", true);
                }
                else
                {
                    NationalInstruments.NetworkVariable.ServerProcess.Start("TestProc");
                }
                w.Reset();

                ServerVariableInfo serverVariable = ServerVariable.Create("TestProc", "TestName");
                w.Reset();

                serverVariable.SingleWriter = false;
                serverVariable.Delete();
            }            
            catch (Exception e)
            {}
        }
        /// <summary>
        /// Walks the browser tree depth-first from item. Each node is validated if it is a shared
        /// variable, and then the walk recurses into its subitems. Because the catch sits in every
        /// call, an exception in one subtree ends only that call, and the parent's loop carries on
        /// with the next sibling.
        /// </summary>
        void VariableTest(BrowserItem item)
        {
            try 
            {
                SharedVarInfo sharedInfo = new SharedVarInfo(null, item);
                if (sharedInfo.IsSharedVariable())
                {
                    Stopwatch w = new Stopwatch();

                    w.Start();
                    sharedInfo.Validate();
                }
                            
                Stopwatch w1 = new Stopwatch();

                w1.Start();

                // Only subItems is iterated below.
                BrowserItem[] subItems = m_Browser.GetSubitems(item);
                BrowserItem[] subItems1 = m_Browser.GetSubitems(item);

                foreach (BrowserItem subItem in subItems)
                {
                    VariableTest(subItem);
                }
            }
            catch (Exception e)
            {}
        }
        NationalInstruments.NetworkVariable.Browser m_Browser;
        public TestForm()
        {
            InitializeComponent();


            m_Browser = new Browser();

            // Removes any TestProc left from an earlier run, so the variable helpers start with no
            // such process.
            DotNetCSHelpers.DeleteProcess("TestProc");


            this.WindowState = FormWindowState.Maximized;

            mxwPropertyGrid propertyGrid = new mxwPropertyGrid();
            propertyGrid.Dock = DockStyle.Fill;
            // The same task object feeds the grid, the property view, the service registration and
            // the observer shared below.
            m_Task = TaskManager.Manager.GetTask(3);
            propertyGrid.Init(m_Task);

            // Replaces the grid of a screen opened before on the same task.
            m_Task.ServiceContainer.RemoveService(typeof(PropertyGrid));
            // Other code that asks the task for a PropertyGrid service gets this form's grid.
            m_Task.ServiceContainer.AddService(typeof(PropertyGrid), propertyGrid);
            m_PropertyView = new PropertyView()
            {
            };
            m_PropertyView.Init(m_Task.Unknown);
            m_ChannelView = new ChannelView();
            m_ChannelView.Dock = DockStyle.Fill;

            // The channel view goes in the left panel and the property view in the right, and the
            // container fills the form.
            m_SplitContainer = new SplitContainer();
            m_SplitContainer.Panel1.Controls.Add(m_ChannelView);
            m_SplitContainer.Panel2.Controls.Add(m_PropertyView);
            m_SplitContainer.Dock = DockStyle.Fill;
            this.Controls.Add(m_SplitContainer);
            // The left panel is set to 500 pixels after the container has been docked into the
            // form.
            m_SplitContainer.SplitterDistance = 500;
            // The channel view and the task share one observer; InitDemo later gives the same
            // observer to HWTable.
            DotNetObserver observer = m_Task.Observer;
            m_ChannelView.Observer = observer;
            m_ChannelView.PropertyGrid = propertyGrid;

            m_ChannelView.SharedVarTable.Dock = DockStyle.Fill;
            // Has to run last, because it adds items to context menus owned by m_ChannelView's
            // HWTable grid and SharedVarTable.
            InitDemoOptions();
        }

        ToolStripMenuItem dMMDemoToolStripMenuItem;
        ToolStripMenuItem demoToolStripMenuItem;
        ToolStripMenuItem m_SharedVarViewItem;
        SplitContainer m_SplitContainer;
        mxwTask m_Task;
        ChannelView m_ChannelView;
        PropertyView m_PropertyView;
        /// <summary>
        /// Adds four items to the hardware grid's existing context menu and two to the
        /// shared-variable table's menu. Both ContextMenuStrip properties must already be non-null
        /// when this runs.
        /// </summary>
        internal void InitDemoOptions()
        {
            dMMDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMMDemoToolStripMenuItem.Name = "dMMDemoToolStripMenuItem";
            this.dMMDemoToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.dMMDemoToolStripMenuItem.Text = "DMM Demo";
            this.dMMDemoToolStripMenuItem.Click += new System.EventHandler(this.dMMDemoToolStripMenuItem_Click);

            demoToolStripMenuItem = new ToolStripMenuItem();
            this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
            this.demoToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.demoToolStripMenuItem.Text = "Demo";
            this.demoToolStripMenuItem.Click += new EventHandler(this.m_ChannelsButton_Click);

            ToolStripMenuItem m_AlternateChannelView = new ToolStripMenuItem();
            m_AlternateChannelView.Text = "Alternate Channel View";
            m_AlternateChannelView.Click += new EventHandler(this.alternateView_Click);

            m_SharedVarViewItem = new ToolStripMenuItem();
            m_SharedVarViewItem.Text = "Shared Vars";
            m_SharedVarViewItem.Click += new EventHandler(this.m_SharedVarViewItem_Click);

            ToolStripMenuItem m_AddMachineItem = new ToolStripMenuItem();
            m_AddMachineItem.Text = "Add machine";
            m_AddMachineItem.Click += new EventHandler(this.addMachine_Click);

            ToolStripMenuItem m_RemoveMachineItem = new ToolStripMenuItem();
            m_RemoveMachineItem.Text = "Remove machine";
            m_RemoveMachineItem.Click += new EventHandler(this.removeMachine_Click);

            m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(dMMDemoToolStripMenuItem);
            m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(demoToolStripMenuItem);
            m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(m_AlternateChannelView);
            m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(m_SharedVarViewItem);
            m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(m_AddMachineItem);
            m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(m_RemoveMachineItem);
        }
        /// <summary>
        /// m_AlternateDemo is true only for the duration of InitDMMDemo. During that call new
        /// devices are appended and DMM2 is tagged for the "Other" view. Resetting the flag
        /// afterwards makes later DMM Demo clicks rebuild the list from scratch. The view is then
        /// switched to "Other", the name given to DMM2.
        /// </summary>
        private void alternateView_Click(object sender, EventArgs e)
        {
            m_AlternateDemo = true;
            InitDMMDemo();
            m_AlternateDemo = false;

            m_ChannelView.VisibleViewType = "Other";
        }
        /// <summary>
        /// The OK result is the only path that adds the typed machine name; Cancel does nothing.
        /// </summary>
        private void addMachine_Click(object sender, EventArgs e)
        {
            AddMachine dlg = new AddMachine();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_ChannelView.SharedVarTable.AddMachine(dlg.MachineName);
            }
        }

        /// <summary>
        /// Uses the same AddMachine dialog as adding, and passes the entered name to RemoveMachine
        /// only when the result is OK.
        /// </summary>
        private void removeMachine_Click(object sender, EventArgs e)
        {
            AddMachine dlg = new AddMachine();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_ChannelView.SharedVarTable.RemoveMachine(dlg.MachineName);
            }
        }

        private void m_SharedVarViewItem_Click(object sender, EventArgs e)
        {
            // The view type is switched first, so the refresh applies to the shared-variable view
            // that is now visible.
            m_ChannelView.VisibleViewType = ChannelView.s_SharedVarType;
            m_ChannelView.SharedVarTable.RefreshView();
        }

        private void dMMDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Stopwatch w = new Stopwatch();
            w.Start();

            InitDMMDemo();
        }

        private void m_ChannelsButton_Click(object sender, EventArgs e)
        {
            Stopwatch w = new Stopwatch();
            w.Start();

            InitDemo(true);
        }

        /// <summary>
        /// Builds DMM1 and DMM2, each holding Switch0 to Switch2, with 128 channels under every
        /// switch. That gives 2 × 3 × 128 = 768 channel bags. Every bag at every level gets the
        /// device index i as IOwningPtr. The list goes to m_ChannelView.GenerateTable, not to
        /// HWTable.
        /// </summary>
        void InitDMMDemo()
        {
            if (m_AllChannels == null)
            {
                m_AllChannels = new List<PropertyBag>();
            }
            if (!m_AlternateDemo)
            {
                m_AllChannels.Clear();
            }




            // The loop runs only for i = 1 and 2.
            for (int i = 1; i < 3; i++)
            {
                string dev = "DMM" + i;
                PropertyBag bag = GetDemoDev(dev,false);

                // i % 2 == 0 only when i = 2, so only DMM2's root property moves to the "Other"
                // view.
                if (m_AlternateDemo && i%2==0)
                {
                    bag.GetRootProperty().OwningViewName = "Other";
                }
                bag.IOwningPtr = i;

                for (int j = 0; j < 3; ++j)
                {
                    string switchDev = "Switch" + j;
                    PropertyBag switchBag = GetDemoDev(switchDev, false);
                    bag.AddChild(switchBag);
                    switchBag.IOwningPtr = i;

                    for (int k = 0; k < 128; ++k)
                    {
                        // Channel names come from the DMM, not the switch, so DMM1/ai0 to
                        // DMM1/ai127 repeat under each of DMM1's three switches.
                        string channel = dev + "/ai" + k;
                        PropertyBag chBag = GetDemoChannel(channel, false, dev);
                        chBag.IOwningPtr = i;
                        switchBag.AddChild(chBag);
                    }
                }
                

                m_AllChannels.Add(bag);
            }

            m_ChannelView.GenerateTable(m_AllChannels);
        }

        /// <summary>
        /// Builds Dev1 to Dev3 with 330 channels each, ai0 to ai329. When flat is true, the 990
        /// channels go straight into the list and the device bags are left out. Otherwise each
        /// device holds its own channels. Edge cases and three MergeLists calls follow, then
        /// HWTable builds the table.
        /// </summary>
        void InitDemo(Boolean flat)
        {
            // Set first, because every bag made by GetDemoDev and GetDemoChannel copies this
            // observer.
            m_ChannelView.HWTable.Observer = m_Task.Observer;

            if (m_AllChannels == null)
            {
                m_AllChannels = new List<PropertyBag>();
            }

            m_AllChannels.Clear();
            for (int i = 1; i < 4; i++)
            {
                string dev = "Dev" + i;
                PropertyBag bag = GetDemoDev(dev, false);
                bag.IOwningPtr = i;
                if (!flat)
                {
                    m_AllChannels.Add(bag);
                }
                for (int j = 0; j < 330; ++j)
                {
                    string channel = dev + "/ai" + j;
                    PropertyBag chBag = GetDemoChannel(channel, false,dev);
                    chBag.IOwningPtr = i;
                    if (!flat)
                    {
                        bag.AddChild(chBag);
                    }
                    else
                    {
                        m_AllChannels.Add(chBag);
                    }
                }
            }
            // No IOwningPtr is assigned and the device is empty, as the name says.
            m_AllChannels.Add(GetDemoChannel("TestNULL_IOwningPtr", false,""));

            // Dev9 uses the short measurement list, and its channels are added with ai10 before
            // ai1.
            PropertyBag bag2 = GetDemoDev("Dev9", true);
            bag2.AddChild(GetDemoChannel("Dev9/ai10", true,"Dev9"));
            bag2.AddChild(GetDemoChannel("Dev9/ai1", true, "Dev9"));
            m_AllChannels.Add(bag2);

            List<PropertyBag> newChannels = new List<PropertyBag>();
            // A second Dev1 bag is merged against a list that already holds Dev1 (nested) or its
            // channels (flat). In flat mode this bag stays childless, and the two channels are
            // added to m_AllChannels with an empty device.
            PropertyBag NoMerge = GetDemoDev("Dev1", false);
            if (!flat)
            {
                NoMerge.AddChild(GetDemoChannel("Dev1/ai10",false,"Dev1"));
                NoMerge.AddChild(GetDemoChannel("Dev1/ai1", false, "Dev1"));
            }
            else
            {
                m_AllChannels.Add(GetDemoChannel("Dev1/ai10", false, ""));
                m_AllChannels.Add(GetDemoChannel("Dev1/ai1", false,""));
            }
            newChannels.Add(NoMerge);
            PropertyBag.MergeLists(m_AllChannels, newChannels);

            newChannels.Clear();
            // A device and a channel share the name TestMerge across the two lists passed to
            // MergeLists.
            m_AllChannels.Add(GetDemoDev("TestMerge", false));
            newChannels.Add(GetDemoChannel("TestMerge", false, "TestMerge"));
            PropertyBag.MergeLists(m_AllChannels, newChannels);

            newChannels.Clear();
            // The name matches nothing already in m_AllChannels.
            newChannels.Add(GetDemoDev("TestMerge_NoMerge", false));
            PropertyBag.MergeLists(m_AllChannels, newChannels); 

            m_ChannelView.HWTable.GenerateTable(m_AllChannels);
        }

        bool m_AlternateDemo;
        /// <summary>
        /// Builds a device bag whose properties are declared first and whose values are set
        /// afterwards through the indexer. Name and Device both hold the device name; Device stays
        /// hidden. Weight -2 and -1 place Name first and Measurement type second.
        /// </summary>
        PropertyBag GetDemoDev(string name, bool oddMeasType)
        {
            PropertyBag bag = new PropertyBag();           
            bag.Observer = m_ChannelView.HWTable.Observer;

            PropertySpec aSpec = new PropertySpec("Name", typeof(string),
                   "Device Info",
                   "Logical name of the device.", name);
            aSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            aSpec.Weight = -2;//This will make the property first in list: -2 is before -1 which is the default weight. 
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Device", typeof(string),
                    "Channel Info",
                    "Owning device.", name);
            aSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            aSpec.DefaultVisible = false;
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Device Type", typeof(string),
                  "Device Info",
                  "Device model name.", "PCI-6221");
            aSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            // The value is assigned explicitly as well as given as the spec's default.
            aSpec.Value = "PCI-6221";
            bag.Properties.Add(aSpec);
            //Psuedo device specific properties
            aSpec = new PropertySpec("Monitor",
                  "System.Boolean",
                  "Actions",
                  "Monitors every channel on the device.",
                  false
                   );
            bag.Properties.Add(aSpec);
            aSpec = new PropertySpec("Record",
                  "System.Boolean",
                  "Actions",
                  "Records data from every channel on the device.",
                  false
                  );
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Samples to Read", typeof(double),
               "Clock Settings",
               "Specifies the number of samples to read.");
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Rate (Hz)", typeof(double),
                "Clock Settings",
                "Rate (Hz) specifies the sampling rate in Hertz. If you are using an external clock, Rate (Hz) specifies the maximum expected rate of your signal.");
            bag.Properties.Add(aSpec);
            
            // FileNameEditor gives the grid cell a browse button that opens a file dialog; the
            // initial path is C:\tmp.
            aSpec = new PropertySpec("Path", typeof(string),
                "Path settings",
                "file dialog.",
                @"C:\tmp",
                typeof(System.Windows.Forms.Design.FileNameEditor),
                "");
            bag.Properties.Add(aSpec);



            aSpec = new PropertySpec("Measurement type", typeof(string),
                "Measurement Settings",
                "The type of measurement being performed on this channel",
                "Voltage",
                "",
                typeof(StringEnumConverter));

            // oddMeasType selects the three-entry list instead of the fourteen-entry one, so
            // Dev9's choices differ from those of every other device.
            if (oddMeasType)
            {
                aSpec.StringVals = new String[] 
                {
                    "Voltage",
                    "Other",
                    "Stuff",
                };
            }
            else
            {
                aSpec.StringVals = new String[] 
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
                    "Sound Pressure",
                };
            } 
            
            aSpec.Weight = -1;//This will make the property after the name: -1 is after -2 which is the name weight. 
            aSpec.SortableCol = true;
            bag.Properties.Add(aSpec);



            // The indexer keys must match the spec names added above exactly.
            bag["Monitor"] = false;
            bag["Record"] = false;
            bag["Samples to Read"] = 4000.0;
            bag["Rate (Hz)"] = 20000.0;
            bag["Measurement type"] = "Voltage";

            return bag;
        }

        /// <summary>
        /// Builds a channel bag in the same way as GetDemoDev. Device holds the caller's device
        /// string, which can be empty. That column is sortable but hidden by default. The channel
        /// has Min and Max values instead of clock and path settings.
        /// </summary>
        PropertyBag GetDemoChannel(string name, bool oddMeasType, string device)
        {
            PropertyBag bag = new PropertyBag();
            bag.Observer = m_ChannelView.HWTable.Observer;

            PropertySpec aSpec = new PropertySpec("Name", typeof(string),
                    "Channel Info",
                    "Logical name of the channel.", name);
            aSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            aSpec.Weight = -2;//This will make the property first in list: -2 is before -1 which is the default weight. 
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Device", typeof(string),
                    "Channel Info",
                    "Owning device.", device);
            aSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            aSpec.SortableCol = true;
            aSpec.DefaultVisible = false;
            bag.Properties.Add(aSpec);

            //Psuedo device specific properties
            aSpec = new PropertySpec("Monitor",
                  "System.Boolean",
                  "Actions",
                  "Monitors this channel.",
                  false
                   );
            bag.Properties.Add(aSpec);
            aSpec = new PropertySpec("Record",
                  "System.Boolean",
                  "Actions",
                  "Records data from this channel.",
                  false
                  );
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Min value",
                    typeof(double),
                    "Channel Settings",
                    "Min is the minimum value expected from your measurement after scaling.",-5
                    );
            
            bag.Properties.Add(aSpec);

            aSpec = new PropertySpec("Max value",
                    typeof(double),
                    "Channel Settings",
                    "Max is the maximum value expected from your measurement after scaling.",5
                    );
            bag.Properties.Add(aSpec);



            aSpec = new PropertySpec("Measurement type", typeof(string),
                "Measurement Settings",
                "The type of measurement being performed on this channel",
                "Voltage",
                "",
                typeof(StringEnumConverter));

            // Same choice as in GetDemoDev: three entries for Dev9's channels and fourteen for all
            // others.
            if (oddMeasType)
            {
                aSpec.StringVals = new String[] 
                { 
                    "Voltage",
                    "Other",
                    "Stuff",
                };
            }
            else
            {
                aSpec.StringVals = new String[] 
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
                    "Sound Pressure",
                };
            } 
            
            aSpec.Weight = -1;//This will make the property after the name: -1 is after -2 which is the name weight. 
            aSpec.SortableCol = true;
            bag.Properties.Add(aSpec);


            bag["Monitor"] = false;
            bag["Record"] = false;
            // These values repeat the -5 and 5 defaults given to the Min and Max specs above.
            bag["Min value"] = -5.0;
            bag["Max value"] = 5.0;
            bag["Measurement type"] = "Voltage";

            return bag;
        }
    }
}
