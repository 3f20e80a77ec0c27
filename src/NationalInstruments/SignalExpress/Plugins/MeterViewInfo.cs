/*
 * Meter display settings: all state comes from NumericViewInfo, Clone is overridden only to return
 * a MeterViewInfo, and CopyFrom adds nothing to the base copy.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NationalInstruments.UI;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<MeterViewInfo>))]
[Serializable]
public class MeterViewInfo : NumericViewInfo
{
    public MeterViewInfo()
        : base()
    { }

    public MeterViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override object Clone()
    {
        MeterViewInfo clone = new MeterViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
    }
};
}
