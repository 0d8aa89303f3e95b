/*
 * Exercises the basic chart pipeline end to end inside a test Host. Data sets are built from loose
 * values, passed through the Categorical and Domain components, drawn by bar, line and area
 * charts, and exported as SVG text, SVG files and bitmaps. Each test adds components, connects
 * outputs to inputs by index with Wire, fills other inputs with Set, and calls Solve before
 * reading any result with Out. Geometry checks compare shape bounding boxes with the plot area
 * rectangle, so they do not depend on the boundary's size.
 */
using System;
using System.IO;
using System.Linq;
using PlotPlus.Components;
using PlotPlus.Components.Files;
using PlotPlus.Components.Output;
using PlotPlus.Enums;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class CoreTests
{
    /// <summary>
    /// Heights of the data shapes along the plot's Y (or X when flipped).
    /// </summary>
    static double[] Extents(Plot plot, bool alongX) => plot.Shapes.Select(s =>
    {
        // Takes each shape mesh's bounding box; alongX picks the X span, so flipped bars are
        // measured horizontally and upright ones vertically.
        var box = s.Mesh.GetBoundingBox(true);
        return alongX ? box.Max.X - box.Min.X : box.Max.Y - box.Min.Y;
    }).ToArray();

    [Fact]
    public void ConstructDataSetFromNumbersAndText()
    {
        var host = new Host();
        var numbers = host.DataSet(3.0, 5.0, 2.0);
        var text = host.DataSet("a", "b");
        host.Solve();

        // The numeric set keeps input order, takes its bounds from the smallest and largest value
        // (2 and 5), and labels each point with its value as text.
        var set = Host.Out<DataSet>(numbers).Single();
        Assert.Equal(new[] { 3.0, 5.0, 2.0 }, set.Values);
        Assert.Equal(new Interval(2, 5), set.Bounds);
        Assert.Equal(new[] { "3", "5", "2" }, set.Points.Select(p => p.Label.Content));

        var categories = Host.Out<DataSet>(text).Single();
        Assert.Equal(new[] { "a", "b" }, categories.Points.Select(p => p.Name));
        Assert.All(categories.Points, p => Assert.Equal(DataTypes.Categorical, p.DataType));
    }

    [Fact]
    public void DataThatIsNoNumberOrTextGivesNoSet()
    {
        var host = new Host();
        // A boolean mixed in with a number is expected to produce an empty output rather than a
        // partial set.
        var set = host.DataSet(1.0, true);
        host.Solve();
        Assert.Empty(Host.Out<DataSet>(set));
    }

    [Fact]
    public void CategoricalCountsUniqueValuesFromZero()
    {
        var host = new Host();
        var categorical = host.Add<GH_Data_Categorical>();
        // Five inputs with three distinct names: a appears 3 times, b and c once each, so values
        // are counts in first-appearance order and bounds run from 0 to the largest count, 3.
        Host.Wire(host.DataSet("a", "b", "a", "c", "a"), 0, categorical, 0);
        host.Solve();

        var set = Host.Out<DataSet>(categorical).Single();
        Assert.Equal(new[] { "a", "b", "c" }, set.Points.Select(p => p.Name));
        Assert.Equal(new[] { 3.0, 1.0, 1.0 }, set.Values);
        Assert.Equal(new Interval(0, 3), set.Bounds);
    }

    [Theory]
    [InlineData(null, null, 2, 5)]
    [InlineData(0.0, null, 0, 5)]
    [InlineData(null, 10.0, 2, 10)]
    [InlineData(-1.0, 9.0, -1, 9)]
    public void DataDomainSetsTheGivenBounds(double? lower, double? upper, double t0, double t1)
    {
        var host = new Host();
        var domain = host.Add<GH_Data_Domain>();
        var source = host.DataSet(3.0, 5.0, 2.0);
        Host.Wire(source, 0, domain, 0);
        // Unset bounds fall back to the data range 2 to 5, and each given bound replaces only its
        // own end, as the InlineData rows show.
        if (lower.HasValue) Host.Set(domain, 1, lower.Value);
        if (upper.HasValue) Host.Set(domain, 2, upper.Value);
        host.Solve();

        Assert.Equal(new Interval(t0, t1), Host.Out<DataSet>(domain).Single().Bounds);
        // The upstream set still reports 2 to 5, so the domain component changes only its own
        // output set.
        Assert.Equal(new Interval(2, 5), Host.Out<DataSet>(source).Single().Bounds);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BarHeightsFollowTheValuesAndFlipTurnsThem(bool flip)
    {
        var host = new Host();
        var bar = host.Add<GH_Plot_Bar>();
        Host.Wire(host.DataSet(2.0, 4.0, 6.0, 10.0), 0, bar, 0);
        // Input 2 turns the chart, so with it set, bar lengths run along X and bar widths along Y.
        Host.Set(bar, 2, flip);
        host.Solve();

        var plot = Host.Out<Plot>(bar).Single();
        var area = plot.PlotAreaBoundary;
        var heights = Extents(plot, flip);
        double full = flip ? area.Width : area.Height;
        // Lengths are measured from the lower bound 2 over the span 8: (2−2)/8 = 0, (4−2)/8 =
        // 0.25, (6−2)/8 = 0.5, (10−2)/8 = 1, each as a share of the full area side.
        Assert.Equal(new[] { 0, 0.25, 0.5, 1 }, heights.Select(h => Math.Round(h / full, 4)));
        var widths = Extents(plot, !flip);
        Assert.All(widths, w => Assert.Equal(widths[0], w, 3));
    }

    [Fact]
    public void LineJoinsItsPointsAtTheirValues()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Line>(new object[] { 1.0, 3.0, 2.0 })).Single();
        var area = plot.PlotAreaBoundary;
        var curves = plot.Shapes.Select(s => s.Curve).ToList();
        Assert.Equal(3, curves.Count);
        // Each point's piece ends where the next one starts, and passes through its value.
        Assert.Equal(curves[0].PointAtEnd, curves[1].PointAtStart);
        // Values 1 to 3 span the whole area, so the middle point (value 3) lies on the top edge
        // (corner 3) and the first (value 1) on the bottom edge (corner 0).
        Assert.Equal(area.Corner(3).Y, curves[1].Points[1].Location.Y, 6);
        Assert.Equal(area.Corner(0).Y, curves[0].PointAtStart.Y, 6);
    }

    [Fact]
    public void AreaFillsDownToTheLowerBound()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Area>(new object[] { 1.0, 3.0, 2.0 })).Single();
        var bottom = plot.PlotAreaBoundary.Corner(0).Y;
        // Every mesh reaches down to the bottom edge at the lower bound 1, while the shape for the
        // largest value 3 reaches the top.
        Assert.All(plot.Shapes, s => Assert.Equal(bottom, s.Mesh.GetBoundingBox(true).Min.Y, 3));
        Assert.Equal(plot.PlotAreaBoundary.Corner(3).Y, plot.Shapes[1].Mesh.GetBoundingBox(true).Max.Y, 3);
    }

    [Fact]
    public void NewBoundaryLaysThePlotOutInside()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Bar>(new object[] { 1.0, 2.0 })).Single();
        // Assigning a boundary far to the right on a copy is expected to move the copy's shapes
        // into it, while the source plot's shapes stay where they were.
        var copy = new Plot(plot) { Boundary = new Rectangle3d(Plane.WorldXY, new Interval(1000, 1400), new Interval(0, 100)) };
        Assert.All(copy.Shapes, s => Assert.True(s.Mesh.GetBoundingBox(true).Min.X > 1000));
        Assert.All(plot.Shapes, s => Assert.True(s.Mesh.GetBoundingBox(true).Max.X < 100));
    }

    [Fact]
    public void SvgTextAlwaysAndFileOnlyWhenActivated()
    {
        // A new temporary directory per run; the trailing slash lets file paths be built by plain
        // concatenation.
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName + "/";
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(new object[] { 1.0, 2.0, 3.0 });
        var svg = host.Add<GH_Out_Svg>();
        Host.Wire(bar, 0, svg, 0);
        Host.Set(svg, 1, dir);
        Host.Set(svg, 2, "chart");
        Host.Set(svg, 3, false);
        host.Solve();

        var text = Host.Out<string>(svg).Single();
        Assert.StartsWith("<svg", text);
        // Splitting on the tag yields one more piece than there are polygons, so three bars give
        // three polygon elements.
        Assert.Equal(3, text.Split(new[] { "<polygon" }, StringSplitOptions.None).Length - 1);
        Assert.Contains(">Bar Chart</text>", text);
        Assert.False(File.Exists(dir + "chart.svg"));

        Host.Set(svg, 3, true);
        host.Solve();
        // Switching only input 3 to true and solving again writes a file whose contents equal the
        // earlier text.
        Assert.Equal(text, File.ReadAllText(dir + "chart.svg"));
    }

    [Fact]
    public void ImageIsTheBoundaryTimesScaleAndSavedWhenActivated()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName + "/";
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(new object[] { 1.0, 2.0, 3.0 });
        var image = host.Add<GH_File_Bitmap>();
        Host.Wire(bar, 0, image, 0);
        Host.Set(image, 1, 2.0);
        Host.Set(image, 2, dir);
        // The file name input is left unset, and the image is expected to be saved under the chart
        // title.
        Host.Set(image, 4, true);
        host.Solve();

        var bitmap = Host.Out<System.Drawing.Bitmap>(image).Single();
        // With scale 2, the expected 400 by 200 pixels correspond to a 200 by 100 boundary.
        Assert.Equal(400, bitmap.Width);
        Assert.Equal(200, bitmap.Height);
        Assert.True(File.Exists(dir + "Bar Chart.png"));
    }
}
