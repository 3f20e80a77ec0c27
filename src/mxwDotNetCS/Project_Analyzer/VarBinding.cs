/*
 * Matches a container's variables against candidate Data and enumerates every combination of
 * assignments. FindAllBindings builds one VarBinding for each variable that at least one Data item
 * binds to, with its candidates in PotentialData and a cursor at zero. The static MoveNext then
 * advances those cursors like an odometer and skips any combination in which two variables point
 * to the same Data. Callers read each binding's CurrentData after every true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mxwDotNetCS;

namespace mxwDotNetCS.Project_Analyzer
{
    public class VarBinding
    {
        public VarBinding(VariableDefinition var)
        {
            m_Var = var;
            m_CurrentIndex = 0;
        }

        public List<VarBinding> SubVarBindings
        {
            get { return m_SubVarBindings; }
        }

        public VariableDefinition Var {
            get { return m_Var; }
        }

        public List<Data> PotentialData
        {
            get { return m_PotentialData;  }
        }

        public Data CurrentData
        {
            get 
            {
                // The cursor is out of range after a failed MoveNext that has not yet been
                // followed by Reset, and then the result is null.
                if (m_CurrentIndex < PotentialData.Count)
                {
                    return PotentialData[m_CurrentIndex];
                }
                return null;
            }
        }

        public static List<VarBinding> FindAllBindings(IHasVariables iVarContainer, List<Data> dataList)
        {
            List<VarBinding> bindings = new List<VarBinding>();
            VarBinding binding;

            // A variable that no Data binds to gets no entry, so the result can be shorter than
            // the symbol table.
            foreach (VariableDefinition var in iVarContainer.SymbolTable.Dictionary.Values)
            {
                binding = null;

                foreach (Data data in dataList)
                {
                    if (data.Bind(var))
                    {
                        if (binding == null)
                        {
                            binding = new VarBinding(var);
                            bindings.Add(binding);
                        }

                        binding.PotentialData.Add(data);
                    }
                }
            }

            return bindings;

        }

        /// <summary>
        /// index starts at -1 and marks the highest binding touched so far; with two bindings of
        /// two candidates each, successive calls give cursors (0,0), (1,0), (0,1), (1,1) and then
        /// false.
        /// </summary>
        public static bool MoveNext(List<VarBinding> bindings, ref int index)
        {
            bool retVal = false;
            int i;

            if (index == -1)
            {
                index++;

                retVal = true;
            }
            else
            {
                // A binding that cannot advance is reset and the next one is tried, like a carry;
                // when the carry reaches index, index grows to take in the next binding.
                for (i = 0; i <= index; i++)
                {
                    if (index >= bindings.Count)
                    {
                        // If this function hasn't returned yet, then we've tried everything
                        return false; 
                    }

                    if (bindings[i].MoveNext())
                    {
                        retVal = true;
                        break;
                    }
                   
                    bindings[i].Reset();

                    if (index == i)
                    {
                        index++;
                        
                    }
                }
            }

            // Check to see if there are any duplicates
            // in binding data. This might be a very inefficient check because we could
            // just hold off here and we would just iterate through the cycle again and end up 
            // back at this very spot

            bool hasDuplicates = false;
            List<object> currentDataObjects = new List<object>();

            foreach (VarBinding binding in bindings)
            {
                // Contains compares with Equals, and two null CurrentData values also count as a
                // duplicate.
                if (currentDataObjects.Contains(binding.CurrentData))
                {
                    hasDuplicates = true;
                    break;
                }

                currentDataObjects.Add(binding.CurrentData);
            }

            if (hasDuplicates)
            {
                // The recursion skips this combination; it ends because each call either advances
                // the cursors or returns false once all combinations are exhausted.
                return MoveNext(bindings, ref index);
            }

            return retVal;
        }

        public bool MoveNext()
        {
            // The cursor is incremented even when this fails, which leaves it at Count until
            // Reset.
            if (++CurrentIndex < PotentialData.Count)
            {
                return true;
            }

            return false;
        }

        public void Reset()
        {
            CurrentIndex = 0;
        }

        private int CurrentIndex
        {
            get { return m_CurrentIndex; }
            set { m_CurrentIndex = value; }
        }

        private VariableDefinition m_Var;
        private int m_CurrentIndex;
        private List<VarBinding> m_SubVarBindings = new List<VarBinding>();
        private List<Data> m_PotentialData = new List<Data>();
    }
}
