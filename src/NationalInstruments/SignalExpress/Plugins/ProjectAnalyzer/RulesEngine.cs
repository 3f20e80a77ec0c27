/*
 * Evaluates each rule in Rules against the blocks in DataList and returns one RuleBinding for each
 * rule that holds. For each rule, IsRuleMet gives the whole operand tree a reference to this
 * engine and builds variable bindings over the blocks. It then steps through binding combinations
 * until the rule's test passes. Eval then reads the bindings left in m_VariableBindings to list
 * the matched blocks, so that read must follow IsRuleMet directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
	public class RulesEngine
	{
		#region EngineState
		/// <summary>
		/// Cursor passed by reference to VarBinding.MoveNext; it is reset to -1 before each rule's
		/// walk.
		/// </summary>
		private int m_VariableBindingIndex;

		private GlobalData m_GlobalData;
		public GlobalData GlobalData
		{
			get
			{
				return m_GlobalData;
			}
			set
			{
				m_GlobalData = value;
			}
		}

		private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
		public List<AnalyzerRule> Rules
		{
			get
			{
				return m_Rules;
			}
		}

		private List<BlockData> m_DataList = new List<BlockData>();
		public List<BlockData> DataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Replaced for each rule by IsRuleMet. On success it is left at the combination that
		/// passed the test, which Eval and LookupVariable then read.
		/// </summary>
		private List<VarBinding> m_VariableBindings = new List<VarBinding>();
		#endregion

		public List<RuleBinding> Eval()
		{
			Stopwatch evalTimer = Stopwatch.StartNew();
			List<RuleBinding> results = new List<RuleBinding>();

			foreach (AnalyzerRule rule in this.Rules)
			{
				if (IsRuleMet(rule))
				{
					RuleBinding binding = new RuleBinding();
					binding.Rule = rule;

					// Adds each bound BlockData once, skipping values that are not BlockData and
					// blocks bound to more than one variable.
					foreach(VarBinding vb in m_VariableBindings)
                    {
						BlockData data = vb.CurrentData as BlockData;
						if (data != null)
						{
							if (binding.MatchingBlocks.IndexOf(data) == -1)
							{
								binding.MatchingBlocks.Add(data);
							}
						}
                    }

					results.Add(binding);
				}
			}

			return results;			
		}

		/// <summary>
		/// For "a.b", "a" is matched by name among the top-level bindings. "b" is then asked of
		/// that value through IData.LookupVariable, falling back to that binding's sub-bindings if
		/// the lookup gives null.
		/// </summary>
		public object LookupVariable(string path)
		{
			char[] dots = { '.' };
			string[] parts = path.Split(dots);

			object data = null;
			List<VarBinding> bindings = m_VariableBindings;

			foreach (string part in parts)
			{
				if (data is IData)
				{
					data = ((IData)data).LookupVariable(part);
				}

                if (data == null)
                {
                    foreach (VarBinding vb in bindings)
                    {
                        if (vb.Var.Name.CompareTo(part) == 0)
                        {
                            data = vb.CurrentData;
                            bindings = vb.SubVarBindings;
                            break;
                        }
                    }
                }
            }

			return data;
		}

		private bool IsRuleMet(AnalyzerRule rule)
		{
			InitializeOperands(rule.Operation);
			m_VariableBindings = VarBinding.FindAllBindings(rule, DataList.ConvertAll(new Converter<BlockData, IData>(ConvertBindable)));

			m_VariableBindingIndex = -1;
			// Stops at the first combination whose test passes; a test that throws counts as not
			// passing and the walk goes on.
			while (VarBinding.MoveNext(m_VariableBindings, ref m_VariableBindingIndex))
			{
				try
				{
					if (rule.Test())
					{
						return true;
					}
				}
				catch (Exception) { }
			}

			return false;
		}

		/// <summary>
		/// Identity upcast used as the converter that turns DataList into IData for binding.
		/// </summary>
		public IData ConvertBindable(BlockData data)
		{
			return data;
		}

		/// <summary>
		/// Recursively gives every operand in the tree a reference to this engine before the rule
		/// is tested.
		/// </summary>
		private void InitializeOperands(Operand op)
		{
			op.Engine = this;
			if (op is Operator)
			{
				foreach (Operand suboperand in ((Operator)op).Operands)
				{
					InitializeOperands(suboperand);
				}
			}
		}
	}
}
