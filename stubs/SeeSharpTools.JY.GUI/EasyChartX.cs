// Stand-in for the maker's chart control EasyChartX (SeeSharpTools.JY.GUI): plots its lines, autoscaled, with grid, legend and a click cursor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeeSharpTools.JY.ArrayUtility;

namespace SeeSharpTools.JY.GUI
{
    public class EasyChartX : UserControl
    {
        public enum ChartGradientStyle { None }
        public enum FitType { Range }
        public delegate void CursorEvents(object sender, EasyChartXCursorEventArgs e);
        public event CursorEvents CursorPositionChanged;

        private static readonly Color[] Palette = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Magenta, Color.Teal };
        private double[][] _x = new double[0][];
        private double[][] _y = new double[0][];
        private Rectangle _area;
        private double _x0, _x1, _y0, _y1;

        public EasyChartX()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public EasyChartXAxis AxisX { get; } = new EasyChartXAxis();
        public EasyChartXAxis AxisX2 { get; } = new EasyChartXAxis();
        public EasyChartXAxis AxisY { get; } = new EasyChartXAxis();
        public EasyChartXAxis AxisY2 { get; } = new EasyChartXAxis();
        public Color ChartAreaBackColor { get; set; } = Color.White;
        public bool Cumulitive { get; set; }
        public ChartGradientStyle GradientStyle { get; set; }
        public Color LegendBackColor { get; set; } = Color.Transparent;
        public Font LegendFont { get; set; } = DefaultFont;
        public Color LegendForeColor { get; set; } = Color.Black;
        public bool LegendVisible { get; set; } = true;
        public EasyChartXMiscellaneous Miscellaneous { get; } = new EasyChartXMiscellaneous();
        public bool SplitView { get; set; }
        public EasyChartXCursor XCursor { get; } = new EasyChartXCursor();
        public EasyChartXCursor YCursor { get; } = new EasyChartXCursor();
        public List<EasyChartXSeries> LineSeries { get; } = new List<EasyChartXSeries>();
        public List<EasyChartXSeries> Series { get { return LineSeries; } }

        /// <summary>
        /// Adds default series (named SeriesN) or drops the last ones until there are value of them.
        /// </summary>
        public int SeriesCount
        {
            get { return LineSeries.Count; }
            set
            {
                while (LineSeries.Count < value)
                {
                    LineSeries.Add(new EasyChartXSeries { Name = "Series" + LineSeries.Count, Color = Palette[LineSeries.Count % Palette.Length] });
                }
                LineSeries.RemoveRange(value, LineSeries.Count - value);
                Invalidate();
            }
        }

        /// <summary>
        /// Plots one line a row (MajorOrder.Row) or a column of data; sample i lies at x = t0 + i * dt.
        /// </summary>
        public void Plot(double[,] data, double t0, double dt, MajorOrder majorOrder)
        {
            bool byRow = majorOrder == MajorOrder.Row;
            int lines = data.GetLength(byRow ? 0 : 1), points = data.GetLength(byRow ? 1 : 0);
            double[][] x = new double[lines][], y = new double[lines][];
            for (int l = 0; l < lines; l++)
            {
                x[l] = new double[points];
                y[l] = new double[points];
                for (int i = 0; i < points; i++)
                {
                    x[l][i] = t0 + i * dt;
                    y[l][i] = byRow ? data[l, i] : data[i, l];
                }
            }
            Plot(x, y);
        }

        /// <summary>
        /// Plots line l through the points (x[l][i], y[l][i]); the chart then has one series a line.
        /// </summary>
        public void Plot(double[][] x, double[][] y)
        {
            _x = x;
            _y = y;
            SeriesCount = y.Length;
        }

        public void Clear()
        {
            _x = new double[0][];
            _y = new double[0][];
            Invalidate();
        }

