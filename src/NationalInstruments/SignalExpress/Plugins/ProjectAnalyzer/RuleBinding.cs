/*
 * Pairs an AnalyzerRule with the blocks that matched it. The list is created once and filled
 * through its getter, so callers add to it and never replace it.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class RuleBinding
    {
        private AnalyzerRule m_Rule;
        private List<BlockData> m_MatchingBlocks = new List<BlockData>();

        public List<BlockData> MatchingBlocks
        {
            get { return this.m_MatchingBlocks; }
        }

        public AnalyzerRule Rule
        {
            get { return this.m_Rule; }
            set { this.m_Rule = value; }
        }
    }
}
