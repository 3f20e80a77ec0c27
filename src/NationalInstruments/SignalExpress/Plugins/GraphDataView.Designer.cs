namespace NationalInstruments.SignalExpress.Plugins
{
    partial class GraphDataView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Graph = new NationalInstruments.UI.WindowsForms.WaveformGraph();
            this.m_DefaultPlot = new NationalInstruments.UI.WaveformPlot();
            this.m_DefaultXAxis = new NationalInstruments.UI.XAxis();
            this.m_DefaultYAxis = new NationalInstruments.UI.YAxis();
            ((System.ComponentModel.ISupportInitialize)(this.m_Graph)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Graph
            // 
            this.m_Graph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Graph.InteractionMode = ((NationalInstruments.UI.GraphInteractionModes)((((((((NationalInstruments.UI.GraphInteractionModes.ZoomX | NationalInstruments.UI.GraphInteractionModes.ZoomY) 
            | NationalInstruments.UI.GraphInteractionModes.ZoomAroundPoint) 
            | NationalInstruments.UI.GraphInteractionModes.PanX) 
            | NationalInstruments.UI.GraphInteractionModes.PanY) 
            | NationalInstruments.UI.GraphInteractionModes.DragCursor) 
            | NationalInstruments.UI.GraphInteractionModes.DragAxisRange) 
            | NationalInstruments.UI.GraphInteractionModes.EditRange)));
            this.m_Graph.Location = new System.Drawing.Point(0, 0);
            this.m_Graph.Name = "m_Graph";
            this.m_Graph.Plots.AddRange(new NationalInstruments.UI.WaveformPlot[] {
            this.m_DefaultPlot});
            this.m_Graph.Size = new System.Drawing.Size(472, 408);
            this.m_Graph.TabIndex = 0;
            this.m_Graph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.m_DefaultXAxis});
            this.m_Graph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.m_DefaultYAxis});
            // 
            // m_DefaultPlot
            // 
            this.m_DefaultPlot.XAxis = this.m_DefaultXAxis;
            this.m_DefaultPlot.YAxis = this.m_DefaultYAxis;
            // 
            // GraphDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Graph);
            this.Name = "GraphDataView";
            this.Size = new System.Drawing.Size(472, 408);
            ((System.ComponentModel.ISupportInitialize)(this.m_Graph)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private NationalInstruments.UI.WindowsForms.WaveformGraph m_Graph;
        private NationalInstruments.UI.WaveformPlot m_DefaultPlot;
        private NationalInstruments.UI.XAxis m_DefaultXAxis;
        private NationalInstruments.UI.YAxis m_DefaultYAxis;
    }
}
