/*
 * Describes a parameter that a rule reads from a block: its alias, ID, XML address and expected
 * data type, plus the BlockRule that owns it. RulesReader fills these from the attributes of a
 * PARAM tag.
 */
using System;
using mxwDotNetCS.Helpers;


namespace mxwDotNetCS.Project_Analyzer
{
    public class ParameterRule
    {
        private string m_Alias = "";
        private string m_ParamID = "";
        private string m_XMLAddress = "";
        /// <summary>
        /// Null until assigned. RulesReader sets it to string, double or bool.
        /// </summary>
        private Type m_DataType ;
        private BlockRule m_Block;

        /// <summary>
        /// The string setters turn null into an empty string, so XMLAddress, ParamID and Alias are
        /// never null.
        /// </summary>
        public string XMLAddress
        {
            get
            {
                return this.m_XMLAddress;
            }
            set
            {
                if (value != null)
                {
                    this.m_XMLAddress = value;
                }
                else
                {
                    this.m_XMLAddress = "";
                }
            }
        }

        public string ParamID
        {
            get
            {
                return m_ParamID;
            }
            set
            {
                if(value != null)
                {
                    this.m_ParamID = value;
                }
                else
                {
                    this.m_ParamID = "";
                }
            }
        }

        public BlockRule Block
        {
            get
            {
                return m_Block;
            }
            set
            {
                this.m_Block = value;
            }
        }

        public Type DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                this.m_DataType = value;
            }
        }

        public string Alias
        {
            get
            {
                return m_Alias;
            }
            set
            {
                if (value != null)
                {
                    this.m_Alias = value;
                }
                else
                {
                    this.m_Alias = "";
                }
            }
        }

        /// <summary>
        /// The base implementation does nothing with the block.
        /// </summary>
        public virtual void Bind(BlockData data)
        {
            
        }

        
    }
}
