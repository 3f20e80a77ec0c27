/*
 * A debug window that shows analyzer data in a multiline text box with a right-click menu. "Show
 * Blocks" replaces the text with the concatenated XML of every entry in BlockData. "Add Rule"
 * parses the current text with RulesReader and appends the parsed rules to
 * RulesManager.Mgr.DefaultRules. A user close only hides the form, so the same instance and its
 * Rules and BlockData lists stay available to show again.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins.Project_Analyzer
{
	public partial class AnalyzerDebugView : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.TextBox m_TextBox;
		List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
		private System.Windows.Forms.ContextMenuStrip m_ContextMenu;
		private System.Windows.Forms.ToolStripMenuItem showBlocksToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showRulesToolStripMenuItem;
		List<BlockData> m_BlockData = new List<BlockData>();
		private System.Windows.Forms.ToolStripMenuItem writeDebugInfoToolStripMenuItem;

		public List<AnalyzerRule> Rules
		{
			get
			{
				return m_Rules;
			}
			set
			{
				m_Rules = value;
			}
		}
		public List<BlockData> BlockData
		{
			get
			{
				return m_BlockData;
			}
			set
			{
				m_BlockData = value;
			}
		}

		public AnalyzerDebugView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Attaching the menu to the text box, which fills the form, means right-clicking
			// anywhere in the text opens it.
			m_TextBox.ContextMenuStrip = m_ContextMenu;
		}

		private void showBlocksToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_TextBox.Text = "";
			foreach (BlockData b in BlockData)
			{
				// The text is rebuilt by appending with no separator, so block XML runs together;
				// an empty list leaves the box blank.
				m_TextBox.Text += b.XML;
			}
		}


		private void showRulesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				List<AnalyzerRule> rules;
				// Whatever is typed in the box is the rule source, so the user can paste or edit
				// rule text and then choose "Add Rule".
				RulesReader reader = new RulesReader(m_TextBox.Text);
				rules = reader.Parse();

				// Any exception from parsing or adding is swallowed, so bad text silently adds
				// nothing and the window stays open.
				RulesManager.Mgr.DefaultRules.AddRange(rules);
			}
			catch (Exception)
			{
			}
		}

		private void AnalyzerDebugView_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				Hide();
				// Cancelling keeps the form and its data alive for reuse; closes for other
				// reasons, such as application exit, go ahead normally.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_TextBox = new System.Windows.Forms.TextBox();
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showBlocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeDebugInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TextBox
            // 
            this.m_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextBox.Location = new System.Drawing.Point(0, 0);
            this.m_TextBox.Multiline = true;
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_TextBox.Size = new System.Drawing.Size(382, 311);
            this.m_TextBox.TabIndex = 0;
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showBlocksToolStripMenuItem,
            this.showRulesToolStripMenuItem,
            this.writeDebugInfoToolStripMenuItem});
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(169, 70);
            // 
            // showBlocksToolStripMenuItem
            // 
            this.showBlocksToolStripMenuItem.Name = "showBlocksToolStripMenuItem";
            this.showBlocksToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.showBlocksToolStripMenuItem.Text = "Show Blocks";
            this.showBlocksToolStripMenuItem.Click += new System.EventHandler(this.showBlocksToolStripMenuItem_Click);
            // 
            // showRulesToolStripMenuItem
            // 
            this.showRulesToolStripMenuItem.Name = "showRulesToolStripMenuItem";
            this.showRulesToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.showRulesToolStripMenuItem.Text = "Add Rule";
            this.showRulesToolStripMenuItem.Click += new System.EventHandler(this.showRulesToolStripMenuItem_Click);
            // 
            // writeDebugInfoToolStripMenuItem
            // 
            this.writeDebugInfoToolStripMenuItem.Name = "writeDebugInfoToolStripMenuItem";
            this.writeDebugInfoToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.writeDebugInfoToolStripMenuItem.Text = "Write Debug Info";
            this.writeDebugInfoToolStripMenuItem.Click += new System.EventHandler(this.writeDebugInfoToolStripMenuItem_Click);
            // 
            // AnalyzerDebugView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(382, 311);
            this.Controls.Add(this.m_TextBox);
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.Name = "AnalyzerDebugView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalyzerDebugView_FormClosing);
            this.m_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
