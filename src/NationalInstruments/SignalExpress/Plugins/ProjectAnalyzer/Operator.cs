/*
 * An expression node with child operands; each subclass evaluates them in list order.
 */
using System.Collections.Generic;
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public abstract class Operator : Operand
    {
        protected List<Operand> m_Operands = new List<Operand>();

        public List<Operand> Operands
        {
            get { return m_Operands; }
        }
    }
}
