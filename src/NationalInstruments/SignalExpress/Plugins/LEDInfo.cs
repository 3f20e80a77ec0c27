/*
 * Holds the appearance of an LED display: the on and off colors, a font, and whether the text is
 * sized automatically, on top of the inherited orientation. New instances are horizontal. Each
 * setting is copied in CopyFrom, written in GetObjectData and read back in the deserializing
 * constructor under the same key, so a new setting has to be added in all three places.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<LEDInfo>))]
[Serializable]
public class LEDInfo : GroupableViewInfo
{
    private Font m_Font = SystemFonts.DialogFont;
    private bool m_AutoSizeText = true;
    /// <summary>
    /// Defaults for a new LED; CopyFrom and deserialization overwrite them.
    /// </summary>
    private static readonly Color DefaultOnColor = Color.Lime;
    private static readonly Color DefaultOffColor = Color.DarkGreen;
    private Color m_TrueColor = DefaultOnColor;
    private Color m_FalseColor = DefaultOffColor;

    [Category("Appearance")]
    public Color FalseColor
    {
        get
        {
            return m_FalseColor;
        }
        set
        {
            m_FalseColor = value;
        }
    }

    [Category("Appearance")]
    public Color TrueColor
    {
        get
        {
            return m_TrueColor;
        }
        set
        {
            m_TrueColor = value;
        }
    }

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


    public LEDInfo()
    {
        // Only the parameterless path sets horizontal; a deserialized LED keeps the orientation
        // GroupableViewInfo read from the stored data.
        Orientation = System.Windows.Forms.Orientation.Horizontal;
    }

    public LEDInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // A stored null font leaves Font null, since the as cast yields null rather than throwing.
        Font = info.GetValue("Font", typeof(Font)) as Font;
        AutoSizeText = info.GetBoolean("AutoSizeText");
        TrueColor = (Color)info.GetValue("TrueColor", typeof(Color));
        FalseColor = (Color)info.GetValue("FalseColor", typeof(Color));
    }

    public override object Clone()
    {
        LEDInfo clone = new LEDInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
        // Expects other to be an LEDInfo, which is what Clone passes.
        LEDInfo newOther = other as LEDInfo;
        AutoSizeText = newOther.AutoSizeText;
        TrueColor = newOther.TrueColor;
        FalseColor = newOther.FalseColor;
        Font = newOther.Font;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // Font and Color are added as objects, so the formatter serializes their values itself.
        info.AddValue("Font", Font);
        info.AddValue("AutoSizeText", AutoSizeText);
        info.AddValue("TrueColor", TrueColor);
        info.AddValue("FalseColor", FalseColor);
    }
};
}
