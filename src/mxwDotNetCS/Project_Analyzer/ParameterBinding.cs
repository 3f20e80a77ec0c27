using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// This class represents a binding of a member of a block to one of the values of its parameters.
    /// </summary>
    class ParameterBinding
    {
        /// <summary>
        /// Walks through the candidate values of one parameter rule for a block, one at a time.
        /// </summary>
        private BlockData m_Data;
        private int m_CurrentIndex;
        private ParameterRule m_Rule;

        List<string> m_PotentialValues = new List<string>();

        public ParameterBinding(BlockData data, ParameterRule pRule)
        {
            m_Data = data;
            m_CurrentIndex = 0;

            m_Rule = pRule;

            // Candidates come from the rule's XMLAddress entries followed by its ParamID entries,
            // so the XMLAddress values are tried first.
            m_PotentialValues.AddRange(data.KeyValuePairs.GetList(pRule.XMLAddress));
            m_PotentialValues.AddRange(data.KeyValuePairs.GetList(Rule.ParamID));
        }

        public ParameterRule Rule
        {
            get { return m_Rule; }
        }

        public BlockData Data
        {
            get { return m_Data; }
        }

        public List<string> PotentialValues
        {
            get { return m_PotentialValues; }
        }

        /// <summary>
        /// Check value of next
        /// </summary>
        public string CurrentValue
        {
            get
            {
                // Returns null once the index has run past the end, including when there were no
                // candidates at all.
                if (m_CurrentIndex < PotentialValues.Count)
                {
                    return PotentialValues[m_CurrentIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Move index forward by one if possible
        /// </summary>
        /// <returns>whether or not the index changed</returns>
        public bool MoveNext()
        {
            // The index is advanced even when this returns false, so CurrentValue stays null until
            // Reset.
            if (++m_CurrentIndex < PotentialValues.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reset to start of potential values
        /// </summary>
        public void Reset()
        {
            m_CurrentIndex = 0;
        }
    }
}
