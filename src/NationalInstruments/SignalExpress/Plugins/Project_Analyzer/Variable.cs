/*
 * An operand leaf that stands for a named variable and yields that variable's value when
 * evaluated.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
    class Variable:Operator
    {
        string m_String;
        public string String
        {
            get { return m_String; }
            set { m_String = value; }
        }

        public Variable(string str)
        {
            String = str;
        }

        public override object  Eval()
        {
            // The lookup runs on each Eval call, not at construction.
            return Engine.LookupVariable(String);
        }
    }
}
