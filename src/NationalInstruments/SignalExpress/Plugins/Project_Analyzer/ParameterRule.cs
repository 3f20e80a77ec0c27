/*
 * Describes one parameter of a block rule: its alias, identifier, XML address, expected data type
 * and owning BlockRule. Bind does nothing here; a subclass can override it to apply the rule to
 * BlockData.
 */
using System;
using System.Xml.Serialization;
namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	public class ParameterRule
	{
		private string m_Alias = "";
		private string m_ParamID = "";
		private string m_XMLAddress = "";
		private Type m_DataType;
		private BlockRule m_Block;
		/// <summary>
		/// Each string setter turns null into an empty string, so Alias, ParamID and XMLAddress
		/// never return null.
		/// </summary>
		public string XMLAddress
		{
			get
			{
				return this.m_XMLAddress;
			}
			set
			{
				if (value == null)
				{
					this.m_XMLAddress = "";
					return;
				}
				this.m_XMLAddress = value;
			}
		}
		public string ParamID
		{
			get
			{
				return this.m_ParamID;
			}
			set
			{
				if (value == null)
				{
					this.m_ParamID = "";
					return;
				}
				this.m_ParamID = value;
			}
		}
		public BlockRule Block
		{
			get
			{
				return this.m_Block;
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
				return this.m_DataType;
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
				return this.m_Alias;
			}
			set
			{
				if (value == null)
				{
					this.m_Alias = "";
					return;
				}
				this.m_Alias = value;
			}
		}
		/// <summary>
		/// Empty base hook; overrides receive the block data to bind against.
		/// </summary>
		public virtual void Bind(BlockData data)
		{
		}
	}
}
