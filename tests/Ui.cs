using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;

namespace Plugins.Tests
{
    /// <summary>
    /// Runs test code on one UI thread with a message loop, set up as the program sets itself up:
    /// English, a message sink whose debug failures are recorded, and a variable server in a
    /// folder of the test run's own.
    /// </summary>
    public static class Ui
    {
        private static readonly Control s_Invoker;

        public static readonly List<Exception> DebugFails = new List<Exception>();

        static Ui()
        {
            Environment.SetEnvironmentVariable("NETWORK_VARIABLE_SERVER_DIR",
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PluginsTests-" + Guid.NewGuid().ToString("N")));
            ManualResetEvent ready = new ManualResetEvent(false);
            Control invoker = null;
            Thread thread = new Thread(delegate()
            {
                DotNetCSHelpers.Initialize(9ul);
                MessageSink sink = new MessageSink();
                sink.mxwDebugFail += delegate(object sender, ExceptionEventArgs args) { DebugFails.Add(args.Exception); };
                invoker = new Control();
                invoker.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            s_Invoker = invoker;
        }

        public static void Run(Action action)
        {
            Run<object>(delegate { action(); return null; });
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            s_Invoker.Invoke((MethodInvoker)delegate
            {
                try
                {
                    result = func();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        /// <summary>
        /// Lets the UI thread handle what is queued, for the given time.
        /// </summary>
        public static void Pump(int milliseconds = 100)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Run(delegate { Application.DoEvents(); });
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }
    }
}
