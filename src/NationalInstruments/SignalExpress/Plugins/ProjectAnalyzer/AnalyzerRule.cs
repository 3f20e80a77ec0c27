/*
 * A named analyzer rule with an ID, description, severity, a root Operand expression, and its own
 * symbol table of variables. Test evaluates the expression and passes when the result matches
 * CompareLogic. With CompareLogic false, an expression that returns false makes Test return true.
 * SetSeverity lets rule text supply the severity by name.
 */
using System;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class AnalyzerRule : IHasVariables
    {
        #region Enums

        public enum RuleSeverity
        {
            Error,
            Warning,
            Recommendation,
            Suggestion,
            Wink
        }

        #endregion

        private Operand m_Operation;
        /// <summary>
        /// Until a severity is set, this holds Error, the enum's first value and therefore its
        /// default.
        /// </summary>
        private RuleSeverity m_Severity;
        private string m_Description;
        private string m_Name;
        private string m_ID;
        private bool m_CompareLogic = true; // This is xnor on m_Operation. If both are True or False the m_Operation passes

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        } 

        public RuleSeverity Severity
        {
            get { return m_Severity; }
            set { m_Severity = value; }
        }

        public Operand Operation
        {
            get { return m_Operation; }
            set { m_Operation = value; }
        }

        public bool CompareLogic
        {
            get { return m_CompareLogic; }
            set { m_CompareLogic = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Operation must be set and must evaluate to a boxed bool; otherwise the cast or the call
        /// throws.
        /// </summary>
        public bool Test()
        {
            return m_CompareLogic == (bool)m_Operation.Eval();
        }

        /// <summary>
        /// Matching is exact and case-sensitive against the enum names, so "error" falls to the
        /// default branch. An unknown name is reported to MessageSink and leaves Severity as it
        /// was.
        /// </summary>
        public void SetSeverity(string severity)
        {
            switch (severity)
            {
                case "Error":
                    this.Severity = RuleSeverity.Error;
                    break;
                case "Warning":
                    this.Severity = RuleSeverity.Warning;
                    break;
                case "Recommendation":
                    this.Severity = RuleSeverity.Recommendation;
                    break;
                case "Suggestion":
                    this.Severity = RuleSeverity.Suggestion;
                    break;
                case "Wink":
                    this.Severity = RuleSeverity.Wink;
                    break;
                default:
                    MessageSink.Sink.DebugFail(this,
                        new Exception("Invalid Rule Severity" + severity));
                    break;
            }
        }

        #region IHasVariables Members

        /// <summary>
        /// Each rule gets its own symbol table, so variables declared for one rule don't show up in
        /// another.
        /// </summary>
        private SymbolTable<VariableDefinition> m_SymbolTable = new SymbolTable<VariableDefinition>();
        
        public SymbolTable<VariableDefinition> SymbolTable
        {
            get { return m_SymbolTable; }
        }

        #endregion
    }
}
