/*
 * Xunit tests of the Shared Vars table and of the shared variable manager behind it. Var creates
 * and writes a variable on the UI thread and returns its path, which is the key later passed to
 * GetSharedVar. Tests that expand the table split the work across several Ui.Run calls and call
 * Ui.Pump in between. Each Run holds the UI thread until its delegate returns, so work the
 * expansion queues is only handled during the pumps. The forms each test opens are disposed in a
 * finally block or a using block.
 */
using System;
using System.Linq;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Plugins.Tests
{
    public class SharedVarTests
    {
        private static string Var(string process, string name, object value)
        {
            // The doubled escapes produce a path such as \\localhost\Boiler\Temperature.
            string path = "\\\\localhost\\" + process + "\\" + name;
            Ui.Run(delegate
            {
                DotNetCSHelpers.CreateVariable(process, name, true, false);
                DotNetCSHelpers.WriteToSharedVar(path, value);
            });
            return path;
        }

        private static TreeGridNode Child(TreeGridNode node, string name)
        {
            // Matches on the first column's text. It returns null when no child matches, which the
            // Kiln test relies on, and throws if two children match.
            return node.Nodes.Cast<TreeGridNode>().SingleOrDefault(n => (string)n.Cells[0].Value == name);
        }

        /// <summary>
        /// Opens Channel View and switches it to Shared Vars, as its menu does.
        /// </summary>
        private static SharedVarChannelView OpenTable(out TestForm form)
        {
            // The caller receives the form through the out parameter and must dispose it.
            form = new TestForm();
            form.Show();
            // Priv.Click passes a null sender and EventArgs.Empty, as the menu handler would
            // receive.
            Priv.Click(form, "m_SharedVarViewItem_Click");
            return Priv.Get<ChannelView>(form, "m_ChannelView").SharedVarTable;
        }

        /// <summary>
        /// A variable created and written through the helpers shows under localhost and its process
        /// as the Shared Vars table is expanded; ticking Acquire reads its type from its value.
        /// </summary>
        [Fact]
        public void CreatedVariableShowsInTableAndAcquires()
        {
            string path = Var("Boiler", "Temperature", 21.5);
            // These locals are declared outside the delegates so that the later Ui.Run calls can
            // reach the same form and table.
            TestForm form = null;
            SharedVarChannelView table = null;
            Ui.Run(delegate
            {
                table = OpenTable(out form);
                Assert.Equal(new[] { "localhost", "Network Neighborhood" }, table.Nodes.Cast<TreeGridNode>().Select(n => (string)n.Cells[0].Value));
                table.Nodes[0].Expand();
            });
            // This pause lets the localhost expansion load its processes before Boiler is looked
            // up.
            Ui.Pump(300);
            Ui.Run(delegate { Child(table.Nodes[0], "Boiler").Expand(); });
            Ui.Pump(300);
            Ui.Run(delegate
            {
                try
                {
                    // Boiler and Temperature are found by name, not by position, so other
                    // variables on the server do not move them.
                    TreeGridNode variable = Child(Child(table.Nodes[0], "Boiler"), "Temperature");
                    Assert.Equal(path, variable.Cells[1].Value);
                    table.CurrentCell = variable.Cells[2];
                    // The grid is put into edit mode on the Acquire cell before the value is set,
                    // as a click would.
                    table.BeginEdit(true);
                    variable.Cells[2].Value = true;
                    SharedVarInfo info = table.Manager.GetSharedVar(path);
                    Assert.True(info.Acquire);
                    // The data type is taken from the written value 21.5, a double.
                    Assert.Equal(Helpers.g_LVDoubleType, info.DataType);
                    // The rate column shows the rate stored on the variable's info.
                    Assert.Equal(info.UpdateRate, variable.Cells[3].Value);
                }
                finally
                {
                    // The form is disposed even if an assert above fails, so the next test does
                    // not see a table left open.
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// A table opened after an earlier one was closed loads localhost's processes as it is
        /// expanded: the closed table no longer hears of the shared manager.
        /// </summary>
        [Fact]
        public void TableOpenedAfterAClosedOneLoadsLocalhost()
        {
            Var("Kiln", "Heat", 1.0);
            SharedVarChannelView table = null;
            TestForm form = Ui.Run(delegate
            {
                TestForm closed, opened;
                // The first table is closed before the second opens. Kiln must still appear, which
                // shows the closed one no longer hears of the manager.
                OpenTable(out closed);
                closed.Close();
                table = OpenTable(out opened);
                table.Nodes[0].Expand();
                // The opened form is returned so that the later Ui.Run can dispose it.
                return opened;
            });
            Ui.Pump(300);
            Ui.Run(delegate
            {
                try
                {
                    Assert.NotNull(Child(table.Nodes[0], "Kiln"));
                }
                finally
                {
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// A rate typed into the blank cell of a folder whose variables disagree reaches both
        /// variables, and the table stays enabled.
        /// </summary>
        [Fact]
        public void RateTypedOnBlankFolderReachesItsVariables()
        {
            string a = Var("Line4", "Pressure", 1.0);
            string b = Var("Line4", "Valve", 2.0);
            TestForm form = null;
            SharedVarChannelView table = null;
            Ui.Run(delegate
            {
                // Values set through this manager are read back later through table.Manager, so
                // both refer to the same state.
                SharedVarManager manager = SharedVarManager.GetManager(null);
                // Acquire set on the folder reaches both variables, as the next test shows.
                manager.GetSharedVar("\\\\localhost\\Line4").SetAcquire(true);
                manager.GetSharedVar(a).SetUpdateRate(0.5);
                // Rates of 0.5 and 0.25 disagree, so the folder's rate cell starts blank.
                manager.GetSharedVar(b).SetUpdateRate(0.25);
                table = OpenTable(out form);
                ((SharedVarInfo)table.Nodes[0].Tag).GetChildren();
                // The root's children were fetched just above, so this expand is followed straight
                // away by the lookup, with no pump.
                table.Nodes[0].Expand();
                try
                {
                    TreeGridNode folder = Child(table.Nodes[0], "Line4");
                    Assert.Null(folder.Cells[3].Value);
                    table.CurrentCell = folder.Cells[3];
                    table.BeginEdit(true);
                    // The typed text "0.3" is parsed when EndEdit commits it and is applied to
                    // every variable in the folder.
                    table.EditingControl.Text = "0.3";
                    table.EndEdit();
                    Assert.True(table.Enabled);
                    Assert.Equal(0.3, table.Manager.GetSharedVar(a).UpdateRate);
                    Assert.Equal(0.3, table.Manager.GetSharedVar(b).UpdateRate);
                    Assert.Equal(0.3, folder.Cells[3].Value);
                }
                finally
                {
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// Acquire on a folder passes to its variables; a rate set on the folder reaches its
        /// acquiring variables, and a folder whose variables disagree stays without a rate. A folder
        /// of mixed variables keeps its Acquire.
        /// </summary>
        [Fact]
        public void FolderAcquireAndRatesFollowTheirVariables()
        {
            string a = Var("Mill", "Speed", 3.0);
            string b = Var("Mill", "Torque", 4.0);
            Ui.Run(delegate
            {
                SharedVarManager manager = SharedVarManager.GetManager(null);
                SharedVarInfo folder = manager.GetSharedVar("\\\\localhost\\Mill");
                folder.SetAcquire(true);
                SharedVarInfo speed = manager.GetSharedVar(a), torque = manager.GetSharedVar(b);
                Assert.True(speed.Acquire && torque.Acquire && folder.Acquire);

                folder.SetUpdateRate(0.5);
                Assert.Equal(0.5, speed.UpdateRate);
                Assert.Equal(0.5, torque.UpdateRate);
                // After both variables take 0.5 from the folder, they agree and the folder's rate
                // is valid.
                Assert.False(folder.UpdateRateInvalid);

                speed.SetUpdateRate(0.2);
                // Any differing variable makes the folder's rate invalid, whether it is higher
                // (0.7) or lower (0.2). Setting it back to 0.5 restores agreement.
                Assert.True(folder.UpdateRateInvalid);
                speed.SetUpdateRate(0.7);
                Assert.True(folder.UpdateRateInvalid);
                speed.SetUpdateRate(0.5);
                Assert.False(folder.UpdateRateInvalid);

                torque.SetAcquire(false);
                // The folder keeps Acquire while at least one of its variables still acquires, and
                // loses it only when none does.
                Assert.True(folder.Acquire);
                speed.SetAcquire(false);
                Assert.False(folder.Acquire);
                torque.SetUpdateRate(2.0);
                // Torque no longer acquires, so the 2.0 is not taken and its rate stays at 0.5.
                Assert.Equal(0.5, torque.UpdateRate);
            });
        }

        /// <summary>
        /// Stored settings and an imported table set Acquire and the rate on variables that were
        /// not acquiring.
        /// </summary>
        [Fact]
        public void StoredAndImportedSettingsTakeAcquireAndRate()
        {
            string stored = Var("Press", "Force", 1.0);
            string imported = Var("Press", "Stroke", 2.0);
            Ui.Run(delegate
            {
                // The stored Acquire and rate are applied to a variable that was not acquiring,
                // and the updated info is returned.
                SharedVarInfo info = SharedVarManager.GetManager(null).SetSharedVarValues(stored, true, 0.25);
                Assert.True(info.Acquire);
                Assert.Equal(0.25, info.UpdateRate);

                using (TestForm form = new TestForm())
                {
                    SharedVarChannelView table = Priv.Get<ChannelView>(form, "m_ChannelView").SharedVarTable;
                    // The array is 1-based, like the values of an Excel range. Row 1 is a title,
                    // row 2 holds the headers, and row 3 holds one variable's values.
                    object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { 3, 3 }, new[] { 1, 1 });
                    values[1, 1] = "Channel View Export";
                    values[2, 1] = "Path"; values[2, 2] = "Acquire"; values[2, 3] = "Update Rate (s)";
                    values[3, 1] = imported; values[3, 2] = true; values[3, 3] = 0.75;
                    // The argument array holds the 2-D array as the single parameter of
                    // ImportExcelValues.
                    Priv.Call(table, "ImportExcelValues", new object[] { values });
                    SharedVarInfo stroke = table.Manager.GetSharedVar(imported);
                    Assert.True(stroke.Acquire);
                    Assert.Equal(0.75, stroke.UpdateRate);
                }
            });
        }
    }
}
