/*
 * Checks analyzer rules against a list of block data. For each rule, RulesEngine first points
 * every operand in the rule's operation tree at itself. It then builds variable bindings over
 * DataList and steps through them until the rule's test passes. A met rule is returned together
 * with the distinct BlockData its bindings hold. LookupVariable resolves dotted paths against the
 * bindings of the rule tested last. SweepBlockData turns parallel lists of parsed values into
 * sweep parameters keyed by numeric id, Not negates one boolean operand, and BlockRule holds an
 * alias, a type and named parameter rules.
 */
using System;
using System.Collections.Generic;
using mxwDotNetCS.Project_Analyzer;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
    namespace Project_Analyzer
    {
        public class SweepBlockData : BlockData
        {
            // SweepParams Key: UUID_id, Value: SweepParamData
            private Dictionary<long, SweepParamData> m_SweepParams = new Dictionary<long, SweepParamData>();
            public Dictionary<long, SweepParamData> SweepParams
            {
                get { return m_SweepParams; }
                set { m_SweepParams = value; }
            }

            /// <summary>
            /// The number of 'type' values sets how many parameters are built, so if that key is
            /// absent nothing is added. The Start, Stop and Output Data lists are read at the same
            /// index, so each must exist and be at least as long as the type list.
            /// </summary>
            protected override void PostCreate()
            {
                List<string> typeList, startList, stopList, uuidList;
                // Build up a datastructure that can hold all params associated with this block

                int sweepParamCount = 0;
                if (KeyValuePairs.TryGetValue(@"//LvVariant/Cluster/Array/Cluster/EW[Name='type']/Val", out typeList))
                    sweepParamCount = typeList.Count;

                KeyValuePairs.TryGetValue(@"//LvVariant/Cluster/Array/Cluster/DBL[Name='Start']/Val", out startList);
                KeyValuePairs.TryGetValue(@"//LvVariant/Cluster/Array/Cluster/DBL[Name='Stop']/Val", out stopList);
                KeyValuePairs.TryGetValue(@"//LvVariant/Cluster/Array/Cluster/U32[Name='Output Data']/Val", out uuidList);

                for (int i = 0; i < sweepParamCount; ++i)
                {
                    SweepParamData sweepParam = new SweepParamData(typeList[i], startList[i], stopList[i], uuidList[i]);
                    long uuid_id = 0;
                    // An Output Data value that does not parse as a long is skipped. A repeated id
                    // makes Dictionary.Add throw ArgumentException.
                    if( long.TryParse( uuidList[i], out uuid_id ) == true )
                        SweepParams.Add(uuid_id, sweepParam);
                }
            }
        }

        public class RulesEngine
        {
            private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
            public List<AnalyzerRule> Rules
            {
                get { return m_Rules; }
            }

            private List<BlockData> m_DataList = new List<BlockData>();
            public List<BlockData> DataList
            {
                get { return m_DataList; }
            }

            /// <summary>
            /// Cursor passed by ref to VarBinding.MoveNext; IsRuleMet resets it to -1 for each
            /// rule.
            /// </summary>
            private int m_VariableBindingIndex;
            /// <summary>
            /// Replaced for every rule in IsRuleMet; Eval and LookupVariable read whatever that
            /// call left behind.
            /// </summary>
            private List<VarBinding> m_VariableBindings = new List<VarBinding>();

            private GlobalData m_GlobalData;
            public GlobalData GlobalData
            {
                get { return m_GlobalData; }
                set { m_GlobalData = value; }
            }

            /// <summary>
            /// Evaluates all Rules for matches, returning a binding for each Rule that is met.
            /// </summary>
            /// <returns>List of RuleBinding holding each met Rule and its matching BlockData</returns>
            public List<RuleBinding> Eval()
            {
                System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

                // Create Eval list
                List<RuleBinding> matchingRules = new List<RuleBinding>();

                foreach (AnalyzerRule rule in Rules)
                {
                    if (IsRuleMet(rule))
                    {
                        RuleBinding binding = new RuleBinding();
                        binding.Rule = rule;
                        // The bindings are still the ones IsRuleMet left when the test passed. The
                        // IndexOf check keeps each block once when several variables bind the same
                        // block.
                        foreach (VarBinding varBinding in m_VariableBindings)
                        {
                            BlockData data = varBinding.CurrentData as BlockData;
                            if (data != null && binding.MatchingBlocks.IndexOf(data) == -1)
                                binding.MatchingBlocks.Add(data);
                        }

                        matchingRules.Add(binding);
                    }
                }

                return matchingRules;
            }

            /// <summary>
            /// Walks a path such as "a.b". For "a", value is still null, so the top-level bindings
            /// are searched by exact name, and the match supplies the value and the sub-bindings
            /// for the next step. For "b", a Data value is asked first, and only a null answer
            /// falls back to those sub-bindings. Returns null when nothing matches.
            /// </summary>
            public object LookupVariable(string path)
            {
                char[] splitToken = new char[] { '.' };
                string[] components = path.Split(splitToken);
                object value = null;

                List<VarBinding> subBindings = m_VariableBindings;
                foreach (string component in components)
                {
                    if (value is Data)
                        value = ((Data)value).LookupVariable(component);

                    if (value == null)
                    {
                        foreach (VarBinding varBinding in subBindings)
                        {
                            if (varBinding.Var.Name.CompareTo(component) == 0)
                            {
                                value = varBinding.CurrentData;
                                subBindings = varBinding.SubVarBindings;
                                break;
                            }
                        }
                    }
                }

                return value;
            }

            private bool IsRuleMet(AnalyzerRule rule)
            {
                // Engine must be set on every operand before Test runs, so this comes before the
                // binding loop.
                InitializeOperands(rule.Operation);

                m_VariableBindings = VarBinding.FindAllBindings(rule, DataList.ConvertAll<Data>(ConvertBindable));
                m_VariableBindingIndex = -1;

                while (VarBinding.MoveNext(m_VariableBindings, ref m_VariableBindingIndex))
                {
                    // A combination whose test throws counts as not met, and the search moves on.
                    // The method returns false when no combination passes, including when there
                    // are none.
                    try
                    {
                        if (rule.Test()) return true;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                return false;
            }

            /// <summary>
            /// Identity upcast used as the Converter for ConvertAll, turning the
            /// List&lt;BlockData&gt; into a List&lt;Data&gt;.
            /// </summary>
            public Data ConvertBindable(BlockData data)
            {
                return data;
            }

            private void InitializeOperands(Operand op)
            {
                op.Engine = this;

                if (op is Operator)
                {
                    foreach (Operand innerOp in ((Operator)op).Operands)
                        InitializeOperands(innerOp);
                }
            }
        }

        /// <summary>
        /// A Not which allows only logical NOT operador.  All operands that are not type Bool result in an exception.
        /// </summary>
        public class Not : Operator
        {
            /// <summary>
            /// A count other than one is reported through MessageSink.SendDebugFail. A non-bool
            /// operand result makes the unboxing cast throw InvalidCastException.
            /// </summary>
            public override object Eval()
            {
                if (Operands.Count != 1)
                    MessageSink.Sink.SendDebugFail(this, new Exception("Incorrect number of operands for Not operator. Must be one"));

                bool op = (bool)Operands[0].Eval();
                return !op;
            }
        }

        public class BlockRule
        {
            private string m_Alias;
            public string Alias
            {
                get { return m_Alias; }
                set { m_Alias = value; }
            }

            private string m_Type;
            public string Type
            {
                get { return m_Type; }
                set { m_Type = value; }
            }

            private Dictionary<string, ParameterRule> m_Parameters = new Dictionary<string, ParameterRule>();
            public Dictionary<string, ParameterRule> Parameters
            {
                get { return m_Parameters; }
            }

            /// <summary>
            /// One shared instance with null Alias and Type and no parameters, so anything changed
            /// on it is seen by every user.
            /// </summary>
            public static BlockRule s_EmptyRule = new BlockRule();
        }
    }
}
