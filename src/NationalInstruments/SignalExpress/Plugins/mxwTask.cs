/*
 * Per-task store of blocks, parameters and data objects, plus a service container that publishes
 * the task and its observer. CreateData makes every data object and keeps it in Hashtable by ID.
 * GetBoundData, GetOfflineData and GetExternalInputData each also add it to their own map and
 * refresh its name, type and other fields on every call. Because CreateData returns an existing
 * Hashtable entry unless forced, the same ID reaches the same object through all three maps.
 * Parameter lookups walk the Blocks list, while GetBlock keeps blocks in a separate ID map.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwTask
    {
        public Dictionary<Guid, mxwData> BoundData { get { return m_BoundData; } }
        public Dictionary<Guid, Object> Hashtable { get { return m_Hashtable; } }
        public long Unknown { get { return m_Unknown; } }
        public ServiceContainer ServiceContainer { get { return m_ServiceContainer; } }
        public DotNetObserver Observer { get { return m_Observer; } }

        ServiceContainer m_ServiceContainer = new ServiceContainer();
        /// <summary>
        /// Searched by TryGetPP and GetAllPPs; GetBlock adds only to m_BlockMap, so a block is
        /// found by those searches only once it is also in this list.
        /// </summary>
        List<mxwBlock> m_BlockList = new List<mxwBlock>();
        Dictionary<Guid, mxwBlock> m_BlockMap = new Dictionary<Guid, mxwBlock>();
        Dictionary<Guid, mxwData> m_BoundData = new Dictionary<Guid, mxwData>();
    	Dictionary<Guid, Object> m_Hashtable = new Dictionary<Guid,object>();
        Dictionary<Guid, mxwData> m_OfflineData = new Dictionary<Guid, mxwData>();
        Dictionary<Guid, mxwData> m_ExternalInputData = new Dictionary<Guid, mxwData>();
        long m_Unknown;
        DotNetObserver m_Observer = null;

        internal mxwTask(long unknown)
        {
            m_Unknown = unknown;
            m_Observer = new DotNetObserver();
            // The services let components that hold only the container reach this task and its
            // observer.
            ServiceContainer.AddService(typeof(DotNetObserver), m_Observer);
            ServiceContainer.AddService(typeof(mxwTask), this);
        }

        public mxwData GetDataFromID(Guid id)
        {
            if (this.Hashtable.ContainsKey(id))
            {
                // Entries are object-typed, so anything that is not mxwData yields null.
                return this.Hashtable[id] as mxwData;
            }

            return null;
        }

        public mxwProgrammaticParameter GetPPFromID(Guid boundDataID)
        {
            mxwData data;
            if (m_BoundData.TryGetValue(boundDataID, out data))
            {
                // Resolves a parameter through its bound data's BoundParameter; null when no bound
                // data has this ID.
                return data.BoundParameter;
            }

            return null;
        }

        public List<mxwBlock> Blocks { get { return m_BlockList; } }
        public bool TryGetPP(Guid ppID, out mxwProgrammaticParameter param)
        {
            param = null;
            // Blocks are tried in list order and the first match wins.
            foreach (mxwBlock block in m_BlockList)
            {
                if (block.TryGetPP(ppID, out param))
                {
                    return true;
                }
            }

            return false;
        }

        public mxwPPCollection GetAllPPs()
        {
            mxwPPCollection allPPs = new mxwPPCollection();
            foreach (mxwBlock block in m_BlockList)
            {
                allPPs.AddRange(block.Parameters);
            }

            return allPPs;
        }

        public bool TryGetBoundData(Guid dataID, out mxwData data)
        {
            return m_BoundData.TryGetValue(dataID, out data);
        }

        public mxwBlock GetBlock(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwBlock block;
            // Get-or-create by ID; the descriptive fields are overwritten on each call, so the
            // latest caller's name and type win.
            if (!m_BlockMap.TryGetValue(id, out block))
            {
                block = new mxwBlock();
                m_BlockMap.Add(id, block);
            }

            block.Name = name;
            block.Unknown = unkn;
            block.Type = type;
            block.ImageIndex = imageIndex;
            block.ID = id;
            block.Task = this;

            return block;
        }
        public mxwData GetBoundData(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData data;
            if (!m_BoundData.TryGetValue(id, out data))
            {
                data = this.CreateData(type, id, false);
                m_BoundData.Add(id, data);
            }

            data.Name = name;
            data.Unknown = unkn;
            data.Type = type;
            data.ImageIndex = imageIndex;
            data.ID = id;
            return data;
        }
        public mxwData GetBoundData(long unkn, string name, Guid type, Guid id, int imageIndex, mxwProgrammaticParameter param)
        {
            mxwData data = GetBoundData(unkn, name, type, id, imageIndex);
            // Sets both directions of the link; the parameter's BoundDataID setter then finds this
            // data in the task and writes the parameter ID to it again.
            data.BoundParameterID = param.ID;
            param.BoundDataID = id;
            return data;
        }

        public mxwData GetOfflineData(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData data;
            if (!m_OfflineData.TryGetValue(id, out data))
            {
                data = this.CreateData(type, id, false);
                m_OfflineData.Add(id, data);
            }

            data.Name = name;
            data.Unknown = unkn;
            data.Type = type;
            data.ImageIndex = imageIndex;
            data.ID = id;
            return data;
        }

        public mxwData GetExternalInputData(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData data;
            if (!m_ExternalInputData.TryGetValue(id, out data))
            {
                data = this.CreateData(type, id, false);
                m_ExternalInputData.Add(id, data);
            }

            data.Name = name;
            data.Unknown = unkn;
            data.Type = type;
            data.ImageIndex = imageIndex;
            data.ID = id;
            return data;
        }
        
        internal mxwData CreateData(Guid type, Guid id, bool forceCreate)
        {
            mxwData newVal = null;

            // Without forceCreate, an existing object for the ID is returned as is, even if its
            // class does not match type. With forceCreate, the old entry is dropped and a new one
            // made, while maps that held the old object keep it.
            if (this.Hashtable.ContainsKey(id))
            {
                if (forceCreate)
                {
                    this.Hashtable.Remove(id);
                }
                else
                {
                    return this.Hashtable[id] as mxwData;
                }
            }

            // Double and U32 both map to numeric data and enum to string data; any unlisted type
            // Guid gets a plain mxwData.
            if (type == Helpers.g_LVDoubleType)
            {
                newVal = new mxwNumericData(this);
            }
            else if (type == Helpers.g_LVEnumType)
            {
                newVal = new mxwStringData(this);
            }
            else if (type == Helpers.g_LVU32Type)
            {
                newVal = new mxwNumericData(this);
            }
            else if (type == Helpers.g_LVBooleanType)
            {
                newVal = new mxwBooleanData(this);
            }
            else if (type == Helpers.g_LVDoubleArrayType)
            {
                newVal = new mxwArrayData(this);
            }
            else if (type == Helpers.g_LVWaveformType)
            {
                newVal = new mxwWaveformData(this);
            }
            else
            {
                newVal = new mxwData(this);
            }

            // Add cannot collide here, since an existing ID was either returned or removed above.
            this.Hashtable.Add(id, newVal);
            return newVal;
        }
    }
}
