using System;
using System.ComponentModel;

using NationalInstruments.UI;

using NationalInstruments.SignalExpress.Shared;


#pragma warning disable 1591 // disable warnings on XML comments not present
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// A double like binding with scaling capabilities intended primarily for numerical
    /// types
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(mxwDefaultTypeConverterT<mxwDoubleProgrammaticParameterBinding>))]
    [TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<mxwDoubleProgrammaticParameterBinding>))]
    public class mxwDoubleProgrammaticParameterBinding : mxwProgrammaticParameterBinding
    {
		/// <summary>
		/// Constructor.
		/// </summary>
        public mxwDoubleProgrammaticParameterBinding()
            : base()
		{
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwDoubleProgrammaticParameterBinding(Guid id) : base(id) 
        {        
        }

        /// <summary>
        /// Describes the scale to be applied to incoming values before they are
        /// submitted to bound target
        /// </summary>
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual LinearScale Scale
        {
            get
            {
                return m_Scale;
            }
            
            set
            {
                m_Scale = value;
            }
        }

        /// <summary>
        /// Updates the bound parameter, but first it scales the new value before submitting to updates.
        /// </summary>
        public override void ValueChange(object value)
        {
            // The cast needs a boxed double; a boxed int or float throws InvalidCastException. The
            // scaled value, not the incoming one, is what reaches the parameter. With slope 2 and
            // offset 1, an input of 3 is submitted as 7.
            base.ValueChange(Scale.ScaleValue((double)value));
        }

        /// <summary>
        /// Returns the minimum and maximum values permissible for this binding.
        /// </summary>
        public bool GetMinMax(out double min, out double max)
        {
            // Both outputs stay 0 when there is no parameter or it reports no limits, so callers
            // must check the return value.
            min = 0;
            max = 0;
            if (Parameter != null)
            {
                double value1;
                double value2;
                if (Parameter.GetMinMax(out value1, out value2))
                {
                    double value1Scaled = Scale.ScaleValue(value1);
                    double value2Scaled = Scale.ScaleValue(value2);

                    // Min and max are taken after scaling because a negative slope swaps the ends.
                    // Limits 0..10 with slope -1 become -10..0.
                    min = Math.Min(value1Scaled, value2Scaled);
                    max = Math.Max(value1Scaled, value2Scaled);
                    return true;
                }
            }
            return false;
        }

        LinearScale m_Scale = new LinearScale();

    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
