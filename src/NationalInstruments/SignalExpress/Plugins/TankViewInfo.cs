/*
 * Tank display settings that add nothing to NumericViewInfo. Clone is overridden so the copy is a
 * TankViewInfo, and CopyFrom only calls the base copy of the numeric settings.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NationalInstruments.UI;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<TankViewInfo>))]
[Serializable]
public class TankViewInfo : NumericViewInfo
{
    public TankViewInfo()
        : base()
    { }

    public TankViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override object Clone()
    {
        TankViewInfo clone = new TankViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
    }
};
}
