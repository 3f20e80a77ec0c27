/*
 * Serializable view settings that add nothing to NumericViewInfo; the separate type gets its own
 * localized property descriptions, and Clone keeps copies of this type.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins
{
    [Serializable]
    [System.ComponentModel.TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<ThermometerViewInfo>))]
    public class ThermometerViewInfo : NumericViewInfo
    {

        #region construction / serialization
        public ThermometerViewInfo()
        {
        }

        /// <summary>
        /// This type has no fields of its own, so the base constructor restores all of the
        /// deserialized state.
        /// </summary>
        public ThermometerViewInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
        base(info, context)
        {
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            // Building this type rather than calling a base clone keeps the copy a
            // ThermometerViewInfo.
            ThermometerViewInfo info = new ThermometerViewInfo();
            info.CopyFrom(this);
            return info;
        }

        protected override void CopyFrom(DataViewInfo other)
        {
            base.CopyFrom(other);
        }

        #endregion
    }
}
