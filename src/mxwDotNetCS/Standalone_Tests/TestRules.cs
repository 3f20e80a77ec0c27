/*
 * A standalone form for trying the analyzer rules by hand. Clicking the button builds a
 * RulesEngine holding the default rules. It then loads two block descriptions from fixed XML file
 * paths and links them so the first block's output feeds the second. Finally it gives the debug
 * view the rules and blocks and evaluates the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;
using mxwDotNetCS.Project_Analyzer;

namespace mxwDotNetCS.Standalone_Tests
{
	/// <summary>
	/// A standalone dlg to be used to test the Analyzer rules during the
	/// development stage 
	/// </summary>
	/// 
	public class TestRules : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button1;

		private AnalyzerDebugView m_View;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(360, -1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// TestRules
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 378);
			this.Controls.Add(this.button1);
			this.Name = "TestRules";
			this.Text = "TestRules";
			this.ResumeLayout(false);

		}
		public TestRules()
		{
			// 
			// Windows Form Designer support
			//
			InitializeComponent();

			// Created after InitializeComponent and docked to fill, so the view covers the client
			// area beside the designer button.
			m_View = new AnalyzerDebugView();
			m_View.Dock = DockStyle.Fill;
			Controls.Add(m_View);
		}

		private void m_TestSweep_Click(object sender, EventArgs e)
		{
		}

		private void button1_Click(object sender, EventArgs e)
		{
			RulesEngine engine = new RulesEngine();
			// The engine gets its own list, but the rule objects in it are the same ones
			// RulesManager holds.
			engine.Rules.AddRange(RulesManager.Mgr.DefaultRules);

			// OuterXml of the root navigator hands BlockData.Create the whole file as one string.
			System.Xml.XPath.XPathDocument xdoc = new System.Xml.XPath.XPathDocument(@"C:\Projects\CodeExamples\ProjectAnalyzer\Create Signal and IVI ARB\CreateSignal.xml");
			BlockData bd1 = BlockData.Create("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}", 
				xdoc.CreateNavigator().OuterXml, "IVI-Arb", 1);
			engine.DataList.Add(bd1);

			xdoc = new System.Xml.XPath.XPathDocument(@"C:\Projects\CodeExamples\ProjectAnalyzer\Create Signal and IVI ARB\IVI_ARB.xml");
			BlockData bd2 = BlockData.Create("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE3}", 
				xdoc.CreateNavigator().OuterXml, "Create Signal", 2);
			engine.DataList.Add(bd2);

			// Setup the dataflow
			BlockOutput bo = new BlockOutput();
			// This is the link DataFlow looks for: bd1 has an output listing bd2 as a consumer, so
			// DataFlow with operands bd1 then bd2 yields true.
			bo.Consumers.Add(bd2);
			bd1.Outputs.Add(bo);

			// The view is given the rules and blocks before Eval runs.
			m_View.Rules = RulesManager.Mgr.DefaultRules;
			m_View.BlockData = engine.DataList;

			engine.Eval();
		}
	}
}