        private static void Range(EasyChartXAxis axis, IEnumerable<double> values, out double min, out double max)
        {
            min = axis.Minimum;
            max = axis.Maximum;
            double[] finite = values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToArray();
            if (axis.AutoScale && finite.Length > 0)
            {
                min = finite.Min();
                max = finite.Max();
            }
            if (max <= min)
            {
                max = min + 1;
            }
        }

        private PointF ToScreen(double x, double y)
        {
            return new PointF((float)(_area.Left + (x - _x0) / (_x1 - _x0) * _area.Width), (float)(_area.Bottom - (y - _y0) / (_y1 - _y0) * _area.Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            _area = new Rectangle(60, 10, Width - 70, Height - 35);
            if (_area.Width <= 0 || _area.Height <= 0)
            {
                return;
            }
            List<int> shown = Enumerable.Range(0, Math.Min(_y.Length, SeriesCount)).Where(l => LineSeries[l].Visible).ToList();
            Range(AxisX, shown.SelectMany(l => _x[l]), out _x0, out _x1);
            Range(AxisY, shown.SelectMany(l => _y[l]), out _y0, out _y1);
            using (Brush back = new SolidBrush(ChartAreaBackColor))
            {
                g.FillRectangle(back, _area);
            }
            int grids = AxisY.MajorGridCount > 0 ? AxisY.MajorGridCount : 5;
            using (Pen grid = new Pen(Color.FromArgb(60, AxisX.MajorGridColor)))
            {
                for (int i = 0; i <= grids; i++)
                {
                    float gx = _area.Left + _area.Width * i / (float)grids, gy = _area.Bottom - _area.Height * i / (float)grids;
                    g.DrawLine(grid, gx, _area.Top, gx, _area.Bottom);
                    g.DrawLine(grid, _area.Left, gy, _area.Right, gy);
                    TextRenderer.DrawText(g, (_x0 + (_x1 - _x0) * i / grids).ToString("G4"), Font, new Point((int)gx - 15, _area.Bottom + 3), AxisX.Color);
                    TextRenderer.DrawText(g, (_y0 + (_y1 - _y0) * i / grids).ToString("G4"), Font, new Point(2, (int)gy - 7), AxisY.Color);
                }
            }
            g.DrawRectangle(Pens.Black, _area);
            g.SetClip(_area);
            foreach (int l in shown)
            {
                int n = Math.Min(_x[l].Length, _y[l].Length), step = Math.Max(1, n / (2 * _area.Width));
                PointF[] points = Enumerable.Range(0, (n + step - 1) / step).Select(i => ToScreen(_x[l][i * step], _y[l][i * step])).ToArray();
                using (Pen pen = new Pen(LineSeries[l].Color, (float)LineSeries[l].Width))
                {
                    if (points.Length > 1)
                    {
                        g.DrawLines(pen, points);
                    }
                }
            }
            if (!double.IsNaN(XCursor.Value))
            {
                using (Pen cursor = new Pen(XCursor.Color))
                {
                    g.DrawLine(cursor, ToScreen(XCursor.Value, _y0).X, _area.Top, ToScreen(XCursor.Value, _y0).X, _area.Bottom);
                }
            }
            g.ResetClip();
            for (int i = 0; LegendVisible && i < shown.Count; i++)
            {
                TextRenderer.DrawText(g, LineSeries[shown[i]].Name, LegendFont, new Point(_area.Right - 120, _area.Top + 4 + i * (LegendFont.Height + 2)), LineSeries[shown[i]].Color, LegendBackColor);
            }
        }

        /// <summary>
        /// A click in the plot area puts both cursors there and reports it for the first series.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (XCursor.Mode != EasyChartXCursor.CursorMode.Disabled && _area.Contains(e.Location))
            {
                XCursor.Value = _x0 + (e.X - _area.Left) * (_x1 - _x0) / _area.Width;
                YCursor.Value = _y0 + (_area.Bottom - e.Y) * (_y1 - _y0) / _area.Height;
                Invalidate();
                CursorPositionChanged?.Invoke(this, new EasyChartXCursorEventArgs { ParentChart = this, ParentChartArea = this, SeriesIndex = _y.Length > 0 ? 0 : -1 });
            }
        }
    }

