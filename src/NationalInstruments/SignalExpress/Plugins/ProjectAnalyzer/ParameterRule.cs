/*
 * Describes one parameter of a BlockRule: the key its value is stored under (ParamID, or
 * XMLAddress as a fallback), the type it converts to, an alias, and its owning rule. The string
 * setters turn null into an empty string, so these three properties never return null. Bind is an
 * empty virtual hook.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class ParameterRule
    {
        /// <summary>
        /// The target type for BlockData.LookupVariable when it converts the stored string value.
        /// </summary>
        private System.Type m_DataType;
        private BlockRule m_Block;
        /// <summary>
        /// This XMLAddress represents an XPath to a portion of the XML.  When the path returns only one value it should be replaced with the value.
        /// </summary>
        public string XMLAddress
        {
            get { return m_XMLAddress; }
            set 
            {
                if (value != null)
                {
                    m_XMLAddress = value;
                }
                else
                {
                    m_XMLAddress = "";
                }
            }
        }

        /// <summary>
        /// LookupVariable tries this key first and uses XMLAddress only when no value is stored
        /// under it.
        /// </summary>
        public string ParamID
        {
            get { return m_ParamID; }
            set 
            {
                if (value != null)
                {
                    m_ParamID = value;
                }
                else
                {
                    m_ParamID = "";
                }
            }
        }

        public BlockRule Block
        {
            get { return m_Block; }
            set { m_Block = value; }
        }

        public System.Type DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        public string Alias
        {
            get { return m_Alias; }
            set 
            {
                if (value != null)
                {
                    m_Alias = value;
                }
                else
                {
                    m_Alias = "";
                }
            }
        }
        /// <summary>
        /// These start empty, so the never-null rule holds even before any setter has run.
        /// </summary>
        private string m_Alias = "";
        private string m_ParamID = "";
        private string m_XMLAddress = "";

        /// <summary>
        /// Does nothing here; subclasses can override it to react to a block.
        /// </summary>
        public virtual void Bind(BlockData data)
        {
        }
    }
}
