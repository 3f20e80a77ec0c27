using System;
using System.ComponentModel;

using NationalInstruments.SignalExpress.Shared;


#pragma warning disable 1591 // disable warnings on XML comments not present

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// A boolean like binding
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(mxwDefaultTypeConverterT<mxwBooleanProgrammaticParameterBinding>))]
    public class mxwBooleanProgrammaticParameterBinding : mxwProgrammaticParameterBinding
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		public mxwBooleanProgrammaticParameterBinding()
            : base()
		{
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwBooleanProgrammaticParameterBinding(Guid id)
            : base(id)
        {
        }

        /// <summary>
        /// Updates the bound target to the new value. For boolean types except double
        /// the value doesnt need to be scaled and hence we just pass the new value to 
        /// the base implementation
        /// </summary>
        public override void ValueChange(object value)
        {
            // Boolean values reach the parameter unchanged. Unlike the double binding, no Scale is
            // applied here.
            base.ValueChange(value);
        }
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
