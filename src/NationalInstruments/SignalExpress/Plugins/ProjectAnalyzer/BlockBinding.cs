/*
 * A cursor over the blocks that might satisfy one BlockRule. Unlike a standard enumerator, it
 * starts on the first block, so CurrentBlock is valid right after construction or Reset. With two
 * blocks, CurrentBlock starts as the first one. The first MoveNext returns true on the second
 * block, and the next returns false with CurrentBlock null. An empty list gives null at once.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    class BlockBinding
    {
        private BlockRule m_Rule;
        private int m_CurrentIndex;
        private List<BlockData> m_PotentialBlocks = new List<BlockData>();

        #region Constructor

        public BlockBinding(BlockRule rule)
        {
            this.m_Rule = rule;
            this.m_CurrentIndex = 0;
        }

        #endregion

        #region Enumeration Methods

        public BlockRule Rule
        {
            get
            {
                return this.m_Rule;
            }
        }

        public List<BlockData> PotentialBlocks
        {
            get
            {
                return this.m_PotentialBlocks;
            }
        }

        public BlockData CurrentBlock
        {
            get
            {
                if (this.m_CurrentIndex < this.PotentialBlocks.Count)
                {
                    return this.PotentialBlocks[this.m_CurrentIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        public bool MoveNext()
        {
            // The index is incremented even when it passes the end, so CurrentBlock gives null
            // afterwards rather than throwing.
            if (++this.m_CurrentIndex < this.PotentialBlocks.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Reset()
        {
            m_CurrentIndex = 0;
        }

        #endregion
    }
}