    public class EasyChartXAxis
    {
        public enum GridStyle { Solid }
        public enum AxisTextOrientation { Auto }
        public enum AxisTextPosition { Center }
        public enum PlotAxis { Primary }

        public bool AutoScale { get; set; } = true;
        public bool AutoZoomReset { get; set; }
        public Color Color { get; set; } = Color.Black;
        public bool InitWithScaleView { get; set; }
        public bool IsLogarithmic { get; set; }
        public int LabelAngle { get; set; }
        public bool LabelEnabled { get; set; } = true;
        public string LabelFormat { get; set; }
        public Color MajorGridColor { get; set; } = Color.Black;
        public int MajorGridCount { get; set; } = -1;
        public bool MajorGridEnabled { get; set; } = true;
        public GridStyle MajorGridType { get; set; }
        public double Maximum { get; set; } = 1;
        public double Minimum { get; set; }
        public Color MinorGridColor { get; set; } = Color.Black;
        public bool MinorGridEnabled { get; set; }
        public GridStyle MinorGridType { get; set; }
        public float TickWidth { get; set; } = 1;
        public string Title { get; set; } = "";
        public AxisTextOrientation TitleOrientation { get; set; }
        public AxisTextPosition TitlePosition { get; set; }
        public double ViewMaximum { get; set; }
        public double ViewMinimum { get; set; }
    }

    public class EasyChartXSeries
    {
        public enum MarkerType { None }
        public enum LineType { FastLine }
        public enum LineWidth { Thin = 1 }

        public Color Color { get; set; } = Color.Red;
        public MarkerType Marker { get; set; }
        public string Name { get; set; }
        public LineType Type { get; set; }
        public bool Visible { get; set; } = true;
        public LineWidth Width { get; set; } = LineWidth.Thin;
        public EasyChartXAxis.PlotAxis XPlotAxis { get; set; }
        public EasyChartXAxis.PlotAxis YPlotAxis { get; set; }
    }

    public class EasyChartXCursor
    {
        public enum CursorMode { Disabled, Zoom }

        public bool AutoInterval { get; set; } = true;
        public Color Color { get; set; } = Color.Red;
        public double Interval { get; set; } = 0.001;
        public CursorMode Mode { get; set; }
        public Color SelectionColor { get; set; } = Color.LightGray;
        public double Value { get; set; } = double.NaN;
    }

    public class EasyChartXCursorEventArgs : EventArgs
    {
        public EasyChartX ParentChart { get; set; }
        /// <summary>
        /// The plot area holding the cursors; this stand-in has one area, the chart itself.
        /// </summary>
        public EasyChartX ParentChartArea { get; set; }
        public int SeriesIndex { get; set; }
    }

    public class EasyChartXMiscellaneous
    {
        public bool CheckInfinity { get; set; }
        public bool CheckNaN { get; set; }
        public bool CheckNegtiveOrZero { get; set; }
        public int DirectionChartCount { get; set; } = 3;
        public EasyChartX.FitType Fitting { get; set; }
        public int MarkerSize { get; set; } = 7;
        public int MaxSeriesCount { get; set; } = 32;
        public int MaxSeriesPointCount { get; set; } = 4000;
        public bool ShowFunctionMenu { get; set; }
        public float SplitLayoutColumnInterval { get; set; }
        public EasyChartXUtility.LayoutDirection SplitLayoutDirection { get; set; }
        public float SplitLayoutRowInterval { get; set; }
        public bool SplitViewAutoLayout { get; set; } = true;
    }

    public static class EasyChartXUtility
    {
        public enum LayoutDirection { LeftToRight }
    }
}
