using PlotPlus.Enums;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// Radial charts, centred in the plot area.
    /// </summary>
    public partial class Plot
    {
        public static Plot CreatePieChart(DataSet dataSet, Rectangle3d boundary)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Pie Chart", true, o => o.LayoutRings(0));
        }

        public static Plot CreateDonutChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Donut Chart", true, o => o.LayoutRings(inner));
        }

        /// <summary>
        /// Stacked: a ring per set, the first innermost.
        /// </summary>
        public static Plot CreateDonutChart(List<DataSet> dataSets, Rectangle3d boundary, double inner)
        {
            return new Plot(dataSets, boundary, "Donut Chart", true, o => o.LayoutRings(inner));
        }

        /// <summary>
        /// Stacked gauges: a ring per point sweeping its value's share of the bounds.
        /// </summary>
        public static Plot CreateCirclularChart(DataSet dataSet, Rectangle3d boundary)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Gauges Chart", true, o => o.LayoutGauges());
        }

        public static Plot CreateRadarChart(DataSet dataSet, Rectangle3d boundary)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Radar Chart", true, o => o.LayoutRadar(false, false));
        }

        /// <summary>
        /// Overlay: every set's polygon on the same rings.
        /// </summary>
        public static Plot CreateRadarChart(List<DataSet> dataSets, Rectangle3d boundary)
        {
            return new Plot(dataSets, boundary, "Radar Chart", false, o => o.LayoutRadar(false, false));
        }

        public static Plot CreateRadarStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool scaled)
        {
            return new Plot(dataSets, boundary, "Radar Chart", false, o => o.LayoutRadar(true, scaled));
        }

        public static Plot CreateRadialBarChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Radial Bar Chart", true, o => o.LayoutRadialBars(inner, 0.1, false, false));
        }

        public static Plot CreateRadialBarStackChart(List<DataSet> dataSets, Rectangle3d boundary, double inner, bool scaled)
        {
            return new Plot(dataSets, boundary, "Radial Bar Chart", false, o => o.LayoutRadialBars(inner, 0.1, true, scaled));
        }

        public static Plot CreateRadialHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, double inner)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Radial Histogram", true, o => o.LayoutRadialHistogram(divisions, inner));
        }

        public static Plot CreatePolarChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Polar Chart", true, o => o.LayoutRadialBars(inner, 0, false, false));
        }

        public static Plot CreatePolarStackChart(List<DataSet> dataSets, Rectangle3d boundary, double inner, bool scaled)
        {
            return new Plot(dataSets, boundary, "Polar Chart", false, o => o.LayoutRadialBars(inner, 0, true, scaled));
        }

        public static Plot CreateRadialGridChart(List<DataSet> dataSets, Rectangle3d boundary, double inner)
        {
            return new Plot(dataSets, boundary, "Radial Grid Chart", true, o => o.LayoutRadialGrid(inner));
        }

        //polar mapping

        /// <summary>
        /// The outer radius: half the plot area's smaller side.
        /// </summary>
        protected double OuterRadius { get { return Math.Min(this.plotArea.Width, this.plotArea.Height) / 2.0; } }

        /// <summary>
        /// The point at turn share t, clockwise from the top, and radius share r of the outer
        /// radius around the plot area's centre.
        /// </summary>
        protected Point3d PolarPoint(double t, double r)
        {
            double radius = r * this.OuterRadius;
            double angle = 2 * Math.PI * t;
            return this.plotArea.Center + this.boundary.Plane.XAxis * radius * Math.Sin(angle) + this.boundary.Plane.YAxis * radius * Math.Cos(angle);
        }

        /// <summary>
        /// Points along the arc from turn share t0 to t1 at radius share r, one per 1/120 turn.
        /// </summary>
        protected List<Point3d> PolarArc(double t0, double t1, double r)
        {
            int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(t1 - t0) * 120));
            return Enumerable.Range(0, n + 1).Select(k => this.PolarPoint(t0 + (t1 - t0) * k / n, r)).ToList();
        }

        /// <summary>
        /// Gives a point the ring sector from turn share t0 to t1 between radius shares r0 and r1,
        /// with its label at the sector's middle.
        /// </summary>
        protected void SetSector(DataPoint point, double t0, double t1, double r0, double r1, Color color)
        {
            List<Point3d> inner = this.PolarArc(t0, t1, r0);
            List<Point3d> outer = this.PolarArc(t0, t1, r1);
            point.SetShape(StripOutline(inner, outer), StripMesh(inner, outer), color, this.FrameAt(this.PolarPoint((t0 + t1) / 2, (r0 + r1) / 2)));
        }

        //radial axes

        /// <summary>
        /// Axis 0: the rim, and spokes from radius share r0 at the turn shares with their names
        /// outside the rim.
        /// </summary>
        protected void SetSpokes(List<double> turns, List<string> names, double r0)
        {
            Axis axis = this.axes[0];
            double size = axis.Size > 0 ? axis.Size : this.TextSize * 0.6;
            axis.Line = new Shape(new Polyline(this.PolarArc(0, 1, 1)).ToNurbsCurve(), Graphics.Outline);
            for (int k = 0; k < turns.Count; k++)
            {
                axis.Grids.Add(new Shape(new Polyline(new[] { this.PolarPoint(turns[k], r0), this.PolarPoint(turns[k], 1) }).ToNurbsCurve(), new Graphic(0.5, Color.LightGray)));
                double x = Math.Sin(2 * Math.PI * turns[k]);
                double y = Math.Cos(2 * Math.PI * turns[k]);
                TextHorizontalAlignment horizontal = x > 0.1 ? TextHorizontalAlignment.Left : x < -0.1 ? TextHorizontalAlignment.Right : TextHorizontalAlignment.Center;
                TextVerticalAlignment vertical = y > 0.1 ? TextVerticalAlignment.Bottom : y < -0.1 ? TextVerticalAlignment.Top : TextVerticalAlignment.Middle;
                axis.Labels.Add(this.RadialLabel(axis, size, names[k], this.PolarPoint(turns[k], 1 + size / this.OuterRadius), horizontal, vertical));
            }
        }

        /// <summary>
        /// Axis 1: rings at the radius shares, named left of the top spoke, which is its line.
        /// </summary>
        protected void SetRings(List<double> radii, List<string> names)
        {
            Axis axis = this.axes[1];
            double size = axis.Size > 0 ? axis.Size : this.TextSize * 0.6;
            axis.Line = new Shape(new Polyline(new[] { this.PolarPoint(0, radii.Min()), this.PolarPoint(0, radii.Max()) }).ToNurbsCurve(), Graphics.Outline);
            for (int k = 0; k < radii.Count; k++)
            {
                axis.Grids.Add(new Shape(new Polyline(this.PolarArc(0, 1, radii[k])).ToNurbsCurve(), new Graphic(0.5, Color.LightGray)));
                Point3d origin = this.PolarPoint(0, radii[k]) - this.boundary.Plane.XAxis * size * 0.5;
                axis.Labels.Add(this.RadialLabel(axis, size, names[k], origin, TextHorizontalAlignment.Right, TextVerticalAlignment.Middle));
            }
        }

        /// <summary>
        /// Rings at axis 1's StepCount equal steps of the domain, from radius share r0 to the rim.
        /// </summary>
        protected void SetValueRings(Interval domain, double r0)
        {
            int count = Math.Max(1, this.axes[1].StepCount);
            List<double> steps = Enumerable.Range(0, count + 1).Select(k => k / (double)count).ToList();
            this.SetRings(steps.Select(o => r0 + (1 - r0) * o).ToList(), steps.Select(o => domain.ParameterAt(o).ToString("0.##")).ToList());
        }

        /// <summary>
        /// Spokes through the middle of each category's sector, named by the categories.
        /// </summary>
        protected void SetCategorySpokes(double r0)
        {
            List<string> categories = this.Categories();
            this.SetSpokes(categories.Select((o, i) => CategoryAt(i, categories.Count)).ToList(), categories, r0);
        }

        private Label RadialLabel(Axis axis, double size, string content, Point3d origin, TextHorizontalAlignment horizontal, TextVerticalAlignment vertical)
        {
            Label label = new Label(content, this.FrameAt(origin));
            label.Font.Size = size;
            label.Scale = axis.Scale;
            label.Horizontal = horizontal;
            label.Vertical = vertical;
            label.UseTextColor = true;
            return label;
        }

        //radial layouts

        /// <summary>
        /// Each point's radial span as shares of the rings' domain: from the lower bound to its
        /// value, or stacked per index from 0 on the sets before it (scaled: on the index's total).
        /// </summary>
        protected List<List<Interval>> RadialShares(bool stacked, bool scaled, out Interval domain)
        {
            double[] totals = new double[this.MaxCount()];
            double[] below = new double[totals.Length];
            foreach (DataSet set in this.dataSets) for (int i = 0; i < set.Count; i++) totals[i] += set.Points[i].Value;
            domain = !stacked ? this.ValueBounds() : new Interval(0, scaled ? 1 : totals.Max());
            List<List<Interval>> shares = new List<List<Interval>>();
            foreach (DataSet set in this.dataSets)
            {
                List<Interval> spans = new List<Interval>();
                for (int i = 0; i < set.Count; i++)
                {
                    double value = set.Points[i].Value;
                    double whole = scaled ? totals[i] : domain.T1;
                    spans.Add(stacked ? new Interval(below[i] / whole, (below[i] + value) / whole) : new Interval(0, (value - domain.T0) / domain.Length));
                    below[i] += value;
                }
                shares.Add(spans);
            }
            return shares;
        }

        /// <summary>
        /// A ring per set between the inner offset and the rim, each point's sector sweeping its
        /// share of the set's total.
        /// </summary>
        protected void LayoutRings(double inner)
        {
            int k = this.dataSets.Count;
            for (int s = 0; s < k; s++)
            {
                DataSet set = this.dataSets[s];
                double total = set.Values.Sum();
                double t = 0;
                for (int i = 0; i < set.Count; i++)
                {
                    double sweep = set.Points[i].Value / total;
                    this.SetSector(set.Points[i], t, t + sweep, inner + (1 - inner) * s / k, inner + (1 - inner) * (s + 1) / k, this.ColorOf(s, i));
                    t += sweep;
                }
            }
        }

        /// <summary>
        /// A ring per point, the first innermost, its arc sweeping the value's share of the set's
        /// bounds from the top; the rings' tracks and names on axis 1, value steps on the spokes.
        /// </summary>
        protected void LayoutGauges()
        {
            DataSet set = this.dataSets[0];
            int n = set.Count;
            int count = Math.Max(1, this.axes[0].StepCount);
            List<double> steps = Enumerable.Range(0, count).Select(k => k / (double)count).ToList();
            this.SetSpokes(steps, steps.Select(o => set.Bounds.ParameterAt(o).ToString("0.##")).ToList(), 1.0 / (n + 1));
            this.SetRings(Enumerable.Range(0, n).Select(i => (i + 1.6) / (n + 1)).ToList(), this.Categories());
            for (int i = 0; i < n; i++) this.SetSector(set.Points[i], 0, set.Normalize(set.Points[i].Value), (i + 1.2) / (n + 1), (i + 2.0) / (n + 1), this.ColorOf(0, i));
        }

        /// <summary>
        /// A spoke per category; each set's closed polygon of values as lines and dots, or stacked
        /// as bands on the sets before it. Every point holds its piece around its spoke.
        /// </summary>
        protected void LayoutRadar(bool stacked, bool scaled)
        {
            List<List<Interval>> shares = this.RadialShares(stacked, scaled, out Interval domain);
            this.SetCategorySpokes(0);
            this.SetValueRings(domain, 0);
            int n = this.MaxCount();
            double radius = this.TextSize * 0.3;
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                List<Point3d> lower = shares[s].Select((o, i) => this.PolarPoint(CategoryAt(i, n), o.T0)).ToList();
                List<Point3d> upper = shares[s].Select((o, i) => this.PolarPoint(CategoryAt(i, n), o.T1)).ToList();
                for (int i = 0; i < upper.Count; i++)
                {
                    Color color = this.ColorOf(s, i);
                    List<Point3d> top = RingPiece(upper, i);
                    DataPoint point = this.dataSets[s].Points[i];
                    if (stacked) point.SetShape(StripOutline(RingPiece(lower, i), top), StripMesh(RingPiece(lower, i), top), color, this.FrameAt(upper[i]));
                    else point.SetShape(new Polyline(top).ToNurbsCurve(), this.FrameAt(upper[i]).CreateCircularMesh(radius, color, 12), color, this.FrameAt(upper[i] + this.boundary.Plane.YAxis * radius * 2));
                }
            }
        }

        /// <summary>
        /// The point's piece of a closed polygon: half-way from the previous point to the next.
        /// </summary>
        protected static List<Point3d> RingPiece(List<Point3d> ring, int i)
        {
            int n = ring.Count;
            return Neighbourhood(new List<Point3d>() { ring[(i + n - 1) % n], ring[i], ring[(i + 1) % n] }, 1);
        }

        /// <summary>
        /// A sector per point in equal angles less the gap share on each side, reaching out from
        /// the inner offset by its value (stacked: on the sets before it).
        /// </summary>
        protected void LayoutRadialBars(double inner, double gap, bool stacked, bool scaled)
        {
            List<List<Interval>> shares = this.RadialShares(stacked, scaled, out Interval domain);
            this.SetCategorySpokes(inner);
            this.SetValueRings(domain, inner);
            int n = this.MaxCount();
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                for (int i = 0; i < shares[s].Count; i++)
                {
                    Interval span = shares[s][i];
                    this.SetSector(this.dataSets[s].Points[i], (i + gap) / n, (i + 1 - gap) / n, inner + (1 - inner) * span.T0, inner + (1 - inner) * span.T1, this.ColorOf(s, i));
                }
            }
        }

        /// <summary>
        /// The bin of a value among divisions equal bins over the bounds; the last bin holds the
        /// upper bound.
        /// </summary>
        protected static int RadialBin(double value, Interval bounds, int divisions)
        {
            return Math.Max(0, Math.Min(divisions - 1, (int)Math.Floor((value - bounds.T0) / bounds.Length * divisions)));
        }

        /// <summary>
        /// A sector per bin reaching out from the inner offset by its count: each point is one
        /// unit of its bin's sector; spokes at the bins' lower edges, rings of counts.
        /// </summary>
        protected void LayoutRadialHistogram(int divisions, double inner)
        {
            DataSet set = this.dataSets[0];
            int[] bins = set.Values.Select(o => RadialBin(o, set.Bounds, divisions)).ToArray();
            int[] counts = new int[divisions];
            double top = Enumerable.Range(0, divisions).Max(b => bins.Count(o => o == b));
            List<double> edges = Enumerable.Range(0, divisions).Select(k => k / (double)divisions).ToList();
            this.SetSpokes(edges, edges.Select(o => set.Bounds.ParameterAt(o).ToString("0.##")).ToList(), inner);
            this.SetValueRings(new Interval(0, top), inner);
            for (int i = 0; i < set.Count; i++)
            {
                int b = bins[i];
                int j = counts[b]++;
                this.SetSector(set.Points[i], b / (double)divisions, (b + 1.0) / divisions, inner + (1 - inner) * j / top, inner + (1 - inner) * (j + 1) / top, this.ColorOf(0, i));
            }
        }

        /// <summary>
        /// A ring per set, the first innermost, and a sector per point; each cell coloured by its
        /// value.
        /// </summary>
        protected void LayoutRadialGrid(double inner)
        {
            int n = this.MaxCount();
            int k = this.dataSets.Count;
            this.SetCategorySpokes(inner);
            this.SetRings(Enumerable.Range(0, k).Select(s => inner + (1 - inner) * (s + 0.5) / k).ToList(), this.dataSets.Select((o, s) => o.Name != string.Empty ? o.Name : "Data Set " + s).ToList());
            for (int s = 0; s < k; s++)
            {
                for (int i = 0; i < this.dataSets[s].Count; i++) this.SetSector(this.dataSets[s].Points[i], i / (double)n, (i + 1.0) / n, inner + (1 - inner) * s / k, inner + (1 - inner) * (s + 1) / k, this.ColorOf(s, i));
            }
        }
    }
}
