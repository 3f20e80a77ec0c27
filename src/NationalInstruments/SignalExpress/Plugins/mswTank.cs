/*
 * Shows one numeric value as a tank indicator. It maps the `NumericDataView` `Range` and `Value`
 * onto the tank control and recolours the fill red during an alarm. The normal fill colour is
 * captured once at construction so it can be restored when the alarm clears.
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
    public partial class mswTank : NumericDataView
    {
        private Color m_FillColor;

        #region Constructor
        public mswTank()
        {
            InitializeComponent();

            // Line below to set z-order for design-time
            this.Controls.SetChildIndex(m_Tank, 0);
            // Read after `InitializeComponent`, so it holds the tank's fill colour as configured
            // at startup, which is the colour restored when an alarm ends.
            m_FillColor = m_Tank.FillColor;
        }
        #endregion

        
        public override DataViewInfo CreateInfo()
        {
            return new TankViewInfo();
        }

        public TankViewInfo TankInfo
        {
            get
            {
                return Info as TankViewInfo;
            }
        }

        protected override Range Range
        {
            get
            {
                return m_Tank.Range;
            }
            set
            {
                // Assigning only on change avoids redundant updates to the control when the same
                // range is set repeatedly.
                if (m_Tank.Range != value)
                {
                    m_Tank.Range = value;
                }
            }
        }

        protected override double Value
        {
            get
            {
                return m_Tank.Value;

            }
            // A NaN is dropped, so the tank keeps showing its previous value until a real number
            // arrives.
            set
            {
                // Avoid NaN's, such as during startup.
                if (!double.IsNaN(value))
                {
                    if (m_Tank.Value != value)
                    {
                        m_Tank.Value = value;
                    }                }
                //Else just let it drop, indicator will fill in with next value.
            }
        }

        /// <summary>
        /// The base call runs first; the fill colour is then chosen from the resulting
        /// `AlarmState`.
        /// </summary>
        protected override void SwitchAlarmState()
        {
            base.SwitchAlarmState();
            if (AlarmState.Equals(true))
            {
                m_Tank.FillColor = Color.Red;
            }
            else
            {
                m_Tank.FillColor = m_FillColor;
            }
        }
    }
}
