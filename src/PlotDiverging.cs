/*
 * Lays out charts that spread sets to two sides of a centre line, and the arc diagram. Each
 * factory joins one or two groups of sets into one list and passes the layout to the Plot
 * constructor as a delegate. For diverging charts it also passes the size of the first group,
 * which marks which sets go below the centre. LayoutDiverging stacks each side's values into
 * running levels, builds a value axis symmetric about zero, then gives each point a bar, line
 * piece or area piece. LayoutArcs maps both sets' values onto one axis, and ArcCurve joins paired
 * indices with arcs that all shrink by one factor so the widest fits.
 */
using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// Diverging charts, two sides of a centre axis, and the arc diagram.
    /// </summary>
    public partial class Plot
    {
        /// <summary>
        /// The shape each point of a diverging chart gets.
        /// </summary>
        protected enum DivergingForm
        {
            Bars,
            Lines,
            Areas
        }

        public static Plot CreateDivergingBarChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            // A first of 1 puts set 0 below the centre and set 1 above it.
            return new Plot(new List<DataSet>() { dataSet0, dataSet1 }, boundary, "Diverging Bar Chart", false, o => o.LayoutDiverging(1, flip, false, DivergingForm.Bars));
        }

        public static Plot CreateDivergingLineChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet0, dataSet1 }, boundary, "Diverging Line Chart", false, o => o.LayoutDiverging(1, flip, false, DivergingForm.Lines));
        }

        public static Plot CreateDivergingAreaChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet0, dataSet1 }, boundary, "Diverging Area Chart", false, o => o.LayoutDiverging(1, flip, false, DivergingForm.Areas));
        }

        public static Plot CreateDivergingBarStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            // The joined list keeps dataSets0 in front, so indices below first are exactly the
            // sets of the first group.
            int first = dataSets0.Count;
            return new Plot(dataSets0.Concat(dataSets1).ToList(), boundary, "Stacked Diverging Bar Chart", false, o => o.LayoutDiverging(first, flip, scaled, DivergingForm.Bars));
        }

        public static Plot CreateDivergingLineStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            int first = dataSets0.Count;
            return new Plot(dataSets0.Concat(dataSets1).ToList(), boundary, "Stacked Diverging Line Chart", false, o => o.LayoutDiverging(first, flip, scaled, DivergingForm.Lines));
        }

        public static Plot CreateDivergingAreaStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            int first = dataSets0.Count;
            return new Plot(dataSets0.Concat(dataSets1).ToList(), boundary, "Stacked Diverging Area Chart", false, o => o.LayoutDiverging(first, flip, scaled, DivergingForm.Areas));
        }

        public static Plot CreateArcChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet0, dataSet1 }, boundary, "Arc Diagram", true, o => o.LayoutArcs(flip));
        }

        /// <summary>
        /// Sets before index first extend below the centre axis (left of it when flipped), the rest
        /// above it; each side stacks its sets outward, filling its half at every category when scaled.
        /// </summary>
        protected void LayoutDiverging(int first, bool flip, bool scaled, DivergingForm form)
        {
            // Each side keeps its own running sums per category, and a sum restarts at set 0 and
            // at set first. For example, with first 2 and values 3, 2 and 4 at one category, the
            // levels are 3, 5 and 4. A shorter set adds 0 past its count, so every level still has
            // n entries.
            int n = this.MaxCount();
            List<double[]> levels = new List<double[]>();
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                double[] level = new double[n];
                for (int i = 0; i < n; i++) level[i] = (s == 0 || s == first ? 0 : levels[s - 1][i]) + (i < this.dataSets[s].Count ? this.dataSets[s].Points[i].Value : 0);
                levels.Add(level);
            }
            Interval bounds = this.ValueBounds();
            // Unscaled, the axis reaches the largest absolute level or bound. With levels 3, 5, 4
            // and bounds [0, 5] it runs from -5 to 5. Scaled, every side fills its half, so the
            // magnitude is 1.
            double magnitude = scaled ? 1 : levels.SelectMany(o => o).Concat(new[] { bounds.T0, bounds.T1 }).Max(o => Math.Abs(o));

            this.SetCartesianAxes(this.Categories(), new Interval(-magnitude, magnitude), flip);
            // Leading minus signs are dropped so both halves read as sizes.
            foreach (Label label in this.axes[flip ? 0 : 1].Labels) label.Content = label.Content.TrimStart('-');
            // The category axis line moves to v 0.5, the centre, instead of the edge.
            this.axes[flip ? 1 : 0].Line = new Shape(new Polyline(new[] { this.Map(0, 0.5, flip), this.Map(1, 0.5, flip) }).ToNurbsCurve(), Graphics.Outline);

            double radius = this.TextSize * 0.3;
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                double side = s < first ? -0.5 : 0.5;
                // The outermost level of the point's own side is its per-category total, which is
                // used when scaled.
                double[] total = levels[s < first ? first - 1 : levels.Count - 1];
                double[] below = s == 0 || s == first ? new double[n] : levels[s - 1];
                // A level maps to 0.5 plus or minus half its share. Unscaled with magnitude 5, set
                // 0 at level 3 gives 0.5 - 0.3 = 0.2.
                Func<double[], int, Point3d> at = (level, i) => new Point3d(CategoryAt(i, n), 0.5 + side * level[i] / (scaled ? total[i] : magnitude), 0);
                // Inner comes from the level of the set before on the same side (zeros for the
                // first), and outer from the set's own level, so bars and areas sit between them.
                List<Point3d> inner = Enumerable.Range(0, this.dataSets[s].Count).Select(i => at(below, i)).ToList();
                List<Point3d> outer = Enumerable.Range(0, this.dataSets[s].Count).Select(i => at(levels[s], i)).ToList();
                for (int i = 0; i < outer.Count; i++)
                {
                    DataPoint point = this.dataSets[s].Points[i];
                    Color color = this.ColorOf(s, i);
                    Point3d tip = this.Map(outer[i].X, outer[i].Y, flip);
                    // Bars are 0.8 of a category wide, centred on it.
                    if (form == DivergingForm.Bars) this.SetBar(point, outer[i].X - 0.4 / n, outer[i].X + 0.4 / n, inner[i].Y, outer[i].Y, flip, color);
                    else if (form == DivergingForm.Lines) point.SetShape(new Polyline(Neighbourhood(outer, i).Select(o => this.Map(o.X, o.Y, flip))).ToNurbsCurve(), this.FrameAt(tip).CreateCircularMesh(radius, color, 12), color, this.FrameAt(tip + this.boundary.Plane.YAxis * radius * 2));
                    else
                    {
                        List<Point3d> line = Neighbourhood(outer, i).Select(o => this.Map(o.X, o.Y, flip)).ToList();
                        List<Point3d> floor = Neighbourhood(inner, i).Select(o => this.Map(o.X, o.Y, flip)).ToList();
                        point.SetShape(StripOutline(floor, line), StripMesh(floor, line), color, this.FrameAt(tip));
                    }
                }
            }
        }

        /// <summary>
        /// Both sets' values on one axis along the bottom (up the left side when flipped), each value
        /// of the first set joined to the same index of the second by an arc; the widest arc fits the
        /// plot area.
        /// </summary>
        protected void LayoutArcs(bool flip)
        {
            Interval bounds = this.ValueBounds();
            this.SetAxis(flip ? 1 : 0, null, bounds);
            // Length runs along the value axis and height across it; the two swap when flipped.
            double length = flip ? this.plotArea.Height : this.plotArea.Width;
            double height = flip ? this.plotArea.Width : this.plotArea.Height;
            List<double>[] u = this.dataSets.Select(o => o.Points.Select(p => (p.Value - bounds.T0) / bounds.Length).ToList()).ToArray();
            // Only shared indices are paired, so extra points of the longer set get a dot but no
            // arc.
            int count = Math.Min(u[0].Count, u[1].Count);
            // A half circle rises half its span. If the largest half span exceeds the height, rise
            // shrinks every arc by the same factor. For example, length 100, height 30 and shares
            // 0.1 and 0.9 give widest 40 and rise 0.75.
            double widest = Enumerable.Range(0, count).Select(i => Math.Abs(u[1][i] - u[0][i]) * length / 2).DefaultIfEmpty(0).Max();
            double rise = widest > height ? height / widest : 1;
            double radius = this.TextSize * 0.3;
            for (int s = 0; s < 2; s++)
            {
                for (int i = 0; i < u[s].Count; i++)
                {
                    Color color = this.ColorOf(s, i);
                    Point3d point = this.Map(u[s][i], 0, flip);
                    // Arcs belong to set 0's points only. Equal shares get none, because a zero
                    // span would give ArcCurve a zero height.
                    NurbsCurve arc = s == 0 && i < count && u[0][i] != u[1][i] ? this.ArcCurve(u[0][i], u[1][i], rise, length, height, flip) : null;
                    // The label lifts by two dot radii, converted to a share of the height.
                    this.dataSets[s].Points[i].SetShape(arc, this.FrameAt(point).CreateCircularMesh(radius, color, 12), color, this.FrameAt(this.Map(u[s][i], radius * 2 / height, flip)));
                }
            }
        }

        /// <summary>
        /// The circular arc from share a to share b of the value axis whose height is rise times half
        /// its span (a half circle at rise 1).
        /// </summary>
        protected NurbsCurve ArcCurve(double a, double b, double rise, double length, double height, bool flip)
        {
            // d is the signed half span in model units and h is the apex height. r comes from the
            // chord and sagitta: (d² + h²) / 2h.
            double d = (b - a) * length / 2;
            double h = Math.Abs(d) * rise;
            double r = (d * d + h * h) / (2 * h);
            // This is the half angle at the circle's centre. At rise 1, h = r = |d| and the angle
            // is π/2, a half circle. At d 40 and rise 0.75, h is 30, r is about 41.67 and the
            // angle is about 1.29.
            double angle = Math.Atan2(Math.Abs(d), r - h);
            List<Point3d> points = new List<Point3d>();
            for (int k = 0; k <= 32; k++)
            {
                // This gives 33 samples with t from -angle to angle.
                double t = angle * (k / 16.0 - 1);
                // At t = ±angle, cos t = (r - h) / r, so the height term is 0 and the arc ends on
                // the axis; at t = 0 it reaches h. Both offsets are divided back into shares
                // before mapping.
                points.Add(this.Map((a + b) / 2 + Math.Sign(d) * r * Math.Sin(t) / length, (h - r + r * Math.Cos(t)) / height, flip));
            }
            return new Polyline(points).ToNurbsCurve();
        }
    }
}
