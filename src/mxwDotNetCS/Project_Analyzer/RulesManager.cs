/*
 * On the first read of Mgr, builds one shared RulesManager, which parses the rules resource once.
 * Later reads return that instance, with its default rules and the symbol table taken from the
 * same reader.
 */
using System.Collections.Generic;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
	public class RulesManager
	{
		// singleton static
		private static RulesManager s_Mgr;
		public static RulesManager Mgr
		{
			get
			{
				if(s_Mgr == null)
				{
					s_Mgr = new RulesManager();
				}

				return s_Mgr;
			}
		}

		// member 
		private List<AnalyzerRule> m_DefaultRules;
		public List<AnalyzerRule> DefaultRules
		{
			get{ return m_DefaultRules; }
		}

		// member
		private SymbolTable<object> m_SymbolTable;
		public SymbolTable<object> SymbolTable
		{
			get{ return m_SymbolTable;}
		}


		private RulesManager()
		{
			RulesReader Rr = new RulesReader(Properties.Resources.ID_RULES);

			m_DefaultRules = Rr.Parse();

			// Read only after Parse has run on the same reader.
			m_SymbolTable = Rr.SymbolTable;
		}
	}
}
