// Stand-in for the vendor's Windows Forms display controls (namespace
// NationalInstruments.UI.WindowsForms): numeric pointers, tank, thermometer, LED, switch, numeric
// edit box and waveform graph, each holding its value and painting it plainly.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A control showing a number within a range. A value outside the range is clipped or coerced
    /// to it; every change of the value, a coercion by a new range too, raises AfterChangeValue.
    /// </summary>
    public abstract class NumericControl : Control, ISupportInitialize
    {
        private Range m_Range = new Range(0, 10);
        private double m_Value;
        private ScaleDivisions m_MajorDivisions = new ScaleDivisions();

        protected NumericControl()
        {
            DoubleBuffered = true;
            OutOfRangeMode = NumericOutOfRangeMode.ClipToRange;
        }

        protected override Size DefaultSize
        {
            get { return new Size(120, 120); }
        }

        public event AfterChangeNumericValueEventHandler AfterChangeValue;

        /// <summary>
        /// OutOfRangeMode is only stored here, and Value always passes through Range.Coerce
        /// whatever the mode; in the library, the mode decides how a value outside the range is
        /// handled.
        /// </summary>
        public NumericOutOfRangeMode OutOfRangeMode { get; set; }

        /// <summary>
        /// CaptionVisible is only stored here, and no caption is ever drawn, whereas the library's
        /// controls show their caption when it is true.
        /// </summary>
        public bool CaptionVisible { get; set; }

        /// <summary>
        /// This stub reads only LabelFormat from MajorDivisions, for the minimum and maximum
        /// labels, and paints no tick marks or intermediate labels; the library draws the major
        /// divisions along the scale.
        /// </summary>
        public ScaleDivisions MajorDivisions
        {
            get { return m_MajorDivisions; }
        }

        /// <summary>
        /// A new range coerces the value into it.
        /// </summary>
        public Range Range
        {
            get { return m_Range; }
            set
            {
                m_Range = value;
                Value = m_Value;
                Invalidate();
            }
        }

        public double Value
        {
            get { return m_Value; }
            set
            {
                double old = m_Value;
                m_Value = m_Range.Coerce(value);
                Invalidate();
                if (m_Value != old)
                    OnAfterChangeValue(new AfterChangeNumericValueEventArgs(old, m_Value));
            }
        }

        protected virtual void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            if (AfterChangeValue != null)
                AfterChangeValue(this, e);
        }

        /// <summary>
        /// Where the value lies in the range, from 0 to 1.
        /// </summary>
        protected double Fraction
        {
            get
            {
                double span = m_Range.Maximum - m_Range.Minimum;
                return span == 0 ? 0 : (m_Value - m_Range.Minimum) / span;
            }
        }

        protected double ValueAtFraction(double fraction)
        {
            return m_Range.Minimum + Math.Max(0, Math.Min(1, fraction)) * (m_Range.Maximum - m_Range.Minimum);
        }

        protected string FormatScale(double value)
        {
            return m_MajorDivisions.LabelFormat.FormatDouble(value);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// A numeric control with a pointer on a dial or a line.
    /// </summary>
    public abstract class NumericPointer : NumericControl
    {
    }

    /// <summary>
    /// A round dial with a needle over 270 degrees.
    /// </summary>
    public class Gauge : NumericPointer
    {
        public Gauge()
        {
            DialColor = Color.Gainsboro;
        }

        public Color DialColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DialPainter.Paint(e.Graphics, ClientRectangle, DialColor, ForeColor, Fraction, 135, 270,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    /// <summary>
    /// A half dial with a needle over 180 degrees.
    /// </summary>
    public class Meter : NumericPointer
    {
        public Meter()
        {
            DialColor = Color.Gainsboro;
        }

        public Color DialColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DialPainter.Paint(e.Graphics, ClientRectangle, DialColor, ForeColor, Fraction, 180, 180,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    /// <summary>
    /// A round knob that the user turns by dragging the mouse around it.
    /// </summary>
    public class Knob : NumericPointer
    {
        public Knob()
        {
            DialColor = Color.Silver;
            PointerColor = Color.Black;
        }

        public Color DialColor { get; set; }
        public Color PointerColor { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TurnTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                TurnTo(e.Location);
        }

        private void TurnTo(Point p)
        {
            double angle = Math.Atan2(p.Y - Height / 2.0, p.X - Width / 2.0) * 180 / Math.PI;
            double fromStart = (angle - 135 + 720) % 360;
            if (fromStart > 270)
                fromStart = fromStart > 315 ? 0 : 270;
            Value = ValueAtFraction(fromStart / 270);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DialPainter.Paint(e.Graphics, ClientRectangle, DialColor, PointerColor, Fraction, 135, 270,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    internal static class DialPainter
    {
        public static void Paint(Graphics g, Rectangle bounds, Color dial, Color needle, double fraction,
            float startAngle, float sweep, string minText, string maxText, Font font)
        {
            int size = Math.Min(bounds.Width, bounds.Height) - 20;
            if (size <= 0)
                return;
            Rectangle r = new Rectangle(bounds.X + (bounds.Width - size) / 2, bounds.Y + (bounds.Height - size) / 2, size, size);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush b = new SolidBrush(dial))
                g.FillEllipse(b, r);
            g.DrawArc(Pens.Black, r, startAngle, sweep);
            double a = (startAngle + sweep * Math.Max(0, Math.Min(1, fraction))) * Math.PI / 180;
            PointF c = new PointF(r.X + size / 2f, r.Y + size / 2f);
            using (Pen p = new Pen(needle, 2))
                g.DrawLine(p, c, new PointF(c.X + (float)Math.Cos(a) * size / 2.2f, c.Y + (float)Math.Sin(a) * size / 2.2f));
            g.DrawString(minText, font, Brushes.Black, r.Left, r.Bottom - font.Height);
            SizeF maxSize = g.MeasureString(maxText, font);
            g.DrawString(maxText, font, Brushes.Black, r.Right - maxSize.Width, r.Bottom - font.Height);
        }
    }

    /// <summary>
    /// A straight scale with a pointer the user can drag, unless the interaction mode is None.
    /// </summary>
    public class Slide : NumericPointer
    {
        public Slide()
        {
            FillColor = Color.SteelBlue;
            ScalePosition = NumericScalePosition.Left;
            InteractionMode = LinearNumericPointerInteractionModes.DragPointer;
        }

        public Color FillColor { get; set; }
        public NumericScalePosition ScalePosition { get; set; }
        public LinearNumericPointerInteractionModes InteractionMode { get; set; }

        private bool Horizontal
        {
            get { return ScalePosition == NumericScalePosition.Top || ScalePosition == NumericScalePosition.Bottom; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            DragTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                DragTo(e.Location);
        }

        private void DragTo(Point p)
        {
            if (InteractionMode == LinearNumericPointerInteractionModes.None)
                return;
            Value = ValueAtFraction(Horizontal ? (double)p.X / Math.Max(1, Width) : 1 - (double)p.Y / Math.Max(1, Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            BarPainter.Paint(e.Graphics, ClientRectangle, Horizontal, FillColor, BackColor, Fraction,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    /// <summary>
    /// A vertical tank filled up to the value.
    /// </summary>
    public class Tank : NumericControl
    {
        public Tank()
        {
            FillColor = Color.DodgerBlue;
            OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
        }

        public Color FillColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            BarPainter.Paint(e.Graphics, ClientRectangle, false, FillColor, Color.White, Fraction,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    /// <summary>
    /// A thermometer column filled up to the value.
    /// </summary>
    public class Thermometer : NumericControl
    {
        public Thermometer()
        {
            FillColor = Color.Red;
            FillBackColor = Color.White;
            OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
        }

        public Color FillColor { get; set; }
        public Color FillBackColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            BarPainter.Paint(e.Graphics, ClientRectangle, false, FillColor, FillBackColor, Fraction,
                FormatScale(Range.Minimum), FormatScale(Range.Maximum), Font);
        }
    }

    internal static class BarPainter
    {
        public static void Paint(Graphics g, Rectangle bounds, bool horizontal, Color fill, Color back, double fraction,
            string minText, string maxText, Font font)
        {
            fraction = Math.Max(0, Math.Min(1, fraction));
            Rectangle bar = horizontal
                ? new Rectangle(bounds.X + 4, bounds.Y + bounds.Height / 2 - 8, bounds.Width - 8, 16)
                : new Rectangle(bounds.X + bounds.Width / 2 - 8, bounds.Y + font.Height, 16, bounds.Height - 2 * font.Height);
            if (bar.Width <= 0 || bar.Height <= 0)
                return;
            using (Brush b = new SolidBrush(back))
                g.FillRectangle(b, bar);
            Rectangle filled = horizontal
                ? new Rectangle(bar.X, bar.Y, (int)(bar.Width * fraction), bar.Height)
                : new Rectangle(bar.X, bar.Bottom - (int)(bar.Height * fraction), bar.Width, (int)(bar.Height * fraction));
            using (Brush b = new SolidBrush(fill))
                g.FillRectangle(b, filled);
            g.DrawRectangle(Pens.Black, bar);
            if (horizontal)
            {
                g.DrawString(minText, font, Brushes.Black, bar.Left, bar.Bottom + 2);
                g.DrawString(maxText, font, Brushes.Black, bar.Right - g.MeasureString(maxText, font).Width, bar.Bottom + 2);
            }
            else
            {
                g.DrawString(maxText, font, Brushes.Black, bar.Right + 2, bar.Top);
                g.DrawString(minText, font, Brushes.Black, bar.Right + 2, bar.Bottom - font.Height);
            }
        }
    }

    /// <summary>
    /// A text box for a number; the typed text is taken when Enter is pressed or the box is left.
    /// </summary>
    public class NumericEdit : NumericControl
    {
        private readonly TextBox m_Text = new TextBox();

        public NumericEdit()
        {
            Range = new Range(double.MinValue, double.MaxValue);
            m_Text.Dock = DockStyle.Fill;
            m_Text.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                    TakeText();
            };
            m_Text.Leave += delegate { TakeText(); };
            Controls.Add(m_Text);
            Height = m_Text.PreferredHeight;
            ShowValue();
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 20); }
        }

        private void TakeText()
        {
            double v;
            if (double.TryParse(m_Text.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                Value = v;
            ShowValue();
        }

        private void ShowValue()
        {
            m_Text.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            ShowValue();
            base.OnAfterChangeValue(e);
        }
    }

    /// <summary>
    /// A round lamp, lit in OnColor while its value is true.
    /// </summary>
    public class Led : Control, ISupportInitialize
    {
        private bool m_Value;

        public Led()
        {
            DoubleBuffered = true;
            OnColor = Color.Lime;
            OffColor = Color.DarkGreen;
        }

        /// <summary>
        /// CaptionVisible is only stored here, and no caption is drawn, unlike the library's LED,
        /// which shows its caption when it is true.
        /// </summary>
        public bool CaptionVisible { get; set; }
        public Color OnColor { get; set; }
        public Color OffColor { get; set; }

        public bool Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Math.Min(Width, Height) - 4;
            if (size <= 0)
                return;
            Rectangle r = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush b = new SolidBrush(m_Value ? OnColor : OffColor))
                e.Graphics.FillEllipse(b, r);
            e.Graphics.DrawEllipse(Pens.Black, r);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// An on/off switch the user toggles with a click.
    /// </summary>
    public class Switch : Control, ISupportInitialize
    {
        private bool m_Value;

        public Switch()
        {
            DoubleBuffered = true;
            OnColor = Color.Lime;
            OffColor = Color.DarkGreen;
        }

        protected override Size DefaultSize
        {
            get { return new Size(60, 90); }
        }

        public event EventHandler ValueChanged;

        public Color OnColor { get; set; }
        public Color OffColor { get; set; }

        public bool Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    Invalidate();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Value = !Value;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(2, 2, Math.Max(1, Width - 5), Math.Max(1, Height - 5));
            using (Brush b = new SolidBrush(m_Value ? OnColor : OffColor))
                e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(Pens.Black, r);
            Rectangle lever = m_Value ? new Rectangle(r.X, r.Y, r.Width, r.Height / 2) : new Rectangle(r.X, r.Y + r.Height / 2, r.Width, r.Height / 2);
            e.Graphics.FillRectangle(Brushes.Gray, lever);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// A graph drawing each plot as a line, both axes scaled to the data.
    /// </summary>
    public class WaveformGraph : Control, ISupportInitialize
    {
        private readonly PlotCollection m_Plots;
        private readonly Collection<XAxis> m_XAxes = new AxisCollection<XAxis>();
        private readonly Collection<YAxis> m_YAxes = new AxisCollection<YAxis>();

        public WaveformGraph()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
            m_Plots = new PlotCollection(this);
        }

        /// <summary>
        /// ImmediateUpdates and InteractionMode are only stored here, and the graph offers no
        /// zooming, panning or cursors; the library uses the interaction mode to enable such mouse
        /// interaction.
        /// </summary>
        public bool ImmediateUpdates { get; set; }
        public GraphInteractionModes InteractionMode { get; set; }

        public PlotCollection Plots { get { return m_Plots; } }
        /// <summary>
        /// The axes added here are never read by OnPaint, so their ranges and modes have no effect;
        /// the library graph scales each plot by its axes, while this stub spans the data of all
        /// plots in both directions.
        /// </summary>
        public AxisCollection<XAxis> XAxes { get { return (AxisCollection<XAxis>)m_XAxes; } }
        public AxisCollection<YAxis> YAxes { get { return (AxisCollection<YAxis>)m_YAxes; } }

        internal void PlotChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Only the plot lines are painted, with no axis scales, grid lines or legend, all of which
        /// the library graph draws.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double xMin = double.MaxValue, xMax = double.MinValue, yMin = double.MaxValue, yMax = double.MinValue;
            foreach (WaveformPlot plot in m_Plots)
            {
                double[] x, y;
                plot.GetPoints(out x, out y);
                for (int i = 0; i < y.Length; i++)
                {
                    xMin = Math.Min(xMin, x[i]); xMax = Math.Max(xMax, x[i]);
                    yMin = Math.Min(yMin, y[i]); yMax = Math.Max(yMax, y[i]);
                }
            }
            if (xMin >= xMax || yMin > yMax)
                return;
            if (yMin == yMax)
            {
                yMin -= 1;
                yMax += 1;
            }
            Color[] colors = { Color.Yellow, Color.Lime, Color.Cyan, Color.Magenta, Color.Orange };
            int n = 0;
            foreach (WaveformPlot plot in m_Plots)
            {
                double[] x, y;
                plot.GetPoints(out x, out y);
                if (y.Length < 2)
                    continue;
                PointF[] points = new PointF[y.Length];
                for (int i = 0; i < y.Length; i++)
                    points[i] = new PointF((float)((x[i] - xMin) / (xMax - xMin) * (Width - 1)),
                        (float)((yMax - y[i]) / (yMax - yMin) * (Height - 1)));
                using (Pen p = new Pen(colors[n++ % colors.Length]))
                    e.Graphics.DrawLines(p, points);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        public class PlotCollection : Collection<WaveformPlot>
        {
            private readonly WaveformGraph m_Graph;

            internal PlotCollection(WaveformGraph graph)
            {
                m_Graph = graph;
            }

            public void AddRange(WaveformPlot[] plots)
            {
                foreach (WaveformPlot plot in plots)
                    Add(plot);
            }

            protected override void InsertItem(int index, WaveformPlot item)
            {
                item.Changed += m_Graph.PlotChanged;
                base.InsertItem(index, item);
                m_Graph.Invalidate();
            }

            protected override void ClearItems()
            {
                foreach (WaveformPlot plot in this)
                    plot.Changed -= m_Graph.PlotChanged;
                base.ClearItems();
                m_Graph.Invalidate();
            }
        }

        public class AxisCollection<T> : Collection<T>
        {
            public void AddRange(T[] axes)
            {
                foreach (T axis in axes)
                    Add(axis);
            }
        }
    }
}
