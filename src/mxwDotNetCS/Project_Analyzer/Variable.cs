/*
 * A named reference whose value is looked up by name through Engine on each Eval, so Engine must
 * be assigned before evaluation.
 */
using System;

namespace mxwDotNetCS.Project_Analyzer
{
    class Variable : Operator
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

        public override object Eval()
        {
            return Engine.LookupVariable(String);
        }
    }
}
