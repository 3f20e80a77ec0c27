/*
 * Adds a layout orientation to DataViewInfo for displays that can be grouped, and carries it
 * through cloning and serialization. The orientation is stored as an int under its own key and
 * cast back on load. Subclasses can change the default in their parameterless constructors.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<GroupableViewInfo>))]
[Serializable]
public class GroupableViewInfo : DataViewInfo, ISerializable
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)] //so Orientation property doesn't show up in property view
    public Orientation Orientation
    {
        get
        {
            return m_Orientation;
        }
        set
        {
            m_Orientation = value;
        }
    }

    /// <summary>
    /// Vertical unless a subclass constructor or deserialization replaces it.
    /// </summary>
    Orientation m_Orientation = Orientation.Vertical;

    public GroupableViewInfo()
        : base()
    {
    }

    public GroupableViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Read after the base constructor has finished; a missing key throws here, while failures
        // inside the base constructor are caught there.
        Orientation = (Orientation)info.GetInt32("Orientation");
    }

    public override object Clone()
    {
        GroupableViewInfo clone = new GroupableViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
        // Expects other to be a GroupableViewInfo or a subclass, which is what Clone passes.
        GroupableViewInfo newOther = other as GroupableViewInfo;
        Orientation = newOther.Orientation;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // Stored as its integer value, matching the cast in the deserializing constructor.
        info.AddValue("Orientation", (int)Orientation);
    }
}

}
