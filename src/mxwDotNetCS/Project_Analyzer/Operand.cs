/*
 * Abstract node of a rule expression tree; each subclass computes its value in Eval, and Rule and
 * Engine are assigned from outside so nodes such as Variable can query the engine.
 */
namespace mxwDotNetCS.Project_Analyzer
{
    public abstract class Operand
    {
        private AnalyzerRule m_Rule;
        public AnalyzerRule Rule
        {
            get { return m_Rule; }
            set { m_Rule = value; }
        }

        private RulesEngine m_Engine;
        public RulesEngine Engine
        {
            get { return m_Engine; }
            set { m_Engine = value; }
        }

        public abstract object Eval();
    }
}
