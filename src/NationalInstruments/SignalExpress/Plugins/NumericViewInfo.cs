/*
 * Holds the settings shared by the gauge, meter, slide and tank displays: auto scaling, a fixed
 * range, a numeric format, a font, and whether the signal name and value are shown. Each setting
 * is copied in CopyFrom and saved under its own key. The range is split into two doubles and the
 * format into type name, digits and flag, and both are rebuilt on load. FilterProperties hides
 * Range while AutoScale is on.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using NationalInstruments.UI;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<NumericViewInfo>))]
[Serializable]
public class NumericViewInfo : GroupableViewInfo, IFilterProperties, ISerializable
{
    /// <summary>
    /// Backs ShowNumericValue and is saved under the key ShowDigital.
    /// </summary>
    private bool m_ShowDigital = true;
    private NumericFormatMode m_FormatMode = NumericFormatMode.CreateEngineeringMode("s");
    private bool m_AutoScale = true;
    /// <summary>
    /// Backs ShowSignalName and is saved under the key ShowDescription.
    /// </summary>
    bool m_ShowDescription = true;
    private Font m_Font = SystemFonts.DialogFont;
    /// <summary>
    /// Default range of 0 to 10; it is hidden in the property grid while AutoScale is true.
    /// </summary>
    Range m_Range = new Range(0, 10.0);

    [Category("Behavior")]
    public bool AutoScale
    {
        get
        {
            return m_AutoScale;
        }
        set
        {
            m_AutoScale = value;
        }
    }

    [Category("Behavior")]
    public Range Range
    {
        get
        {
            return m_Range;
        }
        set
        {
            m_Range = value;
        }
    }

    [Category("Appearance")]
    public NumericFormatMode NumericFormat
    {
        get
        {
            return m_FormatMode;
        }
        set
        {
            m_FormatMode = value;
        }
    }

    [TypeConverter(typeof(mswFontConverter))]
    [Editor(typeof(mswFontEditor), typeof(UITypeEditor))]
    [Category("Appearance")]
    public Font Font
    {
        get
        {
            return m_Font;
        }
        set
        {
            m_Font = value;
        }
    }

    [Category("Appearance")]
    public bool ShowSignalName
    {
        get
        {
            return m_ShowDescription;
        }
        set
        {
            m_ShowDescription = value;
        }
    }

    [Category("Appearance")]
    public bool ShowNumericValue
    {
        get
        {
            return m_ShowDigital;
        }
        set
        {
            m_ShowDigital = value;
        }
    }

    public NumericViewInfo()
        : base()
    {
    }

    public NumericViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // These keys are read outside the try, so a missing one throws out of the constructor.
        AutoScale = info.GetBoolean("AutoScale");
        ShowSignalName = info.GetBoolean("ShowDescription");
        ShowNumericValue = info.GetBoolean("ShowDigital");
        Font = info.GetValue("Font", typeof(Font)) as Font;
        // Rebuilt from the two doubles GetObjectData wrote, not stored as an object.
        Range = new Range(info.GetDouble("RangeMin"), info.GetDouble("RangeMax"));
        // Only the format keys are optional: if any is missing, the SerializationException is
        // caught and the engineering default stays.
        try
        {
            //Get the names of all the possible signals
            string formatType = info.GetString("formatType");
            bool multipleOf3 = info.GetBoolean("multipleOf3");
            decimal digits = info.GetDecimal("digits");
            NumericFormat = CreateFormatMode(formatType, digits, multipleOf3);
        }
        catch (SerializationException)
        {

        }
    }

    public override object Clone()
    {
        NumericViewInfo clone = new NumericViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
        // Expects other to be a NumericViewInfo; every Clone override shown passes an instance of
        // its own, derived type.
        NumericViewInfo newOther = other as NumericViewInfo;
        AutoScale = newOther.AutoScale;
        ShowNumericValue = newOther.ShowNumericValue;
        ShowSignalName = newOther.ShowSignalName;
        NumericFormat = newOther.NumericFormat;
        Font = newOther.Font;
        Range = newOther.Range;
    }

    /// <summary>
    /// Drops the Range descriptor while AutoScale is true; Range is still copied and saved.
    /// </summary>
    public override void FilterProperties(PropertyDescriptorCollection props)
    {
        if (AutoScale)
        {
            props.Remove(props["Range"]);
        }

    }
    public override bool GetHelpPath(out string path)
    {
        return base.GetHelpPath(out path);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("AutoScale", AutoScale);
        info.AddValue("ShowDigital", ShowNumericValue);
        info.AddValue("ShowDescription", ShowSignalName);
        info.AddValue("Font", Font);
        // The range is split into RangeMin and RangeMax, which the constructor combines again.
        info.AddValue("RangeMin", Range.Minimum);
        info.AddValue("RangeMax", Range.Maximum);

        string formatType;
        decimal digits;
        bool multipleOf3;

        // Keys shared with LargeDisplayInfo and TableViewInfo, and rebuilt on load by
        // CreateFormatMode.
        ParseNumericFormatMode(NumericFormat, out formatType, out digits, out multipleOf3);
        info.AddValue("formatType", formatType);
        info.AddValue("digits", digits);
        info.AddValue("multipleOf3", multipleOf3);
    }
};
}
