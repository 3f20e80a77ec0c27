/*
 * Shows the first signal of its info as a name line followed by a value line in a FillLabel. When
 * there is no signal, it shows a dimmed no-signal message instead. The signal, info and data
 * change hooks all lead to UpdateText, which applies the font settings, formats the value and
 * copies the label's minimum size onto the control. The final-alterations hook runs
 * CheckAlarmState, which turns the text red while the first signal's alarm is set and back to the
 * captured normal color once it clears.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Large signal viewer displays large text output of signals.
    /// </summary>
    public class LargeDataView : DataView
    {
        /// <summary>
        /// Foreground color captured before DefaultSignalText runs, so the restore color when an
        /// alarm clears is the label's normal text color.
        /// </summary>
        private System.Drawing.Color m_TextColor;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only child control: the Text property reads and writes through it, and UpdateText
        /// drives its font, color and text.
        /// </summary>
        private FillLabel m_Text;

        public LargeDataView()
        {
            InitializeComponent();
            m_Text = new FillLabel();
            m_TextColor = m_Text.ForeColor;
            // The view starts in the no-signal state and stays there until an update arrives that
            // has a signal.
            DefaultSignalText();
            Controls.Add(m_Text);
            // This is only a starting floor, because UpdateText replaces it with the label's own
            // MinimumSize whenever the two differ.
            MinimumSize = new System.Drawing.Size(20, 20);
        }
        
        /// <summary>
        /// Redirects the control's Text to the label, so UpdateText compares against and writes to
        /// what is actually displayed.
        /// </summary>
        public override string Text
        {
            get
            {
                return m_Text.Text;
            }
            set
            {
                m_Text.Text = value;
            }
        }

        public override DataViewInfo CreateInfo()
        {
            return new LargeDisplayInfo();
        }

        /// <summary>
        /// Null when Info is not a LargeDisplayInfo; UpdateText uses it without a null check, so
        /// Info is expected to come from CreateInfo.
        /// </summary>
        public LargeDisplayInfo MyInfo
        {
            get
            {
                return Info as LargeDisplayInfo;
            }
        }
        
        /// <summary>
        /// Signal, info and data changes all rebuild the text in the same way through UpdateText.
        /// </summary>
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            UpdateText();
        }

        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            UpdateText();
        }

        protected override void DoDataChanged()
        {
            base.DoDataChanged();
            UpdateText();
        }

        /// <summary>
        /// Alarm coloring is handled here, separately from UpdateText.
        /// </summary>
        protected override void DoFinalAlterations()
        {
            base.DoFinalAlterations();
            CheckAlarmState();
        }

        private void UpdateText()
        {
            if (m_Text.AutoFont != MyInfo.AutoSizeText)
            {
                m_Text.AutoFont = MyInfo.AutoSizeText;
            }
            // The explicit font is applied only while auto-sizing is off, and only when it differs
            // from the current one.
            if (!m_Text.AutoFont && m_Text.Font != MyInfo.Font)
            {
                m_Text.Font = MyInfo.Font;
            }
            if (Info.HasSignal())
            {
                // Lifts the no-signal dimming before the real text is shown.
                UndefaultSignalText();
                // For a signal named Voltage with value 3.2, the text becomes "Voltage: " and a
                // line break, followed by 3.2 formatted by NumericFormat.
                string textData = Info.FirstSignalName;
                textData += ": \n";
                object val = Info.FirstSignalValue;
                // This fallback text is kept for strings, bools and any value whose conversion or
                // formatting throws.
                string textToFormat = val.ToString();
                // if this is a numeric value - format, for all others - ToString()
                if (!(val is string) && !(val is bool))
                {
                    try
                    {
                        // Throws for values that can't convert to double; the empty catch then
                        // leaves the ToString text in place.
                        double dVal = System.Convert.ToDouble(val);
                        textToFormat = MyInfo.NumericFormat.FormatValue(null,
                            new NationalInstruments.UI.NumericFormatModeArgs(dVal, NationalInstruments.UI.NumericFormatState.Initial));
                    }
                    catch (System.Exception)
                    {
                    }
                }
                textData += textToFormat;
                // The label is written only when the text actually changes.
                if (Text != textData)
                {
                    Text = textData;
                }
            }
            else
            {
                DefaultSignalText();
            }
            // The control's minimum size follows the label's, so the text can't be shrunk below
            // what the label requires.
            if (MinimumSize != m_Text.MinimumSize)
            {
                MinimumSize = m_Text.MinimumSize;
            }
        }
        
        /// <summary>
        /// With no first signal, the alarm state and color stay as they are. SwitchAlarmState runs
        /// only when the alarm flag flips.
        /// </summary>
        private void CheckAlarmState()
        {
            if (Info.FirstSignal == null)
            {
                return;
            }
            bool curAlarmState = Info.FirstSignal.AlarmState;
            if (!AlarmState.Equals(curAlarmState))
            {
                AlarmState = curAlarmState;
                SwitchAlarmState();
            }
        }

        /// <summary>
        /// The normal color comes from m_TextColor, which was captured before any dimming.
        /// </summary>
        private void SwitchAlarmState()
        {
            if (AlarmState.Equals(true))
            {
                m_Text.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                m_Text.ForeColor = m_TextColor;
            }

        }
        /// <summary>
        /// Also runs from the constructor and on every update that has no signal; it overrides any
        /// alarm color.
        /// </summary>
        private void DefaultSignalText()
        {
            m_Text.Text = Properties.Resources.IDS_NO_SIGNAL;
            m_Text.ForeColor = System.Drawing.SystemColors.ControlDark;
        }

        /// <summary>
        /// Runs on every update that has a signal, undoing DefaultSignalText's dim color.
        /// </summary>
        private void UndefaultSignalText()
        {
            // An alarm keeps its color until CheckAlarmState sees it clear.
            m_Text.ForeColor = AlarmState ? System.Drawing.Color.Red : m_TextColor;
        }

        /// <summary>
        /// Disposes the container only when called from Dispose(), not from a finalizer.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Private Methods
        /// <summary>
        /// Sets the font-based autoscaling and a 20 by 20 starting size; the label itself is added
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // LargeDataView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LargeDataView";
            this.Size = new System.Drawing.Size(20, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
