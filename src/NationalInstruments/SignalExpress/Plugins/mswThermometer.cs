/*
 * Shows one numeric value as a thermometer indicator. It maps the `NumericDataView` `Range` and
 * `Value` onto the thermometer control. During an alarm it paints a black fill on a red
 * background, and when the alarm clears it restores both colours captured at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;


namespace NationalInstruments.SignalExpress.Plugins
{
    [System.ComponentModel.DesignerCategoryAttribute("Windows Forms")]
    public partial class mswThermometer : NumericDataView
    {
        /// <summary>
        /// Both colours are captured once, after `InitializeComponent`, and are restored together
        /// when an alarm clears.
        /// </summary>
        private Color m_FillColor;
        private Color m_FillBackColor;

        #region Constructor
        public mswThermometer()
        {
            InitializeComponent();

            // Line below to set z-order for design-time
            this.Controls.SetChildIndex(m_Thermometer, 0);
            m_FillColor = m_Thermometer.FillColor;
            m_FillBackColor = m_Thermometer.FillBackColor;
        }
        #endregion

        
        public override DataViewInfo CreateInfo()
        {
            return new ThermometerViewInfo();
        }

        public ThermometerViewInfo ThermometerInfo
        {
            get
            {
                return Info as ThermometerViewInfo;
            }
        }

        protected override Range Range
        {
            get
            {
                return m_Thermometer.Range;
            }
            set
            {
                // Only a differing range is assigned, so repeating the current range leaves the
                // control untouched.
                if (m_Thermometer.Range != value)
                {
                    m_Thermometer.Range = value;
                }
            }
        }

        protected override double Value
        {
            get
            {
                return m_Thermometer.Value;

            }
            // A NaN is dropped, leaving the previous reading shown. Equal values are also skipped,
            // so the control is written only when the reading actually changes.
            set
            {
                // Avoid NaN's, such as during startup.
                if (!double.IsNaN(value))
                {
                    if (m_Thermometer.Value != value)
                    {
                        m_Thermometer.Value = value;
                    }                }
                //Else just let it drop, indicator will fill in with next value.
            }
        }

        /// <summary>
        /// The base call runs first so `AlarmState` reflects the switch. While alarmed, both fill
        /// colours are overridden, which makes the whole column read as red with a black level.
        /// </summary>
        protected override void SwitchAlarmState()
        {
            base.SwitchAlarmState();
            if (AlarmState.Equals(true))
            {
                m_Thermometer.FillColor = Color.Black;
                m_Thermometer.FillBackColor = Color.Red;
            }
            else
            {
                m_Thermometer.FillColor = m_FillColor;
                m_Thermometer.FillBackColor = m_FillBackColor;
            }
        }
    }
}
