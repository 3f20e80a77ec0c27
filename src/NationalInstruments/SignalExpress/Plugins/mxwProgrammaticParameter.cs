/*
 * Holds one parameter of a block: its identity, a typed value, an optional numeric range and enum
 * strings, and its link to bound data in the owning mxwTask. Writing Value runs a coercion
 * pipeline and raises ValueChanged only when the stored value actually changes. DoBeginValueChange
 * and DoEndValueChange let callers bracket a change with their own events. Binding is tracked two
 * ways: BindToData and Unbind set a local flag and operator-interface owner, and IsBound also
 * reports true whenever the task holds owned bound data under BoundDataID.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    #region Programmatic Parameter
    public class mxwProgrammaticParameter
    {
        public event EventHandler Bind;
        public event EventHandler ValueChanged;
        public event EventHandler BeginValueChange;
        public event EventHandler EndValueChange;
        private mxwBlock m_Owner;
        private long m_Unknown;
        private string m_Name;
        private string m_IDStr;
        private Guid m_BoundDataID;
        private Guid m_Type;
        private Guid m_ID;
        private mxwTask m_Task;
        private mxwPPCollection m_SubParameters = new mxwPPCollection();
        private mxwPPCollection m_GroupedParameters = new mxwPPCollection();
        /// <summary>
        /// -1 means no explicit image, so ImageIndex falls back to the image for the parameter's
        /// type.
        /// </summary>
        private int m_ImageIndex = -1;
        private object m_Value;
        private string[] m_EnumStringVals;
        private bool m_IsBound;
        private bool m_CanUseInOI;
        private object m_OIOwner;
        private double m_MinValue;
        private double m_MaxValue;
        private bool m_MinMaxSet;

        public object OIOwner
        {
            get { return m_OIOwner; }
            set { m_OIOwner = value; }
        }


        public string[] StringVals
        {
            // Never returns null: a missing array is replaced by an empty one and kept.
            get { return m_EnumStringVals ?? (m_EnumStringVals = new string[] { }); }
            set { m_EnumStringVals = value; }
        }
        public object Value
        {
            get { return m_Value; }
            set
            {
                // coerce value into type we're expecting
                object obj = value;

                // check if we have min max and coerce with that range
                double min, max;
                // Range clamping runs first and only after SetMinMax has been called, so for enum
                // parameters the bounds apply to the numeric index before it is mapped to a
                // string.
                if (GetMinMax(out min, out max))
                {
                    Helpers.CoerceValueToRange(ref obj, min, max);
                }

                // coerce value if we have some string enum value but a number has
                // been sent in, for those mxw param's that use a string vals
                if (StringVals.Length > 0 && Helpers.CoerceValueToType(typeof(int), ref obj))
                {
                    // A number sent to an enum parameter is treated as an index: with StringVals
                    // {"Off","On"}, 1 becomes "On", while 2 or -1 is left as that number and
                    // handed to the final coercion.
                    int s = (int)obj;
                    if (s < StringVals.Length && s >= 0)
                    {
                        obj = StringVals[s];
                    }
                }

                // coerce all other types
                Helpers.CoerceValueToType(this.DataType(), ref obj);

                // Equals decides whether anything changed, so writing an equal value raises
                // nothing; from null, only a non-null result counts as a change, and null written
                // over a value also counts.
                bool changed = false;
                if (this.m_Value != null)
                {
                    changed = !this.m_Value.Equals(obj);
                }
                else
                {
                    changed = obj != null;
                }

                if (changed)
                {
                    m_Value = obj;

                    if (this.ValueChanged != null)
                    {
                        this.ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public string Name
        {
            get { return m_Name; }
            internal set { m_Name = value; }
        }
        public long Unknown
        {
            get { return m_Unknown; }
            internal set { m_Unknown = value; }
        }
        public string IDStr
        {
            get { return m_IDStr; }
            internal set { m_IDStr = value; }
        }
        public Guid ID
        {
            get { return m_ID; }
            internal set { m_ID = value; }
        }

        public mxwBlock Owner
        {
            get { return m_Owner; }
            internal set { m_Owner = value; }
        }


        public mxwData BoundData
        {
            get
            {
                mxwData data;
                // Looked up in the task on every read; null when the task holds no bound data
                // under BoundDataID.
                m_Task.TryGetBoundData(this.BoundDataID, out data);
                return data;
            }
        }
        public Guid BoundDataID
        {
            get { return m_BoundDataID; }
            set
            {
                m_BoundDataID = value;
                // Keeps the link two-way: if the task already has data under the new ID, that data
                // is pointed back at this parameter's ID.
                if (this.BoundData != null)
                {
                    BoundData.BoundParameterID = m_ID;
                }
            }
        }
        public bool CanUseInOI
        {
            get { return m_CanUseInOI; }
            set { m_CanUseInOI = value; }
        }

        public bool IsBound
        {
            get
            {
                // Owned bound data wins over the local flag, so IsBound can stay true after
                // Unbind.
                if (this.BoundData != null && this.BoundData.Owner != null)
                {
                    return true;
                }

                return m_IsBound;
            }
        }

        public mxwPPCollection SubParameters
        {
            get { return m_SubParameters; }
        }
        public mxwPPCollection GroupedParameters { get { return m_GroupedParameters; } }
        #region Rogue API
        public int ImageIndex
        {
            get
            {
                if (m_ImageIndex == -1)
                {
                    return SharedImageList.ImageIndexByType(Type);
                }

                return m_ImageIndex;
            }
            internal set { m_ImageIndex = value; }
        }
        public Guid Type
        {
            get { return m_Type; }
            internal set { m_Type = value; }
        }
        public Type DataType()
        {
            // Maps the type Guid to the CLR type that Value is coerced to: the enum type is held
            // as String, and the double array type and any unlisted type give null.
            if (Type == Helpers.g_LVDoubleType)
            {
                return typeof(Double);
            }

            if (Type == Helpers.g_LVEnumType)
            {
                return typeof(String);
            }

            if (Type == Helpers.g_LVU32Type)
            {
                return typeof(UInt32);
            }

            if (Type == Helpers.g_LVBooleanType)
            {
                return typeof(Boolean);
            }

            if (Type == Helpers.g_LVDoubleArrayType)
            {
                return null;
            }

            return null;
        }
        #endregion
        internal mxwProgrammaticParameter(mxwTask task)
        {
            m_Task = task;
        }
        public void BindToData(object owner, bool bind, bool setOwner)
        {
            // Bind is raised before the flag is set, so handlers still see the previous local
            // flag.
            if (bind)
            {
                Helpers.SendEvent(Bind, this, EventArgs.Empty);
                m_IsBound = true;
            }

            // Recording the owner is independent of binding; a different existing owner trips a
            // debug assertion but is still overwritten.
            if (setOwner)
            {
                MessageSink.Sink.DebugAssert(m_OIOwner == null || m_OIOwner == owner,
                    this, "Cant bind to item that is already bound.");
                m_OIOwner = owner;
            }
        }
        public void Unbind()
        {
            // Clears the local flag and owner without raising any event.
            m_IsBound = false;
            m_OIOwner = null;
        }
        static mxwProgrammaticParameter s_Empty = new mxwProgrammaticParameter(null);

        public override string ToString()
        {
            return m_Name;
        }

        public void DoBeginValueChange()
        {
            if (this.BeginValueChange != null)
            {
                this.BeginValueChange(this, EventArgs.Empty);
            }
        }

        public void DoEndValueChange()
        {
            if (this.EndValueChange != null)
            {
                this.EndValueChange(this, EventArgs.Empty);
            }
        }

        public void SetMinMax(double min, double max)
        {
            // Once set, the range stays active; nothing in this class clears the flag.
            m_MinMaxSet = true;
            m_MinValue = min;
            m_MaxValue = max;
        }

        public bool GetMinMax(out double min, out double max)
        {
            min = m_MinValue;
            max = m_MaxValue;
            return m_MinMaxSet;
        }
    }
    #endregion
}
