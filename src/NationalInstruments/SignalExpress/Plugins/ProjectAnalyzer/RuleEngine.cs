/*
 * Provides building blocks for an analysis rule engine: operand and operator nodes that evaluate
 * to a fixed object, a named variable or a block's Unknown value. It also holds a singleton that
 * parses the embedded rules resource once and exposes the resulting rules and symbol table. Sweep
 * block data turns parallel key-value lists into sweep parameters keyed by output data ID once the
 * base block is built. A generic string-keyed symbol table keeps the first value added under each
 * alias.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Plain holder pairing a variable name with its class name and an untyped class definition
    /// object, all settable after construction.
    /// </summary>
    public class VariableDefinition
    {
        private string m_Name;
        private string m_ClassName;
        private object m_Class;
        public VariableDefinition(string name, string className, object classDefinition)
        {
            Name = name;
            ClassName = className;
            ClassDefinition = classDefinition;
        }

        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public object ClassDefinition
        {
            get { return m_Class; }
            set { m_Class = value; }
        }
    }

    /// <summary>
    /// Leaf node whose Eval hands back the object given at construction on every call, with no
    /// copying or conversion.
    /// </summary>
    public class StaticOperand : Operand
    {
        private Object m_This;
        public StaticOperand(Object o)
        {
            m_This = o;
        }

        public override object Eval()
        {
            return m_This;
        }
    }

    /* Operator Class */
    internal class Variable : Operator
    {
        private string m_String;
        public string String
        {
            get { return m_String; }
            set { m_String = value; }
        }
        public Variable(string str)
        {
            String = str;
        }
        /// <summary>
        /// Resolution is delegated to Engine.LookupVariable on each Eval, so the result reflects
        /// whatever that lookup holds at evaluation time rather than at construction.
        /// </summary>
        public override object Eval()
        {
            return Engine.LookupVariable(String);
        }
    }
    
    public class Unknown : Operator
    {
        public override object Eval()
        {
            // A wrong operand count is only reported as a debug failure; evaluation still goes on
            // to use the first operand.
            if (Operands.Count != 1)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Unknown. Only takes 1 (type block)."));
            }
            BlockData blockData = Operands[0].Eval() as BlockData;
            if (blockData != null)
            {
                double d = blockData.Unknown;
                return d;
            }
            // A non-BlockData operand, including null, yields zero as a double, so Greater and
            // Divide can unbox it.
            return 0.0;
        }
    }

    public class RulesManager
    {
        static RulesManager s_Mgr;
        List<AnalyzerRule> m_DefaultRules;
        SymbolTable<Object> m_SymbolTable;
        /// <summary>
        /// Construction reads the rules resource once, and the symbol table is taken from the
        /// reader after Parse has run.
        /// </summary>
        private RulesManager()
        {
            RulesReader rr = new RulesReader(Properties.Resources.ID_RULES);
            m_DefaultRules = rr.Parse();
            m_SymbolTable = rr.SymbolTable;
        }

        public static RulesManager Mgr
        {
            get 
            {
                // The manager is built on first access and the same instance is returned
                // afterwards, so the rules resource is parsed only once.
                if (s_Mgr == null)
                {
                    s_Mgr = new RulesManager();
                }
                return RulesManager.s_Mgr;
            }
        }
        public List<AnalyzerRule> DefaultRules
        {
            get { return m_DefaultRules; }
        }

        public SymbolTable<Object> SymbolTable
        {
            get {  return m_SymbolTable; }
        }
    }

    public class SweepParamData
    {
        private String m_Type;
        private String m_Start;
        private String m_Stop;
        private String m_DataID;

        public String Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public String Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public String Stop
        {
            get { return m_Stop; }
            set { m_Stop = value; }
        }

        public String DataID
        {
            get { return m_DataID; }
            set { m_DataID = value; }
        }

        public SweepParamData(String type, String start, String stop, String dataID)
        {
            Type = type;
            Start = start;
            Stop = stop;
            DataID = dataID;
        }
    }

    public class SweepBlockData : BlockData
    {
        private Dictionary<long, SweepParamData> m_SweepParams = new Dictionary<long, SweepParamData>();

        public Dictionary<long, SweepParamData> SweepParams
        {
            get { return m_SweepParams; }
            set { m_SweepParams = value; }
        }

        public SweepBlockData(mxwBlock block)
            : base(block)
        {
        }

        protected override void PostCreate()
        {
            List<String> types;
            List<String> starts;
            List<String> stops;
            List<String> dataIds;
            int numTypes = 0;
            // Only the count of type entries sets the loop bound; the start, stop and data ID
            // lists are indexed in step with it, so each must hold at least that many entries.
            if (KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/EW[Name='type']/Val", out types))
            {
                numTypes = types.Count;
            }
            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/DBL[Name='Start']/Val", out starts);
            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/DBL[Name='Stop']/Val", out stops);
            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/U32[Name='Output Data']/Val", out dataIds);

            for (int i = 0; i < numTypes; ++i)
            {
                SweepParamData data = new SweepParamData(types[i], starts[i], stops[i], dataIds[i]);
                long id = 0;
                // Entries whose data ID is not a valid Int64 are skipped. For example, types
                // ["a","b"] with IDs ["5","x"] add only key 5. A repeated ID makes Dictionary.Add
                // throw.
                if (Int64.TryParse(dataIds[i], out id))
                {
                    SweepParams.Add(id, data);
                }
            }
        }
    }
        
   
    /* A symbol table to map strings and defined types */
    public class SymbolTable<TType>
    {
        Dictionary< string, TType > m_SymbolTable = new Dictionary< string, TType >();

        /// <summary>
        /// Exposes the live dictionary, so callers can add or overwrite entries without going
        /// through TryAdd.
        /// </summary>
        public Dictionary< string, TType > Dictionary
        {
            get { return m_SymbolTable; }
        }
        /// <summary>
        /// The first value stored under an alias wins: a duplicate alias leaves the existing entry
        /// untouched and returns false.
        /// </summary>
        public bool TryAdd( string alias, TType op )
        {
            if ( !m_SymbolTable.ContainsKey( alias ) )
            {
                m_SymbolTable.Add( alias, op );
                return true;
            }
            return false;
        }
        public bool TryGetValue( string alias, out TType op )
        {
            return m_SymbolTable.TryGetValue( alias, out op );
        }
    }
}
