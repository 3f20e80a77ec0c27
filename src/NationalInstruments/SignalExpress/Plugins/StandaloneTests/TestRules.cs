using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using NationalInstruments.SignalExpress;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    public partial class TestRules : Form
    {
        AnalyzerDebugView m_View;

        public TestRules()
        {
            InitializeComponent();

            // Added in code after InitializeComponent, so the designer file does not manage it. The
            // view is a form, so it is made a child window to go inside this one.
            m_View = new AnalyzerDebugView();
            m_View.TopLevel = false;
            m_View.Dock = DockStyle.Fill;
            this.Controls.Add(m_View);
            m_View.Show();
        }

        private void m_TestSweep_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Links an IVI-Arb block's output to a Create Signal block, attaches sample XML to each,
        /// then runs the default rules. Both sample files must exist beside the program.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            RulesEngine engine = new RulesEngine();
            engine.Rules.AddRange(RulesManager.Mgr.DefaultRules);

            mxwTask task = TaskManager.Manager.GetTask(5);
            mxwBlock ivi1 = task.GetBlock(1, "IVI-Arb", new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"), new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09C}"), 0);// FIRST IVI-ARB in the new ivi folder
            mxwBlock csf2 = task.GetBlock(2, "Create Signal", new Guid("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE3}"), new Guid("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE9}"), 0); // CSF folder

            // The link is made before any data is loaded or evaluated, so csf2 is already a
            // consumer of ivi1's output, one of ivi1's outputs, when Eval runs.
            mxwData output = ivi1.GetData(-5, "Output", Helpers.g_LVDoubleType, new Guid("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE2}"), 0);
            output.Consumers.Add(csf2);
            ivi1.Outputs.Add(output);
            string path = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "IVI_ARB.xml");

            XPathDocument doc = LoadDocument(path);
            BlockData data = BlockData.Create(ivi1, doc.CreateNavigator().OuterXml);
            engine.DataList.Add(data);

            path = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "CreateSignal.xml");
            doc =  LoadDocument(path);
            data =  BlockData.Create(csf2, doc.CreateNavigator().OuterXml);
            engine.DataList.Add(data);

            m_View.Rules = RulesManager.Mgr.DefaultRules;
            m_View.BlockData = engine.DataList;

            engine.Eval();
        }

        /// <summary>
        /// DTDs are ignored and no resolver is set, so no external DTD or entity is fetched. A
        /// missing file throws here.
        /// </summary>
        private static XPathDocument LoadDocument(string path)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                // Returning inside the using is fine: XPathDocument reads the whole input in its
                // constructor.
                return new XPathDocument(reader);
            }
        }
    }
}
