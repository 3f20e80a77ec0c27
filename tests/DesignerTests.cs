using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.Designer;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using Xunit;

namespace Plugins.Tests
{
    public class DesignerTests
    {
        private static void WithDesigner(Action<TestDesigner, DesignerView> test)
        {
            Ui.Run(delegate
            {
                using (TestDesigner form = new TestDesigner())
                {
                    form.Show();
                    test(form, Priv.Get<DesignerView>(form, "m_DesignerView"));
                }
            });
        }

        private static IDesignerHost Host(DesignerView view)
        {
            return (IDesignerHost)view.HostSurfaceMgr.ActiveDesignSurface.GetService(typeof(IDesignerHost));
        }

        /// <summary>
        /// Drops the toolbox's Knob on the operator interface at a point, as a drag does.
        /// </summary>
        private static Knob DropKnob(DesignerView view, Point at)
        {
            IDesignerHost host = Host(view);
            IToolboxService toolbox = (IToolboxService)host.GetService(typeof(IToolboxService));
            Control root = (Control)host.RootComponent;
            Point screen = root.PointToScreen(at);
            DataObject data = (DataObject)toolbox.SerializeToolboxItem(new ToolboxItem(typeof(Knob)));
            Priv.Call(view, "UserControl_DragDrop", root, new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            return root.Controls.OfType<Knob>().Last();
        }

        /// <summary>
        /// Binds the knob to the block's Amplitude as the binding editor does.
        /// </summary>
        private static mxwProgrammaticParameter Bind(TestDesigner form, DesignerView view, Knob knob)
        {
            mxwTask task = Priv.Get<mxwTask>(form, "m_Task");
            mxwProgrammaticParameter amplitude = task.Blocks.Last().Parameters.Cast<mxwProgrammaticParameter>().Single(p => p.Name == "Amplitude");
            mxwDoubleProgrammaticParameterBinding binding = new mxwDoubleProgrammaticParameterBinding();
            binding.SetBindingParameter(amplitude);
            binding.InitWithoutBind(task, knob);
            knob.BoundParameters.Add(binding);
            ((IComponentChangeService)Host(view).GetService(typeof(IComponentChangeService)))
                .OnComponentChanged(knob, TypeDescriptor.GetProperties(knob)["BoundParameters"], null, null);
            return amplitude;
        }

        /// <summary>
        /// A Knob dropped from the toolbox lands in the operator interface where it was dropped,
        /// is selected into the property grid and shows in the generated code.
        /// </summary>
        [Fact]
        public void DroppedKnobLandsOnSurfaceGridAndCode()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(60, 40));
                Assert.Equal(new Point(60, 40), knob.Location);
                Assert.Equal("knob1", knob.Site.Name);
                object[] selected = Priv.Get<mxwPropertyGrid>(form, "m_PropertyGrid").SelectedObjects;
                Assert.Same(knob, selected.Single());
                string code = ((CodeDomHostLoader)((HostSurface)view.HostSurfaceMgr.ActiveDesignSurface).Loader).GetCode();
                Assert.Contains("knob1", code);
                Assert.Contains("Knob", code);
            });
        }

        /// <summary>
        /// A knob bound to Amplitude takes the parameter's range; in Run it drives the parameter,
        /// within that range, and the readings follow it.
        /// </summary>
        [Fact]
        public void BoundKnobDrivesParameterInRun()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(10, 10));
                mxwProgrammaticParameter amplitude = Bind(form, view, knob);
                Assert.Equal(-10.0, knob.Range.Minimum);
                Assert.Equal(10.0, knob.Range.Maximum);

                view.Run();
                try
                {
                    Knob live = Priv.Get<mxwUserControl>(view, "m_RunControl").Controls.OfType<Knob>().Single();
                    Assert.NotSame(knob, live);
                    live.Value = 3.5;
                    Assert.Equal(3.5, amplitude.Value);
                    Assert.Equal(3.5, Priv.Get<double>(form, "m_Offset"));
                    live.Value = 50;
                    Assert.Equal(10.0, amplitude.Value);
                }
                finally
                {
                    view.Design();
                }
                Assert.Null(Priv.Get<mxwUserControl>(view, "m_RunControl"));

                object[] copy = new object[3];
                ((ICollection)knob.BoundParameters).CopyTo(copy, 1);
                Assert.Null(copy[0]);
                Assert.Same(knob.BoundParameters[0], copy[1]);
            });
        }

        /// <summary>
        /// Both sub-parameters of Amplitude are offered for binding, next to Amplitude.
        /// </summary>
        [Fact]
        public void SelectorOffersAmplitudeAndItsChildren()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(10, 10));
                using (TreeSelector selector = new TreeSelector())
                {
                    selector.Init(Priv.Get<mxwTask>(form, "m_Task"), knob, Guid.Empty);
                    TreeView tree = Priv.Get<TreeView>(selector, "m_Tree");
                    string[] names = Nodes(tree.Nodes).Select(n => n.Text).ToArray();
                    Assert.Contains("Amplitude", names);
                    Assert.Contains("ch1_Amplitude", names);
                    Assert.Contains("ch1_child_Amplitude", names);
                }
            });
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>
        /// Save then Load gives back the controls with their places and bindings after a change;
        /// Undo puts a moved control back and Redo moves it again.
        /// </summary>
        [Fact]
        public void SaveLoadAndUndoRestoreTheDesign()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(30, 20));
                Bind(form, view, knob);
                byte[] saved = view.Serialize();

                PropertyDescriptor location = TypeDescriptor.GetProperties(knob)["Location"];
                location.SetValue(knob, new Point(200, 150));
                view.Undo();
                Assert.Equal(new Point(30, 20), knob.Location);
                view.Redo();
                Assert.Equal(new Point(200, 150), knob.Location);

                Host(view).DestroyComponent(knob);
                view.Deserialize(saved);
                Knob loaded = ((Control)Host(view).RootComponent).Controls.OfType<Knob>().Single();
                Assert.Equal(new Point(30, 20), loaded.Location);
                Assert.Equal("Amplitude", loaded.BoundParameters[0].ParameterName);
            });
        }
    }
}
