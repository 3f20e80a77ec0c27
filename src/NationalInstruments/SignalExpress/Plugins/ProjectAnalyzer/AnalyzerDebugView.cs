/*
 * A debug window for the analyzer that shows block data and accepts rule text, driven entirely
 * from a right-click menu on its one text box. Show Blocks fills the box with the XML of every
 * block in BlockData. Add Rule parses the box's text as rules and appends them to the rules
 * manager's default list. Write Debug Info writes two files per block to the temp folder. Closing
 * by the user only hides the form, so the same instance and its lists survive to be shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public partial class AnalyzerDebugView : Form
    {
        private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
        private List<BlockData> m_BlockData = new List<BlockData>();

        public List<AnalyzerRule> Rules
        {
            get { return m_Rules; }
            set { m_Rules = value; }
        }

        public List<BlockData> BlockData
        {
            get { return m_BlockData; }
            set { m_BlockData = value; }
        }

        public AnalyzerDebugView()
        {
            InitializeComponent();
            // The designer builds the menu but never attaches it to the text box, so
            // right-clicking shows nothing without this line.
            m_TextBox.ContextMenuStrip = m_ContextMenu;
            // Drops the text box's own edit menu, which some platforms show instead of the strip.
            m_TextBox.ContextMenu = null;
        }

        private void showBlocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_TextBox.Text = "";

            // Block XML is appended back to back with no separator, so block boundaries show only
            // where one XML text ends and the next begins.
            foreach (BlockData data in BlockData)
            {
               m_TextBox.Text += data.XML;
            }
        }

        private void showRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole text box is parsed, so any block XML still shown from Show Blocks is
                // parsed along with the rule text.
                RulesReader m_RulesReader = new RulesReader(m_TextBox.Text);
                List<AnalyzerRule> newRules = m_RulesReader.Parse();
                // This runs only after Parse returns, so text that fails to parse adds no rules.
                RulesManager.Mgr.DefaultRules.AddRange(newRules);
            }
            catch (Exception)
            {
            }
        }

        private void writeDebugInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (BlockData data in BlockData)
            {
                // File names join the block name and its type Guid text, in the temp folder.
                File.WriteAllText(Path.Combine(Path.GetTempPath(), data.Name + data.Type + "-data.xml"), data.XML);
                
                string keyPath = Path.Combine(Path.GetTempPath(), data.Name + data.Type + "-keys.xml");
                // Keys are copied into an array so each entry can be rewritten in place into its
                // output line.
                string[] keys = new string[data.KeyValuePairs.Keys.Count];
                data.KeyValuePairs.Keys.CopyTo(keys, 0);
                // Each line becomes the key followed by its values, each after a tab; a key "rate"
                // with values "10" and "20" is written as "rate\t10\t20".
                for (int i = 0; i < data.KeyValuePairs.Keys.Count; i++)
                {
                    string key = keys[i];
                    foreach (string value in data.KeyValuePairs[key])
                    {
                        keys[i] += "\t" + value;
                    }
                }
                File.WriteAllLines(keyPath, keys);
            }
        }

        /// <summary>
        /// Only a user close is turned into a hide; other close reasons, such as application
        /// shutdown, still close the form.
        /// </summary>
        private void AnalyzerDebugView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
    }
}
