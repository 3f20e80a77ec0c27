using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using Xunit;

namespace Plugins.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// Opens the Viewers screen, creates a view of the given kind from its menu and sets the
        /// number of signals in the dialog as a user does.
        /// </summary>
        private static void WithViewer(string kind, int signals, int dataType, Action<TestViewers, DataView, List<mxwData>> test)
        {
            Ui.Run(delegate
            {
                using (TestViewers form = new TestViewers())
                {
                    form.Show();
                    Priv.Click(form, kind + "ToolStripMenuItem_Click");
                    Ui.Answer(form, "setNumSignalsToolStripMenuItem_Click", delegate(subViewerAddSignal dlg)
                    {
                        Priv.Get<NumericUpDown>(dlg, "m_NumSignals").Value = signals;
                        Priv.Get<ComboBox>(dlg, "m_DataType").SelectedIndex = dataType;
                        dlg.DialogResult = DialogResult.OK;
                    });
                    Priv.Get<Timer>(form, "m_UpdateTimer").Stop();
                    DataView viewer = Priv.Get<DataView>(form, "m_Viewer");
                    test(form, viewer, viewer.Info.Signals.List);
                }
            });
        }

        private static List<DataView> Views(DataView viewer)
        {
            return Priv.Get<List<DataView>>(viewer, "m_Views");
        }

        /// <summary>
        /// Each kind of the Create menu shows the three signals set, with the values the timer
        /// feeds them.
        /// </summary>
        [Theory]
        [InlineData("gauge", 0)]
        [InlineData("meter", 0)]
        [InlineData("thermometer", 0)]
        [InlineData("tank", 0)]
        [InlineData("slider", 0)]
        [InlineData("largeDisplay", 0)]
        [InlineData("lEDs", 1)]
        [InlineData("gauge", 5)]
        public void EachKindShowsItsSignals(string kind, int dataType)
        {
            WithViewer(kind, 3, dataType, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                Assert.Equal(3, signals.Count);
                for (int tick = 0; tick < 2; tick++)
                {
                    List<DataView> views = Views(viewer);
                    Assert.True(views.Count >= 3, kind + " shows " + views.Count + " views");
                    for (int i = 0; i < 3; i++)
                    {
                        // A waveform's samples are shown one per view.
                        mxwData signal = dataType == 5 ? signals[0] : signals[i];
                        int index = dataType == 5 ? i : 0;
                        Assert.Equal(signal.GetName(index), views[i].Info.FirstSignalName);
                        Assert.Equal(signal.GetValue(index), views[i].Info.FirstSignalValue);
                    }
                    Priv.Call(form, "m_UpdateTimer_Tick", null, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// A count and an update rate typed into the signals dialog reach the view, one after
        /// another, and typed values outside the boxes' limits are kept within them.
        /// </summary>
        [Fact]
        public void TypedCountAndRateReachTheView()
        {
            WithViewer("meter", 1, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                foreach (string[] typed in new[] { new[] { "4", "0.25", "4", "250" }, new[] { "2", "9", "2", "9000" }, new[] { "500", "0", "100", "1" } })
                {
                    Ui.Answer(form, "setNumSignalsToolStripMenuItem_Click", delegate(subViewerAddSignal dlg)
                    {
                        Priv.Get<NumericUpDown>(dlg, "m_NumSignals").Controls.OfType<TextBox>().Single().Text = typed[0];
                        Priv.Get<NumericUpDown>(dlg, "m_UpdateRate").Controls.OfType<TextBox>().Single().Text = typed[1];
                        dlg.DialogResult = DialogResult.OK;
                    });
                    Assert.Equal(typed[2], viewer.Info.Signals.List.Count.ToString());
                    Assert.Equal(typed[3], Priv.Get<Timer>(form, "m_UpdateTimer").Interval.ToString());
                }
                Priv.Get<Timer>(form, "m_UpdateTimer").Stop();
            });
        }

        /// <summary>
        /// Closing the window while its values are updated ends the updates with it: no tick
        /// reaches the closed window's views.
        /// </summary>
        [Fact]
        public void ClosingTheWindowEndsItsUpdates()
        {
            TestViewers form = Ui.Run(delegate
            {
                TestViewers shown = new TestViewers();
                shown.Show();
                Priv.Click(shown, "gaugeToolStripMenuItem_Click");
                Ui.Answer(shown, "setNumSignalsToolStripMenuItem_Click", delegate(subViewerAddSignal dlg)
                {
                    Priv.Get<NumericUpDown>(dlg, "m_UpdateRate").Value = 0.01m;
                    dlg.DialogResult = DialogResult.OK;
                });
                shown.Close();
                return shown;
            });
            Ui.Pump(300);
            Assert.True(form.IsDisposed);
            Assert.False(Priv.Get<Timer>(form, "m_UpdateTimer").Enabled);
        }

        /// <summary>
        /// The waveform view plots one line per signal, and the table view lists one row each.
        /// </summary>
        [Fact]
        public void WaveformAndTableViewsShowEverySignal()
        {
            WithViewer("waveform", 3, 5, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                Assert.Equal(3, ((GraphDataView)viewer).Graph.Plots.Count);
            });
            WithViewer("tableView", 3, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                Assert.Equal(3, Priv.Get<ListView>(viewer, "m_ListView").VirtualListSize);
            });
        }

        /// <summary>
        /// A format chosen in the Numeric Format tab formats the shown value; Serialize then
        /// Deserialize brings it and the title back after they were changed.
        /// </summary>
        [Fact]
        public void NumericFormatShowsAndSurvivesSerialization()
        {
            WithViewer("gauge", 1, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                signals[0].Value = 2.345678;
                viewer.DataChanged();
                SetFormat(viewer, 0, 2, "Pump");
                Label digital = Priv.Get<Label>(Views(viewer)[0], "m_Digital");
                Assert.Equal(2.345678.ToString("F2"), digital.Text);

                Priv.Click(form, "serializeToolStripMenuItem_Click");
                SetFormat(viewer, 1, 3, "Tank");
                Assert.NotEqual(2.345678.ToString("F2"), Priv.Get<Label>(Views(viewer)[0], "m_Digital").Text);

                Priv.Click(form, "deserializeToolStripMenuItem_Click");
                viewer.DataChanged();
                Assert.Equal("Pump", viewer.Info.DisplayTitle);
                Assert.Equal(2.345678.ToString("F2"), Priv.Get<Label>(Views(viewer)[0], "m_Digital").Text);
            });
            WithViewer("waveform", 1, 5, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                viewer.Info.DisplayTitle = "Scope";
                Priv.Click(form, "serializeToolStripMenuItem_Click");
                viewer.Info.DisplayTitle = "Other";
                Priv.Click(form, "deserializeToolStripMenuItem_Click");
                Assert.Equal("Scope", viewer.Info.DisplayTitle);
                Assert.IsType<GraphInfo>(viewer.Info);
            });
        }

        /// <summary>
        /// Settings that cannot be read are reported to the message sink, and the view keeps the
        /// settings it had.
        /// </summary>
        [Fact]
        public void UnreadableSettingsAreReportedAndIgnored()
        {
            WithViewer("gauge", 1, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                DataViewInfo info = viewer.Info;
                int reported = Ui.DebugFails.Count;
                viewer.Deserialize(new byte[] { 1, 2, 3 }, false);
                Assert.Equal(reported + 1, Ui.DebugFails.Count);
                Assert.Same(info, viewer.Info);
            });
        }

        private static void SetFormat(DataView viewer, int type, int digits, string title)
        {
            using (PropertyDlg dlg = new PropertyDlg(viewer))
            {
                NumericFormatTabPage page = All(dlg).OfType<NumericFormatTabPage>().Single();
                Priv.Get<NumericUpDown>(page, "digitsNumeric").Value = digits;
                Priv.Get<ListBox>(page, "typeListBox").SelectedIndex = type;
                TextBox display = Priv.Get<TextBox>(All(dlg).OfType<TitleTabPage>().Single(), "displayTitle");
                display.Text = title;
                Priv.Call(All(dlg).OfType<TitleTabPage>().Single(), "displayTitle_LostFocus", null, EventArgs.Empty);
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// A signal's alarm turns the large display red until the alarm clears, across updates.
        /// </summary>
        [Fact]
        public void AlarmColoursLargeDisplayUntilCleared()
        {
            WithViewer("largeDisplay", 1, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                Label text = Priv.Get<Label>(Views(viewer)[0], "m_Text");
                Color normal = text.ForeColor;
                signals[0].AlarmState = true;
                viewer.DataChanged();
                Assert.Equal(Color.Red, text.ForeColor);
                Priv.Call(form, "m_UpdateTimer_Tick", null, EventArgs.Empty);
                Assert.Equal(Color.Red, text.ForeColor);
                signals[0].AlarmState = false;
                viewer.DataChanged();
                Assert.Equal(normal, text.ForeColor);
                Assert.Equal(SystemColors.ControlText, text.ForeColor);
            });
        }

        /// <summary>
        /// With fewer gauges than signals, a gauge scrolled to a later signal autoscales to that
        /// signal's values, not to the first one's.
        /// </summary>
        [Fact]
        public void AutoscaleFollowsTheSignalShown()
        {
            WithViewer("gauge", 2, 0, delegate(TestViewers form, DataView viewer, List<mxwData> signals)
            {
                viewer.Dock = DockStyle.None;
                viewer.Size = new Size(120, 200);
                signals[0].Value = 1.0;
                signals[1].Value = 900.0;
                ScrollBar scroll = (ScrollBar)viewer.GetType().GetProperty("Scrollbar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(viewer, null);
                scroll.Value = scroll.Maximum;
                for (int i = 0; i < 125; i++)
                    viewer.DataChanged();
                DataView shown = Views(viewer).Single(v => v.Visible && v.Info.FirstSignal == signals[1]);
                Assert.True(((NumericViewInfo)shown.Info).Range.Maximum >= 900.0);
            });
        }
    }
}
