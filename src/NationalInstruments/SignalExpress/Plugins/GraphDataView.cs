using System.Collections.Generic;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// This is the base class for all XY like dataviews
    /// </summary>
    public partial class GraphDataView : DataView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GraphDataView()
        {
            InitializeComponent();
            // Plot changes are not drawn immediately, so the per-plot PlotWaveform calls in
            // UpdateGraph do not each force a redraw.
            m_Graph.ImmediateUpdates = false; //must be here when doing batch updates for performance
        }
        /// <summary>
        /// Access to the underlying control
        /// </summary>
        public NationalInstruments.UI.WindowsForms.WaveformGraph Graph
        {
            get
            {
                return m_Graph;
            }
        }
        /// <summary>
        /// Override this for objects that draw an analog graph. It will then automatically
        /// update the graph on changes and display waveforms on the graph
        /// </summary>
        /// <returns></returns>
        public override DataViewInfo CreateInfo()
        {
            return new GraphInfo();
        }

        /// <summary>
        /// Access to the DataViewInfo associated with this object
        /// </summary>
        public GraphInfo MeterInfo
        {
            get
            {
                return Info as GraphInfo;
            }
        }

        /// <summary>
        /// Called when links change in the graph
        /// </summary>
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            UpdateGraph(true);
        }

        /// <summary>
        /// Called when properties of the graph change
        /// </summary>
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
        }

        /// <summary>
        /// Called when the dataset to be plotted changes. Simply plots
        /// it.
        /// </summary>
        protected override void DoDataChanged()
        {
            base.DoDataChanged();
            UpdateGraph(false);
        }

        /// <summary>
        /// When createPlots is true, the plot list is rebuilt from the signals. When it is false,
        /// plots are reused by position and appended when there are more waveforms, and surplus
        /// plots are left in place. Values that are not AnalogWaveform&lt;double&gt; are skipped
        /// and do not use a plot slot.
        /// </summary>
        private void UpdateGraph(bool createPlots)
        {
            List<NationalInstruments.UI.WaveformPlot> plots = new List<NationalInstruments.UI.WaveformPlot>();
            int index = 0;
            foreach (mxwData link in Info.Signals.List)
            {
                AnalogWaveform<double> waveform = link.Value as AnalogWaveform<double>;
                if (waveform != null)
                {
                    if (createPlots)
                    {
                        NationalInstruments.UI.WaveformPlot plot = CreatePlot();
                        plot.PlotWaveform(waveform);
                        plots.Add(plot);
                    }
                    else
                    {
                        if (index >= m_Graph.Plots.Count)
                        {
                            m_Graph.Plots.Add(CreatePlot());
                        }
                        m_Graph.Plots[index++].PlotWaveform(waveform);
                    }
                }
            }
            if (createPlots)
            {
                // The graph's plots are replaced only after every new plot is built.
                m_Graph.Plots.Clear();
                m_Graph.Plots.AddRange(plots.ToArray());
            }
        }

        private NationalInstruments.UI.WaveformPlot CreatePlot()
        {
            // All plots share the default axes, so they are drawn on one scale.
            return new NationalInstruments.UI.WaveformPlot(this.m_DefaultXAxis, this.m_DefaultYAxis);
        }
    }
}
