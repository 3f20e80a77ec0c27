using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Pairs one variable definition with the data items that accept it, plus a cursor that picks
    /// the current candidate.
    /// </summary>
    public class VarBinding
    {
        VariableDefinition m_Var;
        int m_CurrentIndex;
        List<IData> m_PotentialData = new List<IData>();
        List<VarBinding> m_SubVarBindings = new List<VarBinding>();

        public VarBinding(VariableDefinition var)
        {
            this.m_Var = var;
            CurrentIndex = 0;
        }

        public List<VarBinding> SubVarBindings
        {
            get { return m_SubVarBindings; }
        }

        public VariableDefinition Var
        {
            get
            {
                return m_Var;
            }
        }

        public List<IData> PotentialData
        {
            get
            {
                return m_PotentialData;
            }
        }

        /// <summary>
        /// Null once the cursor runs past the candidates, which is where the instance MoveNext
        /// leaves it after a failed advance.
        /// </summary>
        public IData CurrentData
        {
            get
            {
                if (CurrentIndex < PotentialData.Count)
                {
                    return PotentialData[CurrentIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Only variables that at least one data item binds to get an entry, so the result can be
        /// shorter than the symbol table. One data item may be a candidate for several variables.
        /// </summary>
        public static List<VarBinding> FindAllBindings(IHasVariables iVarContainer, List<IData> dataList)
        {
            List<VarBinding> allBindings = new List<VarBinding>();
            VarBinding varBinding;


            foreach (VariableDefinition varDef in iVarContainer.SymbolTable.Dictionary.Values)
            {
                varBinding = null;
                foreach (IData data in dataList)
                {
                    if (data.Bind(varDef))
                    {
                        if (varBinding == null)
                        {
                            varBinding = new VarBinding(varDef);
                            allBindings.Add(varBinding);
                        }
                        varBinding.PotentialData.Add(data);
                    }
                }
            }

            return allBindings;
        }

        // iterates in the bindings array of varbindings, fetching a solution based upon incrementing
        // the last-most binding first and working back symmetrically, like fetching numbers from an odometer
        public static bool MoveNext(List<VarBinding> bindings, ref int index)
        {
            // Binding 0 is the fastest digit and index marks the highest digit moved so far. With
            // candidate counts 2 and 3 the combinations run (0,0),(1,0),(0,1),(1,1),(0,2),(1,2),
            // then false with every cursor reset to 0. An empty list yields one empty combination.
            bool moved = false;

            // O.K. little tricky bit here: 
            // This function is often called once before any moving occurs, using an index of -1.
            // In this manner, the caller can get a handle on how many potential bindings there 
            // are before actually incrementing anything.  This keeps up from having to check for
            // the first run of this function (when all indices would be -1) every time. 
            if (index == -1)
            {
                index = index + 1;
                moved = true;
            }
            else
            {
                for (int i = 0; i <= index; i++)
                {

                    // Past the last binding means every combination has been produced.
                    if (index >= bindings.Count)
                    {
                        return false;
                    }
                    if (bindings[i].MoveNext())
                    {
                        //made a move, no troubles with rewinding
                        moved = true;
                        break;
                    }
                    else
                    {
                        //need to rewind this variable because it would have rolled over
                        bindings[i].Reset();

                        //but if it hadn't made a conscious move yet, move up to the next level
                        if (index == i)
                        {
                            index = index + 1;
                        }
                    }
                }
            }

            // Two variables may not share one data item. A combination that reuses one is skipped
            // by recursing, one stack frame per skipped combination.
            bool collisionDetected = false;

            List<object> definitionsInUse = new List<object>();
            foreach (VarBinding varBinding in bindings)
            {
                if (definitionsInUse.Contains(varBinding.CurrentData))
                {
                    collisionDetected = true;
                    break;
                }
                definitionsInUse.Add(varBinding.CurrentData);
            }

            if (collisionDetected)
            {
                return MoveNext(bindings, ref index);
            }

            return moved;
        }
        /// <summary>
        /// Advances even when it fails, leaving the cursor at Count; callers must Reset after
        /// false.
        /// </summary>
        public bool MoveNext()
        {
            if (++CurrentIndex < PotentialData.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void Reset()
        {
            CurrentIndex = 0;
        }

        int CurrentIndex
        {
            get { return m_CurrentIndex; }
            set { m_CurrentIndex = value; }
        }
    }
}
