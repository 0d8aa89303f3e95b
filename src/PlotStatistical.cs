using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// Stacked and statistical cartesian charts.
    /// </summary>
    public partial class Plot
    {
        /// <summary>
        /// Stacked: each set's line on top of the sets before it; scaled: each index's total fills the value axis.
        /// </summary>
        public static Plot CreateLineStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            return new Plot(dataSets, boundary, "Stacked Line Chart", false, o => o.LayoutStack(0, flip, scaled));
        }

        /// <summary>
        /// Stacked: each set's band on top of the sets before it; scaled: each index's total fills the value axis.
        /// </summary>
        public static Plot CreateAreaStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            return new Plot(dataSets, boundary, "Stacked Area Chart", false, o => o.LayoutStack(1, flip, scaled));
        }

        /// <summary>
        /// Stacked: each set's bar on top of the sets before it; scaled: each index's total fills the value axis.
        /// </summary>
        public static Plot CreateBarStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            return new Plot(dataSets, boundary, "Stacked Bar Chart", false, o => o.LayoutStack(2, flip, scaled));
        }

        /// <summary>
        /// A dot per (x, y) pair with a radius of scale times the plot area's shorter side.
        /// </summary>
        public static Plot CreateScatterChart(DataSet dataSetX, DataSet dataSetY, Rectangle3d boundary, double scale)
        {
            return new Plot(new List<DataSet>() { dataSetX, dataSetY }, boundary, "Scatter Plot", true, o => o.LayoutDots(i => scale));
        }

        /// <summary>
        /// A dot per (x, y) pair with a radius mapped from z into domain, as a share of the plot area's shorter side.
        /// </summary>
        public static Plot CreateBubbleChart(DataSet dataSetX, DataSet dataSetY, DataSet dataSetZ, Rectangle3d boundary, Interval domain)
        {
            return new Plot(new List<DataSet>() { dataSetX, dataSetY, dataSetZ }, boundary, "Bubble Plot", true, o => o.LayoutDots(i => domain.ParameterAt(o.dataSets[2].Normalize(o.dataSets[2].Points[i].Value))));
        }

        /// <summary>
        /// Charts a set of bin counts: one point per bin, named by its range.
        /// </summary>
        public static Plot CreateHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, bool flip)
        {
            List<int> bins = BinIndices(dataSet, divisions);
            DataSet counts = new DataSet(BinNames(dataSet.Bounds, divisions).Select((o, b) => new DataPoint(bins.Count(k => k == b)) { Name = o }).ToList());
            counts.Name = dataSet.Name;
            counts.SetLowerBounds(0);
            counts.SetLabels();
            return new Plot(new List<DataSet>() { counts }, boundary, "Histogram Chart", true, o => o.LayoutBars(flip));
        }

        /// <summary>
        /// Each value a block stacked in its bin.
        /// </summary>
        public static Plot CreateStackedHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Stacked Histogram Chart", true, o => o.LayoutHistogramStack(divisions, flip));
        }

        /// <summary>
        /// A candle per index: its body over the range of dataSet0, its wick over the range of dataSet1.
        /// </summary>
        public static Plot CreateCandlestickChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet0, dataSet1 }, boundary, "Candlestick Chart", true, o => o.LayoutSpans(flip, 0.6, 0.08));
        }

        /// <summary>
        /// A bar per point over its range.
        /// </summary>
        public static Plot CreateGanttChart(DataSet dataSet, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Gantt Chart", true, o => o.LayoutSpans(flip, 0.8));
        }

        /// <summary>
        /// A cell per point, a row per set and a column per index, coloured by value.
        /// </summary>
        public static Plot CreateGridChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip)
        {
            return new Plot(dataSets, boundary, "Grid Chart", true, o => o.LayoutGrid(flip));
        }

        /// <summary>
        /// A line per set across an axis per index, each axis scaled to the values at its index.
        /// </summary>
        public static Plot CreateParallelCoordinates(List<DataSet> dataSets, Rectangle3d boundary, bool flip, SmoothingMode smoothing)
        {
            return new Plot(dataSets, boundary, "Parallel Coordinates Chart", false, o => o.LayoutParallel(flip, smoothing, false));
        }

        /// <summary>
        /// The parallel coordinates' lines with the band between each set's line and the next filled.
        /// </summary>
        public static Plot CreateParallelRegions(List<DataSet> dataSets, Rectangle3d boundary, bool flip, SmoothingMode smoothing)
        {
            return new Plot(dataSets, boundary, "Parallel Regions Chart", false, o => o.LayoutParallel(flip, smoothing, true));
        }

        //layouts

        /// <summary>
        /// Stacked lines (kind 0), areas (1) or bars (2): each set from the running total before it up to its own.
        /// </summary>
        protected void LayoutStack(int kind, bool flip, bool scaled)
        {
            List<double[]> levels = this.StackLevels(scaled);
            Interval domain = new Interval(levels.Min(o => o.Min()), levels.Max(o => o.Max()));
            this.SetCartesianAxes(this.Categories(), domain, flip);
            int n = this.MaxCount();
            double radius = this.TextSize * 0.3;
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                int count = this.dataSets[s].Count;
                List<Point3d> floor = Enumerable.Range(0, count).Select(i => new Point3d(CategoryAt(i, n), domain.NormalizedParameterAt(levels[s][i]), 0)).ToList();
                List<Point3d> top = Enumerable.Range(0, count).Select(i => new Point3d(CategoryAt(i, n), domain.NormalizedParameterAt(levels[s + 1][i]), 0)).ToList();
                for (int i = 0; i < count; i++)
                {
                    DataPoint point = this.dataSets[s].Points[i];
                    Color color = this.ColorOf(s, i);
                    Point3d tip = this.Map(top[i].X, top[i].Y, flip);
                    List<Point3d> line = Neighbourhood(top, i).Select(o => this.Map(o.X, o.Y, flip)).ToList();
                    List<Point3d> under = Neighbourhood(floor, i).Select(o => this.Map(o.X, o.Y, flip)).ToList();
                    if (kind == 0) point.SetShape(new Polyline(line).ToNurbsCurve(), this.FrameAt(tip).CreateCircularMesh(radius, color, 12), color, this.FrameAt(tip + this.boundary.Plane.YAxis * radius * 2));
                    else if (kind == 1) point.SetShape(StripOutline(under, line), StripMesh(under, line), color, this.FrameAt(tip));
                    else this.SetBar(point, (i + 0.1) / n, (i + 0.9) / n, floor[i].Y, top[i].Y, flip, color);
                }
            }
        }

        /// <summary>
        /// A dot per index at (x, y) from the first two sets, radius share(i) of the plot area's shorter
        /// side, coloured by the last set; every set's label sits above it.
        /// </summary>
        protected void LayoutDots(Func<int, double> share)
        {
            DataSet x = this.dataSets[0];
            DataSet y = this.dataSets[1];
            int last = this.dataSets.Count - 1;
            this.SetAxis(0, null, x.Bounds);
            this.SetAxis(1, null, y.Bounds);
            double side = Math.Min(this.plotArea.Width, this.plotArea.Height);
            double size = this.TextSize * 0.6;
            for (int i = 0; i < this.dataSets.Min(o => o.Count); i++)
            {
                Point3d center = this.plotArea.PointAt(x.Normalize(x.Points[i].Value), y.Normalize(y.Points[i].Value));
                double radius = share(i) * side;
                Color color = this.ColorOf(last, i);
                for (int s = 0; s <= last; s++)
                {
                    Mesh dot = s == last ? this.FrameAt(center).CreateCircularMesh(radius, color, 24) : null;
                    this.dataSets[s].Points[i].SetShape(null, dot, color, this.FrameAt(center + this.boundary.Plane.YAxis * (radius + size * (last - s + 0.5))));
                }
            }
        }

        /// <summary>
        /// Each value of the first set a unit block stacked on the ones before it in its bin.
        /// </summary>
        protected void LayoutHistogramStack(int divisions, bool flip)
        {
            DataSet set = this.dataSets[0];
            List<int> bins = BinIndices(set, divisions);
            double height = bins.Where(o => o >= 0).GroupBy(o => o).Max(o => o.Count());
            this.SetCartesianAxes(BinNames(set.Bounds, divisions), new Interval(0, height), flip);
            int[] counts = new int[divisions];
            for (int i = 0; i < set.Count; i++)
            {
                int b = bins[i];
                if (b < 0) continue;
                int k = counts[b]++;
                this.SetBar(set.Points[i], (b + 0.1) / divisions, (b + 0.9) / divisions, k / height, (k + 1) / height, flip, this.ColorOf(0, i));
            }
        }

        /// <summary>
        /// A bar per point over its span (Span); set s takes the share widths[s] of its category, centred.
        /// </summary>
        protected void LayoutSpans(bool flip, params double[] widths)
        {
            Interval bounds = this.ValueBounds();
            this.SetCartesianAxes(this.Categories(), bounds, flip);
            int n = this.MaxCount();
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                double w = widths[s] / n / 2;
                for (int i = 0; i < this.dataSets[s].Count; i++)
                {
                    Interval span = Span(this.dataSets[s], this.dataSets[s].Points[i]);
                    double u = CategoryAt(i, n);
                    this.SetBar(this.dataSets[s].Points[i], u - w, u + w, bounds.NormalizedParameterAt(span.T0), bounds.NormalizedParameterAt(span.T1), flip, this.ColorOf(s, i));
                }
            }
        }

        /// <summary>
        /// Columns by index along the category axis, a row per set across it.
        /// </summary>
        protected void LayoutGrid(bool flip)
        {
            int n = this.MaxCount();
            int k = this.dataSets.Count;
            this.SetAxis(flip ? 1 : 0, this.Categories(), this.ValueBounds());
            this.SetAxis(flip ? 0 : 1, this.dataSets.Select((o, s) => o.Name != string.Empty ? o.Name : "Data Set " + s).ToList(), this.ValueBounds());
            for (int s = 0; s < k; s++)
            {
                for (int i = 0; i < this.dataSets[s].Count; i++)
                {
                    this.SetBar(this.dataSets[s].Points[i], i / (double)n, (i + 1.0) / n, s / (double)k, (s + 1.0) / k, flip, this.ColorOf(s, i));
                }
            }
        }

        /// <summary>
        /// Each set's line through its values on the axes at each index (axis j spanning the values at
        /// index j): every point holds a dot and the link to its next point, or with regions the band
        /// between that link and the next set's.
        /// </summary>
        protected void LayoutParallel(bool flip, SmoothingMode smoothing, bool regions)
        {
            int n = this.MaxCount();
            List<Interval> scales = Enumerable.Range(0, n).Select(j => this.dataSets.Where(o => o.Count > j).Select(o => o.Points[j].Value).ToList()).Select(o => new Interval(o.Min(), o.Max())).ToList();
            this.SetAxis(flip ? 1 : 0, this.Categories(), this.ValueBounds());
            this.SetAxis(flip ? 0 : 1, null, new Interval(0, 1));
            List<List<Point3d>> rows = this.dataSets.Select(set => set.Points.Select((o, j) => new Point3d(CategoryAt(j, n), scales[j].NormalizedParameterAt(o.Value), 0)).ToList()).ToList();
            double radius = this.TextSize * 0.3;
            for (int s = 0; s < rows.Count; s++)
            {
                int m = s < rows.Count - 1 ? Math.Min(rows[s].Count, rows[s + 1].Count) : 0;
                for (int i = 0; i < rows[s].Count; i++)
                {
                    Color color = this.ColorOf(s, i);
                    Point3d at = this.Map(rows[s][i].X, rows[s][i].Y, flip);
                    NurbsCurve curve = i < rows[s].Count - 1 ? this.Link(rows[s], i, smoothing, flip) : null;
                    Mesh mesh = this.FrameAt(at).CreateCircularMesh(radius, color, 12);
                    if (regions && i < m - 1)
                    {
                        List<Point3d> a = CurvePoints(curve);
                        List<Point3d> b = CurvePoints(this.Link(rows[s + 1], i, smoothing, flip));
                        curve = StripOutline(a, b);
                        mesh = StripMesh(a, b);
                    }
                    this.dataSets[s].Points[i].SetShape(curve, mesh, color, this.FrameAt(at));
                }
            }
        }

        //layout helpers

        /// <summary>
        /// Row 0 is zeros, row s + 1 the running total by index through set s; scaled divides each
        /// index by its total.
        /// </summary>
        protected List<double[]> StackLevels(bool scaled)
        {
            List<double[]> levels = new List<double[]>() { new double[this.MaxCount()] };
            foreach (DataSet set in this.dataSets)
            {
                double[] next = (double[])levels[levels.Count - 1].Clone();
                for (int i = 0; i < set.Count; i++) next[i] += set.Points[i].Value;
                levels.Add(next);
            }
            if (!scaled) return levels;
            double[] totals = levels[levels.Count - 1];
            return levels.Select(o => o.Select((v, i) => v / totals[i]).ToArray()).ToList();
        }

        /// <summary>
        /// Each point's bin of divisions equal bins over the set's bounds: edges go to the upper bin,
        /// the upper bound to the last; -1 outside the bounds.
        /// </summary>
        protected static List<int> BinIndices(DataSet set, int divisions)
        {
            Interval bounds = set.Bounds;
            return set.Points.Select(o => o.Value < bounds.T0 || o.Value > bounds.T1 ? -1 : Math.Min(divisions - 1, (int)Math.Floor((o.Value - bounds.T0) * divisions / bounds.Length))).ToList();
        }

        /// <summary>
        /// Each bin's range as text.
        /// </summary>
        protected static List<string> BinNames(Interval bounds, int divisions)
        {
            return Enumerable.Range(0, divisions).Select(b => bounds.ParameterAt(b / (double)divisions).ToString("0.##") + " To " + bounds.ParameterAt((b + 1.0) / divisions).ToString("0.##")).ToList();
        }

        /// <summary>
        /// The range a point spans: its interval, else from its set's lower bound to its value.
        /// </summary>
        protected static Interval Span(DataSet set, DataPoint point)
        {
            return point.DataType == DataTypes.Ranged ? point.Domain : new Interval(set.Bounds.T0, point.Value);
        }

        /// <summary>
        /// The link from (u, v) point i of a row to the next: straight, or a Bezier curve leaving and
        /// reaching them along the category axis.
        /// </summary>
        protected NurbsCurve Link(List<Point3d> row, int i, SmoothingMode smoothing, bool flip)
        {
            Vector3d d = new Vector3d((row[i + 1].X - row[i].X) / 3, 0, 0);
            List<Point3d> points = smoothing == SmoothingMode.Polyline ? new List<Point3d>() { row[i], row[i + 1] } : new List<Point3d>() { row[i], row[i] + d, row[i + 1] - d, row[i + 1] };
            return NurbsCurve.Create(false, points.Count - 1, points.Select(o => this.Map(o.X, o.Y, flip)));
        }
    }
}
