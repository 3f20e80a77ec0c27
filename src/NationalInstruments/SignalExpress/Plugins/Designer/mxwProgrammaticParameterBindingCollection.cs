using System;
using System.Collections.Generic;
using System.Collections;

using System.ComponentModel;
using System.Drawing.Design;

using NationalInstruments.SignalExpress.Shared;

#pragma warning disable 1591 // disable warnings on XML comments not present

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Arguments that is returned when the binding is removed.
    /// </summary>
    public class ParamRemovedEventArgs : EventArgs
    {
        mxwProgrammaticParameterBinding m_Item;
        /// <summary>
        /// The removed item.
        /// </summary>
        public mxwProgrammaticParameterBinding Item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public ParamRemovedEventArgs(mxwProgrammaticParameterBinding b)
        {
            m_Item = b;
        }
    }
    /// <summary>
    /// Collection of all Programmatic Parameter Bindings that exist for a particular block/task.
    /// The collection object is usually exposed by the derived classes of Task and Block. 
    /// It abstracts out the details of iterating thru the list and provides strongly typed
    /// function which returns an appropriate binding, finding the right binding, etc.
    /// </summary>
    [Serializable]
    [Editor(typeof(mxwPPBindingCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [MergableProperty(false)]
    public class mxwProgrammaticParameterBindingCollection : IList<mxwProgrammaticParameterBinding>, IList, ICollection
    {
        /// <summary>
        /// Event signifies any binding changed either due to addition or deletion.
        /// Updates are provided the individual bindings as documented else where.
        /// </summary>
        public event EventHandler<ParamRemovedEventArgs> ItemRemoved;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwProgrammaticParameterBindingCollection()
        {
            m_List = new List<mxwProgrammaticParameterBinding>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwProgrammaticParameterBindingCollection(mxwProgrammaticParameterBindingCollection item)
            : this()
        {
            // Only references are copied. Both collections then share the same binding objects.
            AddRange(item);            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwProgrammaticParameterBindingCollection(mxwProgrammaticParameterBinding[] item)
            : this()
        {
            // A null array gives an empty collection.
            if (item == null)
            {
                return;
            }

            foreach (mxwProgrammaticParameterBinding binding in item)
            {
                Add(binding);
            }
        }

        /// <summary>
        /// This function returns the min and max value that all sources and targets 
        /// in the collection can confortably participate.
        /// </summary>
        /// <returns>
        /// True if there are any sources.
        /// False if there are no sources.
        /// </returns>
        public bool GetMinMax(out double min, out double max)
        {
            // The range starts at the widest possible bounds and is narrowed to the intersection
            // of every double binding's scaled range. For example, 1..3 and 2..4 give 2..3.
            min = double.MinValue;
            max = double.MaxValue;

            bool hasSources = false;
            foreach (mxwProgrammaticParameterBinding binding in m_List)
            {
                mxwDoubleProgrammaticParameterBinding source = binding as mxwDoubleProgrammaticParameterBinding;

                //Note for boolean or enum types user should not provide minmax, the user could use this
                //function to find if there are any sources, by checking the return value
                double sourceMin;
                double sourceMax;
                // Boolean and enum bindings, and double bindings whose parameter has no limits,
                // are skipped. They neither set hasSources nor narrow the range.
                if (source != null && source.GetMinMax(out sourceMin, out sourceMax))
                {
                    hasSources = true;
                    min = Math.Max(min, sourceMin);
                    max = Math.Min(max, sourceMax);
                }
            }
            
            // With no sources, min and max are left at double.MinValue and double.MaxValue.
            return hasSources;
        }

        /// <summary>
        /// This method coerces the min to the strictest min. It could happen that we have
        /// multiple min and max. For example firstMinMax could be min = 1, max = 3, and the secondary
        /// could be min = 2 or max = 4 and then the user gets to set the min and max 
        /// accordingly
        /// </summary>
        public double CoerceMin(double min)
        {
            double localMin;
            double localMax;

            // Only raises the value. With an intersection of 2..3, CoerceMin(1) returns 2 and
            // CoerceMin(2.5) returns 2.5. Without sources the input comes back unchanged.
            if (GetMinMax(out localMin, out localMax))
            {
                if (min < localMin)
                {
                    min = localMin;
                }
            }

            return min;
        }

        /// <summary>
        /// Similar to the CoerceMin
        /// </summary>
        public double CoerceMax(double max)
        {
            double localMin;
            double localMax;

            if (GetMinMax(out localMin, out localMax))
            {
                // With an intersection of 2..3, CoerceMax(4) returns 3 and CoerceMax(2.5) returns
                // 2.5.
                if (max > localMax)
                {
                    max = localMax;
                }
            }

            return max;
        }

        /// <summary>
        /// This method covienence derived classes, only the base class should use its input.
        /// </summary>
        private void AddRange(mxwProgrammaticParameterBindingCollection item)
        {
            // Goes through Add, so items keep the source order.
            IEnumerator<mxwProgrammaticParameterBinding> iter = item.GetEnumerator();
            while (iter.MoveNext())
            {
                Add(iter.Current);
            }
        }

        /// <summary>
        /// Returns the range type of this collection. 
        /// </summary>
        public Type GetBindingType
        {
            get
            {
                return typeof(mxwProgrammaticParameterBinding);
            }
        }
        /// <summary>
        /// Provides for the type of the data that this collection suppports
        /// </summary>
        public Type GetParameterType
        {
            get
            {
                return typeof(mxwProgrammaticParameter);
            }
        }

        #region IList<mxwProgrammaticParameterBinding> Members

        public int IndexOf(mxwProgrammaticParameterBinding item)
        {
            return m_List.IndexOf(item);
        }

        public void Insert(int index, mxwProgrammaticParameterBinding item)
        {
            m_List.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }

        public mxwProgrammaticParameterBinding this[int index]
        {
            get
            {
                return m_List[index];
            }
            set
            {
                m_List[index] = value;
            }
        }

        #endregion

        #region ICollection<mxwProgrammaticParameterBinding> Members
        public void Add(mxwProgrammaticParameterBinding item)
        {
            m_List.Add(item);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public bool Contains(mxwProgrammaticParameterBinding item)
        {
            return m_List.Contains(item);
        }

        /// <summary>
        /// Checks if the collection contains any binding with a parameter as an input.
        /// </summary>
        public bool Contains(mxwProgrammaticParameter item)
        {
            // Resolved parameters are compared by reference, which costs one task lookup per
            // binding. A null argument matches any binding whose parameter cannot be resolved.
            foreach (mxwProgrammaticParameterBinding b in m_List)
            {
                if (b.Parameter == item)
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyTo(mxwProgrammaticParameterBinding[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get 
            {
                return m_List.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ItemRemoved fires only for items actually present, and before removal, so handlers still
        /// find the item in the list.
        /// </summary>
        public bool Remove(mxwProgrammaticParameterBinding item)
        {
            if(m_List.Contains(item))
            {
                //Send the event
                Helpers.SendEvent(ItemRemoved, this, new ParamRemovedEventArgs(item));
                return m_List.Remove(item);
            }
            return false;
        }


        #endregion

        #region IEnumerable<mxwProgrammaticParameterBinding> Members
        public IEnumerator<mxwProgrammaticParameterBinding> GetEnumerator()
        {
            return m_List.GetEnumerator() as IEnumerator<mxwProgrammaticParameterBinding>;
        }

        #endregion

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator() as IEnumerator;
        }
        #endregion

        #region IList Members

        /// <summary>
        /// A value that is not a binding is stored as null, because the as-cast yields null. The
        /// return value is the index of the appended entry.
        /// </summary>
        public int Add(object value)
        {
            mxwProgrammaticParameterBinding param = value as mxwProgrammaticParameterBinding;
            m_List.Insert(m_List.Count, param);
            return m_List.Count - 1;
        }

        public bool Contains(object value)
        {
            mxwProgrammaticParameterBinding param = value as mxwProgrammaticParameterBinding;
            return Contains(param);
        }

        public int IndexOf(object value)
        {
            mxwProgrammaticParameterBinding param = value as mxwProgrammaticParameterBinding;
            return IndexOf(param);
        }

        public void Insert(int index, object value)
        {
            mxwProgrammaticParameterBinding param = value as mxwProgrammaticParameterBinding;
            Insert(index, param);
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Only the first binding for the parameter is removed. It goes through Remove(binding), so
        /// ItemRemoved is raised.
        /// </summary>
        public void Remove(mxwProgrammaticParameter param)
        {
            mxwProgrammaticParameterBinding param2 = null;
            foreach (mxwProgrammaticParameterBinding b in m_List)
            {
                if (b.Parameter == param)
                {
                    param2 = b;
                    break;
                }
            }
            if (param2 != null)
            {
                Remove(param2);
            }
        }

        /// <summary>
        /// A non-binding value becomes null, which matches only a null entry in the list.
        /// </summary>
        public void Remove(object value)
        {
            mxwProgrammaticParameterBinding param = value as mxwProgrammaticParameterBinding;
            Remove(param);
        }

        object IList.this[int index]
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

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            for (int i = 0, t = index; i < m_List.Count && t < array.GetLength(0); i++, t++)
            {
                array.SetValue(m_List[i], t);
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        List<mxwProgrammaticParameterBinding> m_List;
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
