/*
 * Base for operators: each instance owns its own child-operand list, which is filled through
 * Operands but never replaced.
 */
using System.Collections.Generic;

namespace mxwDotNetCS.Project_Analyzer
{
    public abstract class Operator : Operand
    {
        public List<Operand> Operands
        {
            get { return m_Operands; }
        }

        protected List<Operand> m_Operands = new List<Operand>();
    }
}
