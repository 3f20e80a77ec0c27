/*
 * A process-wide control forwards debug failures to subscribers of mxwDebugFail and runs menu
 * clicks on its own UI thread. The static Sink holds the most recently constructed instance,
 * because every constructor stores itself there. Reading Sink when no instance exists builds one
 * and forces its handle. DebugAssert, both DebugFail overloads and SendDebugFail all end in the
 * same event, and with no subscribers a report is dropped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
    public class MessageSink : System.Windows.Forms.UserControl
    {
        private delegate void Func();

        public delegate void DebugFailHandler(object sender, ExceptionEventArgs args);
        
        private IContainer components;
       
        private static MessageSink m_Sink;
       
        public static MessageSink Sink
        {
            get
            {
                if (m_Sink == null)
                {
                    MessageSink sink = new MessageSink();
                    // CreateControl forces the window handle so that Invoke in InvokeMenu can
                    // work; the handle belongs to whichever thread first reads Sink.
                    sink.CreateControl();
                }
                return m_Sink;
            }
            
        }

        public event DebugFailHandler mxwDebugFail;
        
        public MessageSink()
        {
            InitializeComponent();
            // Overwrites any earlier instance, so Sink returns whichever instance was constructed
            // last.
            m_Sink = this;
        }

        public void InvokeMenu(ToolStripItem item)
        {
            Func mInvoker = new Func(delegate
            {
                item.PerformClick();
            });
            // Invoke blocks the caller until the click has run on the sink's thread.
            this.Invoke(mInvoker);
            
        }

        internal void SendDebugFail(object sender, Exception e)
        {
            if (mxwDebugFail != null)
                mxwDebugFail(sender, new ExceptionEventArgs(e));
        }

        public void DebugFail(object sender, Exception e)
        {
            SendDebugFail(sender, e);
        }

        /// <summary>
        /// The message is carried to the handlers as an exception of its own.
        /// </summary>
        public void DebugFail(object sender, string message)
        {
            SendDebugFail(sender, new Exception(message));
        }

        public void DebugAssert(bool condition, object sender, string message)
        {
            if (!condition)
                DebugFail(sender, message);
        }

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }
        #endregion
    }
}
