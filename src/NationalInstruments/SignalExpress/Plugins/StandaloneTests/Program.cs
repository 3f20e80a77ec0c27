/*
 * Runs a standalone test window for the plugins. It initializes the shared helpers, sets the
 * helper MAX path, and routes the message sink's debug-fail events to the debug output. It then
 * runs a `TestMain` form on this thread.
 */
using NationalInstruments.SignalExpress.Shared;
using System;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the sink and its event subscription stay referenced for as
        /// long as `Main` runs the form.
        /// </summary>
        private static MessageSink m_Sink;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            DotNetCSHelpers.Initialize(9ul);
            Helpers.MAXPath = "C:\\program files\\national instruments\\max";

            m_Sink = new MessageSink();
            m_Sink.mxwDebugFail += new MessageSink.DebugFailHandler(m_Sink_mxwDebugFail);

            Application.EnableVisualStyles();
            Application.Run(new TestMain());
        }

        /// <summary>
        /// Failure events that carry no exception are ignored. Otherwise only the exception's
        /// message is written, not its stack.
        /// </summary>
        static void m_Sink_mxwDebugFail(object sender, ExceptionEventArgs args)
        {
            if (args.Exception != null)
            {
                System.Diagnostics.Debug.WriteLine("Exception raised from plugin : " + args.Exception.Message);
            }
        }
    }
}
