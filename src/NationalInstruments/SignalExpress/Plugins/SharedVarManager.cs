/*
 * Caches one SharedVarInfo per browse path in a single process-wide manager and turns each item's
 * acquire, update-rate and child-loading notifications into manager-level events. Lookups try the
 * cache first, then the network variable Browser, which the manager creates and disposes. Items
 * created here are wired to the manager's handlers, so a change to an item's acquire flag raises
 * ItemAdded or ItemRemoved. DoBeginChanges empties the connection failure list, so the list holds
 * only failures reported since the last begin.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Keeps track of the shared variables found while browsing and reports changes to them.
    /// </summary>
    public class SharedVarManager
    {
        /// <summary>
        /// Shared instance returned by GetManager; null until the first call and again after
        /// Uninitialize.
        /// </summary>
        private static SharedVarManager m_Manager;

        private NationalInstruments.SignalExpress.Shared.DotNetObserver m_Observer;

        private NationalInstruments.NetworkVariable.Browser m_Browser;

        public event EventHandler<SharedVarInfoChangedEventArgs> ItemAdded;

        public event EventHandler<SharedVarInfoChangedEventArgs> ItemRemoved;

        public event EventHandler<SharedVarInfoChangedEventArgs> ItemUpdateRateChanged;

        public event EventHandler<SharedVarInfoChangedEventArgs> GetChildrenAsyncComplete;

        /// <summary>
        /// Returns the single shared variable manager, creating it when needed.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns> 
        public static SharedVarManager GetManager(mxwTask task)
        {
            // Lazy creation: the first call builds the manager, and every later call returns that
            // same object until Uninitialize clears it.
            if (m_Manager == null)
            {
                m_Manager = new SharedVarManager();
            }
            return m_Manager;
        }
        
        /// <summary>
        /// Keyed by browse path; each path maps to one SharedVarInfo that is reused and reset on
        /// later lookups.
        /// </summary>
        private Dictionary<string, SharedVarInfo> m_SharedVars = new Dictionary<string, SharedVarInfo>();

        /// <summary>
        /// Filled by SetConnectError and cleared by DoBeginChanges; the same item can appear more
        /// than once within one batch.
        /// </summary>
        private List<SharedVarInfo> m_ConnectionFailures = new List<SharedVarInfo>();

        protected SharedVarManager()
        {
            m_Browser = new Browser();
        }

        public void Dispose()
        {
            // The null check makes a second Dispose call do nothing.
            if (m_Browser != null)
            {
                m_Browser.Dispose();
                GC.SuppressFinalize(m_Browser);
                m_Browser = null;
            }
        }

        public static void Uninitialize()
        {
            if (m_Manager != null)
            {
                m_Manager.Dispose();
                // Clearing the static field makes the next GetManager call build a new manager
                // with a new Browser.
                m_Manager = null;
            }
        }

        internal void DoBeginChanges()
        {
            // Clearing before the begin event means failures from earlier batches are not reported
            // again.
            m_ConnectionFailures.Clear();
            Observer.SendBeginChangesEvent(this);
        }

        internal void DoEndChanges()
        {
            Observer.SendEndChangesEvent(this);
        }

        public SharedVarInfo GetSharedVar(string path)
        {
            SharedVarInfo sharedVar = null;
            // On a cache miss the path is resolved through the Browser. Any exception from that
            // lookup is swallowed, so an unknown path returns null.
            if (!m_SharedVars.TryGetValue(path,out sharedVar))
            {
                try
                {
                    BrowserItem item = Browser.GetItem(path);
                    return GetSharedVar(item);
                }
                catch (Exception)
                {

                }
            }
            return sharedVar;
        }

        public SharedVarInfo GetSharedVar(BrowserItem bItem)
        {
            SharedVarInfo sharedVar = null;
            if (bItem == null)
            {
                return sharedVar;
            }
            
            // A new item has the manager's three handlers attached before it is cached. An item
            // that is already cached keeps its handlers and is only reset with the fresh
            // BrowserItem.
            if (!m_SharedVars.TryGetValue(bItem.Path, out sharedVar))
            {
                sharedVar = new SharedVarInfo(this, bItem);
                sharedVar.UpdateRateChanged += new EventHandler(info_UpdateRateChanged);
                sharedVar.AcquireChanged += new EventHandler(info_AcquireChanged);
                sharedVar.GetChildrenAsyncComplete += new EventHandler(info_GetChildrenAsyncComplete);
                m_SharedVars.Add(bItem.Path, sharedVar);
            }
            else
            {
                sharedVar.Reset(bItem);
            }

            return sharedVar;
        }

        public List<SharedVarInfo> GetAcquiredVars()
        {
            // Builds a new list on each call, so callers can change it without touching the cache.
            List<SharedVarInfo> acquiredItems = new List<SharedVarInfo>();

            foreach (SharedVarInfo info in m_SharedVars.Values)
            {
                if (info.Acquire && info.IsSharedVariable())
                    acquiredItems.Add(info);
            }

            return acquiredItems;
        }

        public SharedVarInfo SetSharedVarValues(string path, bool acquire, double rate)
        {
            SharedVarInfo sharedVarInfo = GetSharedVar(path);
            // When the path cannot be resolved, an entry is still created from the bare path with
            // the same handlers, so settings can be stored for a variable the browser cannot find.
            if (sharedVarInfo == null)
            {
                 sharedVarInfo = new SharedVarInfo(this, path);
                 sharedVarInfo.UpdateRateChanged += new EventHandler(info_UpdateRateChanged);
                 sharedVarInfo.AcquireChanged += new EventHandler(info_AcquireChanged);
                 sharedVarInfo.GetChildrenAsyncComplete += new EventHandler(info_GetChildrenAsyncComplete);
                 m_SharedVars.Add(path, sharedVarInfo);
            }
            // Acquire is set before the rate, as only an item that acquires takes a rate.
            sharedVarInfo.SetAcquire(acquire, true);
            sharedVarInfo.SetUpdateRate(rate);
            return sharedVarInfo;
        }

        void info_GetChildrenAsyncComplete(object sender, EventArgs e)
        {
            Helpers.SendEvent(GetChildrenAsyncComplete, this, new SharedVarInfoChangedEventArgs(sender as SharedVarInfo));
        }

        void info_AcquireChanged(object sender, EventArgs e)
        {
            SharedVarInfo info = sender as SharedVarInfo;
            // The item's current Acquire value picks the event. For example, when acquire changes
            // to true ItemAdded is raised, and when it changes to false ItemRemoved is raised.
            if (info.Acquire)
            {
                Helpers.SendEvent(ItemAdded, this, new SharedVarInfoChangedEventArgs(info));
            }
            else
            {
                Helpers.SendEvent(ItemRemoved, this, new SharedVarInfoChangedEventArgs(info));
            }
        }

        void info_UpdateRateChanged(object sender, EventArgs e)
        {
            SharedVarInfo info = sender as SharedVarInfo;
            Helpers.SendEvent(ItemUpdateRateChanged, this, new SharedVarInfoChangedEventArgs(info));
        }

        public List<SharedVarInfo> ConnectionFailures
        {
            get { return m_ConnectionFailures; }
        }

        public DotNetObserver Observer
        {
            get { return m_Observer; }
            set { m_Observer = value; }
        }

        /// <summary>
        ///  A valid browser object is required to connect to SharedVars.
        /// </summary>
        public Browser Browser
        {
            get { return m_Browser; }
        }

        internal void SetConnectError(SharedVarInfo sharedVarInfo, SharedVarInfo.ConnectionResult res)
        {
            // Only the item is recorded. The result code is not stored, so the failure list holds
            // no reason for the failure.
            m_ConnectionFailures.Add(sharedVarInfo);
        }
       
    }

    /// <summary>
    /// Carries the SharedVarInfo that raised the change, so handlers of any of the manager's four
    /// events receive the affected item.
    /// </summary>
    public class SharedVarInfoChangedEventArgs : EventArgs
    {
        private SharedVarInfo m_Item;
        public SharedVarInfo Item
        {
            get { return m_Item; }
        }

        public SharedVarInfoChangedEventArgs(SharedVarInfo item)
        {
            m_Item = item;
        }
    }
}
