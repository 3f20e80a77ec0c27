using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	#region Grammar

	#region Operand

	/// <summary>
	/// Operand that returns the value it was built with. VALUE elements build it with a double, a
	/// bool or a string.
	/// </summary>
	public class StaticOperand : Operand
	{
		object m_This;
		public StaticOperand(object o)
		{
			m_This = o;
		}
		public override object Eval()
		{
			return m_This;
		}
	}
	#endregion

	#region Operator


	#region Execution Dependency
	public class ExecutionDependencyData
	{
		BlockData m_SourceBlock = null;
		BlockData m_OtherBlock = null;
		ExecutionDependencyType m_DependencyType;

		/// <summary>
		/// Shared instance with type None, returned by the None property.
		/// </summary>
		static ExecutionDependencyData s_NoDep = new ExecutionDependencyData(ExecutionDependencyType.None);

		public static ExecutionDependencyData None
		{
			get
			{
				return s_NoDep;
			}
		}

		public ExecutionDependencyData(ExecutionDependencyType type)
		{
			DependencyType = type;
		}
		public ExecutionDependencyData()
		{
		}

		/// <summary>
		/// Resolves the two handles against blocks by their Unknown value: src becomes SourceBlock
		/// and other becomes OtherBlock. Returns false when any string is not a whole number or
		/// when either handle has no block.
		/// </summary>
		public static bool TryCreate
		(
				string src,
				string other,
				string type,
				List<BlockData> blocks,
				out ExecutionDependencyData ret
		)
		{
			ret = null;
			long s;
			long o;
			long d;
			if (!long.TryParse(src, out o) || !long.TryParse(other, out s) || !long.TryParse(type, out d))
			{
                return false;
			}

			ret = new ExecutionDependencyData();
			// The type number is a bit position, so d = 3 gives 2^3 = 8. ExecutionDependency.Eval
			// compares these values as flags with &.
			ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, d);

            // A block whose Unknown matches src is not also checked against other, because of the
            // else.
            foreach (BlockData b in blocks)
            {
                if (b.Unknown == o)
                {
                    ret.SourceBlock = b;
                }
                else if (b.Unknown == s)
                {
                    ret.OtherBlock = b;
                }
            }

            if (ret.SourceBlock == null || ret.OtherBlock == null)
            {
                MessageSink.Sink.DebugFail(null, new Exception("Unable to resolve execution dependency"));
                ret = null;
                return false;
            }
            return true;
		}
		/// <summary>
		/// Pairs the block whose Unknown equals src with the last application-kind block listed
		/// before it in blocks, which becomes OtherBlock. Fails if no block matches or no
		/// application block comes before it.
		/// </summary>
		public static bool TryCreate
		(
				string src,
				string type,
				List<BlockData> blocks,
				out ExecutionDependencyData ret
		)
		{
			ret = null;
			long s;
			long d;
			if (!long.TryParse(src, out s) || !long.TryParse(type, out d))
			{
				return false;
			}
			BlockData f = null;
			BlockData l = null;

			foreach (BlockData b in blocks)
			{
				// The break comes before the kind check, so the matched block is never taken as
				// its own application.
				if (b.Unknown == s)
				{
					l = b;
					break;
				}
				if (b.Block.BlockKind == mxwBlock.mxwBlockKind.mxwBlockKindApplication)
				{
					f = b;
				}
			}
			if (f != null && l != null)
			{
				ret = new ExecutionDependencyData();
				ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, d);
				ret.SourceBlock = l;
				ret.OtherBlock = f;
				return true;
			}
			return false;
		}

		public ExecutionDependencyType DependencyType
		{
			get
			{
				return m_DependencyType;
			}
			set
			{
				m_DependencyType = value;
			}
		}
		public BlockData OtherBlock
		{
			get
			{
				return m_OtherBlock;
			}
			set
			{
				m_OtherBlock = value;
			}
		}
		public BlockData SourceBlock
		{
			get
			{
				return m_SourceBlock;
			}
			set
			{
				m_SourceBlock = value;
			}
		}
	}
	public class Greater : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Greater operator. Only accepts 2"));
			}
			// Both operands must evaluate to boxed doubles; unboxing any other type throws
			// InvalidCastException.
			double o1 = (double)(Operands[0].Eval());
			double o2 = (double)(Operands[1].Eval());

			return o1 > o2;
		}
	}

	public class GlobalData
	{
		List<ExecutionDependencyData> m_ExecutionDependencies = new List<ExecutionDependencyData>();

		public List<ExecutionDependencyData> ExecutionDependencies
		{
			get
			{
				return m_ExecutionDependencies;
			}
		}

		RulesEngine m_Engine;
		RulesEngine Engine
		{
			get
			{
				return m_Engine;
			}
		}

		public GlobalData(RulesEngine engine)
		{
			m_Engine = engine;
			engine.GlobalData = this;
		}

		/// <summary>
		/// Reads parallel arrays of source handles, destination handles and signal types from
		/// variant XML, pairing entries by index. If any of the three paths is missing, the list is
		/// left unchanged.
		/// </summary>
		public void SetBlockDependencies(string xml)
		{
			DictionaryList<string, string> vars = new DictionaryList<string, string>();
			LVDataReader lv = new LVDataReader(vars, xml);

			lv.Parse();
			List<string> src;
			List<string> other;
			List<string> type;
			bool b = vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out src);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='destinationBlockHandle']/Val", out other);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/EW[Name='signalType']/Val", out type);
			if (!b)
			{
				return;
			}
            if (src.Count != other.Count || src.Count != type.Count)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
            }

			// Entries that fail to resolve are skipped and the rest are appended, so calling this
			// twice adds the same dependencies again.
			for (int i = 0; i < src.Count; i++)
			{
				ExecutionDependencyData e;
				if (ExecutionDependencyData.TryCreate(src[i], other[i], type[i], Engine.DataList, out e))
				{
					ExecutionDependencies.Add(e);
				}
			}
		}

		/// <summary>
		/// Order-insensitive: returns every dependency linking the two blocks in either direction.
		/// The result may be empty.
		/// </summary>
		public List<ExecutionDependencyData> FindDependencies
		(
				BlockData bOne,
				BlockData bTwo
		)
		{
			List<ExecutionDependencyData> ret = new List<ExecutionDependencyData>();

			foreach (ExecutionDependencyData d in ExecutionDependencies)
			{
				if ((d.SourceBlock == bOne && d.OtherBlock == bTwo) ||
						(d.SourceBlock == bTwo && d.OtherBlock == bOne))
				{
					ret.Add(d);
				}
			}
			return ret;
		}

		/// <summary>
		/// Step type 2 pairs the block with its source handle, and step type 1 pairs it with the
		/// preceding application block. Both record type "5", which is flag 2^5 = 32. Other step
		/// types are ignored.
		/// </summary>
		public void SetBlockExecutionDependencies(string xml)
		{
			DictionaryList<string, string> vars = new DictionaryList<string, string>();
			LVDataReader lv = new LVDataReader(vars, xml);

			lv.Parse();
			List<string> application;
			List<string> source;
			List<string> type;
			bool b = vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out source);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/U32[Name='blockHandle']/Val", out application);
			b &= vars.TryGetValue("//LvVariant/Array/Cluster/EW[Name='stepType']/Val", out type);
			if (!b)
			{
				return;
			}
            if (application.Count != source.Count || application.Count != type.Count)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
            }

			for (int i = 0; i < application.Count; i++)
			{
				// A step type that is not a whole number makes long.Parse throw, and the catch
				// skips only that entry.
				try
				{

					long o = long.Parse(type[i]);
					ExecutionDependencyData e = null;

					if (o == 2) // Execution source
					{
						ExecutionDependencyData.TryCreate(application[i], source[i], "5", Engine.DataList, out e);
					}
					else if (o == 1)
					{
						ExecutionDependencyData.TryCreate(application[i], "5", Engine.DataList, out e);
					}
					if (e != null)
					{
						ExecutionDependencies.Add(e);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
	#endregion

	#region Block rule classes

	/// <summary>
	/// Pattern for one block in a rule, shared by alias. Parameters maps each parameter alias to
	/// its ParameterRule.
	/// </summary>
	public class BlockRule
	{
		string m_Alias = null;
		public string Alias
		{
			get
			{
				return m_Alias;
			}
			set
			{
				m_Alias = value;
			}
		}
		string m_Type = null;
		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		Dictionary<string, ParameterRule> m_Parameters = new Dictionary<string, ParameterRule>();
		public Dictionary<string, ParameterRule> Parameters
		{
			get
			{
				return m_Parameters;
			}
		}

		public static BlockRule s_EmptyRule = new BlockRule();
	}
	#endregion

	public class SweepParamData
	{
		string m_Type;
		string m_Start;
		string m_Stop;
		string m_DataID;

		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}
		public string Start
		{
			get
			{
				return m_Start;
			}
			set
			{
				m_Start = value;
			}
		}
		public string Stop
		{
			get
			{
				return m_Stop;
			}
			set
			{
				m_Stop = value;
			}
		}
		public string DataID
		{
			get
			{
				return m_DataID;
			}
			set
			{
				m_DataID = value;
			}
		}

		public SweepParamData(string type, string start, string stop, string dataID)
		{
			Type = type;
			Start = start;
			Stop = stop;
			DataID = dataID;
		}
	}






	#region Can Replace

	/// <summary>
	/// True when the first block is the loop controller of the second block, or of any controller
	/// above it in the chain. A block is not its own controller here, because the first check
	/// compares against two.LoopController.
	/// </summary>
	public class IsLoopController : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for IsLoopController operator."));
			}

			BlockData bone = Operands[0].Eval() as BlockData;
			BlockData btwo = Operands[1].Eval() as BlockData;
			mxwBlock one = null;
			mxwBlock two = null;

			if (bone != null && btwo != null)
			{
				one = bone.Block;
				two = btwo.Block;

				// The walk ends at the first block in the chain that has no LoopController.
				while (one != null && two != null)
				{
					if (one == two.LoopController)
						return true;
					two = two.LoopController;
				}
			}
			return false;
		}
	}

	public class VariableDefinition
	{
		string m_Name;
		string m_ClassName;
		object m_Class;

		public VariableDefinition(string name, string className, object classDefinition)
		{
			Name = name;
			ClassName = className;
			ClassDefinition = classDefinition;
		}

		public string ClassName
		{
			get
			{
				return m_ClassName;
			}
			set
			{
				m_ClassName = value;
			}
		}
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public object ClassDefinition
		{
			get
			{
				return m_Class;
			}
			set
			{
				m_Class = value;
			}
		}
	}

	public class NotEqual : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				throw new InvalidOperationException("Not Equal Operator only supports two operands");
			}
			// object.Equals compares the boxed values, so the double 1 and the string "1" are not
			// equal.
			return !(object.Equals(Operands[0].Eval(), Operands[1].Eval()));
		}
	}
	public class ExecutionDependency : Operator
	{
		private ExecutionDependencyType m_Type;

		/// <summary>
		/// An info attribute other than these three names, or a missing one, leaves the type None.
		/// </summary>
		public ExecutionDependency(string subType)
		{
			Type = ExecutionDependencyType.None;
			switch (subType)
			{
				case "TimeOrTrig":
					Type = ExecutionDependencyType.TimeOrTrig;
					break;
				case "StartAfter":
					Type = ExecutionDependencyType.Execution;
					break;
				case "Any":
					Type = ExecutionDependencyType.Any;
					break;
			}
		}
		public override object Eval()
		{
			BlockData one = Operands[0].Eval() as BlockData;
			BlockData two = Operands[1].Eval() as BlockData;

			List<ExecutionDependencyData> data = Engine.GlobalData.FindDependencies(one, two);
			foreach (ExecutionDependencyData d in data)
			{
				// Matches if any dependency between the two blocks, in either direction, shares a
				// flag bit with Type.
				if ((d.DependencyType & Type) != 0)
				{
					return true;
				}
			}
			return false;
		}

		public ExecutionDependencyType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}
	}
	/// <summary>
	/// Directional: true only when an output of the first block lists the second block as a
	/// consumer. A null operand gives false.
	/// </summary>
	class DataFlow : Operator
	{
		public override object Eval()
		{
			BlockData one = Operands[0].Eval() as BlockData;
			BlockData two = Operands[1].Eval() as BlockData;

			if (one == null || two == null)
			{
				return false;
			}
			foreach (mxwData d in one.Block.Outputs)
			{
				if (d.Consumers.Contains(two.Block))
				{
					return true;
				}
			}
			return false;
		}
	}

	public class Unknown : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 1)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Unknown. Only takes 1 (type block)."));
			}

			BlockData bone = Operands[0].Eval() as BlockData;
			// Returned as a double so that Greater and Divide can unbox it.
			if (bone != null)
				return (double)(bone.Unknown);
			return 0;
		}
	}

	/// <summary>
	/// Builds rules from rule XML using a stack of open objects. Container elements push on their
	/// start tag and pop on their end tag.
	/// </summary>
	public class RulesReader
	{

		System.Xml.XmlReader m_Reader;
		Stack<object> m_CurrentObject = new Stack<object>();
		List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
		SymbolTable<object> m_SymbolTable = new SymbolTable<object>();
		List<BlockRule> m_BlockRules = new List<BlockRule>();
		AnalyzerRule m_Rule = null;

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

			// Fragment conformance allows several top-level RULE or RULESET elements without a
			// single root.
			settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;

			m_Reader = System.Xml.XmlReader.Create(sr, settings);
		}


		/// <summary>
		/// After an element read with ReadInnerXml, the reader already sits on the next node, so
		/// m_Advance skips one Read.
		/// </summary>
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
			// VALUE, VAR, SEVERITY, DESCRIPTION and NAME consume their end tag through
			// ReadInnerXml and push nothing, which keeps pushes and pops balanced. Container
			// elements need explicit end tags: a self-closing one reports no EndElement, so
			// whatever it pushed stays on the stack.
			switch (m_Reader.Name)
			{
				case "RULESET":
					m_CurrentObject.Push(o); // Null object 
					break;
				case "RULE":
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
					m_CurrentObject.Push(processOperator());
					break;
				case "VALUE":
					processValue();
					break;
				case "VAR":
					ProcessVar();
					break;
				case "SEVERITY":
					// These three cases use m_Rule, which is set by an enclosing RULE.
					m_Rule.SetSeverity(GetContentValue());
					break;
				case "DESCRIPTION":
					m_Rule.Description = GetContentValue();
					break;
				case "NAME":
					m_Rule.Name = GetContentValue();
					break;
				case "DEFINE":
					m_CurrentObject.Push(processDefinition());
					break;
				default:
					MessageSink.Sink.DebugFail(this, new Exception("Invalid xml tag: " + m_Reader.Name));
					break;

			}
		}

		/// <summary>
		/// DEFINE must sit directly inside RULE, and its class attribute must name a block or
		/// parameter alias already in the symbol table. It adds a named variable to that rule's
		/// symbol table. It returns null, which is pushed so that the end tag has something to pop.
		/// </summary>
		private object processDefinition()
		{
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
					// double.Parse uses the current culture, so the decimal separator expected in
					// rule files depends on the machine locale.
					so = new StaticOperand(double.Parse(val));
					break;
				case "boolean":
					so = new StaticOperand(bool.Parse(val));
					break;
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
					break;
			}
			postProcessOperand(or);
			return or;
		}


		/// <summary>
		/// A new operand becomes the rule's root Operation when it is directly inside RULE, or the
		/// next operand of the enclosing operator. Anywhere else it is dropped. A second root
		/// operand in one RULE replaces the first.
		/// </summary>
		private void postProcessOperand(Operand o)
		{
			if (o != null)
			{
				AnalyzerRule parentRule = m_CurrentObject.Peek() as AnalyzerRule;
				Operator parentOperator = m_CurrentObject.Peek() as Operator;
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
			// The compare attribute is required: bool.Parse throws when it is missing or is not a
			// boolean string.
			return new AnalyzerRule
			{
				CompareLogic = bool.Parse(m_Reader.GetAttribute("compare")),
				ID = m_Reader.GetAttribute("id")
			};

		}

		/// <summary>
		/// Blocks are shared by alias, so a later BLOCK with the same alias returns the first
		/// instance and its type attribute is ignored.
		/// </summary>
		private BlockRule CreateBlock()
		{
			string alias = m_Reader.GetAttribute("alias");
			object o = null;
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

		/// <summary>
		/// PARAM must be directly inside BLOCK. Dictionary.Add throws for a second parameter with
		/// the same alias in one block.
		/// </summary>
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
			BlockRule br = m_CurrentObject.Peek() as BlockRule;
			p.Block = br;
			br.Parameters.Add(p.Alias, p);
			SymbolTable.TryAdd(p.Alias, p);
			return p;
		}



	}

	public class And : Operator
	{
		/// <summary>
		/// Stops at the first false. Every operand evaluated must yield a bool, and an empty
		/// operand list gives true.
		/// </summary>
		public override object Eval()
		{
			foreach (Operand o in Operands)
			{
				if (!(bool)(o.Eval()))
				{
					return false;
				}
			}
			return true;
		}
	}
	#endregion

	public class RuleBinding
	{
		List<BlockData> m_MatchingBlocks = new List<BlockData>();
		public List<BlockData> MatchingBlocks
		{
			get
			{
				return m_MatchingBlocks;
			}
		}
		AnalyzerRule m_Rule;
		public AnalyzerRule Rule
		{
			get
			{
				return m_Rule;
			}
			set
			{
				m_Rule = value;
			}
		}
	}
	#endregion

	#region Added Operands

	/// <summary>
	/// Both operands must yield boxed doubles. Division follows floating-point rules: 1/0 gives
	/// positive infinity and 0/0 gives NaN, with no exception.
	/// </summary>
	public class Divide : Operator
	{
		public override object Eval()
		{
			if (Operands.Count != 2)
			{
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for divide operator."));
			}
			double left = (double)(Operands[0].Eval());
			double right = (double)(Operands[1].Eval());
			return left / right;
		}
	}
	#endregion
	#endregion
}
