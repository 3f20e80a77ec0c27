/*
 * Builds analyzer rules from an XML fragment by walking it node by node with a forward-only
 * XmlReader. Some start tags push an object onto a stack, and their end tags pop it. Content tags
 * such as VALUE, VAR and NAME read their whole content at once and push nothing. Operators and
 * values attach to whatever is on top of the stack, so the nesting in the XML becomes the operand
 * tree of the current rule. Block and parameter aliases go into a symbol table shared by every
 * rule in the fragment, and DEFINE tags resolve their class names against it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using mxwDotNetCS.Helpers;


namespace mxwDotNetCS.Project_Analyzer
{
    /// <summary>
    /// Records a variable declared by a DEFINE tag inside a rule: its name, the class alias it was
    /// declared with, and the object that alias resolved to in the reader's symbol table.
    /// </summary>
    public class VariableDefinition
    {
        private string m_Name;
        private string m_ClassName;
        private object m_Class;

        public VariableDefinition(string name, string className, object classDefinition)
        {
            this.Name = name;
            this.ClassName = className;
            this.ClassDefinition = classDefinition;
        }

        public string ClassName
        {
            get
            {
                return this.m_ClassName;
            }
            set
            {
                this.m_ClassName = value;
            }
        }

        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }

        public object ClassDefinition
        {
            get
            {
                return this.m_Class;
            }
            set
            {
                this.m_Class = value;
            }
        }
    }



    public class RulesReader
    {
        private XmlReader m_Reader = null;
        /// <summary>
        /// This is the rule most recently opened by a RULE tag. SEVERITY, DESCRIPTION and NAME
        /// write into it, so those tags must come after a RULE start tag.
        /// </summary>
        private AnalyzerRule m_Rule = null;
        /// <summary>
        /// Holds one entry per open element that pushed something, including nulls for RULESET,
        /// DEFINE and unrecognised operators, so each end tag has an entry to pop.
        /// </summary>
        private Stack<object> m_CurrentObject = new Stack<object>();
        private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
        /// <summary>
        /// Maps aliases from every BLOCK and PARAM in the fragment to their BlockRule or
        /// ParameterRule, across rule boundaries.
        /// </summary>
        private SymbolTable<object> m_SymbolTable = new SymbolTable<object>();
        private List<BlockRule> m_BlockRules = new List<BlockRule>();
        /// <summary>
        /// Cleared by GetContentValue when ReadInnerXml has already moved the reader past the
        /// current element, which tells Parse not to read again.
        /// </summary>
        private bool m_Advance = false;

        public SymbolTable<object> SymbolTable
        {
            get
            {
                return this.m_SymbolTable;
            }
        }

        public List<BlockRule> BlockRules
        {
            get
            {
                return m_BlockRules;
            }
        }

        public RulesReader(string data)
        {

            StringReader Strm = new StringReader(data);
            XmlReaderSettings set = new XmlReaderSettings();
            // Fragment conformance lets the text hold several top-level elements. Ignoring
            // whitespace and comments leaves Parse with mostly element and end-element nodes.
            set.ConformanceLevel = ConformanceLevel.Fragment;
            set.IgnoreWhitespace = true;
            set.IgnoreComments = true;

            m_Reader = XmlReader.Create(Strm, set);


        }


        public List<AnalyzerRule> Parse()
        {
            this.m_Advance = true;
            bool read = m_Reader.Read();
            while (read)
            {
                switch (m_Reader.NodeType)
                {
                    case (XmlNodeType.Element):
                        processElement();
                        break;

                    case (XmlNodeType.EndElement):
                        processEndElement();
                        break;
                }

                // Node types other than elements and end elements are skipped. The reader advances
                // after each node unless a content read already moved it, because reading again
                // would skip the next sibling.
                if (m_Advance)
                {
                    read = m_Reader.Read();
                }
                this.m_Advance = true;
             }
            return m_Rules;
        }


        private void processElement()
        {
            object o = null;

            switch (m_Reader.Name)
            {
                case ("RULESET"):
                    this.m_CurrentObject.Push(o);
                    break;

                case ("RULE"):
                    m_Rule = CreateRule();
                    m_CurrentObject.Push(m_Rule);
                    m_Rules.Add(m_Rule);
                    break;

                case ("BLOCK"):
                    m_CurrentObject.Push(CreateBlock());
                    break;

                case ("PARAM"):
                    m_CurrentObject.Push(CreateParameter());
                    break;

                case ("OPERATOR"):
                    m_CurrentObject.Push(processOperator());
                    break;

                case ("VALUE"):
                    processValue();
                    break;

                case("VAR"):
                    ProcessVar();
                    break;

                case ("SEVERITY"):
                     m_Rule.SetSeverity(GetContentValue());
                    break;

                case ("DESCRIPTION"):
                    m_Rule.Description = GetContentValue();
                    break;

                case ("NAME"):
                    m_Rule.Name = GetContentValue();
                    break;

                case ("DEFINE"):
                    m_CurrentObject.Push(processDefinition());
                    break;
                    
                default:
                    MessageSink.Sink.SendDebugFail(this, new Exception("Invalid xml tag: " + m_Reader.Name));
                    break;
            }
        }

        /// <summary>
        /// A DEFINE must sit directly inside a RULE, since only the top of the stack is checked.
        /// The class attribute is looked up among the block and parameter aliases, and the variable
        /// is added to that rule's own symbol table. It returns null so the caller pushes a
        /// placeholder for the end tag to pop.
        /// </summary>
        private object processDefinition()
        {
            AnalyzerRule r = m_CurrentObject.Peek() as AnalyzerRule;
            string def = m_Reader.GetAttribute("class");
            string name = m_Reader.GetAttribute("name");
            object o;

            SymbolTable.TryGetValue(def, out o);

            if( def == null || name == null || o == null || r == null)
            {
                MessageSink.Sink.SendDebugFail(this, new Exception("Rule Definition requires class and name field, and that class can be resolved to an object. Also it must be embedded in a RULE"));
            }
            else
            {
                r.SymbolTable.TryAdd(name, new VariableDefinition(name, def, o));
            }

            return null;
        }

        /// <summary>
        /// A VAR holds only a variable name as its content. The Variable is attached to the
        /// enclosing rule or operator but never pushed, because GetContentValue consumes the end
        /// tag.
        /// </summary>
        private void ProcessVar()
        {
            postProcessOperand(new Variable(GetContentValue()));
        }

        private object processValue()
        {
            StaticOperand Value;
            string type = m_Reader.GetAttribute("type");

            string content = GetContentValue();

            // The type attribute picks the kind of value. For example, type "number" with content
            // 2.5 gives the double 2.5, while a missing or other type keeps the content as a
            // string.
            switch (type)
            {
                case("number"):
                    // double.Parse uses the invariant culture and throws on text that is not a
                    // number; bool.Parse accepts only "true" or "false", ignoring case.
                    Value = new StaticOperand(double.Parse(content, CultureInfo.InvariantCulture));
                    break;

                case ("boolean"):
                    Value = new StaticOperand(bool.Parse(content));
                    break;

                default:
                    Value = new StaticOperand(content);
                    break;

            }

        
            postProcessOperand(Value);
            return Value;
        }

        private string GetContentValue()
        {
            // Returns the content as markup, so child tags and escaped entities such as &amp; stay
            // as written.
            string str = m_Reader.ReadInnerXml();
            // ReadInnerXml leaves the reader on the node after this element's end tag, so Parse
            // must not call Read again. No EndElement is seen for this tag either.
            this.m_Advance = false;
            return str;
        }

        /// <summary>
        /// Maps the type attribute to an operator instance. An unrecognised type reports a debug
        /// failure and returns null. postProcessOperand ignores that null, but it is still pushed
        /// so the matching end tag pops it.
        /// </summary>
        private object processOperator()
        {
            Operand o = null;
            string attrType = m_Reader.GetAttribute("type");

            switch (attrType)
            {
                case "AND":
                    o = new And();
                    break;

                case "EQUAL":
                    o = new Equal();
                    break;

                case "NOT_EQUAL":
                    o = new NotEqual();
                    break;

                case "OR":
                    o = new Or();
                    break;

                case "FLOW":
                    o = new DataFlow();
                    break;

                case "DIVIDE":
                    o = new Divide();
                    break;

                case "UNKNOWN":
                    o = new Unknown();
                    break;

                case "EXISTS":
                    o = new Exists();
                    break;

                case "GREATER":
                    o = new Greater();
                    break;

                case "IS_CONTROLLER":
                    o = new IsLoopController();
                    break;

                case "CONTROLLER":
                    o = new LoopController();
                    break;

                case "NOT":
                    o = new Not();
                    break;

                case "BETWEEN":
                    o = new Between();
                    break;

                case "DEPENDENCY":
                    // DEPENDENCY is the only operator here that takes an extra attribute, which is
                    // passed unchanged to its constructor.
                    o = new ExecutionDependency(m_Reader.GetAttribute("info"));
                    break;

                default:
                    MessageSink.Sink.SendDebugFail(this, new Exception("Unknown operator: " + attrType));
                    break;
            }

            // Attached before the caller pushes it, so the top of the stack is still the parent.
            postProcessOperand(o);

            return o;
        }

        /// <summary>
        /// An operand directly under a RULE becomes the current rule's Operation and replaces any
        /// earlier one. Under an operator it is appended to Operands, so operand order follows
        /// document order. Under anything else, such as a BLOCK, it is dropped.
        /// </summary>
        private void postProcessOperand(Operand o)
        {
            if (o != null)
            {
                AnalyzerRule top_rule = m_CurrentObject.Peek() as AnalyzerRule;
                Operator top_operator = m_CurrentObject.Peek() as Operator;

                if (top_rule != null)
                {
                    m_Rule.Operation = o;
                }
                else if (top_operator != null)
                {
                    top_operator.Operands.Add(o);
                }
            }
        }

        /// <summary>
        /// Every end tag pops exactly one entry, matching the push made for its start tag.
        /// </summary>
        private void processEndElement()
        {
            m_CurrentObject.Pop();
        }


        private AnalyzerRule CreateRule()
        {
            // bool.Parse throws when the compare attribute is missing or is anything other than
            // true or false, ignoring case.
            return new AnalyzerRule() { CompareLogic = bool.Parse(m_Reader.GetAttribute("compare")), ID = m_Reader.GetAttribute("id") };
        }

        /// <summary>
        /// An alias already bound to a BlockRule returns that same object, so rules naming the same
        /// alias share one block and the type attribute of later tags is not read. Otherwise a new
        /// block is created and registered under its alias.
        /// </summary>
        private BlockRule CreateBlock()
        {
            string alias = m_Reader.GetAttribute("alias");
            object o =null;

            this.SymbolTable.TryGetValue(alias, out o);

            BlockRule b = o as BlockRule;

            if (b == null)
            {
                b = new BlockRule();
                b.Alias = alias;
                b.Type = m_Reader.GetAttribute("type");
                this.SymbolTable.TryAdd(b.Alias, b);
            }

            return b;
        }

        private ParameterRule CreateParameter()
        {
            ParameterRule p = new ParameterRule();
            
            p.Alias = m_Reader.GetAttribute("alias");
            p.ParamID = m_Reader.GetAttribute("paramID");
            p.XMLAddress = m_Reader.GetAttribute("xmlstring");
            p.DataType = typeof(string);

            // Uses the same mapping as processValue: number gives double, boolean gives bool, and
            // anything else gives string.
            switch (m_Reader.GetAttribute("type"))
                {
                    case ("number"):
                        p.DataType = typeof(double);
                        break;

                    case ("boolean"):
                        p.DataType = typeof(bool);
                        break;

                    default:
                        p.DataType = typeof(string);
                        break;
                }

            // A PARAM must be nested directly in a BLOCK. The parameter is registered both in that
            // block, keyed by alias, and in the shared symbol table.
            BlockRule b = m_CurrentObject.Peek() as BlockRule;
            p.Block = b;

            b.Parameters.Add(p.Alias, p);
            SymbolTable.TryAdd(p.Alias, p);
            return p;

        }
    }
}
