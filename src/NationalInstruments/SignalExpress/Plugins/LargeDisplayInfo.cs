/*
 * Holds the settings of a large numeric readout: a numeric format, a font and an auto-size flag,
 * with horizontal orientation by default. The format is not stored as an object but as the type
 * name, digit count and multiple-of-3 flag from ParseNumericFormatMode, and CreateFormatMode
 * rebuilds it. FilterProperties hides Font from the property grid while AutoSizeText is on.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Runtime.Serialization;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<LargeDisplayInfo>))]
[Serializable]
public class LargeDisplayInfo : GroupableViewInfo, IFilterProperties
{
    /// <summary>
    /// Engineering format by default; this is kept when the stored format keys are missing.
    /// </summary>
    private NumericFormatMode m_FormatMode = NumericFormatMode.CreateEngineeringMode("s");
    private Font m_Font = SystemFonts.DialogFont;
    private bool m_AutoSizeText = true;

    [Category("Appearance")]
    public bool AutoSizeText
    {
        get
        {
            return m_AutoSizeText;
        }
        set
        {
            m_AutoSizeText = value;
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


    public LargeDisplayInfo()
        : base()
    {
        Orientation = System.Windows.Forms.Orientation.Horizontal;
    }

    public LargeDisplayInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // A missing format key raises SerializationException, which is caught so the default
        // format stays. An unrecognised type name makes CreateFormatMode throw a plain Exception,
        // which is not caught here.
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

        // Read outside the try, so these keys have to be present in the stored data.
        Font = info.GetValue("Font", typeof(Font)) as Font;
        AutoSizeText = info.GetBoolean("AutoSizeText");
    }

    public override object Clone()
    {
        LargeDisplayInfo clone = new LargeDisplayInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
        LargeDisplayInfo newOther = other as LargeDisplayInfo;
        AutoSizeText = newOther.AutoSizeText;
        NumericFormat = newOther.NumericFormat;
        Font = newOther.Font;
    }

    /// <summary>
    /// Drops the Font descriptor while AutoSizeText is true, so the grid shows Font only when auto
    /// sizing is off; the font is still copied and saved.
    /// </summary>
    public override void FilterProperties(PropertyDescriptorCollection props)
    {
        if (AutoSizeText)
        {
            props.Remove(props["Font"]);
        }
    }

    public override bool GetHelpPath(out string path)
    {
        return base.GetHelpPath(out path);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("Font", Font);
        info.AddValue("AutoSizeText", AutoSizeText);

        string formatType;
        decimal digits;
        bool multipleOf3;

        // The format is saved in three parts: an engineering mode with format string "EE4" is
        // stored as EngineeringMode, 4 and true.
        ParseNumericFormatMode(NumericFormat, out formatType, out digits, out multipleOf3);
        info.AddValue("formatType", formatType);
        info.AddValue("digits", digits);
        info.AddValue("multipleOf3", multipleOf3);
    }
};

}
