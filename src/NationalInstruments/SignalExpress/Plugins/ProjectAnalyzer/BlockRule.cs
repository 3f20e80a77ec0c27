/*
 * Describes the kind of block a rule variable binds to: Type holds Guid text that BlockData.Bind
 * compares with a block's type. Parameters maps each variable name to the ParameterRule used to
 * look up its value.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class BlockRule
    {
        private string m_Alias; // alias is not considered for finding blocks
        private string m_Type;
        private Dictionary<string, ParameterRule> m_Parameters = new Dictionary<string, ParameterRule>();

        public string Alias
        {
            get { return m_Alias; }
            set { m_Alias = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public Dictionary<string, ParameterRule> Parameters
        {
            get { return m_Parameters; }
        }

        /// <summary>
        /// One shared instance, so its Parameters dictionary is shared by every user of it.
        /// </summary>
        public static BlockRule s_EmptyRule = new BlockRule();
    }
}
