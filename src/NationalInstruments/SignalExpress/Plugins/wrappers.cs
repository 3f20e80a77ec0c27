/*
 * Models the data items, blocks and programmatic parameters of a task as plain objects held in
 * dictionaries and lists. A block hands out data items by ID through GetData. It reuses an
 * existing item only while its type matches, and otherwise creates one with its task's CreateData.
 * TryCreatePP keeps parameters in a second map. Data items store one boxed value; the typed
 * subclasses read it back with casts, and the array subclass exposes each element as its own
 * indexed value and name. GetExampleData fills values with random samples chosen by the data type
 * GUID, and mxwPPCollection is a list that keeps its parameters unique.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{

    public class mxwData
    {
        long m_Unknown;
        mxwBlock m_Owner;
        List<mxwBlock> m_Consumers = new List<mxwBlock>();
        List<mxwData> m_GroupedData = new List<mxwData>();
        Guid m_Type;
        string m_Name;
        int m_ImageIndex;
        Guid m_ID;
        /// <summary>
        /// BoundParameter uses this key to look up the parameter in the task's parameter map.
        /// </summary>
        Guid m_BoundParameterID;
        mxwTask m_Task;
        object m_OIOwner;
        object m_Value;
        bool m_AlarmState;

        public bool AlarmState
        {
            get { return m_AlarmState; }
            set
            {
                // The field is written only when the state changes, and no event or other side
                // effect follows in either case.
                if (!m_AlarmState.Equals(value))
                {
                    m_AlarmState = value;
                }
            }
        }

        public object OIOwner
        {
            get { return m_OIOwner; }
            set { m_OIOwner = value; }
        }

        public Guid BoundParameterID
        {
            get { return m_BoundParameterID; }
            set { m_BoundParameterID = value; }
        }
        public mxwBlock Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }
        public long Unknown
        {
            get { return m_Unknown; }
            internal set { m_Unknown = value; }
        }
        public List<mxwBlock> Consumers
        {
            get { return m_Consumers; }
        }
        public List<mxwData> GroupedData
        {
            get { return m_GroupedData; }
        }
       
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            internal set { m_ImageIndex = value; }
        }
        public string Name
        {
            get { return m_Name; }
            internal set { m_Name = value; }
        }
        public Guid ID
        {
            get { return m_ID; }
            internal set { m_ID = value; }
        }
        public Guid Type
        {
            get { return m_Type; }
            internal set { m_Type = value; }
        }
        public mxwProgrammaticParameter BoundParameter
        {
            // Resolved on every read through the task; returns whatever TryGetPP writes to its out
            // parameter and ignores its success flag.
            get 
            {
                mxwProgrammaticParameter ret; 
                m_Task.TryGetPP(m_BoundParameterID, out ret);
                return ret;
            }
        }
        public object Value
        {
            get { return m_Value; }
            set 
            {
                // A null current value is always replaced. Otherwise a value that is equal by
                // Equals leaves the field untouched, so a boxed 1.0 set twice keeps the first box.
                if (m_Value == null || !m_Value.Equals(value))
                {
                    m_Value = value;                    
                }
            }
        }

       
        /// <summary>
        /// The task is kept so that BoundParameter can resolve parameters later.
        /// </summary>
        internal mxwData(mxwTask task)
        {
            m_Task = task;
        }
        public override string ToString()
        {
            return m_Name;
        }
       

        /// <summary>
        /// One generator is shared by every data item, so samples across all items come from a
        /// single sequence.
        /// </summary>
        static Random r = new Random();
        public object GetExampleData()
        {
            // Chooses a sample by comparing Type with the known type GUIDs; an unmatched type
            // yields null.
            if (this.Type == Helpers.g_LVDoubleType)
            {
                // The ratio of two draws in [0, 1) is unbounded above: for example, 0.9 / 0.01
                // gives 90.
                return r.NextDouble()/ r.NextDouble();
            }
            else if (this.Type == Helpers.g_LVEnumType)
            {
                // Enum and U32 data both get a non-negative int from Next().
                return r.Next();                
            }
            else if (this.Type == Helpers.g_LVU32Type)
            {
                return r.Next();
            }
            else if (this.Type == Helpers.g_LVBooleanType)
            {
                // An even draw gives true and an odd draw gives false.
                return (r.Next() % 2) == 0;
            }
            else if (this.Type == Helpers.g_LVDoubleArrayType)
            {
                // The array has between 0 and 9 elements, so an empty array is possible.
                int count = r.Next(10);
                
                List<double> a = new List<double>();
                for (int i = 0; i < count; i++)
                {
                    a.Add(r.NextDouble());
                }
                return a.ToArray();
            }
            else if (this.Type == Helpers.g_LVWaveformType)
            {
                
                List<double> a = new List<double>();
                // 4000 random samples in [0, 1) are loaded through the waveform's data service and
                // then timed at a regular 0.1 s interval.
                for (int i = 0; i < 4000; i++)
                {
                    a.Add(r.NextDouble());
                }
                AnalogWaveform<double> w = new AnalogWaveform<double>(100);
                
                (((IServiceProvider)w).GetService(typeof(NationalInstruments.Restricted.IAnalogWaveformService<double[]>)) as NationalInstruments.Restricted.IAnalogWaveformService<double[]>).LoadData(a.ToArray());
                w.PrecisionTiming = NationalInstruments.PrecisionWaveformTiming.CreateWithRegularInterval(NationalInstruments.PrecisionTimeSpan.FromSeconds(0.1));
                return w;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Scalar data ignores the index and returns its single value; mxwArrayData overrides this
        /// to return one element.
        /// </summary>
        public virtual object GetValue(int index)
        {
            return Value;
        }

        public string GetValue(int index, NationalInstruments.UI.NumericFormatMode mode)
        {
            object v = GetValue(index);
            if (v != null)
            {
                // Booleans are returned as text before the numeric attempt, which would otherwise
                // turn true into 1.
                if (v is bool)
                {
                    return v.ToString();
                }
                
                try
                {
                    // A convertible number such as an int 5 becomes 5.0 and is formatted by mode.
                    // A value that cannot convert trips the Debug.Assert and falls back to plain
                    // ToString.
                    double d = Convert.ToDouble(v);
                    return mode.FormatValue(null,
                        new NationalInstruments.UI.NumericFormatModeArgs(d,
                            NationalInstruments.UI.NumericFormatState.Normal));
                }
                catch
                {
                    System.Diagnostics.Debug.Assert(false);
                }
                return v.ToString();
            }
            // A null value displays as an empty string.
            return "";
        }

        public virtual string GetName(int index)
        {
            return this.Name;
        }
        public virtual int GetNumValues()
        {
            // Scalar data always counts as exactly one value.
            return 1;
        }
             
    }

    public class mxwBooleanData : mxwData
    {
        public mxwBooleanData(mxwTask task) : base(task)
        { }
        public bool BooleanValue
        {
            // Unboxing cast: it throws NullReferenceException when Value is null and
            // InvalidCastException when Value holds anything other than a bool.
            get { return (bool)this.Value; }
        }
    }

    public class mxwNumericData : mxwData
    {
        public mxwNumericData(mxwTask task) : base(task) 
        { }

        public double NumericValue
        {
            // Unboxing requires an exact double. A boxed int, which GetExampleData gives enum and
            // U32 data, throws InvalidCastException.
            get { return (double)this.Value; }
        }
    }

    public class mxwArrayData : mxwData
    {
        public mxwArrayData(mxwTask task) : base(task)
        { }

        public Array ArrayValue
        {
            get { return (Array)this.Value; }
        }

        public override object GetValue(int index)
        {
            // The index must be non-negative. For a 3-element array, 0 to 2 return elements, 3 or
            // more fall back to the whole array through base, and -1 makes Array.GetValue throw.
            if (ArrayValue != null && ArrayValue.Length > index)
            {
                return ArrayValue.GetValue(index);
            }
            return base.GetValue(index);
        }

        public override string GetName(int index)
        {
            string ret = this.Name;
            // An in-range index adds a suffix, as in Dev1_ai0[2]; an out-of-range index leaves the
            // plain name.
            if (ArrayValue != null && ArrayValue.Length > index)
            {
                ret += "[" + index + "]";
            }
            return ret;
        }
        public override int GetNumValues()
        {
            // An empty array reports 0 values while a null array reports 1, matching the single
            // fallback value from base.GetValue.
            if (ArrayValue != null)
            {
                return ArrayValue.Length;
            }
            return 1;
        }
    }


    public class mxwBlock
    {
        /// <summary>
        /// Each kind is a distinct bit, so kinds can be combined with | and tested with &amp;; 0
        /// means no kind is set.
        /// </summary>
        public enum mxwBlockKind
        {
            mxwUnknownBlockKind      = 0,
            mxwHWGenerationBlockKind = 1<<0,
            mxwHWAcquisitionBlockKind= 1<<1,
            mxwSWGenerationBlockKind = 1<<2,
            mxwUserDefinedBlockKind  = 1<<3,
            mxwSWProcessingBlockKind = 1<<4,
            mxwStructureBlockKind    = 1<<5,
            mxwFileIOBlockKind       = 1<<6,
        }

        long m_Unknown;
        string m_Name;
        Guid m_Type;
        mxwBlockKind m_BlockKind;
        mxwBlock m_LoopController;
        List<mxwData> m_Outputs = new List<mxwData>();
        /// <summary>
        /// Data items keyed by their ID; GetData fills this map and GetDataFromID reads it.
        /// </summary>
        Dictionary<Guid, mxwData> m_DataMap = new Dictionary<Guid, mxwData>();
        /// <summary>
        /// Parameters keyed by ID, filled by TryCreatePP.
        /// </summary>
        Dictionary<Guid, mxwProgrammaticParameter> m_PPMap = new Dictionary<Guid, mxwProgrammaticParameter>();
        /// <summary>
        /// TryCreatePP does not add to this collection; callers add entries through Parameters.
        /// </summary>
        mxwPPCollection m_Parameters = new mxwPPCollection();
        int m_ImageIndex;
        Guid m_ID;
        mxwTask m_Task;

        public Guid Type
        {
            get { return m_Type; }
            internal set { m_Type = value; }
        }
        public long Unknown
        {
            get { return m_Unknown; }
            internal set { m_Unknown = value; }
        }
        public string Name
        {
            get { return m_Name; }
            internal set { m_Name = value; }
        }
        public mxwBlockKind BlockKind
        {
            get { return m_BlockKind; }
            set { m_BlockKind = value; }
        }
        public mxwBlock LoopController
        {
            get { return m_LoopController; }
            set { m_LoopController = value; }
        }
        public List<mxwData> Outputs
        {
            get { return m_Outputs; }
        }

        public mxwPPCollection Parameters
        {
            get { return m_Parameters; }
        }

        public int ImageIndex
        {
            get { return m_ImageIndex; }
            internal set { m_ImageIndex = value; }
        }
        public Guid ID
        {
            get { return m_ID; }
            internal set { m_ID = value; }
        }

        public mxwTask Task
        {
            get { return m_Task; }
            internal set { m_Task = value; }
        }

        internal mxwBlock()
        { }

        public mxwData GetData(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData ret = null;

            // TryGetValue returns true when the ID is already mapped and sets ret to null when it
            // is not.
            bool creattedNew = m_DataMap.TryGetValue(id, out ret);

            // A mapped item is reused only if its type matches. Otherwise the old entry is dropped
            // and Task.CreateData builds a new one, so asking for a known ID with the array type
            // after the double type yields a fresh item.
            if (!creattedNew || ret.Type != type)
            {
                if (creattedNew)
                {
                    m_DataMap.Remove(id);
                }
                ret = Task.CreateData(type, id, true);
                m_DataMap.Add(id, ret);
            }

            // Every call overwrites these fields, so the latest name, number and image index apply
            // even to a reused item.
            ret.Name = name;
            ret.Unknown = unkn;
            ret.Type = type;
            ret.Owner = this;
            ret.ImageIndex = imageIndex;
            ret.ID = id;
            return ret;
        }

        public bool TryGetPP(Guid id, out mxwProgrammaticParameter param)
        {
            return m_PPMap.TryGetValue(id, out param);
        }

        public bool TryCreatePP(long unknown, string name, string idStr, 
            mxwData boundData, Guid type, Guid id, int imageIndex, out mxwProgrammaticParameter ret)
        {
            bool newPP = false;

            // Type and Owner are set only when the parameter is first created; a later call with
            // another type keeps the original type.
            if (!m_PPMap.TryGetValue(id, out ret))
            {
                ret = new mxwProgrammaticParameter(m_Task);
                ret.Type = type;
                ret.Owner = this;
                m_PPMap.Add(id, ret);
                newPP = true;
            }

            // These fields are refreshed on every call, whether the parameter is new or existing.
            ret.Unknown = unknown;
            ret.Name = name;
            ret.IDStr = idStr;
            ret.ID = id;
            // The link to data is kept only as an ID; a null boundData sets it to Guid.Empty.
            if (boundData != null)
            {
                ret.BoundDataID = boundData.ID;
            }
            else
            {
                ret.BoundDataID = Guid.Empty;
            }
            ret.ImageIndex = imageIndex;
            // True only when this call created the entry.
            return newPP;
        }

        public mxwData GetDataFromID(Guid id)
        {
            mxwData ret;
            // Returns null when the ID is not mapped.
            m_DataMap.TryGetValue(id, out ret);
            return ret;
        }
    }

    /// <summary>
    /// Wraps a List and keeps its entries unique: Add and Insert skip, without error, any item the
    /// list already holds by Equals.
    /// </summary>
    public class mxwPPCollection : IList<mxwProgrammaticParameter>, System.Collections.IList
    {
        List<mxwProgrammaticParameter> m_List;

        public mxwPPCollection()
        {
            m_List = new List<mxwProgrammaticParameter>();
        }

        public mxwPPCollection(mxwPPCollection item) : this()
        {
            // Copies in enumeration order, and Add drops any duplicates in the source.
            AddRange(item);
        }

        public mxwPPCollection(mxwProgrammaticParameter[] item) : this()
        {
            // A null array gives an empty collection.
            if (item == null) return;

            for (int i = 0; i < item.Length; i++)
            {
                mxwProgrammaticParameter p = item[i];
                this.Add(p);
            }
        }

        public void AddRange(mxwPPCollection item)
        {
            System.Collections.Generic.IEnumerator<mxwProgrammaticParameter> ie =
                item.GetEnumerator();

            while (ie.MoveNext())
            {
                Add(ie.Current);
            }
        }

        /// <summary>
        /// Both type properties report mxwProgrammaticParameter.
        /// </summary>
        public Type GetBindingType
        {
            get { return typeof(mxwProgrammaticParameter); }
        }

        public Type GetParameterType
        {
            get { return typeof(mxwProgrammaticParameter); }
        }

        #region IList<mxwParameter> Members

        public int IndexOf(mxwProgrammaticParameter item)
        {
            return m_List.IndexOf(item);
        }

        public void Insert(int index, mxwProgrammaticParameter item)
        {
            if (m_List.IndexOf(item) == -1)
            {    // no such item already exists
                m_List.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }

        public mxwProgrammaticParameter this[int index]
        {
            get
            {
                return m_List[index];
            }
            set
            {
                // Assignment replaces the slot directly, without the duplicate check that Add and
                // Insert perform.
                m_List[index] = value;
            }
        }

        #endregion

        #region ICollection<mxwParameter> Members

        public void Add(mxwProgrammaticParameter item)
        {
            if (m_List.IndexOf(item) == -1)
            {    // no such item already exists
                m_List.Add(item);
            }
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public bool Contains(mxwProgrammaticParameter item)
        {
            return m_List.Contains(item);
        }

        public void CopyTo(mxwProgrammaticParameter[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(mxwProgrammaticParameter item)
        {
            return m_List.Remove(item);
        }

        #endregion

        #region IEnumerable<mxwParameter> Members

        public IEnumerator<mxwProgrammaticParameter> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            // A value of another type becomes null through as, and null is then stored once like
            // any other item.
            mxwProgrammaticParameter p = value as mxwProgrammaticParameter;
            if (m_List.IndexOf(p) == -1)
            {    // no such item already exists
                m_List.Insert(m_List.Count, p);
            }
            // Returns the last index, Count - 1, whether or not the item was added.
            return m_List.Count - 1;
        }

        public bool Contains(object value)
        {
            mxwProgrammaticParameter p = value as mxwProgrammaticParameter;
            return Contains(p);
        }

        public int IndexOf(object value)
        {
            mxwProgrammaticParameter p = value as mxwProgrammaticParameter;
            return IndexOf(p);
        }

        public void Insert(int index, object value)
        {
            mxwProgrammaticParameter p = value as mxwProgrammaticParameter;
            Insert(index, p);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            mxwProgrammaticParameter p = value as mxwProgrammaticParameter;
            Remove(p);
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        public void CopyTo(Array array, int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsSynchronized
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public object SyncRoot
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
