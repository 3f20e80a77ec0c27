/*
 * A debug window with one multiline text box whose context menu acts on its contents. "Show
 * Blocks" fills the box with the XML of every BlockData entry. "Add Rule" parses whatever text is
 * in the box with RulesReader and appends the result to RulesManager.Mgr.DefaultRules. A user
 * close only hides the form, so its text and lists survive until it is shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using mxwDotNetCS.MessageLog;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;

namespace mxwDotNetCS.Project_Analyzer
{
	public partial class AnalyzerDebugView : Form
	{
        private System.ComponentModel.IContainer components;
        private TextBox m_TextBox;
        private ContextMenuStrip m_ContextMenu;
        private ToolStripMenuItem showBlocksToolStripMenuItem;
        private ToolStripMenuItem showRulesToolStripMenuItem;
        private ToolStripMenuItem writeDebugInfoToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
        private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
        public List<AnalyzerRule> Rules
        {
            get { return this.m_Rules; }
            set { this.m_Rules = value; }
        }

        public AnalyzerDebugView()
        {
            InitializeComponent();
            // Without this assignment the menu built in InitializeComponent never appears on
            // right-click.
            m_TextBox.ContextMenuStrip = m_ContextMenu;

        }

        private List<BlockData> m_BlockData = new List<BlockData>();

        public List<BlockData> BlockData
        {
            get { return this.m_BlockData; }
            set { this.m_BlockData = value; }
        }

        private void showBlocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_TextBox.Text = "";
            foreach (BlockData data in this.BlockData)
            {
                // Entries are joined with no separator.
                m_TextBox.Text += data.XML;
            }
        }

        private void showRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any failure is swallowed without a message; AddRange runs only after Parse returns,
            // so a parse error adds no rules.
            try
            {
                List<AnalyzerRule> rules;
                RulesReader reader = new RulesReader(m_TextBox.Text);
                rules = reader.Parse();
                RulesManager.Mgr.DefaultRules.AddRange(rules);
            }
            catch (Exception)
            {
            }
        }

        private void AnalyzerDebugView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes for any other reason, such as application exit, are not cancelled.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
    }
}
