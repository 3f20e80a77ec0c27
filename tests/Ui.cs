using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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
        /// Clicks a handler that shows a modal dialog of type T, and answers each such dialog
        /// with the given action while it is open.
        /// </summary>
        public static void Answer<T>(object target, string handler, Action<T> answer) where T : Form
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (T dlg in Application.OpenForms.OfType<T>().ToArray())
                        answer(dlg);
                };
                timer.Start();
                Priv.Click(target, handler);
            }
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

        /// <summary>
        /// Runs the action on the calling thread as on a machine of the named culture.
        /// </summary>
        public static void InCulture(string name, Action action)
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    /// <summary>
    /// Reaches the members a screen keeps to itself, as its own menu handlers do.
    /// </summary>
    public static class Priv
    {
        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                System.Reflection.FieldInfo info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (System.Reflection.MethodInfo info in type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (info.Name == method && info.GetParameters().Length == args.Length)
                    {
                        try
                        {
                            return info.Invoke(target, args);
                        }
                        catch (System.Reflection.TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// The "name=value" of each value the observer reports set, as the host hears of them.
        /// </summary>
        public static List<string> ReportedValues(DotNetObserver observer)
        {
            List<string> reported = new List<string>();
            PropertySpecEventHandler handler = delegate(object sender, PropertySpecEventArgs e) { reported.Add(e.Property.Name + "=" + e.Value); };
            typeof(DotNetObserver).GetEvent("SetValue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetAddMethod(true).Invoke(observer, new object[] { handler });
            return reported;
        }

        public static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value, null);
        }

        /// <summary>
        /// A menu or button handler, called as a click calls it.
        /// </summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }
    }
}
