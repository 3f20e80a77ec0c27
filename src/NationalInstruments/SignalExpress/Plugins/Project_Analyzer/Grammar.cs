/*
 * Holds pieces of the project analyzer's rule grammar: operands and operators that produce values
 * through Eval, and plain data holders for block rules, sweep parameters, variable definitions and
 * rule bindings. An operator calls Eval on each of its Operands, so an expression tree is
 * evaluated recursively down to leaves such as StaticOperand. NotEqual, DataFlow and And yield
 * bool, Unknown yields double, and the remaining classes only store values.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	#region Grammar

	#region Operand

	public class StaticOperand : Operand
	{
		object m_This;
		/// <summary>
		/// A leaf operand whose Eval returns the object given here, unchanged, on every call.
		/// </summary>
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

	#endregion

	#region Block rule classes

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
		/// <summary>
		/// There is no setter, so entries are added to this one dictionary, keyed by string, for
		/// the life of the rule.
		/// </summary>
		public Dictionary<string, ParameterRule> Parameters
		{
			get
			{
				return m_Parameters;
			}
		}

		/// <summary>
		/// One shared instance with null Alias and Type and an empty Parameters dictionary;
		/// anything added to that dictionary is seen by every user of this field.
		/// </summary>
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

		/// <summary>
		/// Values are stored exactly as given, as strings, with no parsing or checking.
		/// </summary>
		public SweepParamData(string type, string start, string stop, string dataID)
		{
			Type = type;
			Start = start;
			Stop = stop;
			DataID = dataID;
		}
	}






	#region Can Replace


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
			// object.Equals compares through the boxed values' own Equals, so a boxed int 1 and a
			// boxed double 1.0 count as different and this returns true, while two nulls are equal
			// and give false.
			return !(object.Equals(Operands[0].Eval(), Operands[1].Eval()));
		}
	}
	class DataFlow : Operator
	{
		public override object Eval()
		{
			// Expects at least two operands and ignores any beyond the second; anything that is
			// not BlockData becomes null, and the result is then false.
			BlockData one = Operands[0].Eval() as BlockData;
			BlockData two = Operands[1].Eval() as BlockData;

			if (one == null || two == null)
			{
				return false;
			}
			// Direction matters: the result is true only when some output of the first block lists
			// the second block as a consumer, so swapping the operands can change the answer.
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
				// DebugFail reports the problem but does not stop evaluation, which goes on to
				// read Operands[0].
				MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Unknown. Only takes 1 (type block)."));
			}

			BlockData bone = Operands[0].Eval() as BlockData;
			// Returns the block's Unknown value as a double, and 0.0 when the operand is not a
			// BlockData.
			if (bone != null)
				return (double)(bone.Unknown);
			return 0.0;
		}
	}


	public class And : Operator
	{
		public override object Eval()
		{
			foreach (Operand o in Operands)
			{
				// Stops at the first false; an empty operand list gives true, and an operand that
				// yields a non-bool, such as a double from Unknown, throws InvalidCastException on
				// the cast.
				if (!(bool)(o.Eval()))
				{
					return false;
				}
			}
			return true;
		}
	}
	#endregion

	/// <summary>
	/// Pairs one rule with the list of blocks it matched; the list itself cannot be replaced, only
	/// filled.
	/// </summary>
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

	#endregion
	#endregion
}
