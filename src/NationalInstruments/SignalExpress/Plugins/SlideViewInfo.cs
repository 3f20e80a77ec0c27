/*
 * Slide display settings built on NumericViewInfo. The only addition is SlideOrientation, which
 * exposes the inherited Orientation in the Appearance category, so there is no extra field to copy
 * or save.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NationalInstruments.UI;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<SlideViewInfo>))]
[Serializable]
public class SlideViewInfo : NumericViewInfo, ISerializable
{
    public SlideViewInfo()
        : base()
    { }

    /// <summary>
    /// Reads and writes the same field as Orientation, so GroupableViewInfo saves its value under
    /// the Orientation key.
    /// </summary>
    [Category("Appearance")]
    public System.Windows.Forms.Orientation SlideOrientation
    {
        get
        {
            return Orientation;
        }
        set
        {
            Orientation = value;
        }
    }

    public SlideViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override object Clone()
    {
        SlideViewInfo clone = new SlideViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
    }

}

}
