// Stand-in for the vendor's display library (namespace NationalInstruments.UI): ranges, numeric
// formats, axes and plots, with the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace NationalInstruments.UI
{
    /// <summary>
    /// An interval of numbers. The ends may come in either order.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(RangeConverter))]
    public class Range
    {
        private readonly double m_Minimum;
        private readonly double m_Maximum;

        public Range(double minimum, double maximum)
        {
            m_Minimum = minimum;
            m_Maximum = maximum;
        }

        public double Minimum { get { return m_Minimum; } }
        public double Maximum { get { return m_Maximum; } }

        /// <summary>
        /// The nearest number of the range.
        /// </summary>
        public double Coerce(double value)
        {
            double low = Math.Min(m_Minimum, m_Maximum), high = Math.Max(m_Minimum, m_Maximum);
            return Math.Max(low, Math.Min(high, value));
        }

        public override string ToString()
        {
            return m_Minimum.ToString(CultureInfo.CurrentCulture) + ", " + m_Maximum.ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Lets designer code and the property grid write a Range as new Range(min, max).
    /// </summary>
    public class RangeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Range range = value as Range;
            if (range != null && destinationType == typeof(InstanceDescriptor))
                return new InstanceDescriptor(typeof(Range).GetConstructor(new Type[] { typeof(double), typeof(double) }),
                    new object[] { range.Minimum, range.Maximum });
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public enum NumericOutOfRangeMode
    {
        ClipToRange,
        CoerceToRange,
        CoerceUsingIncrement,
    }

    public enum NumericFormatState
    {
        Initial,
        Normal,
    }

    public class NumericFormatModeArgs
    {
        public NumericFormatModeArgs(double value, NumericFormatState state)
        {
            Value = value;
            State = state;
        }

        public double Value { get; private set; }
        public NumericFormatState State { get; private set; }
    }

    /// <summary>
    /// Turns a number into display text. ToString gives "Kind:Key=value", e.g.
    /// "EngineeringMode:Format=s3" or "SimpleDoubleMode:Digits=2".
    /// </summary>
    [Serializable]
    public abstract class NumericFormatMode
    {
        private readonly string m_Kind;
        private readonly string m_Key;
        private readonly string m_Setting;

        private NumericFormatMode(string kind, string key, string setting)
        {
            m_Kind = kind;
            m_Key = key;
            m_Setting = setting;
        }

        public static NumericFormatMode CreateSimpleDoubleMode(int digits)
        {
            return new FixedMode("SimpleDoubleMode", digits, "F");
        }

        public static NumericFormatMode CreateScientificMode(int digits)
        {
            return new FixedMode("ScientificMode", digits, "E");
        }

        public static NumericFormatMode CreateGenericMode(string format)
        {
            return new GenericMode(format);
        }

        /// <summary>
        /// "s" and "sN": an SI prefix, N digits after the point; "EE" and "EEN": an exponent
        /// that is a multiple of 3.
        /// </summary>
        public static NumericFormatMode CreateEngineeringMode(string format)
        {
            return new EngineeringMode(format);
        }

        public static NumericFormatMode CreateHexadecimalMode(int digits, bool padWithZeros)
        {
            return new IntegerMode("HexadecimalMode", digits, 16, padWithZeros);
        }

        public static NumericFormatMode CreateBinaryMode(int digits)
        {
            return new IntegerMode("BinaryMode", digits, 2, true);
        }

        public string FormatValue(object unused, NumericFormatModeArgs args)
        {
            return Format(args.Value);
        }

        protected abstract string Format(double value);

        public override string ToString()
        {
            return m_Kind + ":" + m_Key + "=" + m_Setting;
        }

        [Serializable]
        private class FixedMode : NumericFormatMode
        {
            private readonly string m_Format;

            public FixedMode(string kind, int digits, string letter)
                : base(kind, "Digits", digits.ToString(CultureInfo.InvariantCulture))
            {
                m_Format = letter + digits.ToString(CultureInfo.InvariantCulture);
            }

            protected override string Format(double value)
            {
                return value.ToString(m_Format, CultureInfo.CurrentCulture);
            }
        }

        [Serializable]
        private class GenericMode : NumericFormatMode
        {
            public GenericMode(string format)
                : base("GenericFormatMode", "Format", format)
            {
            }

            protected override string Format(double value)
            {
                return value.ToString(m_Setting, CultureInfo.CurrentCulture);
            }
        }

        [Serializable]
        private class EngineeringMode : NumericFormatMode
        {
            private const string Prefixes = "yzafpnum kMGTPEZY";

            public EngineeringMode(string format)
                : base("EngineeringMode", "Format", format)
            {
            }

            protected override string Format(double value)
            {
                bool exponent = m_Setting.StartsWith("EE", StringComparison.Ordinal);
                string digitText = m_Setting.Substring(exponent ? 2 : 1);
                int digits;
                if (!int.TryParse(digitText, NumberStyles.Integer, CultureInfo.InvariantCulture, out digits))
                    digits = -1;
                if (double.IsNaN(value) || double.IsInfinity(value))
                    return value.ToString(CultureInfo.CurrentCulture);

                int power = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
                if (!exponent)
                    power = Math.Max(-24, Math.Min(24, power));
                double mantissa = value / Math.Pow(10, power);
                string text = digits < 0 ? mantissa.ToString("G4", CultureInfo.CurrentCulture)
                                         : mantissa.ToString("F" + digits, CultureInfo.CurrentCulture);
                if (exponent)
                    return text + "E" + power.ToString(CultureInfo.InvariantCulture);
                char prefix = Prefixes[power / 3 + 8];
                return prefix == ' ' ? text : text + prefix;
            }
        }

        [Serializable]
        private class IntegerMode : NumericFormatMode
        {
            private readonly int m_Digits;
            private readonly int m_Base;
            private readonly bool m_Pad;

            public IntegerMode(string kind, int digits, int radix, bool pad)
                : base(kind, "Digits", digits.ToString(CultureInfo.InvariantCulture))
            {
                m_Digits = digits;
                m_Base = radix;
                m_Pad = pad;
            }

            protected override string Format(double value)
            {
                string text = Convert.ToString((long)Math.Round(value), m_Base).ToUpperInvariant();
                return m_Pad ? text.PadLeft(m_Digits, '0') : text;
            }
        }
    }

    public enum FormatStringMode
    {
        NumericDouble,
        Engineering,
    }

    /// <summary>
    /// A scale label format: "sN" gives N digits after the point.
    /// </summary>
    public class FormatString
    {
        public FormatString(FormatStringMode mode, string format)
        {
            Mode = mode;
            Format = format;
        }

        public FormatStringMode Mode { get; private set; }
        public string Format { get; private set; }

        public string FormatDouble(double value)
        {
            int digits;
            if (!int.TryParse(Format.TrimStart('s'), out digits))
                digits = 2;
            return Mode == FormatStringMode.Engineering
                ? NumericFormatMode.CreateEngineeringMode("s" + digits).FormatValue(null, new NumericFormatModeArgs(value, NumericFormatState.Normal))
                : value.ToString("F" + digits, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// The labelled divisions of a scale.
    /// </summary>
    public class ScaleDivisions
    {
        private FormatString m_LabelFormat = new FormatString(FormatStringMode.NumericDouble, "s2");

        public FormatString LabelFormat
        {
            get { return m_LabelFormat; }
            set { m_LabelFormat = value; }
        }
    }

    public enum NumericScalePosition
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    public enum LinearNumericPointerInteractionModes
    {
        None,
        DragPointer,
    }

    [Flags]
    public enum GraphInteractionModes
    {
        None = 0,
        ZoomX = 1,
        ZoomY = 2,
        ZoomAroundPoint = 4,
        PanX = 8,
        PanY = 16,
        DragCursor = 32,
        DragAxisRange = 64,
        EditRange = 128,
    }

    /// <summary>
    /// XAxis has no members in this stub, unlike the library's axis class, which carries settings
    /// such as its range, mode and caption.
    /// </summary>
    public class XAxis
    {
    }

    /// <summary>
    /// YAxis has no members in this stub, unlike the library's axis class, which carries settings
    /// such as its range, mode and caption.
    /// </summary>
    public class YAxis
    {
    }

    /// <summary>
    /// One line of a graph: the samples of a waveform against their times.
    /// </summary>
    public class WaveformPlot
    {
        private double[] m_Y = new double[0];
        private double m_Start;
        private double m_Interval = 1;

        public WaveformPlot()
        {
        }

        public WaveformPlot(XAxis xAxis, YAxis yAxis)
        {
            XAxis = xAxis;
            YAxis = yAxis;
        }

        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }

        internal event EventHandler Changed;

        public void PlotWaveform(AnalogWaveform<double> waveform)
        {
            m_Y = waveform.GetRawData();
            m_Interval = waveform.PrecisionTiming.SampleInterval.TotalSeconds;
            m_Start = 0;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// The times and values of the plotted points.
        /// </summary>
        public void GetPoints(out double[] x, out double[] y)
        {
            y = m_Y;
            x = new double[m_Y.Length];
            for (int i = 0; i < x.Length; i++)
                x[i] = m_Start + i * m_Interval;
        }
    }

    public class AfterChangeNumericValueEventArgs : EventArgs
    {
        public AfterChangeNumericValueEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; private set; }
        public double NewValue { get; private set; }
    }

    public delegate void AfterChangeNumericValueEventHandler(object sender, AfterChangeNumericValueEventArgs e);
}
