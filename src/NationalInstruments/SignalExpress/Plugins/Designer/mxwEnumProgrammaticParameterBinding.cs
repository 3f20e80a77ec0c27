using System;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Shared;

#pragma warning disable 1591 // disable warnings on XML comments not present

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// A enum like binding
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(mxwDefaultTypeConverterT<mxwEnumProgrammaticParameterBinding>))]    
    public class mxwEnumProgrammaticParameterBinding : mxwProgrammaticParameterBinding
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwEnumProgrammaticParameterBinding()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwEnumProgrammaticParameterBinding(Guid id)
            : base(id)
        {
        }
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
