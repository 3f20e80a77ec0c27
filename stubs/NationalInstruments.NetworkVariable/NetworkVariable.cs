// Stand-in for the vendor's network variables and their variable server (namespace
// NationalInstruments.NetworkVariable). The server keeps its processes and variables in a folder
// on this machine, so every program here sees the same variables: one folder per process, one
// file per variable holding its last value. The folder is "NetworkVariables" under the temp folder,
// unless the environment variable NETWORK_VARIABLE_SERVER_DIR names another. Paths have the form
// \\machine\process\variable; "localhost" and this machine's name are served, machines registered
// with Browser.RegisterMachine are listed but never reached.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace NationalInstruments.NetworkVariable
{
    internal static class Server
    {
        private const string VariableExtension = ".nv";

        public static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("NETWORK_VARIABLE_SERVER_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetTempPath(), "NetworkVariables");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string ProcessDir(string process)
        {
            CheckName(process);
            return Path.Combine(Root, process);
        }

        public static string VariableFile(string process, string variable)
        {
            CheckName(variable);
            return Path.Combine(ProcessDir(process), variable + VariableExtension);
        }

        public static string[] Processes()
        {
            return Array.ConvertAll(Directory.GetDirectories(Root), delegate(string d) { return Path.GetFileName(d); });
        }

        public static string[] Variables(string process)
        {
            string dir = ProcessDir(process);
            if (!Directory.Exists(dir))
                return new string[0];
            return Array.ConvertAll(Directory.GetFiles(dir, "*" + VariableExtension),
                delegate(string f) { return Path.GetFileNameWithoutExtension(f); });
        }

        public static bool IsLocal(string machine)
        {
            return string.Equals(machine, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits \\machine\process\variable, or process\variable on this machine.
        /// </summary>
        public static void ParsePath(string path, out string machine, out string process, out string variable)
        {
            string[] parts = path.TrimStart('\\', '/').Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            machine = "localhost";
            int i = 0;
            if (path.StartsWith(@"\\") || path.StartsWith("//") || parts.Length == 3)
                machine = parts.Length > 0 ? parts[i++] : "";
            process = parts.Length > i ? parts[i++] : null;
            variable = parts.Length > i ? parts[i] : null;
        }

        /// <summary>
        /// The variable file of a path on this machine; a NetworkVariableException when the
        /// variable does not exist.
        /// </summary>
        public static string ExistingVariable(string path)
        {
            string machine, process, variable;
            ParsePath(path, out machine, out process, out variable);
            if (!IsLocal(machine))
                throw new NetworkVariableException("Cannot connect to machine " + machine + ".");
            if (process == null || variable == null || !File.Exists(VariableFile(process, variable)))
                throw new NetworkVariableException("The variable " + path + " does not exist.");
            return VariableFile(process, variable);
        }

        private static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new NetworkVariableException("Invalid name: " + name);
        }
    }

    public class NetworkVariableException : Exception
    {
        public NetworkVariableException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The server processes, each a container of variables.
    /// </summary>
    public static class ServerProcess
    {
        public static bool Exists(string processName)
        {
            return Directory.Exists(Server.ProcessDir(processName));
        }

        public static ServerProcessInfo Create(string processName, bool start)
        {
            if (Exists(processName))
                throw new NetworkVariableException("The process " + processName + " already exists.");
            Directory.CreateDirectory(Server.ProcessDir(processName));
            return new ServerProcessInfo(processName);
        }

        /// <summary>
        /// Processes are always running here; starting one checks that it exists.
        /// </summary>
        public static void Start(string processName)
        {
            if (!Exists(processName))
                throw new NetworkVariableException("The process " + processName + " does not exist.");
        }

        public static void Delete(string processName)
        {
            if (!Exists(processName))
                throw new NetworkVariableException("The process " + processName + " does not exist.");
            Directory.Delete(Server.ProcessDir(processName), true);
        }
    }

    public class ServerProcessInfo
    {
        private readonly string m_Name;

        public ServerProcessInfo(string processName)
        {
            if (!ServerProcess.Exists(processName))
                throw new NetworkVariableException("The process " + processName + " does not exist.");
            m_Name = processName;
        }

        public string Name { get { return m_Name; } }

        public bool HasVariable(string variableName)
        {
            return File.Exists(Server.VariableFile(m_Name, variableName));
        }

        public ServerVariableInfo GetVariable(string variableName)
        {
            if (!HasVariable(variableName))
                throw new NetworkVariableException("The variable " + variableName + " does not exist.");
            return new ServerVariableInfo(m_Name, variableName);
        }

        public ServerVariableInfo CreateVariable(string variableName)
        {
            if (HasVariable(variableName))
                throw new NetworkVariableException("The variable " + variableName + " already exists.");
            File.WriteAllBytes(Server.VariableFile(m_Name, variableName), new byte[0]);
            return new ServerVariableInfo(m_Name, variableName);
        }

        public void DeleteVariable(string variableName)
        {
            GetVariable(variableName).Delete();
        }

        public ServerVariableInfo[] GetVariables()
        {
            return Array.ConvertAll(Server.Variables(m_Name), delegate(string v) { return new ServerVariableInfo(m_Name, v); });
        }

        public void Delete()
        {
            ServerProcess.Delete(m_Name);
        }
    }

    public static class ServerVariable
    {
        public static ServerVariableInfo Create(string processName, string variableName)
        {
            return new ServerProcessInfo(processName).CreateVariable(variableName);
        }
    }

    public class ServerVariableInfo
    {
        private readonly string m_Process;
        private readonly string m_Name;

        internal ServerVariableInfo(string process, string name)
        {
            m_Process = process;
            m_Name = name;
            SingleWriter = true;
        }

        public string Name { get { return m_Name; } }

        public string Path
        {
            get { return @"\\localhost\" + m_Process + @"\" + m_Name; }
        }

        public bool SingleWriter { get; set; }

        public void Delete()
        {
            File.Delete(Server.VariableFile(m_Process, m_Name));
        }
    }

    /// <summary>
    /// Writes values to a variable of the server.
    /// </summary>
    public class NetworkVariableBufferedWriter<T>
    {
        private readonly string m_Location;
        private string m_File;

        public NetworkVariableBufferedWriter(string location)
        {
            m_Location = location;
        }

        public void Connect()
        {
            m_File = Server.ExistingVariable(m_Location);
        }

        public void WriteValue(T value)
        {
            if (m_File == null)
                throw new NetworkVariableException("Not connected to " + m_Location + ".");
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                File.WriteAllBytes(m_File, stream.ToArray());
            }
        }

        public void Disconnect()
        {
            m_File = null;
        }
    }

    public class NetworkVariableData<T>
    {
        private readonly T m_Value;

        internal NetworkVariableData(T value)
        {
            m_Value = value;
        }

        public T GetValue()
        {
            return m_Value;
        }
    }

    /// <summary>
    /// Reads the values of a variable of the server.
    /// </summary>
    public class NetworkVariableBufferedSubscriber<T>
    {
        private readonly string m_Location;
        private string m_File;

        public NetworkVariableBufferedSubscriber(string location)
        {
            m_Location = location;
        }

        public void Connect()
        {
            m_File = Server.ExistingVariable(m_Location);
        }

        /// <summary>
        /// The variable's last value; a variable never written holds no value and throws.
        /// </summary>
        public NetworkVariableData<T> ReadData()
        {
            if (m_File == null)
                throw new NetworkVariableException("Not connected to " + m_Location + ".");
            // Each call reads the whole file again and gives its current value, so repeated calls
            // return the same value until a writer replaces it. The library's buffered subscriber
            // instead keeps a buffer of received values and hands them out in turn.
            byte[] bytes = File.ReadAllBytes(m_File);
            if (bytes.Length == 0)
                throw new NetworkVariableException("The variable " + m_Location + " holds no value.");
            using (MemoryStream stream = new MemoryStream(bytes))
                return new NetworkVariableData<T>((T)new BinaryFormatter().Deserialize(stream));
        }

        public void Disconnect()
        {
            m_File = null;
        }
    }

    public enum BrowserItemType
    {
        Folder,
        Computer,
        VariableSingleProcess,
        VariableClientServerMultiProcess,
        VariableListProcess,
    }

    /// <summary>
    /// A machine, process or variable in the browser's tree.
    /// </summary>
    public class BrowserItem
    {
        internal BrowserItem(string name, string path, BrowserItemType type)
        {
            Name = name;
            Path = path;
            ItemType = type;
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
        public BrowserItemType ItemType { get; private set; }

        public bool IsLeaf
        {
            get { return ItemType == BrowserItemType.VariableSingleProcess; }
        }

        /// <summary>
        /// Variables of the server are variants: their type is object until a value is read, and
        /// null for items that are not variables.
        /// </summary>
        public Type GetVariableType()
        {
            return IsLeaf ? typeof(object) : null;
        }
    }

    public class GetSubitemsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly BrowserItem[] m_Items;

        public GetSubitemsCompletedEventArgs(BrowserItem[] items, Exception error, object userState)
            : base(error, false, userState)
        {
            m_Items = items;
        }

        public BrowserItem[] Items { get { return m_Items; } }
    }

    /// <summary>
    /// Lists the machines, processes and variables of the network.
    /// </summary>
    public class Browser : IDisposable
    {
        private static readonly List<string> s_Machines = new List<string>();

        public event EventHandler<GetSubitemsCompletedEventArgs> GetSubitemsCompleted;

        public static BrowserItem LocalRoot
        {
            get { return new BrowserItem("localhost", @"\\localhost", BrowserItemType.Computer); }
        }

        public static BrowserItem RemoteRoot
        {
            get { return new BrowserItem("Network", @"\\", BrowserItemType.Folder); }
        }

        public static void RegisterMachine(string name)
        {
            lock (s_Machines)
            {
                if (!s_Machines.Contains(name))
                    s_Machines.Add(name);
            }
        }

        public static void UnregisterMachine(string name)
        {
            lock (s_Machines)
            {
                if (!s_Machines.Remove(name))
                    throw new NetworkVariableException("The machine " + name + " is not registered.");
            }
        }

        public BrowserItem GetItem(string path)
        {
            if (path == RemoteRoot.Path)
                return RemoteRoot;
            string machine, process, variable;
            Server.ParsePath(path, out machine, out process, out variable);
            if (process == null)
                return new BrowserItem(machine, @"\\" + machine, BrowserItemType.Computer);
            string processPath = @"\\" + machine + @"\" + process;
            if (!Server.IsLocal(machine) || !ServerProcess.Exists(process))
                throw new NetworkVariableException("The item " + path + " does not exist.");
            if (variable == null)
                return new BrowserItem(process, processPath, BrowserItemType.Folder);
            Server.ExistingVariable(path);
            return new BrowserItem(variable, processPath + @"\" + variable, BrowserItemType.VariableSingleProcess);
        }

        public BrowserItem[] GetSubitems(BrowserItem item)
        {
            List<BrowserItem> items = new List<BrowserItem>();
            if (item.Path == RemoteRoot.Path)
            {
                lock (s_Machines)
                {
                    foreach (string machine in s_Machines)
                        items.Add(new BrowserItem(machine, @"\\" + machine, BrowserItemType.Computer));
                }
            }
            else if (item.ItemType == BrowserItemType.Computer)
            {
                if (Server.IsLocal(item.Name))
                {
                    foreach (string process in Server.Processes())
                        items.Add(new BrowserItem(process, item.Path + @"\" + process, BrowserItemType.Folder));
                }
            }
            else if (item.ItemType == BrowserItemType.Folder)
            {
                string machine, process, variable;
                Server.ParsePath(item.Path, out machine, out process, out variable);
                foreach (string v in Server.Variables(process))
                    items.Add(new BrowserItem(v, item.Path + @"\" + v, BrowserItemType.VariableSingleProcess));
            }
            return items.ToArray();
        }

        /// <summary>
        /// Lists the subitems on a worker thread and raises GetSubitemsCompleted on the thread that
        /// asked.
        /// </summary>
        public void GetSubitemsAsync(BrowserItem item, object userState)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
            ThreadPool.QueueUserWorkItem(delegate
            {
                BrowserItem[] items = null;
                Exception error = null;
                try
                {
                    items = GetSubitems(item);
                }
                catch (Exception e)
                {
                    error = e;
                }
                operation.PostOperationCompleted(delegate
                {
                    if (GetSubitemsCompleted != null)
                        GetSubitemsCompleted(this, new GetSubitemsCompletedEventArgs(items, error, userState));
                }, null);
            });
        }

        public void Dispose()
        {
        }
    }
}
