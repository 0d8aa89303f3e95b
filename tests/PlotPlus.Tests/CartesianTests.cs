/*
 * Checks the cartesian chart components end to end: each test builds a chart in a Host, wires its
 * data and inputs by index, solves it and reads back the one Plot output. Positions are compared
 * as shares of the plot area through Share and Box, so the expected numbers do not depend on where
 * the area sits or how large it is. Close lets whole sequences of shares be compared within a
 * tolerance.
 */
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using PlotPlus.Components;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class CartesianTests
{
    /// <summary>
    /// Two small sets reused by the stacked tests; each value in B is three times the one in A.
    /// </summary>
    static readonly object[] A = { 1.0, 2.0 };
    static readonly object[] B = { 3.0, 6.0 };

    /// <summary>
    /// A multi-set chart fed with the sets on input 0 and the other inputs' values from index 2 on, solved.
    /// </summary>
    static Plot Multi<T>(object[][] sets, params object[] inputs) where T : GH_Component, new()
    {
        var host = new Host();
        var chart = host.Add<T>();
        host.WireSets(chart, 0, sets);
        // Extra inputs start at index 2, so input 1 is never set by this helper.
        for (int i = 0; i < inputs.Length; i++) Host.Set(chart, i + 2, inputs[i]);
        host.Solve();
        // Single() fails the test unless exactly one Plot comes out.
        return Host.Out<Plot>(chart).Single();
    }

    /// <summary>
    /// A chart with one Construct DataSet per data input, then the given inputs set from index first on.
    /// </summary>
    static Plot Single<T>(object[][] sets, int first, params object[] inputs) where T : GH_Component, new()
    {
        var host = new Host();
        var chart = host.Chart<T>(sets);
        for (int i = 0; i < inputs.Length; i++) Host.Set(chart, first + i, inputs[i]);
        host.Solve();
        return Host.Out<Plot>(chart).Single();
    }

    /// <summary>
    /// A point as shares (u, v) of the plot area.
    /// </summary>
    static double[] Share(Plot plot, Point3d p)
    {
        Rectangle3d r = plot.PlotAreaBoundary;
        // Offsets from corner 0 over width and height, so a point halfway across and a quarter up
        // gives (0.5, 0.25); it uses world X and Y, so it assumes an area lying in the XY plane
        // with increasing intervals.
        return new[] { (p.X - r.Corner(0).X) / r.Width, (p.Y - r.Corner(0).Y) / r.Height };
    }

    /// <summary>
    /// The shape's mesh box as shares: u0, v0, u1, v1.
    /// </summary>
    static double[] Box(Plot plot, Shape shape)
    {
        BoundingBox box = shape.Mesh.GetBoundingBox(true);
        // Min then Max gives u0, v0, u1, v1; the callers pick index v or v + 2 for the value axis,
        // and a flip makes that axis u.
        return Share(plot, box.Min).Concat(Share(plot, box.Max)).ToArray();
    }

    static Point3d Vertex(Shape shape, int i) => shape.Mesh.Vertices[i];

    /// <summary>
    /// Types 0, 1 and 2 go to input 3 with input 2 false; for each one, Shapes[2] must reach the
    /// listed share of the plot height, both at its mesh centre and at the start of its curve.
    /// </summary>
    [Theory]
    [InlineData(0, 0.4)]
    [InlineData(1, 0.5)]
    [InlineData(2, 1.0)]
    public void StackedLineTopsAreRunningTotals(int type, double top)
    {
        var plot = Multi<GH_Plot_Lines>(new[] { A, B }, false, type);
        Assert.Equal(4, plot.Shapes.Count);
        Assert.Equal(top, Share(plot, plot.Shapes[2].Mesh.GetBoundingBox(true).Center)[1], 6);
        Assert.Equal(Share(plot, plot.Shapes[2].Curve.PointAtStart)[1], top, 6);
    }

    /// <summary>
    /// Vertex 0 of Shapes[2] gives the band's floor and vertex 2 its top; with type 0 the floor is
    /// the bottom of the area, with types 1 and 2 it rises to 0.125 and 0.25.
    /// </summary>
    [Theory]
    [InlineData(0, 0.0, 0.4)]
    [InlineData(1, 0.125, 0.5)]
    [InlineData(2, 0.25, 1.0)]
    public void StackedAreaBandsSitOnTheSetsBefore(int type, double floor, double top)
    {
        var plot = Multi<GH_Plot_Areas>(new[] { A, B }, false, type);
        Assert.Equal(4, plot.Shapes.Count);
        Assert.Equal(floor, Share(plot, Vertex(plot.Shapes[2], 0))[1], 5);
        Assert.Equal(top, Share(plot, Vertex(plot.Shapes[2], 2))[1], 5);
    }

    /// <summary>
    /// Box index v is the value axis and 1 - v the category axis, and a flip swaps them. With type
    /// 0, Shapes[2] must start at or past the end of Shapes[0] along the category axis; with the
    /// other types both start at the same place.
    /// </summary>
    [Theory]
    [InlineData(0, false, 0.0, 0.4)]
    [InlineData(1, false, 0.125, 0.5)]
    [InlineData(2, false, 0.25, 1.0)]
    [InlineData(1, true, 0.125, 0.5)]
    public void StackedBarsStackAndScale(int type, bool flip, double v0, double v1)
    {
        var plot = Multi<GH_Plot_Bars>(new[] { A, B }, flip, type);
        double[] bar = Box(plot, plot.Shapes[2]);
        int v = flip ? 0 : 1;
        Assert.Equal(v0, bar[v], 6);
        Assert.Equal(v1, bar[v + 2], 6);
        double[] below = Box(plot, plot.Shapes[0]);
        if (type == 0) Assert.True(bar[1 - v] >= below[3 - v] - 1e-9);
        else Assert.Equal(below[1 - v], bar[1 - v], 6);
    }

    /// <summary>
    /// X values {0, 5, 10} and Y values {10, 0, 5} each span 0..10, so the dots fall at shares (0,
    /// 1), (0.5, 0) and (1, 0.5); the size 0.1 on input 3 must give each dot a width of 0.2 times
    /// the shorter side of the area.
    /// </summary>
    [Fact]
    public void ScatterDotsSitAtTheirPairs()
    {
        var plot = Single<GH_Plot_Scatter>(new[] { new object[] { 0.0, 5.0, 10.0 }, new object[] { 10.0, 0.0, 5.0 } }, 3, 0.1);
        Rectangle3d area = plot.PlotAreaBoundary;
        Assert.Equal(3, plot.Shapes.Count);
        double[][] expected = { new[] { 0.0, 1.0 }, new[] { 0.5, 0.0 }, new[] { 1.0, 0.5 } };
        for (int i = 0; i < 3; i++)
        {
            BoundingBox box = plot.Shapes[i].Mesh.GetBoundingBox(true);
            Assert.Equal(expected[i], Share(plot, box.Center), new Close(1e-6));
            Assert.Equal(0.2 * System.Math.Min(area.Width, area.Height), box.Diagonal.X, 3);
        }
    }

    /// <summary>
    /// Z values 1, 2 and 3 map linearly onto the radius interval 0.1..0.2, giving 0.1, 0.15 and 0.2
    /// of the shorter side; half the box width is taken as the radius.
    /// </summary>
    [Fact]
    public void BubbleRadiiFollowZInTheDomain()
    {
        var plot = Single<GH_Plot_Scatter_Bubble>(new[] { new object[] { 0.0, 1.0, 2.0 }, new object[] { 0.0, 1.0, 2.0 }, new object[] { 1.0, 2.0, 3.0 } }, 4, new Interval(0.1, 0.2));
        Rectangle3d area = plot.PlotAreaBoundary;
        double side = System.Math.Min(area.Width, area.Height);
        Assert.Equal(new[] { 0.1, 0.15, 0.2 }, plot.Shapes.Select(o => o.Mesh.GetBoundingBox(true).Diagonal.X / 2 / side), new Close(1e-3));
    }

    /// <summary>
    /// Over 0..9 the expected counts put a value lying on an inner edge into the bin above it, and
    /// 9 into the last bin: 3 divisions give {0,1,2}, {3,4,5}, {6,9}; 2 divisions of width 4.5 give
    /// {0..4} and {5,6,9}; 9 divisions leave the bin from 7 to 8 empty.
    /// </summary>
    [Theory]
    [InlineData(3, new[] { 3, 3, 2 })]
    [InlineData(2, new[] { 5, 3 })]
    [InlineData(9, new[] { 1, 1, 1, 1, 1, 1, 1, 0, 1 })]
    public void HistogramCountsBinsWithEdgesUp(int divisions, int[] counts)
    {
        object[] values = { 0.0, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 9.0 };
        foreach (bool flip in new[] { false, true })
        {
            var plot = Single<GH_Plot_Histogram>(new[] { values }, 2, divisions, flip);
            int v = flip ? 0 : 1;
            // Bar lengths are counts over the largest count, so {3, 3, 2} gives 1, 1 and 0.667; o
            // / top divides as doubles because top is a double.
            double top = counts.Max();
            Assert.Equal(counts.Select(o => o / top), plot.Shapes.Select(o => Box(plot, o)[v + 2]), new Close(1e-6));
            Assert.All(plot.Shapes, o => Assert.Equal(0, Box(plot, o)[v], 6));
        }
    }

    /// <summary>
    /// Three divisions bin the values as {0,1,2}, {3}, {6,9}, and each value gets one block 1/3
    /// high stacked in its bin. The floors therefore run 0, 1/3, 2/3, 0, 0, 1/3; blocks 4 and 5
    /// share a column, and block 3's column lies to the right of block 2's.
    /// </summary>
    [Fact]
    public void StackedHistogramStacksABlockPerValue()
    {
        var plot = Single<GH_Plot_Histograms>(new[] { new object[] { 0.0, 1.0, 2.0, 3.0, 6.0, 9.0 } }, 2, 3);
        Assert.Equal(6, plot.Shapes.Count);
        double[][] boxes = plot.Shapes.Select(o => Box(plot, o)).ToArray();
        double[] floors = { 0, 1 / 3.0, 2 / 3.0, 0, 0, 1 / 3.0 };
        Assert.Equal(floors, boxes.Select(o => o[1]), new Close(1e-6));
        Assert.All(boxes, o => Assert.Equal(1 / 3.0, o[3] - o[1], 6));
        Assert.Equal(boxes[4][0], boxes[5][0], 6);
        Assert.True(boxes[3][0] > boxes[2][2]);
    }

    /// <summary>
    /// The wicks set the value range to 1..8, so a value t sits at (t - 1) / 7: body 0 spans
    /// 1/7..4/7 and wick 1 spans 2/7..1. The reversed body (6,4) still spans 3/7..5/7. Bodies must
    /// be 0.3 wide and wicks 0.04, with the first wick centred at 0.25.
    /// </summary>
    [Fact]
    public void CandlestickBodiesFromD0WicksFromD1()
    {
        var plot = Single<GH_Plot_Candlestick>(new[] { new object[] { new Interval(2, 5), new Interval(6, 4) }, new object[] { new Interval(1, 7), new Interval(3, 8) } }, 3, false);
        double[][] boxes = plot.Shapes.Select(o => Box(plot, o)).ToArray();
        Assert.Equal(new[] { 1 / 7.0, 4 / 7.0, 3 / 7.0, 5 / 7.0 }, new[] { boxes[0][1], boxes[0][3], boxes[1][1], boxes[1][3] }, new Close(1e-6));
        Assert.Equal(new[] { 0.0, 6 / 7.0, 2 / 7.0, 1.0 }, new[] { boxes[2][1], boxes[2][3], boxes[3][1], boxes[3][3] }, new Close(1e-6));
        Assert.Equal(0.3, boxes[0][2] - boxes[0][0], 6);
        Assert.Equal(0.04, boxes[2][2] - boxes[2][0], 6);
        Assert.Equal(0.25, (boxes[2][0] + boxes[2][2]) / 2, 6);
    }

    /// <summary>
    /// The ranges (0,3), (2,6) and (5,8) share one 0..8 axis, so their ends fall on eighths; the
    /// three bars are centred at 1/6, 1/2 and 5/6 across the other axis, whether flipped or not.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GanttBarsSpanTheirRanges(bool flip)
    {
        var plot = Single<GH_Plot_Gantt>(new[] { new object[] { new Interval(0, 3), new Interval(2, 6), new Interval(5, 8) } }, 2, flip);
        int v = flip ? 0 : 1;
        double[][] boxes = plot.Shapes.Select(o => Box(plot, o)).ToArray();
        Assert.Equal(new[] { 0, 3 / 8.0, 2 / 8.0, 6 / 8.0, 5 / 8.0, 1 }, boxes.SelectMany(o => new[] { o[v], o[v + 2] }), new Close(1e-6));
        Assert.Equal(new[] { 1 / 6.0, 0.5, 5 / 6.0 }, boxes.Select(o => (o[1 - v] + o[3 - v]) / 2), new Close(1e-6));
    }

    /// <summary>
    /// Shapes[4] is the second set's second value, 6, the largest of all the values, so it fills
    /// the right column's middle row and takes the gradient's end colour; Shapes[0], value 1 and
    /// the smallest, takes its start colour.
    /// </summary>
    [Fact]
    public void GridCellsByRowAndColumnColouredByValue()
    {
        var plot = Multi<GH_Plot_Grid_Rect>(new[] { new object[] { 1.0, 2.0, 3.0 }, new object[] { 4.0, 6.0, 5.0 } }, true);
        Assert.Equal(6, plot.Shapes.Count);
        double[] cell = Box(plot, plot.Shapes[4]);
        Assert.Equal(new[] { 0.5, 1 / 3.0, 1.0, 2 / 3.0 }, cell, new Close(1e-6));
        Gradient gradient = plot.Gradient;
        Assert.Equal(gradient.Evaluate(1).ToArgb(), plot.Shapes[4].Mesh.VertexColors[0].ToArgb());
        Assert.Equal(gradient.Evaluate(0).ToArgb(), plot.Shapes[0].Mesh.VertexColors[0].ToArgb());
    }

    /// <summary>
    /// Three sets of three values, where each value index is its own axis scaled to its own range:
    /// axis 0 runs 1..3, axis 1 runs 10..30 and axis 2 runs 5..6.
    /// </summary>
    static readonly object[][] Parallel = { new object[] { 1.0, 10.0, 5.0 }, new object[] { 3.0, 30.0, 5.0 }, new object[] { 2.0, 20.0, 6.0 } };

    /// <summary>
    /// The axes sit at u = 1/6, 1/2 and 5/6. Shapes[4], set 1 on axis 1 at share 1, links to axis
    /// 2, where its value 5 is share 0; the mid-point (2/3, 0.5) holds for both straight and smooth
    /// links. The last axis of a set has no link, so Shapes[2].Curve is null.
    /// </summary>
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 3)]
    public void ParallelAxesScaleToTheirIndex(bool smooth, int degree)
    {
        var plot = Multi<GH_Plot_Parallel_Coords>(Parallel, false, smooth);
        Assert.Equal(9, plot.Shapes.Count);
        double[] v = plot.Shapes.Select(o => Share(plot, o.Mesh.GetBoundingBox(true).Center)[1]).ToArray();
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 0, 0.5, 0.5, 1 }, v, new Close(1e-6));
        NurbsCurve link = (NurbsCurve)plot.Shapes[4].Curve;
        Assert.Equal(degree, link.Degree);
        Assert.Equal(new[] { 0.5, 1, 5 / 6.0, 0 }, Share(plot, link.PointAtStart).Concat(Share(plot, link.PointAtEnd)), new Close(1e-6));
        Assert.Equal(new[] { 2 / 3.0, 0.5 }, Share(plot, link.PointAt(link.Domain.Mid)), new Close(1e-6));
        Assert.Null(plot.Shapes[2].Curve);
    }

    /// <summary>
    /// Shapes[0] spans v from 0 to 1 between the axes at 1/6 and 1/2, running from set 0 at share 0
    /// up to set 1 at share 1; Shapes[3] runs from set 1 down to set 2 at share 0.5.
    /// </summary>
    [Fact]
    public void ParallelRegionsFillToTheNextSet()
    {
        var plot = Multi<GH_Plot_Parallel_Regions>(Parallel, false, true);
        Assert.Equal(9, plot.Shapes.Count);
        Assert.Equal(new[] { 1 / 6.0, 0, 0.5, 1 }, Box(plot, plot.Shapes[0]), new Close(1e-6));
        Assert.Equal(new[] { 1 / 6.0, 0.5, 0.5, 1 }, Box(plot, plot.Shapes[3]), new Close(1e-6));
        Assert.Equal(48, plot.Shapes[1].Mesh.Faces.Count);
        Assert.Equal(12, plot.Shapes[6].Mesh.Faces.Count);
        Assert.NotNull(plot.Shapes[6].Curve);
    }

    [Fact]
    public void ChartsDrawAndFollowTheBoundary()
    {
        var plot = Multi<GH_Plot_Bars>(new[] { A, B }, false, 1);
        Assert.Equal(4, Regex.Matches(PlotPlus.Components.Inputs.ToSvg.ToSVG(plot), "<polygon").Count);
        using (Bitmap bitmap = plot.ToBitmap(1))
        {
            Color bar = plot.Shapes[0].Mesh.VertexColors[0];
            Point3d p = plot.Shapes[0].Mesh.GetBoundingBox(true).Center;
            // The pixel row is Boundary.Y.T1 - p.Y because bitmap rows count downward from the top
            // edge.
            Assert.Equal(bar.ToArgb(), bitmap.GetPixel((int)(p.X - plot.Boundary.X.T0), (int)(plot.Boundary.Y.T1 - p.Y)).ToArgb());
        }
        double[] before = Box(plot, plot.Shapes[2]);
        // Moving the boundary to 0..400 by 0..300 must move the shapes into it while their shares
        // stay the same.
        plot.Boundary = new Rectangle3d(Plane.WorldXY, new Interval(0, 400), new Interval(0, 300));
        Assert.True(plot.Shapes[2].Mesh.GetBoundingBox(true).Min.X > 0);
        Assert.Equal(before, Box(plot, plot.Shapes[2]), new Close(1e-6));
    }

    /// <summary>
    /// GetHashCode is constant so that any two values this comparer calls equal also hash alike, as
    /// IEqualityComparer requires; the sequence asserts compare element by element through Equals.
    /// </summary>
    class Close : System.Collections.Generic.IEqualityComparer<double>
    {
        readonly double tolerance;
        public Close(double tolerance) { this.tolerance = tolerance; }
        public bool Equals(double a, double b) => System.Math.Abs(a - b) <= tolerance;
        public int GetHashCode(double a) => 0;
    }
}
