/*
 * Gauge display settings: all state comes from NumericViewInfo, and Clone is overridden only so
 * the copy is a GaugeViewInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NationalInstruments.UI;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<GaugeViewInfo>))]
[Serializable]
public class GaugeViewInfo : NumericViewInfo, IFilterProperties
{
    public GaugeViewInfo()
        : base()
    { }

    public GaugeViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override object Clone()
    {
        GaugeViewInfo clone = new GaugeViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    /// <summary>
    /// No fields are added, so copying is left entirely to the base classes.
    /// </summary>
    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
    }
};
}
