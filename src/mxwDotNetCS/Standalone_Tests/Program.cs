/*
 * Standalone test entry point: it initializes the helpers, creates a MessageSink so that Sink
 * returns this instance, subscribes an empty failure handler, and shows OptionsDlg modally with
 * Debug set.
 */
using System;
using System.Windows.Forms;

using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Standalone_Tests
{
    static class Program
    {
        static MessageSink m_Sink;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            mxwDotNetCS.Helpers.DotNetCSHelpers.Initialize();
            
            m_Sink = new MessageSink();
            m_Sink.mxwDebugFail += new MessageSink.DebugFailHandler(m_Sink_mxwDebugFail);
            Application.EnableVisualStyles();

            OptionsDlg dlg = new OptionsDlg();
            dlg.Debug = true;
            dlg.ShowDialog();
        }

        /// <summary>
        /// The handler is empty, so failure reports that reach the sink are discarded here.
        /// </summary>
        static void m_Sink_mxwDebugFail(object sender, ExceptionEventArgs args)
        {
        }
    }
}
