/*
 * Meter form of NumericDataView: maps Range and Value onto a Meter that fills the space between
 * the two labels. While the alarm is set, the dial turns red.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Displays a numeric value with a linear meter graphic.
    /// </summary>
	public class mswMeter : NumericDataView
	{
        private NationalInstruments.UI.WindowsForms.Meter m_Meter;
        /// <summary>
        /// Dial color captured after creation and restored when the alarm clears.
        /// </summary>
        private System.Drawing.Color m_DialColor;

		public mswMeter():base()
		{
            //Call the Designer generated Initialize function.
			InitializeComponent();
            // Index 0 is docked last, so the Fill-docked meter takes only the space the labels
            // leave.
            Controls.SetChildIndex(m_Meter, 0);
            m_DialColor = m_Meter.DialColor;
        }

        /// <summary>
        /// Creates a new data view info.
        /// </summary>
        public override DataViewInfo CreateInfo()
        {
            return new MeterViewInfo();
        }

        /// <summary>
        /// Data view info for this view type.
        /// </summary>
        public MeterViewInfo MeterInfo
        {
            get
            {
                return Info as MeterViewInfo;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="NationalInstruments.UI.Range"/> of the control.
        /// </summary>
        protected override NationalInstruments.UI.Range Range
        {
            get
            {
                return this.m_Meter.Range;
            }
            set
            {
                if (m_Meter.Range != value)
                {
                    m_Meter.Range = value;
                }
            }
        }

        /// <summary>
        /// A NaN value is dropped, so the meter keeps its previous reading; equal values are not
        /// rewritten.
        /// </summary>
        protected override double Value
        {
            get
            {
                return m_Meter.Value;
            }
            set
            {
                if (!double.IsNaN(value) && m_Meter.Value != value)
                {
                    m_Meter.Value = value;
                }
            }
        }

        /// <summary>
        /// The base call does nothing.
        /// </summary>
        protected override void SwitchAlarmState()
        {
            base.SwitchAlarmState();
            if (AlarmState.Equals(true))
            {
                m_Meter.DialColor = System.Drawing.Color.Red;
            }
            else
            {
                m_Meter.DialColor = m_DialColor;
            }
        }
        #region Private Methods
        /// <summary>
        /// Values outside the range are clipped to the scale ends; the minimum size is 200 by 120.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Meter = new NationalInstruments.UI.WindowsForms.Meter();
            ((System.ComponentModel.ISupportInitialize)(this.m_Meter)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Gauge
            // 
            this.m_Meter.CaptionVisible = false;
            this.m_Meter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Meter.Location = new System.Drawing.Point(0, 13);
            this.m_Meter.Name = "m_Gauge";
            this.m_Meter.Size = new System.Drawing.Size(200, 120);
            this.m_Meter.TabIndex = 0;
            ((NationalInstruments.UI.WindowsForms.NumericPointer)(this.m_Meter)).MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Engineering, "s0");
            this.m_Meter.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.ClipToRange;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Meter);
            this.MinimumSize = new System.Drawing.Size(200, 120);
            this.Name = "mswMeter";
            this.Size = new System.Drawing.Size(200, 120);
            ((System.ComponentModel.ISupportInitialize)(this.m_Meter)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
