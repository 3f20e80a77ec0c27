using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Displays a led graphic and the signal name; the color is sepcified by the user.
    /// </summary>
	public class mswLED : DataView
	{
        private NationalInstruments.UI.WindowsForms.Led m_LED;
        private FillLabel m_Text;

		public mswLED()
		{
            //Call the Designer Initialize function.
			InitializeComponent();
		}

        public override DataViewInfo CreateInfo()
        {
            return new LEDInfo();
        }

        public LEDInfo MyInfo
        {
            get
            {
                return Info as LEDInfo;
            }
        }

        protected bool Value
        {
            get
            {
                return this.m_LED.Value;
            }
            set
            {
                this.m_LED.Value = value;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Control.SizeChanged"/> event.
        /// <para>
        /// It is invoked when size is changed, the size of the original label is 
        /// also changed and the label effect is also changed simultaneously.
        /// </para>
        /// </summary>
        /// <param name="e"> An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Size can change during InitializeComponent before an info object exists, so layout
            // waits until one is present.
            if (MyInfo == null)
            {
                return;
            }
            // The left half holds the signal name and the right half holds a square LED sized to
            // the smaller of the half width and the height.
            m_Text.Size = new System.Drawing.Size(Width / 2, Height);
            int width = Width / 2;
            int height = 0;
            int val = System.Math.Min(Height, width);
            m_LED.Size = new System.Drawing.Size(val, val);
            // When the height is larger, the LED is centered vertically; for example 200x80 gives
            // a 80x80 LED at (100, 0), and 200x150 gives a 100x100 LED at (100, 25).
            if (val != Height)
            {
                height = (Height - val) / 2;
            }
            //location
            m_LED.Location = new System.Drawing.Point(width, height);
        }

        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();

            DoUpdate();
        }

        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();

            DoUpdate();
        }

        protected override void DoDataChanged()
        {
            base.DoDataChanged();

            DoUpdate();
        }

        /// <summary>
        /// Copies colors and font from the info onto the controls, then shows the signal name and
        /// the LED state; each property is written only when it differs.
        /// </summary>
        private void DoUpdate()
        {
            if (m_LED.OnColor != MyInfo.TrueColor) 
            {
                m_LED.OnColor = MyInfo.TrueColor;
            }
            if (m_LED.OffColor != MyInfo.FalseColor)
            {
                m_LED.OffColor = MyInfo.FalseColor;
            }
            if (m_Text.AutoFont != MyInfo.AutoSizeText) 
            {
                m_Text.AutoFont = MyInfo.AutoSizeText;
            }
            if (!m_Text.AutoFont && m_Text.Font != MyInfo.Font) 
            {
                m_Text.Font = MyInfo.Font;
            }
            
            // If there is a signal then update signal name.
            if (Info.HasSignal())
            {
                // NO_SIGNAL message will be shown before update the m_text.
                // So default signal text will be false by UndefaultSignalText before
				// setting text to signal name.
                if (m_Text.Text != Info.FirstSignalName)
                {
                    UndefaultSignalText();
                    m_Text.Text = Info.FirstSignalName;
                }
                // update value.   
                if (m_LED.Value != (bool)Info.FirstSignalValue) 
                {
                    m_LED.Value = (bool)Info.FirstSignalValue;
                }
            }
            // Show no signal default text.
            else
            {
                DefaultSignalText();
            }
        }

        #region Private Methods
        private void InitializeComponent()
        {
            m_LED = new NationalInstruments.UI.WindowsForms.Led();
            ((System.ComponentModel.ISupportInitialize)(m_LED)).BeginInit();
            this.SuspendLayout();
            // m_LED
            this.m_LED.CaptionVisible = false;
            this.m_LED.Name = "m_LED";

            m_Text = new FillLabel();
            DefaultSignalText();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(m_LED);
            this.Controls.Add(m_Text);
            this.MinimumSize = new System.Drawing.Size(200, 50);
            this.Name = "mswLED";
            this.Size = new System.Drawing.Size(200, 50);
            ((System.ComponentModel.ISupportInitialize)(m_LED)).EndInit();
            this.ResumeLayout(false);
        }

        private void DefaultSignalText()
        {
            m_Text.Text = Properties.Resources.IDS_NO_SIGNAL;
            m_Text.ForeColor = System.Drawing.SystemColors.ControlDark;
        }

        private void UndefaultSignalText()
        {
            m_Text.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        #endregion
	}
}
