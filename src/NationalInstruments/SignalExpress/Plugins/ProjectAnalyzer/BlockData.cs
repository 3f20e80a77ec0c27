/*
 * Wraps one mxwBlock with its XML text, a multi-valued key/value map parsed from that XML, and a
 * lazily built XPath navigator. Create chooses SweepBlockData for one fixed block type Guid,
 * stores the XML, has LVDataReader fill KeyValuePairs, and then runs the PostCreate hook. Bind
 * attaches a BlockRule whose Type matches this block's type Guid. LookupVariable then turns a
 * parameter name into a typed value through that rule's parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class BlockData : IData
    {
        private mxwBlock m_Block;
        private string m_XML;
        private XPathNavigator m_Navigator;
        /// <summary>
        /// Each key maps to a list of string values; a key may hold several values, as AddSweptData
        /// shows.
        /// </summary>
        private DictionaryList<string, string> m_KeyValuePairs = new DictionaryList<string, string>();
        /// <summary>
        /// Stays null until a Bind succeeds; while null, LookupVariable returns null for every
        /// name.
        /// </summary>
        private BlockRule m_BoundBlockRule;

        public mxwBlock Block
        {
            get
            {
                return m_Block;
            }
        }

        public string Name
        {
            get
            {
                return m_Block.Name;
            }
        }

        public long Unknown
        {
            get
            {
                return m_Block.Unknown;
            }
        }

        public Guid Type
        {
            get
            {
                return m_Block.Type;
            }
        }

        public DictionaryList<string, string> KeyValuePairs
        {
            get
            {
                return m_KeyValuePairs;
            }
        }

        public XPathNavigator Navigator
        {
            get
            {
                // The navigator is built from the XML on first access only, so setting XML
                // afterwards doesn't change what it reads.
                if (m_Navigator == null)
                {
                    XPathDocument docNav = new XPathDocument(new StringReader(m_XML));
                    m_Navigator = docNav.CreateNavigator();
                }
                // The same navigator is returned on every call, moved back to the root each time
                // so a caller's earlier moves don't carry over.
                m_Navigator.MoveToRoot();
                return m_Navigator;
            }
        }

        /// <summary>
        /// This is an internal representation of the XML. This is primarily available for debugging but may be useful.
        /// </summary>
        public string XML
        {
            get
            {
                return m_XML;
            }
            set
            {
                m_XML = value;
            }
        }

        public BlockData(mxwBlock block)
        {
            m_Block = block;
        }

        /// <summary>
        /// Takes a block and the parsed xml and based on the block type creates the block data.
        /// </summary>
        public static BlockData Create(mxwBlock block, string xml)
        {
            BlockData data = null;
            Guid sweepBlock = new Guid("{55C1DE96-F102-48ba-97C8-8B7CACCBF4EF}");
            if (block.Type.Equals(sweepBlock))
            {
                data = new SweepBlockData(block);
            }
            else
            {
                data = new BlockData(block);
            }
            // XML is set and parsed into KeyValuePairs before PostCreate runs, so overrides can
            // rely on both.
            data.XML = xml;
            LVDataReader reader = new LVDataReader(data.KeyValuePairs, xml);
            reader.Parse();

            data.PostCreate();
            return data;
        }

        /// <summary>
        /// Adds a sweep's start and stop values under name, giving that key two values.
        /// LookupVariable reports such a key as having multiple values instead of converting it.
        /// </summary>
        public void AddSweptData(SweepBlockData data, long dataID, string name)
        {
            if (data.SweepParams.Count == 0)
            {
                MessageSink.Sink.DebugAssert(data.SweepParams.Count != 0, this, "We have no items in the Data Sweep List.  BlockData.cs - AddSweptData");
                return;
            }

            SweepParamData sweepParams = data.SweepParams[dataID];
            // Type goes through long.Parse, so text that isn't a number throws FormatException;
            // "0" and "1" add values, while "2" adds nothing.
            if (long.Parse(sweepParams.Type) < 2) // Defines sweep as linear or log
            {
                this.KeyValuePairs.AddItem(name, sweepParams.Start);
                this.KeyValuePairs.AddItem(name, sweepParams.Stop);
            }
        }

        /// <summary>
        /// Only definitions whose ClassDefinition is a BlockRule can bind. The rule's Type text is
        /// parsed as a Guid, which throws on null or badly formed text. A failed Bind leaves any
        /// earlier binding in place; a successful one replaces it.
        /// </summary>
        public bool Bind(VariableDefinition varD)
        {
            BlockRule blockRule = varD.ClassDefinition as BlockRule;
            if (blockRule != null)
            {
                if (this.Type.Equals(new Guid(blockRule.Type)))
                {
                    this.m_BoundBlockRule = blockRule;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The name is looked up in the bound rule's parameters, then the stored values are
        /// searched under ParamID and, failing that, under XMLAddress. A single value is converted
        /// to the parameter's DataType. The result is null when nothing is bound, the name is
        /// unknown, neither key is present, or a key has several values.
        /// </summary>
        public object LookupVariable(string name)
        {
            ParameterRule paramRule = null;
            if (this.m_BoundBlockRule != null)
            {
                this.m_BoundBlockRule.Parameters.TryGetValue(name, out paramRule);
                if (paramRule != null)
                {
                    List<string> values;
                    if (this.KeyValuePairs.TryGetValue(paramRule.ParamID, out values))
                    {
                        if (values.Count == 1)
                        {
                            return DotNetCSHelpers.GetStringAsType(paramRule.DataType, values[0]);
                        }
                        else
                        {
                            MessageSink.Sink.DebugFail(this, new Exception("Cannot get value for parameter with multiple potential values."));
                        }
                    }
                    if (this.KeyValuePairs.TryGetValue(paramRule.XMLAddress, out values))
                    {
                        if (values.Count == 1)
                        {
                            return DotNetCSHelpers.GetStringAsType(paramRule.DataType, values[0]);
                        }
                        else
                        {
                            MessageSink.Sink.DebugFail(this, new Exception("Cannot get value for parameter with multiple potential values."));
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Called once from Create after parsing, so subclasses can derive extra state from the
        /// key/value pairs.
        /// </summary>
        protected virtual void PostCreate()
        {
        }
    }
}
