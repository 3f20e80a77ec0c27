using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Plugins.Tests
{
    public class ChannelViewTests
    {
        private static void WithDmmDemo(Action<TestForm, ChannelView, mxwDataGrid> test)
        {
            Ui.Run(delegate
            {
                using (TestForm form = new TestForm())
                {
                    form.Show();
                    Priv.Click(form, "dMMDemoToolStripMenuItem_Click");
                    ChannelView view = Priv.Get<ChannelView>(form, "m_ChannelView");
                    test(form, view, view.HWTable.DataGrid);
                }
            });
        }

        private static List<string> Names(mxwDataGrid grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["Name"].Value)).ToList();
        }

        /// <summary>
        /// DMM Demo gives two device rows whose switches and channels come and go as the tree is
        /// expanded and collapsed; the clipboard text holds the whole tree.
        /// </summary>
        [Fact]
        public void DmmDemoFillsTableThatExpandsAndCopies()
        {
            WithDmmDemo(delegate(TestForm form, ChannelView view, mxwDataGrid grid)
            {
                Assert.Equal(new[] { "DMM1", "DMM2" }, Names(grid));
                Assert.Equal("Name", grid.Columns[0].Name);
                Assert.False(grid.Columns["Device"].Visible);

                grid.ExpandAll();
                Assert.Equal(2 + 2 * 3 + 2 * 3 * 128, grid.Rows.Count);
                Assert.Equal("Switch0", Names(grid)[1]);
                Assert.Equal("DMM1/ai0", Names(grid)[2]);
                grid.CollapseAll();
                Assert.Equal(2, grid.Rows.Count);

                string[] lines = grid.GetClipboardString(false).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("Name\t", lines[0]);
                Assert.Equal(1 + 2 + 6 + 768, lines.Length);
                Assert.StartsWith("DMM2/ai127\t", lines.Last());
            });
        }

        /// <summary>
        /// Demo lists the flat channels beside the merge cases: a bag merged into one of the same
        /// name adds no row of its own, a bag that matches nothing is added on its own, and the rows
        /// come in logical order.
        /// </summary>
        [Fact]
        public void DemoMergesBagsOfTheSameName()
        {
            Ui.Run(delegate
            {
                using (TestForm form = new TestForm())
                {
                    form.Show();
                    Priv.Click(form, "m_ChannelsButton_Click");
                    mxwDataGrid grid = Priv.Get<ChannelView>(form, "m_ChannelView").HWTable.DataGrid;
                    List<string> top = Names(grid);
                    Assert.Equal(990 + 7, top.Count);
                    Assert.Single(top, "TestMerge");
                    Assert.Single(top, "TestMerge_NoMerge");

                    TreeGridNode merged = grid.GetNodeForRow(top.IndexOf("TestMerge"));
                    Assert.Empty(merged.Nodes);
                    TreeGridNode dev9 = grid.GetNodeForRow(top.IndexOf("Dev9"));
                    dev9.Expand();
                    Assert.Equal(2, dev9.Nodes.Count);
                    Assert.True(top.IndexOf("Dev2/ai9") < top.IndexOf("Dev2/ai10"));
                    Assert.True(top.IndexOf("Dev2/ai99") < top.IndexOf("Dev2/ai100"));
                }
            });
        }

        /// <summary>
        /// View By groups the channels under a row per value of the chosen column, and choosing it
        /// again ungroups them.
        /// </summary>
        [Fact]
        public void ViewByGroupsLeavesByColumnValue()
        {
            WithDmmDemo(delegate(TestForm form, ChannelView view, mxwDataGrid grid)
            {
                ToolStripMenuItem viewBy = Priv.Get<ToolStripMenuItem>(view.HWTable, "m_ViewByItem");
                ToolStripItem device = viewBy.DropDownItems["Device"];
                device.PerformClick();
                Assert.Equal(new[] { "DMM1", "DMM2" }, Names(grid));
                grid.ExpandAll();
                Assert.Equal(2 + 2 * 3 * 128, grid.Rows.Count);
                Assert.Equal("DMM1/ai0", Names(grid)[1]);
                Assert.Equal("DMM2/ai0", Names(grid)[2 + 3 * 128]);

                viewBy.DropDownItems["Device"].PerformClick();
                Assert.Equal(new[] { "DMM1", "DMM2" }, Names(grid));
                grid.ExpandAll();
                Assert.Equal("Switch0", Names(grid)[1]);
            });
        }

        /// <summary>
        /// A cell edit sets the row's bag, converted to the property's type, and the observer hears
        /// of it; a selected row's bag goes to the property grid.
        /// </summary>
        [Fact]
        public void CellEditReachesBagAndObserver()
        {
            WithDmmDemo(delegate(TestForm form, ChannelView view, mxwDataGrid grid)
            {
                List<string> reported = Priv.ReportedValues(view.HWTable.Observer);

                DataGridViewRow row = grid.Rows[1];
                PropertyBag bag = (PropertyBag)row.Tag;
                row.Cells["Samples to Read"].Value = "250";
                Assert.Equal(250.0, bag["Samples to Read"]);
                Assert.Contains("Samples to Read=250", reported);

                grid.ClearSelection();
                row.Selected = true;
                Assert.Same(bag, view.HWTable.PropertyGrid.SelectedObject);
            });
        }

        /// <summary>
        /// An exported table read back from the spreadsheet sets the changed values on the rows of
        /// the same name, and reports a row it cannot match.
        /// </summary>
        [Fact]
        public void ImportAppliesExportedValuesToMatchingRows()
        {
            WithDmmDemo(delegate(TestForm form, ChannelView view, mxwDataGrid grid)
            {
                List<string[]> lines = grid.GetClipboardString(true).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Split('\t')).ToList();
                int samples = Array.IndexOf(lines[1], "Samples to Read");
                string[] dmm2 = lines.Single(l => l[0] == "DMM2");
                dmm2[samples] = "1234";
                lines.Add((string[])dmm2.Clone());
                lines.Last()[0] = "DMM9";

                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { lines.Count, lines[1].Length }, new[] { 1, 1 });
                for (int r = 0; r < lines.Count; r++)
                    for (int c = 0; c < lines[r].Length && c < lines[1].Length; c++)
                        values[r + 1, c + 1] = lines[r][c].Length == 0 ? null : lines[r][c];
                Priv.Call(grid, "ImportExcelValues", new object[] { values });

                PropertyBag bag = grid.Rows.Cast<DataGridViewRow>().Select(r => (PropertyBag)r.Tag).Single(b => (string)b["Name"] == "DMM2");
                Assert.Equal(1234.0, bag["Samples to Read"]);
                Assert.Equal(4000.0, ((PropertyBag)grid.Rows[0].Tag)["Samples to Read"]);
                ImportProgress progress = Application.OpenForms.OfType<ImportProgress>().Single();
                string results = progress.ImportTable.DataGrid.GetClipboardString(false);
                Assert.Contains("DMM9", results);
                progress.Close();
            });
        }
    }
}
