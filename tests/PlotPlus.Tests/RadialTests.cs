/*
 * Tests that the radial charts place their sectors, rings and polygon vertices where the data
 * says, by turning mesh and curve points back into polar shares. PolarOf measures a point's turn
 * clockwise from the top and its radius as a share of half the plot area's smaller side, so the
 * rim is 1. Sector reads a ring sector's start, sweep and inner and outer radius from its mesh,
 * whose vertices come in two equal rows, inner then outer. Chart wires several data sets into
 * input 0 and sets further inputs from index 2, so a null entry leaves that input at its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlotPlus.Components;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class RadialTests
{
    /// <summary>
    /// Turn share (clockwise from the top) and radius share of a point around the plot area's centre.
    /// </summary>
    static (double T, double R) PolarOf(Plot plot, Point3d p)
    {
        var area = plot.PlotAreaBoundary;
        var d = p - area.Center;
        // Atan2 with X first measures from the +Y axis towards +X, giving a clockwise turn from
        // the top; dividing by 2π gives -0.5 to 0.5, and adding 1 then taking %1 maps it to 0 to
        // 1, so a point straight left gives -0.25 + 1 = 0.75. The second %1 turns a value that
        // rounds to 1 back into 0.
        double t = Math.Round((Math.Atan2(d.X, d.Y) / (2 * Math.PI) + 1) % 1, 4) % 1;
        // Half the smaller side is the rim radius, so a point on the largest circle in the area
        // measures 1.
        return (t, Math.Round(Math.Sqrt(d.X * d.X + d.Y * d.Y) / (Math.Min(area.Width, area.Height) / 2), 4));
    }

    /// <summary>
    /// A ring sector's start turn, sweep, inner and outer radius shares, read from its mesh rows.
    /// </summary>
    static (double Start, double Sweep, double R0, double R1) Sector(Plot plot, Shape shape)
    {
        var mesh = shape.Mesh;
        // The first n vertices form the inner row and the next n the outer row; start and inner
        // radius are read from each row's first vertex.
        int n = mesh.Vertices.Count / 2;
        var outer = Enumerable.Range(n, n).Select(i => PolarOf(plot, mesh.Vertices[i])).ToList();
        double sweep = 0;
        // Each step is wrapped into -0.5 to 0.5 so a step across the top counts forward: from 0.95
        // to 0.05, -0.9 % 1 is -0.9, plus 1.5 is 0.6, %1 is 0.6, minus 0.5 gives 0.1.
        for (int i = 1; i < n; i++) sweep += ((outer[i].T - outer[i - 1].T) % 1 + 1.5) % 1 - 0.5;
        return (outer[0].T, Math.Round(sweep, 3), PolarOf(plot, mesh.Vertices[0]).R, outer[0].R);
    }

    static List<(double Start, double Sweep, double R0, double R1)> Sectors(Plot plot) => plot.Shapes.Select(s => Sector(plot, s)).ToList();

    static Plot Solve<T>(Host host, T comp) where T : GH_Component
    {
        host.Solve();
        // Single throws unless the component outputs exactly one plot.
        return Host.Out<Plot>(comp).Single();
    }

    static Plot Chart<T>(object[][] sets, params object[] inputs) where T : GH_Component, new()
    {
        var host = new Host();
        var comp = host.Add<T>();
        host.WireSets(comp, 0, sets);
        // Input 1 is never set here, and inputs[0] goes to input 2.
        for (int i = 0; i < inputs.Length; i++) if (inputs[i] != null) Host.Set(comp, i + 2, inputs[i]);
        return Solve(host, comp);
    }

    /// <summary>
    /// These sum to 10, so each value's share of the whole is a tenth of the value.
    /// </summary>
    static readonly object[] Four = { 1.0, 2.0, 3.0, 4.0 };

    [Fact]
    public void PieSweepsEachShareOfTheFullTurnFromTheTop()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Pie>(Four)).Single();
        var sectors = Sectors(plot);
        Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, sectors.Select(s => s.Sweep));
        // Each start is the sum of the earlier shares: 0, 0.1, 0.1 + 0.2 = 0.3, 0.3 + 0.3 = 0.6.
        Assert.Equal(new[] { 0, 0.1, 0.3, 0.6 }, sectors.Select(s => s.Start));
        Assert.All(sectors, s => Assert.Equal((0.0, 1.0), (s.R0, s.R1)));
    }

    /// <summary>
    /// A negative inner offset gives no hole, as 0 does.
    /// </summary>
    [Theory]
    [InlineData(0.5, 0.5)]
    [InlineData(0.0, 0.0)]
    [InlineData(-1.0, 0.0)]
    public void DonutHoleIsTheInnerOffsetOrNoneAsAPie(double inner, double r0)
    {
        var plot = Chart<GH_Plot_Donut>(new[] { Four }, inner);
        Assert.All(Sectors(plot), s => Assert.Equal((r0, 1.0), (s.R0, s.R1)));
        Assert.Equal(1, Sectors(plot).Sum(s => s.Sweep), 3);
    }

    [Fact]
    public void StackedDonutNestsARingPerSet()
    {
        var plot = Chart<GH_Plot_Donuts>(new[] { new object[] { 1.0, 1.0 }, new object[] { 1.0, 3.0 } });
        var sectors = Sectors(plot);
        // Each set gets its own ring, 0.375 wide, from 0.25 to 0.625 for the first set and from
        // 0.625 to 1 for the second.
        Assert.Equal(new[] { 0.25, 0.25, 0.625, 0.625 }, sectors.Select(s => s.R0));
        Assert.Equal(new[] { 0.625, 0.625, 1, 1 }, sectors.Select(s => s.R1));
        // Sweeps are shares within each set: 1 and 3 of 4 give 0.25 and 0.75.
        Assert.Equal(new[] { 0.5, 0.5, 0.25, 0.75 }, sectors.Select(s => s.Sweep));
    }

    [Fact]
    public void GaugesSweepTheValuesShareOfTheBoundsOnTheirOwnRings()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Gauges>(new object[] { 2.0, 6.0, 12.0 })).Single();
        var sectors = Sectors(plot);
        // Each sweep is the value's place between the bounds 2 and 12: (6 - 2) / 10 = 0.4.
        Assert.Equal(new[] { 0, 0.4, 1 }, sectors.Select(s => s.Sweep));
        // Rings are 0.2 wide with a 0.05 gap, one per value from 0.3 outwards.
        Assert.Equal(new[] { 0.3, 0.55, 0.8 }, sectors.Select(s => s.R0));
        Assert.Equal(new[] { 0.5, 0.75, 1 }, sectors.Select(s => s.R1));
    }

    [Fact]
    public void RadarPutsEachValueOnItsSpokeOverTheBounds()
    {
        var plot = Host.Out<Plot>(new Host().Chart<GH_Plot_Radar>(new object[] { 1.0, 3.0, 2.0 })).Single();
        var vertices = plot.Shapes.Select(s => PolarOf(plot, s.Curve.Points[1].Location)).ToList();
        // The first value is the lower bound, at the centre.
        Assert.Equal(new[] { 0.5, 0.8333 }, vertices.Skip(1).Select(v => v.T));
        // Radius is (v - 1) / (3 - 1) between the lowest and highest value: 1, 3 and 2 give 0, 1
        // and 0.5.
        Assert.Equal(new[] { 0, 1, 0.5 }, vertices.Select(v => v.R));
        // The pieces join into one closed polygon.
        Assert.Equal(plot.Shapes[2].Curve.PointAtEnd, plot.Shapes[0].Curve.PointAtStart);
        Assert.Equal(3, plot.Axes[0].Grids.Count);
    }

    [Theory]
    [InlineData(0, new[] { 0, 0, 0, 1.0 })]
    [InlineData(1, new[] { 0.25, 0.25, 0.5, 1 })]
    [InlineData(2, new[] { 0.5, 0.25, 1, 1 })]
    public void StackedRadarOverlaysStacksOrScales(int type, double[] radii)
    {
        var plot = Chart<GH_Plot_Radars>(new[] { new object[] { 1.0, 1.0 }, new object[] { 1.0, 3.0 } }, type);
        // Overlay draws lines through the values; stacked bands end on their outer row.
        var tips = plot.Shapes.Select(s => type == 0 ? s.Curve.Points[1].Location : (Point3d)s.Mesh.Vertices[4]);
        // Overlay spans the bounds 1 to 3, so only the 3 reaches 1; stacking sums the categories
        // to 2 and 4 over 4, giving 0.25, 0.25, 0.5, 1; scaling sends each category's total to the
        // rim, so set 0's shares are 1/2 and 1/4.
        Assert.Equal(radii, tips.Select(p => PolarOf(plot, p).R));
    }

    [Fact]
    public void RadialBarsReachOutFromTheInnerOffsetByValue()
    {
        var plot = Chart<GH_Plot_Bar_Radial>(new[] { new object[] { 2.0, 4.0, 6.0 } }, 0.2);
        var sectors = Sectors(plot);
        // A spoke is a third of a turn and each bar sweeps 0.267 of it, centred, so starts are i/3
        // + 0.0333.
        Assert.All(sectors, s => Assert.Equal((0.2, 0.267), (s.R0, s.Sweep)));
        // Radius is 0.2 + 0.8 × (v - 2) / (6 - 2): 2, 4 and 6 give 0.2, 0.6 and 1.
        Assert.Equal(new[] { 0.2, 0.6, 1 }, sectors.Select(s => s.R1));
        Assert.Equal(new[] { 0.0333, 0.3667, 0.7 }, sectors.Select(s => s.Start));
    }

    [Theory]
    [InlineData(0, new[] { 0.25, 0.4375, 0.4375, 0.625 })]
    [InlineData(1, new[] { 0.25, 0.625, 0.625, 1 })]
    [InlineData(2, new[] { 0.25, 0.4375, 0.4375, 0.625 })]
    public void StackedRadialBarsStackOrScaleOnlyForTypeOne(int type, double[] radii)
    {
        // The null leaves the inner offset input at its default, and type goes to input 3.
        var plot = Chart<GH_Plot_Bars_Radial>(new[] { new object[] { 1.0, 3.0 }, new object[] { 1.0, 1.0 } }, null, type);
        // Per point: set 0's inner and outer radius, then set 1's, for the first category.
        var sectors = Sectors(plot);
        Assert.Equal(radii, new[] { sectors[0].R0, sectors[0].R1, sectors[2].R0, sectors[2].R1 });
        // The second category totals 4, the largest stack, so its top reaches the rim for every
        // type.
        Assert.Equal(1, sectors[3].R1, 3);
    }

    [Theory]
    [InlineData(2, new[] { 0.0, 0, 0.5, 0.5 }, new[] { 0.5, 1, 0.5, 1 })]
    [InlineData(4, new[] { 0.0, 0.25, 0.75, 0.75 }, new[] { 0.5, 0.5, 0.5, 1 })]
    public void RadialHistogramBinsOverTheBoundsWithTheTopInTheLastBin(int divisions, double[] starts, double[] radii)
    {
        // Over bounds 0 to 10 with two bins, 0 and 2.5 fall in the first and 7.5 and 10 in the
        // second; with four, 10 joins 7.5 in the last bin instead of opening a fifth.
        var plot = Chart<GH_Plot_Histogram_Radial>(new[] { new object[] { 0.0, 2.5, 7.5, 10.0 } }, divisions, 0.0);
        var sectors = Sectors(plot);
        Assert.Equal(starts, sectors.Select(s => s.Start));
        Assert.All(sectors, s => Assert.Equal(1.0 / divisions, s.Sweep, 3));
        // Each bin's sector reaches out by its count, a unit per point, to the rim for the fullest.
        Assert.Equal(radii, sectors.Select(s => s.R1));
    }

    [Fact]
    public void PolarWedgesShareTheTurnEquallyWithRadiusByValue()
    {
        var plot = Chart<GH_Plot_Polar>(new[] { Four }, 0.1);
        var sectors = Sectors(plot);
        // Four values share the turn in quarters, starting at the top.
        Assert.Equal(new[] { 0, 0.25, 0.5, 0.75 }, sectors.Select(s => s.Start));
        Assert.All(sectors, s => Assert.Equal((0.1, 0.25), (s.R0, s.Sweep)));
        // Radius is 0.1 + 0.9 × (v - 1) / (4 - 1): 1 to 4 give 0.1, 0.4, 0.7 and 1.
        Assert.Equal(new[] { 0.1, 0.4, 0.7, 1 }, sectors.Select(s => s.R1));
    }

    [Theory]
    [InlineData(0, 0.55)]
    [InlineData(1, 1.0)]
    public void StackedPolarScalesEachWedgeToTheRimOnlyForTypeOne(int type, double r1)
    {
        var plot = Chart<GH_Plot_Polars>(new[] { new object[] { 1.0, 2.0 }, new object[] { 1.0, 2.0 } }, 0.1, type);
        var sectors = Sectors(plot);
        // Unscaled, set 1's first wedge tops out at a total of 2 out of 4, 0.1 + 0.9 × 0.5 = 0.55;
        // the second category's total of 4 reaches the rim either way.
        Assert.Equal(new[] { r1, 1 }, new[] { sectors[2].R1, sectors[3].R1 });
        // Set 1's wedge starts where set 0's ends in the same category.
        Assert.Equal(sectors[0].R1, sectors[2].R0);
    }

    [Fact]
    public void RadialGridGivesACellPerPointOnItsSetsRingColouredByValue()
    {
        var plot = Chart<GH_Plot_Grid_Radial>(new[] { new object[] { 1.0, 2.0, 3.0 }, new object[] { 5.0, 4.0, 3.0 } });
        var sectors = Sectors(plot);
        Assert.Equal(new[] { 0.25, 0.25, 0.25, 0.625, 0.625, 0.625 }, sectors.Select(s => s.R0));
        Assert.Equal(new[] { 0, 0.3333, 0.6667, 0, 0.3333, 0.6667 }, sectors.Select(s => s.Start));
        var colors = plot.Shapes.Select(s => s.Mesh.VertexColors[0]).ToList();
        // Equal colours fall on each set's lowest (1 and 3) and highest (3 and 5) values, while
        // the 3 of each set differs, so shading follows each set's own range rather than the raw
        // value.
        Assert.Equal(colors[0], colors[5]);
        Assert.Equal(colors[2], colors[3]);
        Assert.NotEqual(colors[0], colors[2]);
    }

    [Fact]
    public void RadialChartsDrawToSvgAndBitmapWithTheirRingsAsGrids()
    {
        var plot = Chart<GH_Plot_Bar_Radial>(new[] { Four }, 0.25);
        string svg = PlotPlus.Components.Inputs.ToSvg.ToSVG(plot);
        // One polygon per mesh face in the SVG.
        Assert.Equal(plot.Shapes.Sum(s => s.Mesh.Faces.Count), svg.Split(new[] { "<polygon" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(6 + 4 + 2, svg.Split(new[] { "<polyline" }, StringSplitOptions.None).Length - 1 - plot.Shapes.Count);
        using var bitmap = plot.ToBitmap(1);
        int colour = plot.Shapes[3].Mesh.VertexColors[0].ToArgb();
        int count = 0;
        // The rendered bitmap must hold more than 100 pixels in the fourth bar's colour.
        for (int x = 0; x < bitmap.Width; x++) for (int y = 0; y < bitmap.Height; y++) if (bitmap.GetPixel(x, y).ToArgb() == colour) count++;
        Assert.True(count > 100, count.ToString());
        plot.ShowGrids = false;
        // Turning grids off leaves two axis shapes.
        Assert.Equal(2, plot.AxisShapes.Count);
    }
}
