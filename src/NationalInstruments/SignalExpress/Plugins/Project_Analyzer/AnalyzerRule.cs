using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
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

    public class AnalyzerRule : IHasVariables
    {
        public enum RuleSeverity
        {
            Error,
            Warning,
            Recommendation,
            Suggestion,
            Wink
        }

        SymbolTable<VariableDefinition> m_SymbolTable = new SymbolTable<VariableDefinition>();
        Operand m_Operation;
        AnalyzerRule.RuleSeverity m_Severity;
        string m_Description;
        string m_Name;
        string m_ID;
        /// <summary>
        /// By default a rule passes when its expression is true.
        /// </summary>
        bool m_CompareLogic = true;

        public string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        public AnalyzerRule.RuleSeverity Severity
        {
            get
            {
                return m_Severity;
            }
            set
            {
                m_Severity = value;
            }
        }

        public Operand Operation
        {
            get
            {
                return m_Operation;
            }
            set
            {
                m_Operation = value;
            }
        }

        public bool CompareLogic
        {
            get { return m_CompareLogic; }
            set { m_CompareLogic = value; }
        }


        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Passes when the operation's result equals CompareLogic, so false inverts the rule.
        /// Operation must be set and evaluate to a bool, or this throws.
        /// </summary>
        public bool Test()
        {
            return (m_CompareLogic == (bool)m_Operation.Eval());
        }

        /// <summary>
        /// Exact, case-sensitive match on the enum names; any other string keeps the current
        /// severity and is reported through DebugFail.
        /// </summary>
        public void SetSeverity(string severity)
        {
            switch (severity)
            {
                case "Error":
                    Severity = AnalyzerRule.RuleSeverity.Error;
                    break;
                case "Warning":
                    Severity = AnalyzerRule.RuleSeverity.Warning;
                    break;
                case "Recommendation":
                    Severity = AnalyzerRule.RuleSeverity.Recommendation;
                    break;
                case "Suggestion":
                    Severity = AnalyzerRule.RuleSeverity.Suggestion;
                    break;
                case "Wink":
                    Severity = AnalyzerRule.RuleSeverity.Wink;
                    break;
                default:
                    {
                        MessageSink.Sink.DebugFail(this, new Exception("Invalid Rule Severity" + severity));
                    }
                    break;
            }
        }

        public SymbolTable<VariableDefinition> SymbolTable
        {
            get
            {
                return m_SymbolTable;
            }
        }
    }
}
