/*
 * Table display settings: DataViewInfo plus a numeric format. The format is copied in CopyFrom and
 * saved as the type name, digit count and multiple-of-3 flag returned by ParseNumericFormatMode,
 * which CreateFormatMode turns back into a mode on load.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<TableViewInfo>))]
[Serializable]
public class TableViewInfo : DataViewInfo
{
    /// <summary>
    /// Engineering default, kept on load when the format keys are missing.
    /// </summary>
    private NumericFormatMode m_FormatMode = NumericFormatMode.CreateEngineeringMode("s");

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

    public TableViewInfo()
        : base()
    {
    }

    public TableViewInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // A missing key raises SerializationException, which is caught here so the default format
        // stays. Any other exception, such as an unrecognised type name in CreateFormatMode,
        // leaves the constructor.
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
        TableViewInfo clone = new TableViewInfo();
        clone.CopyFrom(this);
        return clone;
    }

    protected override void CopyFrom(DataViewInfo other)
    {
        base.CopyFrom(other);
        // Expects other to be a TableViewInfo, which is what Clone passes.
        TableViewInfo newOther = other as TableViewInfo;
        NumericFormat = newOther.NumericFormat;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);

        string formatType;
        decimal digits;
        bool multipleOf3;

        // Saved in three parts because the format itself is not written as an object.
        ParseNumericFormatMode(NumericFormat, out formatType, out digits, out multipleOf3);
        info.AddValue("formatType", formatType);
        info.AddValue("digits", digits);
        info.AddValue("multipleOf3", multipleOf3);
    }
};

}
