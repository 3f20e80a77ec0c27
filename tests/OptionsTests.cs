/*
 * Xunit tests that drive the Options, Add My Step and Manage My Steps dialogs on the shared UI
 * thread and check the values those dialogs hand back. Each test builds its dialog or host inside
 * Ui.Run and disposes it before the delegate returns. Private controls and handlers are reached
 * through Priv. Edits go through the same objects a user's action would touch: the tree's
 * selection, a grid property descriptor, a node label, or a menu handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Plugins.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// The Options screen opens on Logging Format; an edit in its grid goes through the bag to
        /// the observer, and a value outside the spec's range is refused.
        /// </summary>
        [Fact]
        public void OptionsEditReachesObserverAndRangeIsKept()
        {
            // Ui.Run executes the delegate on the single STA thread and rethrows any exception on
            // the test thread, so a failed assert still fails the test.
            Ui.Run(delegate
            {
                using (OptionsDlg dlg = new OptionsDlg())
                {
                    // Debug is set by reflection, which finds the property whether it is public or
                    // not, before any value is read.
                    Priv.Set(dlg, "Debug", true);
                    TreeView tree = Priv.Get<TreeView>(dlg, "m_TreeView");
                    Assert.Equal("Logging Options", tree.SelectedNode.Text);
                    PropertyBag logging = (PropertyBag)Priv.Get<PropertyGrid>(dlg, "m_PropertyGrid").SelectedObject;
                    // Assert.Same shows the grid is editing the very bag held in the node's Tag,
                    // not a copy, so the grid edit below lands in the node's bag.
                    Assert.Same(tree.SelectedNode.Tag, logging);

                    // The handler is added to the observer's non-public SetValue event and fills
                    // the returned list as events fire, so the list must be taken before the edit.
                    List<string> reported = Priv.ReportedValues(dlg.Observer);

                    // The value is written through the bag's property descriptor, the same path
                    // the PropertyGrid uses.
                    TypeDescriptor.GetProperties(logging)["Logging Format"].SetValue(logging, "HWS");
                    Assert.Equal("HWS", logging["Logging Format"]);
                    // Each report is the property name and value joined by "=", here "Logging
                    // Format=HWS".
                    Assert.Contains("Logging Format=HWS", reported);

                    PropertyBag general = (PropertyBag)tree.Nodes[0].Tag;
                    PropertyDescriptor showDialogs = TypeDescriptor.GetProperties(general)["Show dlgs"];
                    // 5 lies outside the spec's range, so the descriptor throws instead of storing
                    // it.
                    Assert.Throws<ArgumentOutOfRangeException>(() => showDialogs.SetValue(general, 5));
                    // The refused write leaves the earlier 1 in place; 2 is in range and is
                    // stored.
                    Assert.Equal(1, general["Show dlgs"]);
                    showDialogs.SetValue(general, 2);
                    Assert.Equal(2, general["Show dlgs"]);
                }
            });
        }

        /// <summary>
        /// My Steps' Add puts the step in the folder chosen in the dialog, read after it has closed.
        /// </summary>
        [Fact]
        public void AddedStepGoesToTheChosenFolder()
        {
            Ui.Run(delegate
            {
                using (MyStepTest test = new MyStepTest())
                {
                    // Adding to the host's private list gives the Add dialog a Scopes folder that
                    // holds Fast.
                    List<MyStepTreeItem> items = Priv.Get<List<MyStepTreeItem>>(test, "items");
                    items.Add(new MyStepTreeItem("Fast", null, "Scopes", Guid.NewGuid()));
                    // The first pass picks the Scopes node under the root, giving path "Scopes".
                    // The second picks the root itself, giving an empty path.
                    foreach (bool root in new[] { false, true })
                    {
                        // Ui.Answer's timer finds the modal AddMyStepDlg while AddClick is still
                        // running. Setting DialogResult closes the dialog, and the host then reads
                        // the chosen folder.
                        Ui.Answer(test, "AddClick", delegate(AddMyStepDlg dlg)
                        {
                            TreeView palette = Priv.Get<TreeView>(dlg, "m_Palette");
                            palette.SelectedNode = root ? palette.Nodes[0] : palette.Nodes[0].Nodes[0];
                            dlg.StepName = "Sweep";
                            dlg.DialogResult = DialogResult.OK;
                        });
                    }
                    // Paths and names are joined with "/", so a step at the root shows as
                    // "/Sweep".
                    Assert.Equal(new[] { "Scopes/Fast", "Scopes/Sweep", "/Sweep" }, items.Select(i => i.StepPath + "/" + i.StepName));
                }
            });
        }

        /// <summary>
        /// Add My Step shows the folders of the existing steps and gives the chosen or new folder's
        /// path; Manage My Steps gives its steps back with their folders after a rename, a delete,
        /// a move and the delete of a folder with a step in it. Delete pressed while a name is
        /// edited deletes no step.
        /// </summary>
        [Fact]
        public void MyStepDialogsKeepFolderStructure()
        {
            Ui.Run(delegate
            {
                // The steps sit at three depths: inside Scopes\Fast, inside Scopes, and at the
                // root with an empty path.
                List<MyStepTreeItem> items = new List<MyStepTreeItem>
                {
                    new MyStepTreeItem("Fast", null, "Scopes\\Fast", Guid.NewGuid()),
                    new MyStepTreeItem("Slow", null, "Scopes", Guid.NewGuid()),
                    new MyStepTreeItem("Top", null, "", Guid.NewGuid()),
                };
                using (AddMyStepDlg add = new AddMyStepDlg())
                {
                    add.Init(items, "NewStep");
                    Assert.Equal("NewStep", add.StepName);
                    // Nothing is selected yet, so the path starts empty.
                    Assert.Equal("", add.StepPath);
                    TreeView palette = Priv.Get<TreeView>(add, "m_Palette");
                    // The indexes walk from the root to the Scopes node and then to its Fast
                    // folder.
                    TreeNode fast = palette.Nodes[0].Nodes[0].Nodes[0];
                    palette.SelectedNode = fast;
                    Assert.Equal("Scopes\\Fast", add.StepPath);
                    Priv.Click(add, "m_NewFolder_Click");
                    // EndEdit(false) commits the new folder's label, so its default name becomes
                    // part of the path.
                    palette.SelectedNode.EndEdit(false);
                    Assert.Equal("Scopes\\Fast\\New Folder", add.StepPath);
                }

                foreach (MyStepTreeItem item in items)
                    item.Icon = System.Drawing.SystemIcons.Application;
                using (ManageMyStepsDlg manage = new ManageMyStepsDlg())
                {
                    manage.Init(items);
                    Assert.Equal(new[] { "Scopes\\Fast/Fast", "Scopes/Slow", "/Top" }, manage.Items.Select(i => i.StepPath + "/" + i.StepName));

                    // This local is a separate variable from the Add dialog's palette, which was
                    // in a block that has now ended.
                    TreeView palette = Priv.Get<TreeView>(manage, "m_Palette");
                    TreeNode scopes = palette.Nodes[0].Nodes[0];
                    // Setting the label directly renames the folder, and the item paths follow, as
                    // "Probes" below shows.
                    scopes.Text = "Probes";
                    palette.SelectedNode = palette.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Top");
                    palette.SelectedNode.BeginEdit();
                    // Delete is sent while a label is being edited. The count that stays at 3
                    // shows no step was removed. EndEdit(true) then cancels the edit.
                    Priv.Call(manage, "ProcessCmdKey", new Message(), Keys.Delete);
                    palette.SelectedNode.EndEdit(true);
                    Assert.Equal(3, manage.Items.Count);
                    Priv.Click(manage, "m_Delete_Click");
                    Assert.Equal(new[] { "Probes\\Fast/Fast", "Probes/Slow" }, manage.Items.Select(i => i.StepPath + "/" + i.StepName));
                    // The remaining step keeps its ID through the rename.
                    Assert.Equal(items[0].ID, manage.Items[0].ID);

                    TreeNode slow = scopes.Nodes.Cast<TreeNode>().Single(n => n.Text == "Slow");
                    slow.Remove();
                    // Removing Slow from its folder and adding it under the root moves the step to
                    // the top level.
                    palette.Nodes[0].Nodes.Add(slow);
                    palette.SelectedNode = scopes;
                    // Deleting the folder removes Fast, which was inside it, and leaves Slow,
                    // which had already been moved out.
                    Priv.Click(manage, "m_Delete_Click");
                    Assert.Equal(new[] { "/Slow" }, manage.Items.Select(i => i.StepPath + "/" + i.StepName));
                }
            });
        }
    }
}
