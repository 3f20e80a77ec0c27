using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Flattens an XML fragment into the dictionary, keying each value by the slash path of its
    /// enclosing elements. For
    /// &lt;A&gt;&lt;Name&gt;x&lt;/Name&gt;&lt;Val&gt;5&lt;/Val&gt;&lt;/A&gt; the key is
    /// "//A[Name='x']/Val" and the value is "5". The root "/" plus the added '/' gives the double
    /// slash.
    /// </summary>
    class LVDataReader
    {
        XmlReader m_Reader;

        // member variable for Dictionary
        private DictionaryList<string, string> m_Dictionary;
        private DictionaryList<string, string> Dictionary
        {
            get { return m_Dictionary; }
            set { m_Dictionary = value; }
        }

        // We will keep a stack covering the dynamic user events.
        // Doing this allows for now recursive dictionary entries as they are
        // encountered. In this way we can create an entry for each instance of the cluster
        // depending on how many times it was loaded into the project
        Stack<string> m_CurrentObject = new Stack<string>();

        // ctor takes a dictionary for to store into and an xml buffer to parse
        public LVDataReader(DictionaryList<string, string> dictionary, string xml)
        {
            Dictionary = dictionary;

            // open the buffer on xml
            m_Reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true });

            // start with a root 
            m_CurrentObject.Push("/");
        }

        // process all the data
        public void Parse()
        {
            // advance by default
            m_Advance = true;

            // The reader is created in fragment mode, so several top-level elements are accepted.
            bool bRead = m_Reader.Read();

            while (bRead)
            {
                switch (m_Reader.NodeType)
                {
                    case XmlNodeType.Element:
                        processElement();
                        break;
                    case XmlNodeType.EndElement:
                        processEndElement();
                        break;
                }

                // ReadInnerXml has already moved the reader past the element it read. Calling Read
                // again would skip the node that follows.
                if (m_Advance)
                {
                    bRead = m_Reader.Read();
                }

                m_Advance = true;
            }
        }

        // member variable recording the recent name read for dynamic event data
        string m_RecentName = null;

        // flag to tell us if we are to skip the Read operation
        bool m_Advance;

        // Each element that we encounter we maintain our stack in it's hierarchy
        private void processElement()
        {
            string strCurrentObject = m_CurrentObject.Peek();
            string strElement = m_Reader.Name;

            switch (strElement)
            {
                // For Dynamic Event Data Nodes need special handling
                // the name of the next item in the list
                case "Name":
                    m_Advance = false;
                    // This key part applies to every later Val in the current context until the
                    // next Name replaces it. A Val that comes before any Name adds nothing to its
                    // key.
                    m_RecentName = "[Name" + '=' + '\'' +  m_Reader.ReadInnerXml() + '\'' + ']'; 
                    break;
                case "Val":
                    strCurrentObject += m_RecentName;
                    strCurrentObject += "/Val";
                    Dictionary.AddItem(strCurrentObject, m_Reader.ReadInnerXml());
                    m_Advance = false;  // no need to read more
                    break;
                default:
                    strCurrentObject += '/';
                    strCurrentObject += strElement;

                    // Only default elements are pushed. Name and Val have their end tag consumed
                    // by ReadInnerXml, so no pop comes for them, and the stack stays balanced.
                    if (!m_Reader.IsEmptyElement)
                    {
                        m_CurrentObject.Push(strCurrentObject);
                    }
                    break;
            }
        }

        private void processEndElement()
        {
            m_CurrentObject.Pop();
        }
    }
}
