/*
 * Reads an XML rule set into AnalyzerRule objects whose Operation is a tree of operands. A stack
 * mirrors element nesting: elements with children push an object, possibly null, and each end
 * element pops one, so the top is the enclosing element's object. Leaf elements read their text
 * with ReadInnerXml, which already moves past their end tag, so they push nothing and tell Parse
 * not to read again. Blocks and parameters are registered by alias in one symbol table shared by
 * all rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class RulesReader
	{

		System.Xml.XmlReader m_Reader;
		Stack<object> m_CurrentObject = new Stack<object>();
		List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
		SymbolTable<object> m_SymbolTable = new SymbolTable<object>();
		List<BlockRule> m_BlockRules = new List<BlockRule>();
		AnalyzerRule m_Rule = null;

		/// <summary>
		/// Reset to true after every node, and cleared only by GetContentValue.
		/// </summary>
		bool m_Advance = false;

		public SymbolTable<object> SymbolTable
		{
			get
			{
				return m_SymbolTable;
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
			System.IO.StringReader sr = new System.IO.StringReader(data);
			System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();

			// Fragment conformance lets the input hold several top-level elements.
			settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;

			m_Reader = System.Xml.XmlReader.Create(sr, settings);
		}


		public List<AnalyzerRule> Parse()
		{
			m_Advance = true;
			bool b = m_Reader.Read();
			while (b)
			{
				switch (m_Reader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						processElement();

						break;
					case System.Xml.XmlNodeType.EndElement:
						processEndElement();
						break;
					default:
						break;
				}
				if (m_Advance)
				{
					b = m_Reader.Read();
				}
				m_Advance = true;
			}
			return m_Rules;
		}
		private void processElement()
		{
			object o = null;
			switch (m_Reader.Name)
			{
				case "RULESET":
					// Pushed so the RULESET end element has something to pop, and so operands
					// directly inside it find no parent rule.
					m_CurrentObject.Push(o); // Null object 
					break;
				case "RULE":
					// m_Rule stays the current rule until the next RULE, and SEVERITY, DESCRIPTION
					// and NAME write to it.
					m_Rule = CreateRule();
					m_CurrentObject.Push(m_Rule);
					m_Rules.Add(m_Rule);
					break;
				case "BLOCK":
					m_CurrentObject.Push(CreateBlock());
					break;
				case "PARAM":
					m_CurrentObject.Push(CreateParameter());
					break;
				case "OPERATOR":
					// processOperator runs before the push, so its operand is attached to the
					// element that encloses it.
					m_CurrentObject.Push(processOperator());
					break;
				case "VALUE":
					processValue();
					break;
				case "VAR":
					ProcessVar();
					break;
				case "SEVERITY":
					m_Rule.SetSeverity(GetContentValue());
					break;
				case "DESCRIPTION":
					m_Rule.Description = GetContentValue();
					break;
				case "NAME":
					m_Rule.Name = GetContentValue();
					break;
				case "DEFINE":
					// processDefinition returns null, and pushing it keeps the stack balanced for
					// the DEFINE end element.
					m_CurrentObject.Push(processDefinition());
					break;
				default:
					MessageSink.Sink.DebugFail(this, new Exception("Invalid xml tag: " + m_Reader.Name));
					break;

			}
		}

		private object processDefinition()
		{
			// The definition must sit directly inside a RULE, and its class must name an alias
			// already registered in the reader's symbol table.
			AnalyzerRule r = m_CurrentObject.Peek() as AnalyzerRule;
			string cls = m_Reader.GetAttribute("class");
			string name = m_Reader.GetAttribute("name");

			object def;
			SymbolTable.TryGetValue(cls, out def);
			if (cls == null || name == null || def == null || r == null)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Rule Definition requires class and name field, and that class can be resolved to an object. Also it must be embedded in a RULE"));
			}

			else
			{
				// Stored in the rule's own symbol table, not the shared one.
				r.SymbolTable.TryAdd(name, new VariableDefinition(name, cls, def));
			}
			return null;
		}

		private void ProcessVar()
		{
			Variable v = new Variable(GetContentValue());
			postProcessOperand(v);
		}

		private object processValue()
		{
			StaticOperand so;
			string type = m_Reader.GetAttribute("type");
			string val = GetContentValue();
			switch (type)
			{
				case "number":
					// double.Parse uses the invariant culture, so rule files take a decimal point
					// on every machine.
					so = new StaticOperand(double.Parse(val, CultureInfo.InvariantCulture));
					break;
				// bool.Parse accepts "true" or "false" in any case and throws on anything else,
				// which ends Parse.
				case "boolean":
					so = new StaticOperand(bool.Parse(val));
					break;
				// Any other or missing type keeps the text as a string.
				default:
					so = new StaticOperand(val);
					break;
			}
			postProcessOperand(so);
			return so;
		}

		private string GetContentValue()
		{
			string ret = m_Reader.ReadInnerXml();
			// Grabbing the entire inner xml moves us past the endelement, if we don't set this bool
			// Our use of readNext in a loop would stop us by one element.
			m_Advance = false;
			return ret;
		}

		private object processOperator()
		{
			Operand or = null;
			string type = m_Reader.GetAttribute("type");
			switch (type)
			{
				case "AND":
					or = new And();
					break;
				case "EQUAL":
					or = new Equal();
					break;
				case "NOT_EQUAL":
					or = new NotEqual();
					break;
				case "OR":
					or = new Or();
					break;
				case "FLOW":
					or = new DataFlow();
					break;
				case "DIVIDE":
					or = new Divide();
					break;
				case "UNKNOWN":
					or = new Unknown();
					break;
				case "EXISTS":
					or = new Exists();
					break;
				case "GREATER":
					or = new Greater();
					break;
				case "IS_CONTROLLER":
					or = new IsLoopController();
					break;
				case "CONTROLLER":
					or = new LoopController();
					break;
				case "NOT":
					or = new Not();
					break;
				case "BETWEEN":
					or = new Between();
					break;
				case "DEPENDENCY":
					or = new ExecutionDependency(m_Reader.GetAttribute("info"));
					break;
				default:
					MessageSink.Sink.DebugFail(this, new Exception("Unknown operator: " + type));
					// A rule with an operator it cannot build is not handed on to be evaluated.
					m_Rules.Remove(m_Rule);
					break;
			}
			// For an unknown type, or is null, so nothing is attached and null is pushed to
			// balance the end element.
			postProcessOperand(or);
			return or;
		}


		private void postProcessOperand(Operand o)
		{
			if (o != null)
			{
				AnalyzerRule parentRule = m_CurrentObject.Peek() as AnalyzerRule;
				Operator parentOperator = m_CurrentObject.Peek() as Operator;
				// Under a rule, the operand replaces the rule's Operation. Under an operator it is
				// appended, so operands keep document order, which Divide and Greater use for left
				// and right. Anywhere else, such as under a BLOCK, it is dropped.
				if (parentRule != null)
				{
					m_Rule.Operation = o;
				}
				else if (parentOperator != null)
				{
					parentOperator.Operands.Add(o);
				}
			}
		}
		private void processEndElement()
		{
			m_CurrentObject.Pop();
		}
		private AnalyzerRule CreateRule()
		{
			// Every RULE needs a compare attribute of true or false; without one, bool.Parse
			// throws.
			return new AnalyzerRule
			{
				CompareLogic = bool.Parse(m_Reader.GetAttribute("compare")),
				ID = m_Reader.GetAttribute("id")
			};

		}

		private BlockRule CreateBlock()
		{
			string alias = m_Reader.GetAttribute("alias");
			object o = null;
			// A BLOCK whose alias is already registered as a BlockRule reuses that object and
			// keeps its first type, so several rules can share one block.
			SymbolTable.TryGetValue(alias, out o);
			BlockRule returnVal = o as BlockRule;
			if (returnVal == null)
			{
				returnVal = new BlockRule();
				returnVal.Alias = alias;
				returnVal.Type = m_Reader.GetAttribute("type");
				SymbolTable.TryAdd(returnVal.Alias, returnVal);
			}
			return returnVal;
		}

		private ParameterRule CreateParameter()
		{
			ParameterRule p = new ParameterRule();
			p.Alias = m_Reader.GetAttribute("alias");
			p.ParamID = m_Reader.GetAttribute("paramID");
			p.XMLAddress = m_Reader.GetAttribute("xmlstring");
			p.DataType = typeof(string);
			switch (m_Reader.GetAttribute("type"))
			{
				case "number":
					p.DataType = typeof(double);
					break;
				case "boolean":
					p.DataType = typeof(bool);
					break;
				default:
					p.DataType = typeof(string);
					break;
			}
			// A PARAM must sit directly inside a BLOCK; its alias keys it both in that block's
			// Parameters and in the shared symbol table.
			BlockRule br = m_CurrentObject.Peek() as BlockRule;
			p.Block = br;
			br.Parameters.Add(p.Alias, p);
			SymbolTable.TryAdd(p.Alias, p);
			return p;
		}



	}
}
