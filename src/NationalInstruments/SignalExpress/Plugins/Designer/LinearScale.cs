using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// Scales value linearly.
    [Serializable]
    [TypeConverter(typeof(mxwLinearScaleConverter))]
    [TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<NationalInstruments.SignalExpress.Plugins.Designer.LinearScale>))]
    public class LinearScale : System.ICloneable
    {
        private double m_Offset = 0.0;
        /// Offset to add after multipying by multiplier.
        public double Offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }
        private double m_Multiplier = 1.0;
        /// The number to multipy the original value with.
        public double Multiplier
        {
            get { return m_Multiplier; }
            set { m_Multiplier = value; }
        }

        /// Returns the scaled value.
        /// <param name="val">Value to be scaled.</param>
        public double ScaleValue(double val)
        {
            // With Multiplier 2 and Offset 3, a value of 5 becomes 5 * 2 + 3 = 13.
            return val * Multiplier + Offset;
        }

        /// <summary>
        /// Converts the linear scale to a user readable string.
        /// </summary>
        /// <returns>User readable string.</returns>
        public override string ToString()
        {
            // Defaults give "x"; Multiplier 2 with Offset 3 gives "2x + 3"; Offset -3 gives "2x +
            // -3". Numbers use the current culture's format, so 2.5 may appear as "2,5".
            string str = "";
            if ( Multiplier != 1.0 )
            {
                str += Multiplier.ToString();
            }
            str += "x";

            if ( Offset != 0.0 )
            {
                str += " + ";
                str += Offset.ToString();
            }
            return str;
        }

        public object Clone()
        {
            // Both fields are doubles, so the memberwise copy shares no state with the original.
            return this.MemberwiseClone();
        }
    }

	/// TypeConvertor class for LinearScale.
	public class mxwLinearScaleConverter : mxwDefaultExpandableTypeConverter
    {
		public override Type ConvertType
		{
			get
			{
				return typeof(LinearScale);
			}
		}
	}
}
