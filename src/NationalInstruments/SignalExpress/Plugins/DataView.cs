using System;
using System.Windows.Forms;
using System.IO;
using NationalInstruments.SignalExpress.Shared;
using System.Runtime.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// This is the base class for all data views.
    /// DataViews allow the viewing of a dataset from e.g. a task
    /// </summary>
    public class DataView : UserControl
    {
        DataViewInfo m_Info;
        mxwTask m_Task;
        NationalInstruments.SignalExpress.Shared.DotNetObserver m_Observer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Events

        /// <summary>
        /// This is a public field, so writes to it bypass the AlarmState setter.
        /// </summary>
        public bool m_AlarmState = false;

        /// <summary>
        /// Access to the state of alarms for the DataViewer, 
        /// False: no alarm
        /// True: error detected
        /// </summary>
        public bool AlarmState
        {
            get
            {
                return m_AlarmState;
            }

            set
            {
                // The setter only stores the value. No event is raised when the alarm state
                // changes.
                if (!m_AlarmState.Equals(value))
                {
                    m_AlarmState = value;
                }
            }
        }

        /// <summary>
        /// Event fired when the <see cref="DataViewInfo"/> is changed
        /// </summary>
        public event EventHandler DataViewStateChanged = null;

        /// <summary>
        /// Event fired when clicked
        /// </summary>
        public new event MouseEventHandler MouseClick = null;
        
        /// <summary>
        /// Event fired when double clicked
        /// </summary>
        public new event EventHandler DoubleClick = null;

        /// <summary>
        /// Event fired when mouse enter
        /// </summary>
        public new event EventHandler MouseEnter = null;

        /// <summary>
        /// Event fired when a DataView wants properties saved
        /// </summary>
        public event EventHandler SaveProperties = null;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DataView()
        {
            InitializeComponent();
            // CreateInfo is virtual and runs here, inside the base constructor, before any derived
            // constructor body. Overrides must not rely on state that a derived constructor sets.
            this.m_Info = CreateInfo();
            // Subscribes to the new info's events, so m_Info must be non-null at this point.
            InitInfo();
            m_Observer = new NationalInstruments.SignalExpress.Shared.DotNetObserver();
            m_Observer.ValueChanged += new EventHandler(m_Observer_ValueChanged);            
        }

        /// <summary>
        /// Under what task is this dataview run
        /// </summary>
        public mxwTask Task
        {
            get
            {
                return m_Task;
            }
            set
            {
                m_Task = value;
            }
        }

        public NationalInstruments.SignalExpress.Shared.DotNetObserver Observer
        {
            get
            {
                return m_Observer;
            }
        }
        /// <summary>
        /// This returns the info object associated with this view
        /// </summary>
        public virtual DataViewInfo Info
        {
            get
            {
                return m_Info;
            }
            set
            {
                // Detaches this view from the old info, so it stops forwarding SignalsChanged and
                // SaveProperties into this view.
                if (m_Info != null)
                    UninitInfo();
                m_Info = value;
                // The value must not be null, because InitInfo subscribes to its events. Handlers
                // are wired before DoInfoChanged, so the property grid and listeners see a fully
                // hooked-up info.
                InitInfo();
                DoInfoChanged();
            }
        }
        /// <summary>
        /// This method takes the contents of the DataView and serializes it to an opaque byte array.
        /// This should be serialized per instance as any two dataviews do not use the same settings as
        /// they are at different locations in the UI world.
        /// </summary>
        /// <param name="bytes">byte array to contain the serialization of the current DataView</param>
        public void Serialize(out byte[] bytes)
        {
            // Only the Info object is serialized. The task and the observer are not part of the
            // bytes.
            MemoryStream memoryStream = Helpers.SerializeBinary(Info);
            bytes = memoryStream.GetBuffer();
        }

        /// <summary>
        /// This method takes an opaque array of bytes and deserializes it into this DataView
        /// object. Meant to be the opposite of Serialize.
        /// </summary>
        /// <param name="bytes">opaque byte array from a previous Serialize() call</param>
        public void Deserialize(byte[] bytes, bool clearSignals)
        {
            // Invoke runs the delegate on the UI thread and blocks the caller until it finishes.
            // The same pattern is used by every public entry point below.
            if (InvokeRequired)
            {
                Func func = delegate { DoDeserialize(bytes, clearSignals); };
                this.Invoke(func);
            }
            else
                DoDeserialize(bytes, clearSignals);
        }

        void DoDeserialize(byte[] bytes, bool clearSignals)
        {
            // Null bytes reset the view to a fresh default info. Assigning through the Info setter
            // rewires the event handlers and raises DataViewStateChanged.
            if (bytes == null)
            {
                Info = CreateInfo();
                return;
            }
            try
            {
                MemoryStream memoryStream = new MemoryStream(bytes);
                // The task travels in the streaming context, so the deserialization code can
                // resolve references against it.
                StreamingContext context = new StreamingContext(StreamingContextStates.All, new DataViewStreamingContext(m_Task));
                DataViewInfo info = Helpers.DeSerializeBinary(memoryStream, context) as DataViewInfo;
                // If the stream does not yield a DataViewInfo, info is null here. The resulting
                // exception goes to the catch below, and the current Info is kept.
                if (clearSignals)
                {
                    // Drops the stored signal links before the info is installed, so the view
                    // starts with no signals.
                    info.Signals.Clear();
                }
                Info = info;
            }
            catch (Exception e)
            {
                // Failures are reported and then swallowed. Info stays unchanged.
                MessageSink.Sink.DebugFail(this, e);
            }
        }

        /// <summary>
        /// This is a virtual method which should be implemented by DataView objects.
        /// It is fired when the DataViewInfo object for this DataView needs to be created.
        /// The DataViewInfo object is required for Serialization.
        /// </summary>
        public virtual DataViewInfo CreateInfo()
        {
            return new DataViewInfo();
        }

        /// <summary>
        /// Commits the view information (properties) of this dataview on the UI thread.
        /// </summary>
        public void CommitChanges()
        {
            if (InvokeRequired)
            {
                Func func = delegate { DoCommitChanges(); };
                this.Invoke(func);
            }
            else
                DoCommitChanges();
        }

        /// <summary>
        /// Synchronizes the view information (properties) of this dataview to its state
        /// on the UI thread.
        /// </summary>
        public void SyncToState()
        {
            if (InvokeRequired)
            {
                Func func = delegate { DoSyncToState(); };
                this.Invoke(func);
            }
            else
                DoSyncToState();
        }

        /// <summary>
        /// This method is called when the signals plugged into the dataview change values
        /// </summary>
        public void DataChanged()
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            if (InvokeRequired)
            {
                Func func = delegate { DoDataChanged(); };
                this.Invoke(func);
            }
            else
                DoDataChanged();
        }

        /// <summary>
        /// This method is called whenever the DataView rearranges the layout of subviews
        /// It allows any final changes to be made before starting the controller.
        /// </summary>
        public void FinalAlterations()
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            if (InvokeRequired)
            {
                Func func = delegate { DoFinalAlterations(); };
                this.Invoke(func);
            }
            else
                DoFinalAlterations();
        }

        /// <summary>
        /// This method validates if the state in the dataview is valid
        /// </summary>
        public void ValidateState()
        {
            if (InvokeRequired)
            {
                Func func = delegate { DoValidateState(); };
                this.Invoke(func);
            }
            else
                DoValidateState();
        }

        /// <summary>
        /// A parameterless delegate used to marshal the Do* calls onto the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void Func();
        
        #region Event Handlers
        
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Hooks every child control, so a click, double-click or hover anywhere inside the
            // view raises this view's own events.
            e.Control.DoubleClick += new EventHandler(Control_DoubleClick);
            e.Control.MouseClick += new MouseEventHandler(Control_MouseClick);
            e.Control.MouseEnter += new EventHandler(Control_MouseEnter);
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(this, EventArgs.Empty);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method.
            e.Control.DoubleClick -= new EventHandler(Control_DoubleClick);
            e.Control.MouseClick -= new MouseEventHandler(Control_MouseClick);
            e.Control.MouseEnter -= new EventHandler(Control_MouseEnter);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }

        void Control_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(this, e);
        }

        protected void Control_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Generate an event relative to this view.
            Point pt = (sender as Control).PointToScreen(e.Location);
            // A child reports its location in its own coordinates. Converting to screen
            // coordinates makes MouseClick carry the same kind of point whichever control was
            // clicked.
            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
            OnMouseClick(this, args);
        }

        protected virtual void OnDoubleClick(object sender, EventArgs e)
        {
            Helpers.SendEvent(DoubleClick, sender, e);
        }
        
        protected virtual void OnMouseClick(object sender, MouseEventArgs e)
        {
            Helpers.SendEvent(MouseClick, sender, e);
        }

        protected virtual void OnMouseEnter(object sender, EventArgs e)
        {
            Helpers.SendEvent(MouseEnter, sender, e);
        }

        /// <summary>
        /// The new MouseEnter, MouseClick and DoubleClick events hide the Control events. These
        /// overrides forward the control's own notifications to them.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            OnMouseEnter(this,e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Same screen-coordinate conversion as for clicks on child controls.
            Point pt = this.PointToScreen(e.Location);
            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
            OnMouseClick(this,args);
        }
        #endregion 

        protected virtual void DoInfoChanged()
        {
            // Refreshes the grid only when this view owns it, so another view's selection is not
            // replaced.
            if (PropertyGrid != null && PropertyGrid.CurrentOwner == this)
            {
                PropertyGrid.SetSelectedObjects(Observer, new object[] { Info }, false, this);
            }
            Helpers.SendEvent(DataViewStateChanged, this);
        }

        protected virtual void DoSignalsChanged()
        {
        }

        protected virtual void DoSyncToState()
        {
        }

        protected virtual void DoCommitChanges()
        {
        }

        protected virtual void DoValidateState()
        {
        
        }
        
        protected virtual void DoDataChanged()
        {
        }

        protected virtual void DoFinalAlterations()
        {
        }

        protected mxwPropertyGrid PropertyGrid
        {
            get
            {
                // The grid is looked up per task on every access and may be null.
                return mxwPropertyGrid.GetPropertyGrid(m_Task);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Layout is updated before base.OnSizeChanged, so SizeChanged handlers already see the
            // rearranged views.
            UpdateLayout();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Virtual method to update the layout of the dataview
        /// As this can happen in response to several actions, individual
        /// DataViews need to choose to support or override this mechanism
        /// </summary>
        protected virtual void UpdateLayout()
        {
        }

        /// <summary>
        /// SignalsChanged may be raised off the UI thread, so the handler marshals before calling
        /// DoSignalsChanged.
        /// </summary>
        void m_Info_SignalsChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                Func func = delegate { DoSignalsChanged(); };
                this.Invoke(func);
            }
            else
                DoSignalsChanged();
        }
        void m_Observer_ValueChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                Func func = delegate { DoInfoChanged(); };
                this.Invoke(func);
            }
            else
                DoInfoChanged();
        }


        void InitInfo()
        {
            m_Info.SignalsChanged += new EventHandler(m_Info_SignalsChanged);
            m_Info.SaveProperties += new EventHandler(m_Info_SaveProperties);
        }

        void UninitInfo()
        {
            m_Info.SignalsChanged -= new EventHandler(m_Info_SignalsChanged);
            m_Info.SaveProperties -= new EventHandler(m_Info_SaveProperties);
        }

        
        /// <summary>
        /// Forwards with the original sender, which is the info object, not this view.
        /// </summary>
        void m_Info_SaveProperties(object sender, EventArgs e)
        {
            Helpers.SendEvent(SaveProperties, sender, e);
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DataView";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// EventArgs for the SignalRequest event.
    /// </summary>
    public class RequestForSignalEventArgs: EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RequestForSignalEventArgs()
        {
        }
        
        /// <summary>
        /// Identifies the signal being requested
        /// </summary>
        public mxwData signal;
    }
}
