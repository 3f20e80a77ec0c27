/*
 * A constant leaf whose Eval returns the object given to the constructor, unchanged, on every
 * call.
 */
using System;

namespace mxwDotNetCS.Project_Analyzer
{
    public class StaticOperand : Operand 
    {
        public StaticOperand(Object o)
        {
            m_This = o;
        }

        public override object Eval()
        {
            return m_This;
        }

        private Object m_This;
    }
}
