/*
 * Gauge form of NumericDataView: maps Range and Value onto a Gauge that fills the space between
 * the two labels. While the alarm is set, the dial turns red.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Displays a numeric value with a gauge graphic.
    /// </summary>
	public class mswGauge : NumericDataView
	{
        private NationalInstruments.UI.WindowsForms.Gauge m_Gauge;
        /// <summary>
        /// Dial color captured right after creation and restored when the alarm clears.
        /// </summary>
        private System.Drawing.Color m_DialColor;

		public mswGauge():base()
		{
            ////Call the Designer generated Initialize function.
			InitializeComponent();
            // Index 0 is docked last, so the Fill-docked gauge takes only the area left between
            // the top and bottom labels.
            Controls.SetChildIndex(m_Gauge, 0);
            m_DialColor = m_Gauge.DialColor;
        }

        /// <summary>
        /// Creates the view specific extra data structure.
        /// </summary>
        public override DataViewInfo CreateInfo()
        {
            return new GaugeViewInfo();
            
        }

        /// <summary>
        /// Information structure for the view.
        /// </summary>
        public GaugeViewInfo GaugeInfo
        {
            get
            {
                return Info as GaugeViewInfo;
            }
        }

        /// <summary>
        /// Abstract method; its implementation will set the range of the corresponding view.
        /// </summary>
        protected override NationalInstruments.UI.Range Range
        {
            get
            {
                return this.m_Gauge.Range;
            }
            set
            {
                // The gauge's range is written only when it differs.
                if (m_Gauge.Range != value)
                {
                    m_Gauge.Range = value;
                }
            }
        }

        /// <summary>
        /// Abstract method; its implementation will set the value of the corresponding view.
        /// </summary>
        protected override double Value
        {
            get
            {
                return m_Gauge.Value;
            }
            set
            {
                // A NaN value is ignored, so the gauge keeps showing its last value.
                if (!double.IsNaN(value) && m_Gauge.Value != value)
                {
                    m_Gauge.Value = value;
                }
            }
        }
        protected override void SwitchAlarmState()
        {
            // The base call does nothing.
            base.SwitchAlarmState();
            if (AlarmState.Equals(true))
            {
                m_Gauge.DialColor = System.Drawing.Color.Red;
            }
            else
            {
                m_Gauge.DialColor = m_DialColor;
            }
        }
        #region Private Methods
        /// <summary>
        /// ClipToRange pins values outside the range at the scale ends; major labels use
        /// engineering format.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Gauge = new NationalInstruments.UI.WindowsForms.Gauge();
            ((System.ComponentModel.ISupportInitialize)(this.m_Gauge)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Gauge
            // 
            this.m_Gauge.CaptionVisible = false;
            this.m_Gauge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Gauge.Location = new System.Drawing.Point(0, 13);
            this.m_Gauge.Name = "m_Gauge";
            this.m_Gauge.Size = new System.Drawing.Size(150, 154);
            this.m_Gauge.TabIndex = 0;
            ((NationalInstruments.UI.WindowsForms.NumericPointer)(this.m_Gauge)).MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Engineering, "s0");
            this.m_Gauge.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.ClipToRange;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Gauge);
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "mswGauge";
            this.Size = new System.Drawing.Size(150, 180);
            ((System.ComponentModel.ISupportInitialize)(this.m_Gauge)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
