/*
 * Process-wide registry of mxwTask objects keyed by a long; Manager creates the single instance on
 * first use, and GetTask returns the same task for a key until ReleaseTask drops it.
 */
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class TaskManager
    {
        static TaskManager s_Mgr = null;
        public static TaskManager Manager
        {
            get
            {
                if (s_Mgr == null)
                {
                    s_Mgr = new TaskManager();
                }

                return s_Mgr;
            }
        }

        private Dictionary<long, mxwTask> m_Tasks = new Dictionary<long, mxwTask>();
        public Dictionary<long, mxwTask> Tasks { get { return m_Tasks; } }

    
        internal TaskManager()
        {
        }

        public mxwTask GetTask(long taskUnknown)
        {
            mxwTask task;
            // Get-or-create: an unknown key makes and stores a new task, so repeated calls share
            // one task and its observer.
            if (!m_Tasks.TryGetValue(taskUnknown, out task))
            {
                task = new mxwTask(taskUnknown);
                m_Tasks.Add(taskUnknown, task);
            }

            return task;
        }

        public void ReleaseTask(long taskUnknown)
        {
            // Removing an absent key does nothing.
            m_Tasks.Remove(taskUnknown);
        }
    }
}
