/*
 * Holds one analysis rule: an Operand tree whose evaluated result is compared with an expected
 * boolean, plus an ID, name, description, severity and the rule's own table of variable
 * definitions. Callers assign Operation, and optionally CompareLogic, before calling Test, which
 * evaluates the tree on every call. Severity can be set directly or parsed from text through
 * SetSeverity.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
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

        /// <summary>
        /// Created with the rule and exposed only through a getter, so callers add definitions to
        /// this same table rather than replacing it.
        /// </summary>
        SymbolTable<VariableDefinition> m_SymbolTable = new SymbolTable<VariableDefinition>();
        Operand m_Operation;
        AnalyzerRule.RuleSeverity m_Severity;
        string m_Description;
        string m_Name;
        string m_ID;
        /// <summary>
        /// Defaults to true, so a new rule passes when its operation evaluates to true; setting it
        /// to false makes the rule pass on a false result.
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

        public bool Test()
        {
            // Evaluates the operation afresh and returns true when the result matches
            // CompareLogic; for example, CompareLogic false and Eval giving false yields true. A
            // null Operation, or an Eval result that is not a boxed bool, throws instead.
            return (m_CompareLogic == (bool)m_Operation.Eval());
        }

        public void SetSeverity(string severity)
        {
            // Matching is exact and case-sensitive, so "warning" falls to the default branch,
            // which reports through DebugFail and leaves Severity at its previous value.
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
