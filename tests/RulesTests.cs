using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using Xunit;

namespace Plugins.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The Rules screen's button reads the two sample blocks, which Show Blocks and Write Debug
        /// Info give out; the default rules evaluated over them find the flow and the amplitude,
        /// not the gain.
        /// </summary>
        [Fact]
        public void RulesScreenEvaluatesDefaultRulesOverSampleBlocks()
        {
            List<string> met = WithRules(delegate(TestRules form, AnalyzerDebugView view)
            {
                Assert.Equal(new[] { "IVI-Arb", "Create Signal" }, view.BlockData.Select(b => b.Name));

                Priv.Click(view, "showBlocksToolStripMenuItem_Click");
                TextBox text = Priv.Get<TextBox>(view, "m_TextBox");
                Assert.Contains("Amplitude", text.Text);
                Assert.Contains("Gain", text.Text);

                Priv.Click(view, "writeDebugInfoToolStripMenuItem_Click");
                foreach (BlockData data in view.BlockData)
                {
                    string keys = System.IO.Path.Combine(System.IO.Path.GetTempPath(), data.Name + data.Type + "-keys.xml");
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), data.Name + data.Type + "-data.xml")));
                    Assert.Contains(System.IO.File.ReadAllLines(keys), l => l.Contains("\t"));
                }

                return Evaluate(view.BlockData, RulesManager.Mgr.DefaultRules);
            });
            Assert.Contains("FLOW_ARB_SIGNAL", met);
            Assert.Contains("SIGNAL_AMPLITUDE", met);
            Assert.DoesNotContain("ARB_GAIN", met);
        }

        /// <summary>
        /// Rules typed into the view are added by Add Rule and take part in the next evaluation;
        /// text that does not parse adds nothing.
        /// </summary>
        [Fact]
        public void AddRuleParsesTypedRulesAndIgnoresBrokenText()
        {
            WithRules(delegate(TestRules form, AnalyzerDebugView view)
            {
                TextBox text = Priv.Get<TextBox>(view, "m_TextBox");
                int before = RulesManager.Mgr.DefaultRules.Count;

                text.Text = "<RULESET><RULE";
                Priv.Click(view, "showRulesToolStripMenuItem_Click");
                Assert.Equal(before, RulesManager.Mgr.DefaultRules.Count);

                text.Text = Ruleset("GAIN_AT_LEAST_ONE", "arb.gain", "GREATER", "0.5")
                    .Replace("</RULESET>", Rule("GAIN_ABOVE_TEN", "arb.gain", "GREATER", "10") + "</RULESET>");
                Priv.Click(view, "showRulesToolStripMenuItem_Click");
                List<AnalyzerRule> added = RulesManager.Mgr.DefaultRules.Skip(before).ToList();
                RulesManager.Mgr.DefaultRules.RemoveRange(before, added.Count);

                Assert.Equal(new[] { "GAIN_AT_LEAST_ONE", "GAIN_ABOVE_TEN" }, added.Select(r => r.ID));
                Assert.Equal(new[] { "GAIN_AT_LEAST_ONE" }, Evaluate(view.BlockData, added));
            });
        }

        /// <summary>
        /// A rule with an unknown operator is reported to the message sink and not added, so the
        /// button evaluates the shipped rules again.
        /// </summary>
        [Fact]
        public void RuleWithUnknownOperatorIsReportedAndNotEvaluated()
        {
            List<string> met = WithRules(delegate(TestRules form, AnalyzerDebugView view)
            {
                int before = RulesManager.Mgr.DefaultRules.Count;
                int reported = Ui.DebugFails.Count;
                Priv.Get<TextBox>(view, "m_TextBox").Text = Ruleset("BIGGER_GAIN", "arb.gain", "BIGGER", "1");
                Priv.Click(view, "showRulesToolStripMenuItem_Click");
                Assert.Contains(Ui.DebugFails.Skip(reported), e => e.Message.Contains("BIGGER"));
                Assert.Equal(before, RulesManager.Mgr.DefaultRules.Count);

                Priv.Click(form, "button1_Click");
                return Evaluate(view.BlockData, RulesManager.Mgr.DefaultRules);
            });
            Assert.Contains("FLOW_ARB_SIGNAL", met);
            Assert.Contains("SIGNAL_AMPLITUDE", met);
            Assert.DoesNotContain("ARB_GAIN", met);
        }

        /// <summary>
        /// Each comparison operator of the grammar decides on the block's value: gain 1 against
        /// the values around it.
        /// </summary>
        [Theory]
        [InlineData("GREATER", "0.5", true)]
        [InlineData("GREATER", "1", false)]
        [InlineData("EQUAL", "1", true)]
        [InlineData("NOT_EQUAL", "1", false)]
        public void ComparisonOperatorsDecideOnBlockValues(string op, string value, bool expected)
        {
            WithRules(delegate(TestRules form, AnalyzerDebugView view)
            {
                List<AnalyzerRule> rules = new RulesReader(Ruleset("R", "arb.gain", op, value)).Parse();
                Assert.Equal(expected, Evaluate(view.BlockData, rules).Contains("R"));
            });
        }

        /// <summary>
        /// A rule's numbers are read with a decimal point on a machine whose culture writes a
        /// decimal comma, and UNKNOWN of a value that is no block compares as zero.
        /// </summary>
        [Fact]
        public void RuleValuesReadAlikeOnEveryMachine()
        {
            WithRules(delegate(TestRules form, AnalyzerDebugView view)
            {
                Ui.InCulture("de-DE", delegate
                {
                    Assert.Equal(new[] { "R" }, Evaluate(view.BlockData, new RulesReader(Ruleset("R", "arb.gain", "GREATER", "0.5")).Parse()));
                });

                string unknown = Ruleset("R", "arb.gain", "GREATER", "-1").Replace("<VAR>arb.gain</VAR>", "<OPERATOR type=\"UNKNOWN\"><VAR>arb.gain</VAR></OPERATOR>");
                Assert.Equal(new[] { "R" }, Evaluate(view.BlockData, new RulesReader(unknown).Parse()));
            });
        }

        /// <summary>
        /// Opens the Rules screen and presses its button, which reads the sample blocks.
        /// </summary>
        private static T WithRules<T>(Func<TestRules, AnalyzerDebugView, T> test)
        {
            return Ui.Run(delegate
            {
                using (TestRules form = new TestRules())
                {
                    Priv.Click(form, "button1_Click");
                    return test(form, Priv.Get<AnalyzerDebugView>(form, "m_View"));
                }
            });
        }

        private static void WithRules(Action<TestRules, AnalyzerDebugView> test)
        {
            WithRules<object>(delegate(TestRules form, AnalyzerDebugView view) { test(form, view); return null; });
        }

        private static List<string> Evaluate(List<BlockData> blocks, List<AnalyzerRule> rules)
        {
            RulesEngine engine = new RulesEngine();
            engine.Rules.AddRange(rules);
            engine.DataList.AddRange(blocks);
            return engine.Eval().Select(b => b.Rule.ID).ToList();
        }

        private static string Ruleset(string id, string variable, string op, string value)
        {
            return "<RULESET><BLOCK alias=\"ARB\" type=\"{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}\">"
                + "<PARAM alias=\"gain\" paramID=\"//LvVariant/Cluster/DBL[Name='Gain']/Val\" type=\"number\"></PARAM></BLOCK>"
                + Rule(id, variable, op, value) + "</RULESET>";
        }

        private static string Rule(string id, string variable, string op, string value)
        {
            return "<RULE compare=\"true\" id=\"" + id + "\"><NAME>" + id + "</NAME><SEVERITY>Warning</SEVERITY>"
                + "<DESCRIPTION>test</DESCRIPTION><DEFINE class=\"ARB\" name=\"arb\"></DEFINE>"
                + "<OPERATOR type=\"" + op + "\"><VAR>" + variable + "</VAR><VALUE type=\"number\">" + value + "</VALUE></OPERATOR></RULE>";
        }
    }
}
