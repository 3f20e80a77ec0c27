namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class mswThermometer : NumericDataView
    {
        private NationalInstruments.UI.WindowsForms.Thermometer m_Thermometer;

        private void InitializeComponent()
        {
            this.m_Thermometer = new NationalInstruments.UI.WindowsForms.Thermometer();
            ((System.ComponentModel.ISupportInitialize)(this.m_Thermometer)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Thermometer
            // 
            this.m_Thermometer.CaptionVisible = false;
            this.m_Thermometer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Thermometer.Location = new System.Drawing.Point(0, 13);
            this.m_Thermometer.Name = "m_Gauge";
            this.m_Thermometer.Size = new System.Drawing.Size(100, 150);
            this.m_Thermometer.TabIndex = 0;
            this.m_Thermometer.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Engineering, "s0");
            this.m_Thermometer.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            // 
            // mswThermometer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Thermometer);
            this.MinimumSize = new System.Drawing.Size(100, 150);
            this.Name = "mswThermometer";
            this.Size = new System.Drawing.Size(100, 150);
            ((System.ComponentModel.ISupportInitialize)(this.m_Thermometer)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
