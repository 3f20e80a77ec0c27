using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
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
        /// is selected into the property grid and shows in the generated code; after a second
        /// designer of the same task was opened and closed, the toolbox still drops knobs.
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

                using (TestDesigner second = new TestDesigner())
                    second.Show();
                Assert.Equal("knob2", DropKnob(view, new Point(10, 10)).Site.Name);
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
        /// Two dropped controls are named in the generated code by the names the designer gave
        /// them: their fields, their creation and their settings.
        /// </summary>
        [Fact]
        public void CodeNamesEachControlsField()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                DropKnob(view, new Point(10, 10));
                DropKnob(view, new Point(150, 10));
                string code = ((CodeDomHostLoader)((HostSurface)view.HostSurfaceMgr.ActiveDesignSurface).Loader).GetCode();
                Assert.Contains("Knob knob1;", code);
                Assert.Contains("this.knob2 = new", code);
                Assert.Contains("this.knob2.Location = new System.Drawing.Point(150, 10);", code);
            });
        }

        /// <summary>
        /// Code shows the design's new code also while the code box has the focus and all of
        /// its text selected, as after copying it, and Undo, Code again and Run go on.
        /// </summary>
        [Fact]
        public void CodeReplacesSelectedCodeText()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                TextBox code = Priv.Get<TextBox>(form, "m_TextBox");
                DropKnob(view, new Point(10, 10));
                foreach (string tool in new[] { "Code", "Undo", "Code", "Undo", "Code", "Run", "Design" })
                {
                    if (tool == "Undo")
                    {
                        code.Focus();
                        code.SelectAll();
                    }
                    Priv.Call(form, "m_ToolbarMgr_ToolClick", null, new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(new Infragistics.Win.UltraWinToolbars.ButtonTool(tool)));
                }
                Assert.DoesNotContain("knob1", code.Text);
                Assert.Contains("OperatorInterface", code.Text);
            });
        }

        /// <summary>
        /// Add in the Bound Parameters editor, then Cancel in the parameter picker, leaves the
        /// editor open with its list as it was.
        /// </summary>
        [Fact]
        public void CancelledPickerAddsNoBinding()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(10, 10));
                EditorContext context = new EditorContext(knob, TypeDescriptor.GetProperties(knob)["BoundParameters"]);
                UITypeEditor editor = (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                int listed = -1;
                bool open = false;
                Exception error = null;
                form.BeginInvoke((MethodInvoker)delegate
                {
                    Form dialog = context.Shown.Last();
                    try
                    {
                        form.BeginInvoke((MethodInvoker)delegate { context.Shown.OfType<TreeSelector>().Single().DialogResult = DialogResult.Cancel; });
                        dialog.Controls.Cast<Control>().SelectMany(Descendants).OfType<Button>().Single(b => b.Text == "Add").PerformClick();
                        listed = dialog.Controls.Cast<Control>().SelectMany(Descendants).OfType<ListBox>().Single().Items.Count;
                        open = dialog.Visible;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    dialog.DialogResult = DialogResult.Cancel;
                });
                editor.EditValue(context, context, knob.BoundParameters);
                Assert.Null(error);
                Assert.True(open);
                Assert.Equal(0, listed);
                Assert.Empty(knob.BoundParameters);
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            yield return control;
            foreach (Control child in control.Controls)
                foreach (Control descendant in Descendants(child))
                    yield return descendant;
        }

        /// <summary>
        /// The grid's part in editing a control's property: the control and the property, the
        /// surface's services, and dialogs shown modally.
        /// </summary>
        private class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly Control m_Control;
            public readonly System.Collections.Generic.List<Form> Shown = new System.Collections.Generic.List<Form>();

            public EditorContext(Control control, PropertyDescriptor property)
            {
                m_Control = control;
                PropertyDescriptor = property;
            }

            public IContainer Container { get { return m_Control.Site.Container; } }
            public object Instance { get { return m_Control; } }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IWindowsFormsEditorService) ? this : m_Control.Site.GetService(serviceType);
            }

            public DialogResult ShowDialog(Form dialog)
            {
                Shown.Add(dialog);
                try
                {
                    return dialog.ShowDialog();
                }
                finally
                {
                    Shown.Remove(dialog);
                }
            }

            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
        }

        /// <summary>
        /// A mouse drag of a control that the platform ends without a drop on the operator
        /// interface still ends the move, so a later change in the grid is undone on its own.
        /// </summary>
        [Fact]
        public void MouseDragWithoutDropEndsTheMove()
        {
            WithDesigner(delegate(TestDesigner form, DesignerView view)
            {
                Knob knob = DropKnob(view, new Point(30, 20));
                MouseDrag(knob, new Point(10, 10), new Point(40, 40));
                Assert.False(Host(view).InTransaction);

                PropertyDescriptor maximum = TypeDescriptor.GetProperties(knob)["Maximum"];
                maximum.SetValue(knob, 8.0);
                view.Undo();
                Assert.Equal(10.0, knob.Range.Maximum);
                Assert.Equal(new Point(30, 20), knob.Location);
                view.Redo();
                Assert.Equal(8.0, knob.Range.Maximum);
            });
        }

        /// <summary>
        /// Presses the mouse on the control and moves it, as the platform hands these to the
        /// control's designer; the release is queued for the drag that the move starts.
        /// </summary>
        private static void MouseDrag(Control control, Point from, Point to)
        {
            IWindowTarget target = control.WindowTarget;
            Message down = Message.Create(control.Handle, 0x201, (IntPtr)1, (IntPtr)(from.Y << 16 | from.X));
            target.OnMessage(ref down);
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            xplat.GetMethod("PostMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { control.Handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, (IntPtr)(to.Y << 16 | to.X) });
            foreach (Point p in new[] { from, to })
            {
                Message move = Message.Create(control.Handle, 0x200, (IntPtr)1, (IntPtr)(p.Y << 16 | p.X));
                target.OnMessage(ref move);
            }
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
