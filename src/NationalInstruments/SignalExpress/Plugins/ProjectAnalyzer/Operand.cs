/*
 * Abstract node of a rule's expression tree. Eval returns a boxed result that parent nodes cast to
 * what they need. Engine and Rule give the node its surrounding context.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public abstract class Operand
    {
        private AnalyzerRule m_Rule;
        private RulesEngine m_Engine;
        public abstract object Eval();

        public RulesEngine Engine
        {
            get { return m_Engine; }
            set { m_Engine = value; }
        }

        public AnalyzerRule Rule
        {
            get { return m_Rule; }
            set { m_Rule = value; }
        }
    }
}
