using System;
using System.Collections.Generic;

namespace mxwDotNetCS.Project_Analyzer
{
    /// <summary>
    /// An output and the blocks that consume it; the consumer list is created once and cannot be
    /// replaced.
    /// </summary>
    public class BlockOutput
    {
        long m_ID = 0;
        public long ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        List<BlockData> m_Consumers = new List<BlockData>();
        public List<BlockData> Consumers
        {
            get { return m_Consumers; }
        }
    }

    /// <summary>
    /// Arbitrary class used to match blocks to blocks.  If the producer outputs
    /// a collection, we need a way to describe a collection of rules and correctly
    /// walk through the possibilities
    /// </summary>
    class BlockBinding
    {
        List<BlockData> m_PotentialBlocks = new List<BlockData>();
        BlockRule m_Rule;
        int m_CurrentIndex;

        public BlockBinding(BlockRule rule)
        {
            m_Rule = rule;
            m_CurrentIndex = 0;
        }

        public BlockRule Rule
        {
            get { return m_Rule; }
        }

        public List<BlockData> PotentialBlocks
        {
            get { return m_PotentialBlocks; }
        }

        /// <summary>
        /// Null once the index has passed the last candidate, including when there are no
        /// candidates at all.
        /// </summary>
        public BlockData CurrentBlock
        {
            get
            {
                if (m_CurrentIndex < PotentialBlocks.Count)
                    return PotentialBlocks[m_CurrentIndex];
                else
                    return null;
            }
        }

        /// <summary>
        /// Advances before comparing, so the first call moves to the second candidate; returns
        /// false once past the end and stays there.
        /// </summary>
        public Boolean MoveNext()
        {
            if (++m_CurrentIndex < PotentialBlocks.Count)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reset goes back to the first candidate.
        /// </summary>
        public void Reset()
        {
            m_CurrentIndex = 0;
        }
    }
}
