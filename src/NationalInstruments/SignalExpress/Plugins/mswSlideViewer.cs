/*
 * Slide form of NumericDataView. The slider is display-only, is not docked, and is placed by hand
 * in UpdateLayout according to SlideViewInfo.Orientation. While the alarm is set, its fill turns
 * red. Info changes run the base update, which ends in UpdateLayout, and then call UpdateLayout
 * again.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Displays a single numeric value with a slide (a rectangular slider with color fill).
    /// </summary>
	public class mswSlideViewer : NumericDataView
	{
        /// <summary>
        /// Thickness of the slide across its scale.
        /// </summary>
        private static readonly int s_DefaultWidth = 60;
        /// <summary>
        /// Length of the slide along its scale.
        /// </summary>
        private static readonly int s_DefaultLength = 150;
        private NationalInstruments.UI.WindowsForms.Slide m_Slide;
        /// <summary>
        /// Fill color captured after creation and restored when the alarm clears.
        /// </summary>
        private System.Drawing.Color m_FillColor;

        public mswSlideViewer():base()
		{
            //Call the Designer generated Initialize function.
			InitializeComponent();
            // Turns off pointer dragging so the slide only displays values.
            m_Slide.InteractionMode = NationalInstruments.UI.LinearNumericPointerInteractionModes.None;
            // Brings the slide to the front of the child order.
            Controls.SetChildIndex(m_Slide, 0);
            m_FillColor = m_Slide.FillColor;
        }
        
        public override DataViewInfo CreateInfo()
        {
            return new SlideViewInfo();
        }

        public SlideViewInfo SlideInfo
        {
            get
            {
                return Info as SlideViewInfo;
            }
        }

        protected override NationalInstruments.UI.Range Range
        {
            get
            {
                return this.m_Slide.Range;
            }
            set
            {
                if (m_Slide.Range != value)
                {
                    m_Slide.Range = value;
                }
            }
        }

        /// <summary>
        /// A NaN value is ignored, so the slide keeps its last value.
        /// </summary>
        protected override double Value
        {
            get
            {
                return this.m_Slide.Value;
            }
            set
            {
                if (!double.IsNaN(value) && m_Slide.Value != value)
                {
                    m_Slide.Value = value;
                }
            }
        }

        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            // Lays out again after the base update, so an orientation change takes effect.
            UpdateLayout();
        }

        protected override void UpdateLayout() 
        {
            base.UpdateLayout();
            // Guards the period before the slide exists or before Info is a SlideViewInfo.
            if (m_Slide == null || SlideInfo == null)
            {
                return;
            }
            NationalInstruments.UI.NumericScalePosition scalePosition = NationalInstruments.UI.NumericScalePosition.Bottom;
            System.Drawing.Size minSize;
            System.Drawing.Point slideLocation;
            System.Drawing.Size slideSize;
            // Vertical example: for a 100 by 200 control with 15-pixel labels, the slide is 80 by
            // 170, placed at x = (100 - 80) / 2 = 10 once it is 80 wide, and just below the
            // description.
            if (SlideInfo.Orientation == System.Windows.Forms.Orientation.Vertical)
            {
                scalePosition = NationalInstruments.UI.NumericScalePosition.Left;
                int height = Height - Description.Height - Digital.Height;
                int width = s_DefaultWidth + 20;
                
                minSize = new System.Drawing.Size(width, height);
                // Centers using the slide's current width, before this pass resizes it.
                int xLoc = (Width - m_Slide.Width) / 2;
                // Clamped to 0 so a control narrower than the slide keeps it at the left edge.
                xLoc = System.Math.Max(0, xLoc);
                slideLocation = new System.Drawing.Point(xLoc, Description.Height);
                slideSize = new System.Drawing.Size(s_DefaultWidth, s_DefaultLength);
            }
            else
            {
                scalePosition = NationalInstruments.UI.NumericScalePosition.Bottom;
                // Horizontal: the slide spans the full width, is 60 tall, and is centered
                // vertically.
                minSize = new System.Drawing.Size(Width, s_DefaultWidth);
                int yLoc = (Height - m_Slide.Height) / 2;
                yLoc = System.Math.Max(0, yLoc);
                slideLocation = new System.Drawing.Point(0, yLoc);
                // The control's minimum becomes 150 wide and 60 plus both label heights tall.
                slideSize = new System.Drawing.Size(s_DefaultLength, 
                    s_DefaultWidth + Description.Height + Digital.Height);
            }
            // Each property below is written only when it changes.
            if (m_Slide.ScalePosition != scalePosition)
            {
                m_Slide.ScalePosition = scalePosition;
            }
            if (m_Slide.Size != minSize)
            {
                m_Slide.Size = minSize;
            }
            if (m_Slide.Location != slideLocation)
            {
                m_Slide.Location = slideLocation;
            }
            // Despite its name, slideSize sets the control's minimum size, not the slide's.
            if (MinimumSize != slideSize)
            {
                MinimumSize = slideSize;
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
                m_Slide.FillColor = System.Drawing.Color.Red;
            }
            else
            {
                m_Slide.FillColor = m_FillColor;
            }
        }
        #region Private Methods
        /// <summary>
        /// Creates the slide at its default 60 by 150 size with values clipped to the range; the
        /// control starts at the same size.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Slide = new NationalInstruments.UI.WindowsForms.Slide();
            ((System.ComponentModel.ISupportInitialize)(this.m_Slide)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Slide
            // 
            this.m_Slide.CaptionVisible = false;
            this.m_Slide.Location = new System.Drawing.Point(0, 13);
            this.m_Slide.Name = "m_Slide";
            this.m_Slide.Size = new System.Drawing.Size(s_DefaultWidth, s_DefaultLength);
            this.m_Slide.TabIndex = 0;
            ((NationalInstruments.UI.WindowsForms.NumericPointer)(this.m_Slide)).MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Engineering, "s0");
            this.m_Slide.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.ClipToRange;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Slide);
            this.MinimumSize = new System.Drawing.Size(s_DefaultWidth, s_DefaultLength);
            this.Name = "mswSlideViewer";
            this.Size = new System.Drawing.Size(s_DefaultWidth, s_DefaultLength);
            ((System.ComponentModel.ISupportInitialize)(this.m_Slide)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
