/*
 * Pairs an analyzer rule with the blocks that matched it. The match list exists from construction
 * and has no setter, so callers fill it in place.
 */
using System.Collections.Generic;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    public class RuleBinding
    {
        private List<BlockData> m_MatchingBlocks = new List<BlockData>();
        private AnalyzerRule m_Rule;
        
        public List<BlockData> MatchingBlocks 
        {
            get
            { return m_MatchingBlocks; }
        }

        public AnalyzerRule Rule 
        {
            get { return m_Rule; }
            set { m_Rule = value; }
        }
    }
}
