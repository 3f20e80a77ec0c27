using System;
using System.IO;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using Xunit;

namespace Plugins.Tests
{
    public class ExcelTests
    {
        /// <summary>
        /// What the spreadsheet stand-in was given while the action ran, as it writes it out.
        /// </summary>
        private static string SpreadsheetLog(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Ui.Run(action);
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        /// <summary>
        /// Test Excel puts each title over its value in a new sheet.
        /// </summary>
        [Fact]
        public void TestExcelPutsTitlesOverValues()
        {
            string log = SpreadsheetLog(delegate
            {
                using (TestMain main = new TestMain())
                    Priv.Click(main, "testExcelToolStripMenuItem_Click");
            });
            Assert.Contains("Excel: new sheet", log);
            Assert.Contains("!A1 = One\n", log.Replace("\r", ""));
            Assert.Contains("!B1 = Two\n", log.Replace("\r", ""));
            Assert.Contains("!A2 = one data\n", log.Replace("\r", ""));
            Assert.Contains("!B2 = two data\n", log.Replace("\r", ""));
        }

        /// <summary>
        /// Export To Excel pastes the table's export text into a sheet named after the view.
        /// </summary>
        [Fact]
        public void ChannelViewExportLandsInNamedSheet()
        {
            string text = null;
            string log = SpreadsheetLog(delegate
            {
                using (TestForm form = new TestForm())
                {
                    form.Show();
                    Priv.Click(form, "dMMDemoToolStripMenuItem_Click");
                    ChannelView view = Priv.Get<ChannelView>(form, "m_ChannelView");
                    text = view.HWTable.DataGrid.GetClipboardString(true);
                    view.ExportToExcel();
                }
            }).Replace("\r", "");
            Assert.Contains(text.Replace("\r", ""), log);
            Assert.Contains("renamed Channel View\n", log);
            Assert.Contains("!A1 = Channel View Export\n", log);
            Assert.Contains("!A3 = DMM1\n", log);
            Assert.Contains("!A778 = DMM2/ai127\n", log);
        }

        /// <summary>
        /// Column letters run A..Z, AA..ZZ, then AAA on.
        /// </summary>
        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(52, "AZ")]
        [InlineData(702, "ZZ")]
        [InlineData(703, "AAA")]
        public void ColumnNamesFollowSpreadsheetOrder(int column, string name)
        {
            new ExcelExporter();
            Assert.Equal(name, ExcelExporter.IntToColumn(column));
        }
    }
}
