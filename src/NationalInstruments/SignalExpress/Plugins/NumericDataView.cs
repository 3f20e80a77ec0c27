/*
 * Base for views that show one numeric signal on a graphic control. A description label is docked
 * on top and a value label is docked at the bottom. Subclasses supply the graphic through the
 * abstract Range and Value properties and may override SwitchAlarmState to recolor it. The signal,
 * info and data change hooks all run UpdateSignal, which pushes the range and value, fills both
 * labels and ends with UpdateLayout to resize the labels to their measured text. The
 * final-alterations hook runs CheckAlarmState, which calls SwitchAlarmState only when the first
 * signal's alarm flag changes.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Displays numeric values graphically as gauges, meters, linear sliders, radial dials, thermometers, 
    /// charts. 
    /// </summary>
    public abstract class NumericDataView : DataView
    {
        /// <summary>
        /// Bottom-docked label holding the formatted value; it is hidden when ShowNumericValue is
        /// off.
        /// </summary>
        private System.Windows.Forms.Label m_Digital;
        /// <summary>
        /// Top-docked label holding the signal name; it is collapsed to height 0 when
        /// ShowSignalName is off.
        /// </summary>
        private System.Windows.Forms.Label m_Description;

        #region Construction
        /// <summary>
        /// Builds only the two labels; each subclass adds its graphic afterwards.
        /// </summary>
        public NumericDataView()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Range of the corresponding view.
        /// </summary>
        protected abstract NationalInstruments.UI.Range Range
        {
            get;
            set;
        }

        /// <summary>
        /// Value of the corresponding view.
        /// </summary>
        protected abstract double Value
        {
            get;
            set;
        }
        
        /// <summary>
        /// Exposed so subclasses can subtract the label heights when laying out their graphic.
        /// </summary>
        protected System.Windows.Forms.Label Digital
        {
            get
            {
                return m_Digital;
            }
        }
        protected System.Windows.Forms.Label Description
        {
            get
            {
                return m_Description;
            }
        }
        /// <summary>
        /// Null when Info is not a NumericViewInfo; SizeLabels checks for that, but UpdateSignal
        /// does not.
        /// </summary>
        protected NumericViewInfo NumericInfo
        {
            get
            {
                return Info as NumericViewInfo;
            }
        }

        /// <summary>
        /// Process the <see cref="Info"/> part of the <see cref="PlugIn"/> update.
        /// </summary>
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();

            UpdateSignal();
        }

        /// <summary>
        /// Process the <see cref="Signals"/> part of the <see cref="PlugIn"/> update.
        /// </summary>
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();

            UpdateSignal();
        }

        /// <summary>
        /// Process the <see cref="View"/> data part of the <see cref="PlugIn"/> update.
        /// </summary>
        protected override void DoDataChanged()
        {
            base.DoDataChanged();

            UpdateSignal();
        }

        /// <summary>
        /// Process the <see cref="View"/> data part of the <see cref="PlugIn"/> update.
        /// </summary>
        protected override void DoFinalAlterations()
        {
            base.DoFinalAlterations();

            CheckAlarmState();
        }

        /// <summary>
        /// Order matters here: the range is set first so the new value lands on the current scale,
        /// and the layout is updated last so the label heights fit the new text.
        /// </summary>
        protected virtual void UpdateSignal()
        {
            Range = NumericInfo.Range;
            if (m_Digital.Visible != NumericInfo.ShowNumericValue)
            {
                m_Digital.Visible = NumericInfo.ShowNumericValue;
            }

            // With no signal, the pointer goes to 0 and both labels are emptied.
            if (NumericInfo.FirstSignal == null)
            {
                Value = 0;//value is set to 0 to show the pointer in the initial position.
                DescriptionText = string.Empty;
                DigitalText = string.Empty;
            }
            else
            {
                // Throws if the first signal's value can't convert to double; nothing in this
                // method catches it.
                double dVal = System.Convert.ToDouble(NumericInfo.FirstSignalValue);
                SetNewValue(dVal);

                DescriptionText = NumericInfo.FirstSignalName;
                // When the value is hidden, the digital label keeps its old text, but it is
                // invisible and SizeLabels gives it height 0.
                if (NumericInfo.ShowNumericValue)
                {
                    DigitalText = NumericInfo.NumericFormat.FormatValue(null,
                        new NationalInstruments.UI.NumericFormatModeArgs(dVal, NationalInstruments.UI.NumericFormatState.Initial));
                }
            }

            UpdateLayout();
        }

        /// <summary>
        /// Does nothing here; subclasses override it to recolor their graphic when the alarm flips.
        /// </summary>
        protected virtual void SwitchAlarmState()
        {
        }

        private void SetNewValue(double newVal)
        {
            Value = newVal;
        }
        
        /// <summary>
        /// Writes to the label only when the text differs.
        /// </summary>
        private string DigitalText
        {
            get
            {
                return m_Digital.Text;
            }
            set
            {
                if (m_Digital.Text != value)
                {
                    m_Digital.Text = value;
                }
            }
        }

        /// <summary>
        /// Writes to the label only when the text differs.
        /// </summary>
        private string DescriptionText
        {
            get
            {
                return m_Description.Text;
            }
            set
            {
                if (m_Description.Text != value)
                {
                    m_Description.Text = value;
                }
            }
        }
        #region Private Methods

        /// <summary>
        /// Runs the base layout first, then refits the label heights to their text.
        /// </summary>
        protected override void UpdateLayout() 
        {
            base.UpdateLayout();
            SizeLabels();
        }
		
        /// <summary>
        /// Size the two labels to keep to their appropriate sizes.
        /// </summary>
        private void SizeLabels()
        {
            // Guards the period before Info holds a NumericViewInfo.
            if (NumericInfo == null)
            {
                return;
            }
            using (System.Drawing.Graphics g = CreateGraphics())
            {
                if (NumericInfo.ShowSignalName)
                {
                    if (m_Description.Font != NumericInfo.Font) 
                    {
                        m_Description.Font = NumericInfo.Font;
                    }
                    // With no trimming and a width limit, long names wrap and the measured height
                    // covers every line.
                    System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
                    stringFormat.Trimming = System.Drawing.StringTrimming.None;
                    // Two pixels of padding are added after truncation; for example, a measured
                    // height of 13.6 becomes 13 + 2 = 15.
                    int newHeight = (int)g.MeasureString(m_Description.Text, NumericInfo.Font, m_Description.Width, stringFormat).Height + 2;

                    if( m_Description.Height != newHeight )
                    {
                        m_Description.Height = newHeight;
                    }
                }
                else if (m_Description.Height != 0)
                {
                    m_Description.Height = 0;
                }
                if (NumericInfo.ShowNumericValue)
                {
                    if (m_Digital.Font != NumericInfo.Font) 
                    {
                        m_Digital.Font = NumericInfo.Font;
                    }
                    // Measured at the label width minus 10 and without the no-trimming format used
                    // for the description.
                    int newHeight = (int)g.MeasureString(m_Digital.Text, NumericInfo.Font, m_Digital.Width - 10).Height + 2;

                    if(m_Digital.Height != newHeight )
                    {
                        m_Digital.Height = newHeight;
                    }
                }
                else if (m_Digital.Height != 0)
                {
                    m_Digital.Height = 0;
                }
            }
        }

        /// <summary>
        /// Only a change in the first signal's alarm flag calls SwitchAlarmState; with no signal,
        /// the state is left alone.
        /// </summary>
        private void CheckAlarmState()
        {
            if (Info.FirstSignal != null) 
            {
                bool curAlarmState = Info.FirstSignal.AlarmState;
                if (!AlarmState.Equals(curAlarmState))
                {
                    AlarmState = curAlarmState;
                    SwitchAlarmState();
                }
            }
        }

        /// <summary>
        /// Sets the description docked at the top and the value docked at the bottom, both 13
        /// pixels tall to begin with, and a 150 by 150 minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            m_Digital = new System.Windows.Forms.Label();
            m_Description = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Digital
            // 
            this.m_Digital.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_Digital.Location = new System.Drawing.Point(0, 167);
            this.m_Digital.Name = "m_Digital";
            this.m_Digital.Size = new System.Drawing.Size(150, 13);
            this.m_Digital.TabIndex = 1;
            this.m_Digital.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // m_Description
            // 
            this.m_Description.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Description.Location = new System.Drawing.Point(0, 0);
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(150, 13);
            this.m_Description.TabIndex = 2;
            this.m_Description.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // NumericDataView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(m_Description);
            this.Controls.Add(m_Digital);
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "NumericDataView";
            this.Size = new System.Drawing.Size(150, 180);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
