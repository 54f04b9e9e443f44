// Stands in for System.Windows.Forms.DataVisualization.Charting (the framework's chart control),
// whose Mono build is empty (ChartAreas.Add throws NotImplementedException). Compiled into the
// program, it offers only the members the bulk report (cPDFPrinter.BulkReport.cs) calls, and DrawToBitmap
// draws a plain bar chart: each point a bar at its X on the X axis range, as high as its Y, in
// its colour, with the series label ("#VALY" = the Y value) above it and the two axis titles.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;

    public class Chart
    {
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 300;
        public Size Size => new Size(Width, Height);
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.SetClip(targetBounds);
                g.FillRectangle(Brushes.White, targetBounds);
                if (ChartAreas.Count == 0) return;
                ChartArea area = ChartAreas[0];
                List<DataPoint> points = Series.SelectMany(s => s.Points).ToList();

                // Plot rectangle: room on the left for the Y labels and title, below for the X
                // labels and title, above for the value labels.
                var plot = Rectangle.FromLTRB(targetBounds.Left + 50, targetBounds.Top + 20,
                    targetBounds.Right - 15, targetBounds.Bottom - 40);

                double xmin = area.AxisX.Minimum ?? (points.Count > 0 ? Math.Min(0, points.Min(p => p.XValue)) : 0);
                double xmax = area.AxisX.Maximum ?? (points.Count > 0 ? points.Max(p => p.XValue) + 1 : 1);
                double ymin = area.AxisY.Minimum ?? 0;
                double ymax = area.AxisY.Maximum ?? NiceMax(points.Count > 0 ? points.Max(p => p.YValue) : 0);
                if (xmax <= xmin) xmax = xmin + 1;
                if (ymax <= ymin) ymax = ymin + 1;
                Func<double, float> px = x => (float)(plot.Left + (x - xmin) / (xmax - xmin) * plot.Width);
                Func<double, float> py = y => (float)(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height);

                // Y axis ticks, labels and grid lines.
                double yint = area.AxisY.Interval > 0 ? area.AxisY.Interval : NiceMax((ymax - ymin) / 5);
                for (double y = ymin; y <= ymax + yint / 1000; y += yint)
                {
                    if (area.AxisY.MajorGrid.Enabled) g.DrawLine(Pens.LightGray, plot.Left, py(y), plot.Right, py(y));
                    string t = y.ToString(CultureInfo.CurrentCulture);
                    SizeF ts = g.MeasureString(t, font);
                    g.DrawString(t, font, Brushes.Black, plot.Left - ts.Width - 3, py(y) - ts.Height / 2);
                }
                // X axis ticks, labels and grid lines.
                double xint = area.AxisX.Interval > 0 ? area.AxisX.Interval : NiceMax((xmax - xmin) / 5);
                for (double x = xmin; x <= xmax + xint / 1000; x += xint)
                {
                    if (area.AxisX.MajorGrid.Enabled) g.DrawLine(Pens.LightGray, px(x), plot.Top, px(x), plot.Bottom);
                    g.DrawLine(Pens.Black, px(x), plot.Bottom, px(x), plot.Bottom + 4);
                    string t = x.ToString(CultureInfo.CurrentCulture);
                    SizeF ts = g.MeasureString(t, font);
                    g.DrawString(t, font, Brushes.Black, px(x) - ts.Width / 2, plot.Bottom + 5);
                }

                // Bars are 0.8 of the smallest distance between two X values wide.
                List<double> xs = points.Select(p => p.XValue).Distinct().OrderBy(x => x).ToList();
                double gap = xint;
                for (int i = 1; i < xs.Count; i++) gap = Math.Min(gap, xs[i] - xs[i - 1]);
                float barwidth = Math.Max(1f, (float)(gap * 0.8 / (xmax - xmin) * plot.Width));
                foreach (Series s in Series)
                {
                    foreach (DataPoint p in s.Points)
                    {
                        float top = py(Math.Max(ymin, Math.Min(ymax, p.YValue)));
                        using (var brush = new SolidBrush(p.Color.IsEmpty ? Color.SteelBlue : p.Color))
                        {
                            g.FillRectangle(brush, px(p.XValue) - barwidth / 2, top, barwidth, plot.Bottom - top);
                        }
                        if (!string.IsNullOrEmpty(s.Label))
                        {
                            string t = s.Label.Replace("#VALY", p.YValue.ToString(CultureInfo.CurrentCulture));
                            SizeF ts = g.MeasureString(t, font);
                            g.DrawString(t, font, Brushes.Black, px(p.XValue) - ts.Width / 2, top - ts.Height - 1);
                        }
                    }
                }

                g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

                // Axis titles: X centred under the labels, Y turned upright at the left edge.
                if (!string.IsNullOrEmpty(area.AxisX.Title))
                {
                    SizeF ts = g.MeasureString(area.AxisX.Title, font);
                    g.DrawString(area.AxisX.Title, font, Brushes.Black, plot.Left + (plot.Width - ts.Width) / 2, plot.Bottom + 20);
                }
                if (!string.IsNullOrEmpty(area.AxisY.Title))
                {
                    SizeF ts = g.MeasureString(area.AxisY.Title, font);
                    GraphicsState state = g.Save();
                    g.TranslateTransform(targetBounds.Left + 2, plot.Top + (plot.Height + ts.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(area.AxisY.Title, font, Brushes.Black, 0, 0);
                    g.Restore(state);
                }
            }
        }

        // The smallest of 1, 2, 5 times a power of ten that is at least the value (1 for 0).
        private static double NiceMax(double value)
        {
            if (value <= 0) return 1;
            double p = Math.Pow(10, Math.Floor(Math.Log10(value)));
            foreach (double m in new[] { 1, 2, 5, 10 })
                if (m * p >= value) return m * p;
            return 10 * p;
        }
    }

    public class ChartAreaCollection : List<ChartArea> { }

    public class ChartArea
    {
        public ChartArea(string name) { Name = name; }
        public string Name { get; set; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    // Kept so the calling code can turn 3D off; the stand-in only draws flat bars.
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int WallWidth { get; set; }
    }

    public class Axis
    {
        // An unset end is worked out from the points when drawing.
        public double? Minimum { get; set; }
        public double? Maximum { get; set; }
        public double Interval { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public string Title { get; set; } = "";
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class SeriesCollection : List<Series>
    {
        public Series Add(string name)
        {
            var s = new Series { Name = name };
            Add(s);
            return s;
        }

        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class Series
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public List<DataPoint> Points { get; } = new List<DataPoint>();
    }

    public class DataPoint
    {
        public Color Color { get; set; }
        public double XValue { get; private set; }
        public double YValue { get; private set; }

        public void SetValueXY(double xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }
    }
}
