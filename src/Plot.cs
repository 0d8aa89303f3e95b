using PlotPlus.Core.Labels;
using PlotPlus.Core.Titles;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// A chart: its data sets laid out inside a boundary by the layout its factory chose, with
    /// axes, title, legend, data labels and colours from a gradient. RenderPlot lays it out again
    /// after any change.
    /// </summary>
    public partial class Plot : Element
    {
        protected Rectangle3d boundary = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));

        protected Rectangle3d plotArea = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));

        protected Margin margin = new Margin();

        protected List<DataSet> dataSets = new List<DataSet>();

        /// <summary>
        /// The chart's layout, set by its factory; it places the points of every set.
        /// </summary>
        protected Action<Plot> layout = null;

        protected Title title = new Title();

        protected Legend legend = new Legend();

        protected DataLabels labels = new DataLabels();

        protected List<Axis> axes = new List<Axis>() { new Axis(), new Axis() };

        protected Gradient gradient = new Gradient(Gradients.Sequential.Default);

        protected bool colorByValue = true;

        protected bool legendByValue = false;

        protected bool showLegend = false;

        protected bool showLabels = false;

        protected bool showTitle = true;

        protected bool showAxesX = true;

        protected bool showAxesY = true;

        protected bool showGridsX = true;

        protected bool showGridsY = true;

        //defaults

        public Plot() : base() { }

        //copy constructor

        public Plot(Plot plot) : base(plot)
        {
            this.boundary = plot.boundary.Duplicate();
            this.margin = new Margin(plot.margin);
            this.dataSets = plot.dataSets.Duplicate();
            this.layout = plot.layout;
            this.title = new Title(plot.title);
            this.legend = new Legend(plot.legend);
            this.labels = new DataLabels(plot.labels);
            this.axes = plot.axes.Select(o => new Axis(o)).ToList();
            this.gradient = new Gradient(plot.gradient);
            this.colorByValue = plot.colorByValue;
            this.legendByValue = plot.legendByValue;
            this.showLegend = plot.showLegend;
            this.showLabels = plot.showLabels;
            this.showTitle = plot.showTitle;
            this.showAxesX = plot.showAxesX;
            this.showAxesY = plot.showAxesY;
            this.showGridsX = plot.showGridsX;
            this.showGridsY = plot.showGridsY;
            this.RenderPlot();
        }

        //overloads

        public Plot(List<DataSet> dataSets, Rectangle3d boundary, string title, bool colorByValue, Action<Plot> layout) : base()
        {
            this.dataSets = dataSets.Duplicate();
            this.boundary = boundary.Duplicate();
            this.title.Content = title;
            this.colorByValue = colorByValue;
            this.layout = layout;
            this.RenderPlot();
        }

        //properties

        /// <summary>
        /// Setting the boundary lays the chart out again inside it.
        /// </summary>
        public virtual Rectangle3d Boundary { get { return this.boundary.Duplicate(); } set { this.boundary = value.Duplicate(); this.RenderPlot(); } }

        public virtual Rectangle3d PlotAreaBoundary { get { return this.plotArea.Duplicate(); } }

        public virtual ITitles Title { get { return this.title; } }

        public virtual string TitleContent { get { return this.title.Content; } }

        public virtual Label TitleLabel { get { return new Label(this.title.TitleObject); } }

        public virtual bool ShowTitle { get { return this.showTitle; } set { this.showTitle = value; } }

        public virtual Legend Legend { get { return this.legend; } }

        public virtual bool LegendByValue { get { return this.legendByValue; } set { this.legendByValue = value; } }

        public virtual DataLabels Labels { get { return this.labels; } }

        public virtual bool IsDot { get { return this.labels.IsDot; } set { this.labels.IsDot = value; } }

        public virtual bool ShowLabels { get { return this.showLabels; } set { this.showLabels = value; } }

        public virtual List<Axis> Axes { get { return this.axes; } }

        public virtual bool ShowAxesX { get { return this.showAxesX; } set { this.showAxesX = value; } }

        public virtual bool ShowAxesY { get { return this.showAxesY; } set { this.showAxesY = value; } }

        public virtual bool ShowGridsX { get { return this.showGridsX; } set { this.showGridsX = value; } }

        public virtual bool ShowGridsY { get { return this.showGridsY; } set { this.showGridsY = value; } }

        public virtual bool ShowAxes { get { return this.showAxesX && this.showAxesY; } set { this.showAxesX = value; this.showAxesY = value; } }

        public virtual bool ShowGrids { get { return this.showGridsX && this.showGridsY; } set { this.showGridsX = value; this.showGridsY = value; } }

        /// <summary>
        /// Setting a gradient recolours the chart with a copy of it.
        /// </summary>
        public virtual Gradient Gradient { get { return new Gradient(this.gradient); } set { this.gradient = new Gradient(value); this.RenderPlot(); } }

        /// <summary>
        /// Text size of the plot: a share of the boundary's longer side.
        /// </summary>
        public virtual double TextSize { get { return Math.Max(this.boundary.Width, this.boundary.Height) * 0.0125; } }

        public virtual List<DataPoint> PreviewDataPoints { get { return this.dataSets.SelectMany(o => o.Points).ToList(); } }

        public virtual List<Shape> Shapes { get { return this.PreviewDataPoints.Where(o => o.Curve != null || o.Mesh != null).Select(o => o.Shape).ToList(); } }

        public virtual List<Label> DataLabels { get { return this.PreviewDataPoints.Select(o => new Label(o.Label)).ToList(); } }

        public virtual List<Shape> AxisShapes
        {
            get
            {
                List<Shape> shapes = new List<Shape>();
                for (int i = 0; i < this.axes.Count; i++)
                {
                    if (this.AxisVisible(i) && this.axes[i].Line != null) shapes.Add(new Shape(this.axes[i].Line));
                    if (i == 0 ? this.showGridsX : this.showGridsY) shapes.AddRange(this.axes[i].Grids.Select(o => new Shape(o)));
                }
                return shapes;
            }
        }

        public virtual List<Label> AxisLabels
        {
            get
            {
                List<Label> labels = new List<Label>();
                for (int i = 0; i < this.axes.Count; i++) if (this.AxisVisible(i)) labels.AddRange(this.axes[i].Labels.Select(o => new Label(o)));
                return labels;
            }
        }

        public virtual List<PreviewText> AxisPreviewText { get { return this.AxisLabels.Select(o => o.ToPreviewText()).ToList(); } }

        public virtual List<Shape> LegendPreviewShapes { get { return this.showLegend ? this.legend.Shapes : new List<Shape>(); } }

        public virtual List<PreviewText> LegendPreviewText { get { return this.showLegend ? this.legend.Labels.Select(o => o.ToPreviewText()).ToList() : new List<PreviewText>(); } }

        public virtual List<PreviewText> DataPreviewText { get { return this.DataLabels.Where(o => o.IsActive).Select(o => o.ToPreviewText()).ToList(); } }

        public virtual List<PreviewDot> DataPreviewDots { get { return this.DataLabels.Where(o => o.IsActive).Select(o => o.ToPreviewDot()).ToList(); } }

        private bool AxisVisible(int index)
        {
            return index == 0 ? this.showAxesX : this.showAxesY;
        }

        //methods

        /// <summary>
        /// Chooses colouring by value (true) or by data set (false) and recolours the chart.
        /// </summary>
        public void OverrideColorByMode(bool byValue)
        {
            this.colorByValue = byValue;
            this.RenderPlot();
        }

        /// <summary>
        /// Sets the step count, label scale and (when positive) label size of the axis at index
        /// (0 is X, 1 is Y) and lays the chart out again.
        /// </summary>
        public void UpdateAxis(int index, int count, double scale, double size)
        {
            Axis axis = this.axes[index];
            axis.StepCount = count;
            axis.Scale = scale;
            if (size > 0) axis.Size = size;
            this.RenderPlot();
        }

        /// <summary>
        /// Shows the legend: one entry per point of the first set by value, else one per set.
        /// </summary>
        public void UpdateLegend()
        {
            this.showLegend = true;
            this.RenderPlot();
        }

        public void RenderPlot()
        {
            double size = this.TextSize;
            foreach (Axis axis in this.axes) axis.Clear();
            foreach (DataPoint point in this.PreviewDataPoints) point.ClearShape();

            double bottom = this.margin.Bottom;
            if (this.showLegend)
            {
                List<string> names = new List<string>();
                List<Color> colors = new List<Color>();
                if (this.legendByValue)
                {
                    for (int i = 0; i < this.dataSets[0].Count; i++)
                    {
                        DataPoint point = this.dataSets[0].Points[i];
                        names.Add(point.Name != string.Empty ? point.Name : point.Text);
                        colors.Add(this.ColorOf(0, i));
                    }
                }
                else
                {
                    for (int s = 0; s < this.dataSets.Count; s++)
                    {
                        names.Add(this.dataSets[s].Name != string.Empty ? this.dataSets[s].Name : "Data Set " + s);
                        colors.Add(this.ColorOf(s, -1));
                    }
                }
                bottom += this.legend.Update(this.boundary, names, colors);
            }

            double top = this.margin.Top + (this.showTitle ? size * 2.0 / this.boundary.Height : 0);
            this.plotArea = new Rectangle3d(this.boundary.Plane, this.boundary.PointAt(this.margin.Left, bottom), this.boundary.PointAt(1 - this.margin.Right, 1 - top));

            this.title.Boundary = this.boundary;
            this.title.Size = size * 1.25;
            this.title.SetTitlePlane();
            this.title.UpdateTitle();

            if (this.layout != null) this.layout(this);

            foreach (DataPoint point in this.PreviewDataPoints)
            {
                point.Label.Font.Size = double.IsNaN(this.labels.Size) ? size * 0.6 : this.labels.Size;
                point.Label.IsDot = this.labels.IsDot;
            }
        }

        //layout helpers

        /// <summary>
        /// The colour of point index of set s (index -1: the set's own colour): along the gradient
        /// by the value's place in its set's bounds, or by the set's place among the sets.
        /// </summary>
        protected Color ColorOf(int s, int index)
        {
            if (this.colorByValue && index >= 0) return this.gradient.Evaluate(this.dataSets[s].Normalize(this.dataSets[s].Points[index].Value));
            return this.gradient.Evaluate(this.dataSets.Count > 1 ? s / (this.dataSets.Count - 1.0) : 0.0);
        }

        /// <summary>
        /// The union of all sets' bounds.
        /// </summary>
        protected Interval ValueBounds()
        {
            return new Interval(this.dataSets.Min(o => o.Bounds.T0), this.dataSets.Max(o => o.Bounds.T1));
        }

        protected int MaxCount()
        {
            return this.dataSets.Max(o => o.Count);
        }

        /// <summary>
        /// Category names from the longest set: each point's name, else its index.
        /// </summary>
        protected List<string> Categories()
        {
            DataSet longest = this.dataSets.OrderByDescending(o => o.Count).First();
            return longest.Points.Select((o, i) => o.Name != string.Empty ? o.Name : i.ToString()).ToList();
        }

        /// <summary>
        /// The centre of category i of n, as a share of the category axis.
        /// </summary>
        protected static double CategoryAt(int i, int n)
        {
            return (i + 0.5) / n;
        }

        /// <summary>
        /// The point at share u along the category axis and v along the value axis; flip puts the
        /// category axis upright.
        /// </summary>
        protected Point3d Map(double u, double v, bool flip)
        {
            return flip ? this.plotArea.PointAt(v, u) : this.plotArea.PointAt(u, v);
        }

        protected Plane FrameAt(Point3d origin)
        {
            return new Plane(origin, this.boundary.Plane.XAxis, this.boundary.Plane.YAxis);
        }

        /// <summary>
        /// Lays out the category axis along X (upright when flipped) and the value axis across it.
        /// </summary>
        protected void SetCartesianAxes(List<string> categories, Interval values, bool flip)
        {
            this.SetAxis(flip ? 1 : 0, categories, values);
            this.SetAxis(flip ? 0 : 1, null, values);
        }

        /// <summary>
        /// Axis 0 runs along the bottom of the plot area with its labels below, axis 1 up its left
        /// side with labels to the left. Categories get a step at each centre, numbers StepCount
        /// equal steps over the domain.
        /// </summary>
        protected void SetAxis(int index, List<string> categories, Interval domain)
        {
            Axis axis = this.axes[index];
            double size = axis.Size > 0 ? axis.Size : this.TextSize * 0.6;
            Func<double, double, Point3d> at = (t, s) => index == 0 ? this.plotArea.PointAt(t, s) : this.plotArea.PointAt(s, t);
            Vector3d outward = index == 0 ? -this.boundary.Plane.YAxis : -this.boundary.Plane.XAxis;

            axis.Line = new Shape(new Polyline(new[] { at(0, 0), at(1, 0) }).ToNurbsCurve(), Graphics.Outline);
            int count = categories != null ? categories.Count : Math.Max(1, axis.StepCount);
            int steps = categories != null ? count - 1 : count;
            for (int k = 0; k <= steps; k++)
            {
                double t = categories != null ? CategoryAt(k, count) : k / (double)count;
                Graphic grid = new Graphic(0.5, Color.LightGray);
                axis.Grids.Add(new Shape(new Polyline(new[] { at(t, 0), at(t, 1) }).ToNurbsCurve(), grid));
                string content = categories != null ? categories[k] : domain.ParameterAt(t).ToString("0.##");
                Label label = new Label(content, this.FrameAt(at(t, 0) + outward * size * 0.5));
                label.Font.Size = size;
                label.Scale = axis.Scale;
                label.Horizontal = index == 0 ? TextHorizontalAlignment.Center : TextHorizontalAlignment.Right;
                label.Vertical = index == 0 ? TextVerticalAlignment.Top : TextVerticalAlignment.Middle;
                label.UseTextColor = true;
                axis.Labels.Add(label);
            }
        }

        /// <summary>
        /// A mesh of quads between two rows of points, a[j] facing b[j].
        /// </summary>
        protected static Mesh StripMesh(IList<Point3d> a, IList<Point3d> b)
        {
            Mesh mesh = new Mesh();
            foreach (Point3d point in a) mesh.Vertices.Add(point);
            foreach (Point3d point in b) mesh.Vertices.Add(point);
            for (int j = 0; j < a.Count - 1; j++) mesh.Faces.AddFace(j, j + 1, a.Count + j + 1, a.Count + j);
            return mesh;
        }

        /// <summary>
        /// The closed outline of the strip between two rows of points.
        /// </summary>
        protected static NurbsCurve StripOutline(IList<Point3d> a, IList<Point3d> b)
        {
            List<Point3d> points = new List<Point3d>(a);
            points.AddRange(b.Reverse());
            points.Add(a[0]);
            return new Polyline(points).ToNurbsCurve();
        }

        /// <summary>
        /// Points from the middle of the way to the previous point, through this one, to the middle
        /// of the way to the next, so neighbouring points' pieces join into one line.
        /// </summary>
        protected static List<Point3d> Neighbourhood(List<Point3d> points, int i)
        {
            List<Point3d> result = new List<Point3d>();
            if (i > 0) result.Add((points[i - 1] + points[i]) / 2.0);
            result.Add(points[i]);
            if (i < points.Count - 1) result.Add((points[i] + points[i + 1]) / 2.0);
            return result;
        }
    }
}
