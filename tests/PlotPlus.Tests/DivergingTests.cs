/*
 * Checks the diverging charts, where two groups of data sets grow in opposite directions from a
 * centre line, and the arc chart that joins the values of two sets along one axis. Run builds one
 * component, wires D0 to input 0 and D1 to input 1, and passes further inputs from index 3 on for
 * flip and layout. Positions are measured in shares of the plot area through Share, so every
 * expected number is a fraction. In those shares, 0.5 is the centre line and 0 or 1 an edge of the
 * area.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using PlotPlus.Components;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class DivergingTests
{
    /// <summary>
    /// Low = {2, 4} and High = {8, 4}; the largest value 8 sets the magnitude for both sides.
    /// </summary>
    static readonly object[] Low = { 2.0, 4.0 }, High = { 8.0, 4.0 };

    /// <summary>
    /// The chart component fed with D0 and D1 (one Construct DataSet per set) and inputs from 3 on.
    /// </summary>
    static Plot Run(Type type, object[][] d0, object[][] d1, params object[] inputs)
    {
        var host = new Host();
        var comp = (GH_Component)Activator.CreateInstance(type);
        host.Doc.AddObject(comp, false);
        host.WireSets(comp, 0, d0);
        host.WireSets(comp, 1, d1);
        // Input 2 is never set here; extra inputs start at index 3.
        for (int i = 0; i < inputs.Length; i++) Host.Set(comp, 3 + i, inputs[i]);
        host.Solve();
        return Host.Out<Plot>(comp).Single();
    }

    /// <summary>
    /// A point in shares of the plot area: (0, 0) its lower left corner, (1, 1) its upper right.
    /// </summary>
    static Point3d Share(Plot plot, Point3d p)
    {
        var area = plot.PlotAreaBoundary;
        // Corner 0 is the lower left, so dividing by width and height maps it to (0, 0) and the
        // opposite corner to (1, 1).
        return new Point3d((p.X - area.Corner(0).X) / area.Width, (p.Y - area.Corner(0).Y) / area.Height, 0);
    }

    static Point3d[] Outline(Plot plot, DataPoint point) =>
        Enumerable.Range(0, point.Curve.Points.Count).Select(i => Share(plot, point.Curve.Points[i].Location)).ToArray();

    /// <summary>
    /// The share along the value axis of the point's outline vertex farthest from the centre axis.
    /// </summary>
    static double Far(Plot plot, DataPoint point, bool flip) =>
        Outline(plot, point).Select(o => flip ? o.X : o.Y).OrderByDescending(o => Math.Abs(o - 0.5)).First();

    static Point3d DotCentre(Plot plot, DataPoint point) => Share(plot, point.Mesh.GetBoundingBox(true).Center);

    [Fact]
    public void DivergingBarsGrowFromTheCentreWithOneMagnitude()
    {
        var plot = Run(typeof(GH_Plot_Bar_Diverging), new[] { Low }, new[] { High });
        var boxes = plot.PreviewDataPoints.Select(o => Outline(plot, o)).Select(o => (o.Min(p => p.Y), o.Max(p => p.Y))).ToList();
        Assert.Equal(4, plot.Shapes.Count);
        // Each half spans magnitude 8: the first set grows down from 0.5, so 2 reaches 0.5 − 2/8 ×
        // 0.5 = 0.375 and 4 reaches 0.25; the second grows up, 8 to 1.0 and 4 to 0.75.
        Assert.Equal(new[] { (0.375, 0.5), (0.25, 0.5), (0.5, 1.0), (0.5, 0.75) }, boxes.Select(o => (Math.Round(o.Item1, 9), Math.Round(o.Item2, 9))));
        var svg = PlotPlus.Components.Inputs.ToSvg.ToSVG(plot);
        // The SVG holds one polygon per mesh face and draws the outlines as polylines.
        Assert.Equal(plot.Shapes.Sum(o => o.Mesh.Faces.Count), svg.Split(new[] { "<polygon" }, StringSplitOptions.None).Length - 1);
        Assert.Contains("<polyline", svg);
        using var bitmap = plot.ToBitmap(1);
        var colour = plot.PreviewDataPoints[0].Mesh.VertexColors[0];
        int hits = 0;
        // Counts pixels exactly matching the first bar's vertex colour; more than 100 shows the
        // fill reached the bitmap.
        for (int x = 0; x < bitmap.Width; x++) for (int y = 0; y < bitmap.Height; y++) if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb()) hits++;
        Assert.True(hits > 100);
    }

    [Fact]
    public void DivergingLinesPlaceDotsAtValuesOnEachSide()
    {
        var plot = Run(typeof(GH_Plot_Line_Diverging), new[] { Low }, new[] { High });
        var points = plot.PreviewDataPoints;
        // Dots sit at the same heights as the bar ends in the bar test.
        Assert.Equal(new[] { 0.375, 0.25, 1, 0.75 }, points.Select(o => Math.Round(DotCentre(plot, o).Y, 5)));
        // The first piece ends halfway to the next dot, (0.375 + 0.25) / 2 = 0.3125, and the last
        // starts halfway from the previous one, (1 + 0.75) / 2 = 0.875.
        Assert.Equal(0.3125, Outline(plot, points[0]).Last().Y, 9);
        Assert.Equal(0.875, Outline(plot, points[3]).First().Y, 9);
    }

    [Fact]
    public void DivergingAreasFillBetweenCentreAndLine()
    {
        var plot = Run(typeof(GH_Plot_Area_Diverging), new[] { Low }, new[] { High });
        var points = plot.PreviewDataPoints;
        // The first set's fills reach up to the centre line and the second set's reach down to it.
        Assert.All(points.Take(2), o => Assert.Equal(0.5, Outline(plot, o).Max(p => p.Y), 9));
        Assert.All(points.Skip(2), o => Assert.Equal(0.5, Outline(plot, o).Min(p => p.Y), 9));
        // The farthest vertex can be a halfway point rather than the dot: point 0 reaches 0.3125
        // and point 3 reaches 0.875.
        Assert.Equal(new[] { 0.3125, 0.25, 1, 0.875 }, points.Select(o => Math.Round(Far(plot, o, false), 9)));
    }

    [Theory]
    [InlineData(typeof(GH_Plot_Bar_Diverging))]
    [InlineData(typeof(GH_Plot_Line_Diverging))]
    [InlineData(typeof(GH_Plot_Area_Diverging))]
    public void FlipPutsFirstSetLeftAndEqualValuesMirror(Type type)
    {
        // Equal values on both sides with flip set on input 3, so each side must mirror the other
        // about X = 0.5.
        var plot = Run(type, new[] { Low }, new[] { Low }, true);
        var points = plot.PreviewDataPoints;
        Assert.All(points.Take(2), o => Assert.All(Outline(plot, o), p => Assert.True(p.X <= 0.5 + 1e-9)));
        Assert.All(points.Skip(2), o => Assert.All(Outline(plot, o), p => Assert.True(p.X >= 0.5 - 1e-9)));
        Assert.True(DotCentre(plot, points[1]).Y > DotCentre(plot, points[0]).Y);
        for (int i = 0; i < 2; i++)
        {
            // Reflecting the left outline by 1 − X and sorting both vertex lists compares the
            // shapes whatever their vertex order.
            var left = Outline(plot, points[i]).Select(o => (Math.Round(1 - o.X, 9), Math.Round(o.Y, 9))).OrderBy(o => o);
            Assert.Equal(left, Outline(plot, points[i + 2]).Select(o => (Math.Round(o.X, 9), Math.Round(o.Y, 9))).OrderBy(o => o));
        }
    }

    /// <summary>
    /// D0 = {1, 1}, {3, 3} (total 4), D1 = {2, 2}, {6, 6} (total 8): stacked levels share the
    /// magnitude 8, scaled ones fill each half.
    /// </summary>
    [Theory]
    [InlineData(typeof(GH_Plot_Bars_Diverging), 0, false, 0.4375, 0.25, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Bars_Diverging), 1, false, 0.375, 0.0, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Bars_Diverging), 2, true, 0.4375, 0.25, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Lines_Diverging), 0, false, 0.4375, 0.25, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Lines_Diverging), 1, true, 0.375, 0.0, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Areas_Diverging), 0, true, 0.4375, 0.25, 0.625, 1.0)]
    [InlineData(typeof(GH_Plot_Areas_Diverging), 1, false, 0.375, 0.0, 0.625, 1.0)]
    public void StackedSidesStackOutwardAndScaledFillsHalf(Type type, int layout, bool flip, params double[] outer)
    {
        // Per index, D0 totals 1 + 3 = 4 and D1 totals 2 + 6 = 8.
        var d0 = new[] { new object[] { 1.0, 1.0 }, new object[] { 3.0, 3.0 } };
        var d1 = new[] { new object[] { 2.0, 2.0 }, new object[] { 6.0, 6.0 } };
        var plot = Run(type, d0, d1, flip, layout);
        var points = plot.PreviewDataPoints;
        Assert.Equal(8, plot.Shapes.Count);
        // Points come two per set in set order, hence outer[i / 2]. Stacked, D0's first set
        // reaches 0.5 − 1/8 × 0.5 = 0.4375 and its top 0.25. Scaled, D0 is divided by its own
        // total 4, giving 0.375 and 0.0.
        for (int i = 0; i < 8; i++) Assert.Equal(outer[i / 2], Far(plot, points[i], flip), 9);
        // Line outlines have no base, so only bars and areas are checked for an inner edge.
        if (type == typeof(GH_Plot_Lines_Diverging)) return;
        // Each first set starts at the centre, and each second set starts where the first ended.
        double[] inner = { 0.5, outer[0], 0.5, outer[2] };
        for (int i = 0; i < 8; i++) Assert.Contains(Outline(plot, points[i]), o => Math.Abs((flip ? o.X : o.Y) - inner[i / 2]) < 1e-9);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ArcsJoinEachIndexOfBothSetsOnOneAxis(bool flip)
    {
        // Values range 0 to 8, so 0, 4, 6 and 8 sit at 0, 0.5, 0.75 and 1 along the axis, and the
        // equal pair 2 and 2 gives no arc.
        var plot = Run(typeof(GH_Plot_Arc), new[] { new object[] { 0.0, 2.0, 6.0 } }, new[] { new object[] { 4.0, 2.0, 8.0 } }, flip);
        var area = plot.PlotAreaBoundary;
        var points = plot.PreviewDataPoints;
        // Positions run along the bottom edge, or along the left edge when flipped.
        Func<double, Point3d> at = u => flip ? area.PointAt(0, u) : area.PointAt(u, 0);
        Assert.Equal(6, plot.Shapes.Count);
        Assert.Null(points[1].Curve);
        // Only the first set's points carry arcs; the second set's three points are dots at the
        // arc ends.
        Assert.All(points.Skip(3), o => Assert.Null(o.Curve));
        foreach (var (i, a, b) in new[] { (0, 0.0, 0.5), (2, 0.75, 1.0) })
        {
            var arc = points[i].Curve;
            Assert.True(arc.PointAtStart.DistanceTo(at(a)) < 1e-9);
            Assert.True(arc.PointAtEnd.DistanceTo(at(b)) < 1e-9);
            Assert.True(DotCentre(plot, points[i + 3]).DistanceTo(Share(plot, at(b))) < 1e-6);
        }
        var half = points[2].Curve;
        // The arc from 0.75 to 1 spans a quarter of the axis, so every control point lies half
        // that, 0.125 of the side, from the midpoint.
        double radius = (flip ? area.Height : area.Width) * 0.125;
        Point3d centre = (at(0.75) + at(1.0)) / 2;
        Assert.All(Enumerable.Range(0, half.Points.Count), k => Assert.Equal(radius, half.Points[k].Location.DistanceTo(centre), 9));
    }

    [Fact]
    public void WidestArcFitsThePlotArea()
    {
        // Values 0 to 10 span the whole axis, so the arc from 0 to 10 is the widest.
        var plot = Run(typeof(GH_Plot_Arc), new[] { new object[] { 0.0, 1.0 } }, new[] { new object[] { 10.0, 9.0 } });
        var arc = Outline(plot, plot.PreviewDataPoints[0]);
        // Its top reaches the area's upper edge at the middle of the axis, and the narrower arc
        // from 1 to 9 stays lower.
        Assert.Equal(1.0, arc.Max(o => o.Y), 9);
        Assert.Equal(0.5, arc[arc.Length / 2].X, 9);
        Assert.True(arc.Max(o => o.Y) > Outline(plot, plot.PreviewDataPoints[1]).Max(o => o.Y));
    }
}
