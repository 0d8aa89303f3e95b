using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// Cartesian charts: categories along one axis and values along the other.
    /// </summary>
    public partial class Plot
    {
        public static Plot CreateLineChart(DataSet dataSet, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Line Chart", true, o => o.LayoutLines(flip));
        }

        /// <summary>
        /// Overlay: every set's line on the same axes.
        /// </summary>
        public static Plot CreateLineChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip)
        {
            return new Plot(dataSets, boundary, "Line Chart", false, o => o.LayoutLines(flip));
        }

        public static Plot CreateBarChart(DataSet dataSet, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Bar Chart", true, o => o.LayoutBars(flip));
        }

        /// <summary>
        /// Adjacent: each set's bar beside the others' within a category.
        /// </summary>
        public static Plot CreateBarChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip)
        {
            return new Plot(dataSets, boundary, "Bar Chart", false, o => o.LayoutBars(flip));
        }

        public static Plot CreateAreaChart(DataSet dataSet, Rectangle3d boundary, bool flip)
        {
            return new Plot(new List<DataSet>() { dataSet }, boundary, "Area Chart", true, o => o.LayoutAreas(flip));
        }

        /// <summary>
        /// Overlay: every set's area on the same axes.
        /// </summary>
        public static Plot CreateAreaChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip)
        {
            return new Plot(dataSets, boundary, "Area Chart", false, o => o.LayoutAreas(flip));
        }

        /// <summary>
        /// Each point's place as (u, v): its category's share along one axis, its value's share of
        /// the common bounds along the other.
        /// </summary>
        protected List<Point3d> ValueParameters(DataSet set, Interval bounds)
        {
            int n = this.MaxCount();
            return set.Points.Select((o, i) => new Point3d(CategoryAt(i, n), (o.Value - bounds.T0) / bounds.Length, 0)).ToList();
        }

        /// <summary>
        /// A line through each set: every point holds its piece of the line and a dot.
        /// </summary>
        protected void LayoutLines(bool flip)
        {
            Interval bounds = this.ValueBounds();
            this.SetCartesianAxes(this.Categories(), bounds, flip);
            double radius = this.TextSize * 0.3;
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                List<Point3d> uv = this.ValueParameters(this.dataSets[s], bounds);
                for (int i = 0; i < uv.Count; i++)
                {
                    Color color = this.ColorOf(s, i);
                    Point3d point = this.Map(uv[i].X, uv[i].Y, flip);
                    NurbsCurve curve = new Polyline(Neighbourhood(uv, i).Select(o => this.Map(o.X, o.Y, flip))).ToNurbsCurve();
                    Mesh dot = this.FrameAt(point).CreateCircularMesh(radius, color, 12);
                    this.dataSets[s].Points[i].SetShape(curve, dot, color, this.FrameAt(point + this.boundary.Plane.YAxis * radius * 2));
                }
            }
        }

        /// <summary>
        /// Bars from the lower bound to each value; the sets share each category's width side by
        /// side.
        /// </summary>
        protected void LayoutBars(bool flip)
        {
            Interval bounds = this.ValueBounds();
            this.SetCartesianAxes(this.Categories(), bounds, flip);
            int n = this.MaxCount();
            int k = this.dataSets.Count;
            double width = 0.8 / n / k;
            for (int s = 0; s < k; s++)
            {
                for (int i = 0; i < this.dataSets[s].Count; i++)
                {
                    DataPoint point = this.dataSets[s].Points[i];
                    double u = (i + 0.1) / n + s * width;
                    double v = (point.Value - bounds.T0) / bounds.Length;
                    this.SetBar(point, u, u + width, 0, v, flip, this.ColorOf(s, i));
                }
            }
        }

        /// <summary>
        /// Gives a point the bar from u0 to u1 across and v0 to v1 along the value axis, with its
        /// label at the v1 end.
        /// </summary>
        protected void SetBar(DataPoint point, double u0, double u1, double v0, double v1, bool flip, Color color)
        {
            Point3d[] bottom = { this.Map(u0, v0, flip), this.Map(u1, v0, flip) };
            Point3d[] top = { this.Map(u0, v1, flip), this.Map(u1, v1, flip) };
            Point3d tip = (top[0] + top[1]) / 2.0;
            point.SetShape(StripOutline(bottom, top), StripMesh(bottom, top), color, this.FrameAt(tip));
        }

        /// <summary>
        /// The area between each set's line and the lower bound; every point holds its piece.
        /// </summary>
        protected void LayoutAreas(bool flip)
        {
            Interval bounds = this.ValueBounds();
            this.SetCartesianAxes(this.Categories(), bounds, flip);
            for (int s = 0; s < this.dataSets.Count; s++)
            {
                List<Point3d> uv = this.ValueParameters(this.dataSets[s], bounds);
                for (int i = 0; i < uv.Count; i++)
                {
                    List<Point3d> piece = Neighbourhood(uv, i);
                    List<Point3d> line = piece.Select(o => this.Map(o.X, o.Y, flip)).ToList();
                    List<Point3d> floor = piece.Select(o => this.Map(o.X, 0, flip)).ToList();
                    Color color = this.ColorOf(s, i);
                    this.dataSets[s].Points[i].SetShape(StripOutline(floor, line), StripMesh(floor, line), color, this.FrameAt(this.Map(uv[i].X, uv[i].Y, flip)));
                }
            }
        }
    }
}
