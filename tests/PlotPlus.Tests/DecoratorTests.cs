/*
 * Checks the components that take a finished bar chart and return a changed plot. These are the
 * axis, legend and label decorators, gradient construction and picking, the deconstruct components
 * and the two file exporters. Most tests build the chart through Decorate, so the component under
 * test receives the plot from bar output 0 at its input 0. They then compare the result with the
 * bar's own output to confirm that the upstream plot keeps its axes and colours. Inputs are set by
 * index before Solve, and several tests solve again after changing one input to see how the same
 * component reacts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using PlotPlus.Components;
using PlotPlus.Components.Decorators;
using PlotPlus.Components.Files;
using PlotPlus.Components.Formatting;
using PlotPlus.Components.Output;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class DecoratorTests
{
    /// <summary>
    /// Four values with range 2 to 10; tests rely on this span for axis steps and on the largest
    /// value being the last point.
    /// </summary>
    static readonly object[] Values = { 2.0, 4.0, 6.0, 10.0 };

    /// <summary>
    /// A bar chart wired into a new component of type T (plot at input 0).
    /// </summary>
    static (Host host, GH_Component bar, T comp) Decorate<T>(bool flip = false) where T : GH_Component, new()
    {
        // Each call builds a new host, so tests never share components or documents.
        var host = new Host();
        var bar = host.Add<GH_Plot_Bar>();
        Host.Wire(host.DataSet(Values), 0, bar, 0);
        // Bar input 2 flips the chart, which decides the axis index that carries the values.
        Host.Set(bar, 2, flip);
        var comp = host.Add<T>();
        Host.Wire(bar, 0, comp, 0);
        return (host, bar, comp);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void AxisChangesStepsAndLabelScaleOfTheValueAxisOnACopy(bool flip, int index)
    {
        var (host, bar, axis) = Decorate<GH_Deco_Axis>(flip);
        // Input 1 picks the axis: index 1 holds the values when upright and index 0 when flipped,
        // matching the InlineData pairs.
        Host.Set(axis, 1, index);
        Host.Set(axis, 2, 4);
        Host.Set(axis, 3, 2.0);
        host.Solve();

        var plot = Host.Out<Plot>(axis).Single();
        // Four steps over 2 to 10 give a step of 2, hence five labels 2 to 10, each at the label
        // scale 2 set on input 3.
        Assert.Equal(new[] { "2", "4", "6", "8", "10" }, plot.Axes[index].Labels.Select(l => l.Content));
        Assert.All(plot.Axes[index].Labels, l => Assert.Equal(2.0, l.Scale));
        // The category axis keeps one label per value, and the bar's own plot still has 6 labels
        // on the value axis, so only the copy changed.
        Assert.Equal(Values.Length, plot.Axes[1 - index].Labels.Count);
        Assert.Equal(6, Host.Out<Plot>(bar).Single().Axes[index].Labels.Count);
    }

    [Fact]
    public void LegendHasAnEntryPerValueOrPerSet()
    {
        var (host, bar, legend) = Decorate<GH_Deco_Legend>();
        host.Solve();
        var bySet = Host.Out<Plot>(legend).Single();
        // By default the legend has one entry per data set, named by its index.
        Assert.Equal(new[] { "Data Set 0" }, bySet.Legend.Labels.Select(l => l.Content));

        // Setting input 1 to 0 switches to one entry per value, each with its own swatch shape.
        Host.Set(legend, 1, 0);
        host.Solve();
        var byValue = Host.Out<Plot>(legend).Single();
        Assert.Equal(new[] { "2", "4", "6", "10" }, byValue.Legend.Labels.Select(l => l.Content));
        Assert.Equal(4, byValue.Legend.Shapes.Count);
        // The legend sits at the bottom of the boundary and the plot area above it.
        var plotArea = byValue.PlotAreaBoundary;
        // Corner 3 is the legend's upper left and corner 0 the area's lower left, so the legend
        // lies wholly below the area, whose bottom is raised compared with the undecorated chart.
        Assert.True(byValue.Legend.Boundary.Corner(3).Y < plotArea.Corner(0).Y);
        Assert.True(plotArea.Corner(0).Y > Host.Out<Plot>(bar).Single().PlotAreaBoundary.Corner(0).Y);
    }

    [Fact]
    public void SquareMarkerSitsWhereTheDotMarkerDoes()
    {
        var square = Shape.CreateSquareShape("a", Plane.WorldXY, Color.Red, 2);
        var dot = Shape.CreateDotShape("a", Plane.WorldXY, Color.Red, 2);
        // Both markers are built on the same plane with size 2, so their mesh centres and label
        // origins must coincide.
        Assert.Equal(dot.Mesh.GetBoundingBox(true).Center, square.Mesh.GetBoundingBox(true).Center);
        Assert.Equal(dot.Label.Frame.Origin, square.Label.Frame.Origin);
    }

    [Fact]
    public void LabelsShowAsDotsOrTextWithTheGivenSize()
    {
        var (host, _, dots) = Decorate<GH_Deco_Labels_Dot>();
        // Only the dot component's size input is set, yet the text component downstream is still
        // expected to report size 4.
        Host.Set(dots, 1, 4.0);
        var text = host.Add<GH_Deco_Labels_Text>();
        Host.Wire(dots, 0, text, 0);
        host.Solve();

        var dotPlot = Host.Out<Plot>(dots).Single();
        Assert.True(dotPlot.ShowLabels);
        Assert.All(dotPlot.DataLabels, l => { Assert.True(l.IsDot); Assert.Equal(4.0, l.Font.Size); });
        Assert.Equal(Values.Length, dotPlot.DataPreviewDots.Count);

        var textPlot = Host.Out<Plot>(text).Single();
        Assert.All(textPlot.DataLabels, l => { Assert.False(l.IsDot); Assert.Equal(4.0, l.Font.Size); });
    }

    [Fact]
    public void GradientConstructsFromColorsAndDeconstructs()
    {
        var host = new Host();
        var construct = host.Add<GH_Frmt_Gradient_Construct>();
        // Three colours with three parameters; deconstructing is expected to return both lists
        // unchanged.
        Host.Set(construct, 0, Color.Red, Color.Lime, Color.Blue);
        Host.Set(construct, 1, 0.0, 0.2, 1.0);
        var deconstruct = host.Add<GH_Frmt_Gradient_Deconstruct>();
        Host.Wire(construct, 0, deconstruct, 0);
        host.Solve();

        Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() }, Host.Out<Color>(deconstruct, 0).Select(c => c.ToArgb()));
        Assert.Equal(new[] { 0.0, 0.2, 1.0 }, Host.Out<double>(deconstruct, 1));

        // Two parameters for three colours give no gradient and an error that names the mismatch.
        Host.Set(construct, 1, 0.0, 1.0);
        host.Solve();
        Assert.Empty(Host.Out<Gradient>(construct));
        Assert.Contains("Parameters and Colors", construct.RuntimeMessages(GH_RuntimeMessageLevel.Error));

        // Clearing input 1 spreads the three colours evenly at 0, 0.5 and 1.
        Host.Set(construct, 1);
        host.Solve();
        Assert.Equal(new[] { 0.0, 0.5, 1.0 }, Host.Out<Gradient>(construct).Single().Parameters);

        // With one colour and no parameters, the gradient evaluates to that colour anywhere,
        // checked here at 0.5.
        Host.Set(construct, 0, Color.Red);
        host.Solve();
        Assert.Equal(Color.Red.ToArgb(), Host.Out<Gradient>(construct).Single().Evaluate(0.5).ToArgb());
    }

    [Theory]
    [InlineData(typeof(GH_Frmt_Gradient_Sequential))]
    [InlineData(typeof(GH_Frmt_Gradient_Monochromatic))]
    [InlineData(typeof(GH_Frmt_Gradient_Dichromatic))]
    [InlineData(typeof(GH_Frmt_Gradient_Diverging))]
    public void PickerRecoloursACopyAndNamesItsGradient(Type type)
    {
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(Values);
        // Created through reflection for the theory, so the picker is added to the document
        // directly instead of through Add.
        var picker = (GH_Frmt_Gradient__Base)Activator.CreateInstance(type);
        host.Doc.AddObject(picker, false);
        Host.Wire(bar, 0, picker, 0);
        // Input 1 selects a gradient by index, and the component's message shows that gradient's
        // name.
        Host.Set(picker, 1, 1);
        host.Solve();

        var gradient = Host.Out<Gradient>(picker, 1).Single();
        Assert.Equal(gradient.Name, picker.Message);
        var plot = Host.Out<Plot>(picker).Single();
        // Shape 3 carries the largest value 10, so on the picker's copy its fill is the gradient's
        // end colour, while the bar's own plot keeps a different fill.
        Assert.Equal(gradient.Evaluate(1).ToArgb(), plot.Shapes[3].Graphic.Fill.ToArgb());
        Assert.NotEqual(gradient.Evaluate(1).ToArgb(), Host.Out<Plot>(bar).Single().Shapes[3].Graphic.Fill.ToArgb());
    }

    [Fact]
    public void PickerReversesAndColoursByValueBySetOrAsBefore()
    {
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(Values);
        var picker = host.Add<GH_Frmt_Gradient_Sequential>();
        Host.Wire(bar, 0, picker, 0);
        Host.Set(picker, 1, 0);
        // Input 2 reverses the gradient, so its first colour is the last colour of Dusk.
        Host.Set(picker, 2, true);

        // Each call sets the colour mode on input 3 and solves again before reading fills, so the
        // gradient read right after Fills(0) belongs to that solve.
        List<int> Fills(int mode)
        {
            Host.Set(picker, 3, mode);
            host.Solve();
            return Host.Out<Plot>(picker).Single().Shapes.Select(s => s.Graphic.Fill.ToArgb()).ToList();
        }
        var byValue = Fills(0);
        var gradient = Host.Out<Gradient>(picker, 1).Single();
        Assert.Equal(Gradients.Sequential.Dusk.Colors.Last().ToArgb(), gradient.Colors.First().ToArgb());
        Assert.Equal(gradient.Evaluate(0).ToArgb(), byValue[0]);
        // Mode 0 gives each of the four values its own colour, starting at the gradient's 0 end;
        // mode 1 gives the single set one colour; mode 2 reproduces the mode 0 fills here.
        Assert.Equal(4, byValue.Distinct().Count());
        Assert.Single(Fills(1).Distinct());
        Assert.Equal(byValue, Fills(2));
    }

    [Fact]
    public void PickerPaintsItsGradientOnTheCanvas()
    {
        var host = new Host();
        var picker = host.Add<GH_Frmt_Gradient_Sequential>();
        Host.Set(picker, 1, 0);
        host.Solve();
        // Renders the document through a canvas into a 400 by 300 bitmap so the picker's drawn
        // attributes can be sampled.
        var bitmap = new GH_Canvas { Document = host.Doc }.RenderToBitmap(400, 300);

        var strip = picker.Attributes.Bounds;
        // Samples 11 pixels above the component's bottom and 6 pixels in from each side, accepting
        // a summed channel difference under 30 from the gradient's ends.
        var y = (int)(strip.Bottom - 11);
        var left = bitmap.GetPixel((int)strip.Left + 6, y);
        var right = bitmap.GetPixel((int)strip.Right - 6, y);
        int Distance(Color a, Color b) => Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
        Assert.True(Distance(left, picker.gradient.Evaluate(0)) < 30);
        Assert.True(Distance(right, picker.gradient.Evaluate(1)) < 30);
    }

    [Fact]
    public void DeconstructComponentsGiveThePlotsParts()
    {
        var (host, _, legend) = Decorate<GH_Deco_Legend>();
        var dePlot = host.Add<GH_De_Plot>();
        var bounds = host.Add<GH_De_Boundaries>();
        var shape = host.Add<GH_De_Shape>();
        var label = host.Add<GH_De_Label>();
        var graphic = host.Add<GH_De_Graphic>();
        var font = host.Add<GH_De_Font>();
        Host.Wire(legend, 0, dePlot, 0);
        Host.Wire(legend, 0, bounds, 0);
        Host.Wire(dePlot, 0, shape, 0);
        // Output 5 of the plot deconstruct is the title label, whose content is Bar Chart.
        Host.Wire(dePlot, 5, label, 0);
        Host.Wire(shape, 1, graphic, 0);
        Host.Wire(label, 3, font, 0);
        host.Solve();

        var plot = Host.Out<Plot>(legend).Single();
        // Outputs 0 to 3 are data shapes, data labels, axis shapes and axis labels, and output 4
        // holds one shape in this single-set legend plot.
        Assert.Equal(Values.Length, Host.Out<Shape>(dePlot, 0).Count);
        Assert.Equal(new[] { "2", "4", "6", "10" }, Host.Out<Label>(dePlot, 1).Select(l => l.Content));
        Assert.Equal(plot.AxisShapes.Count, Host.Out<Shape>(dePlot, 2).Count);
        Assert.Equal(plot.AxisLabels.Count, Host.Out<Label>(dePlot, 3).Count);
        Assert.Single(Host.Out<Shape>(dePlot, 4));
        // Boundaries gives the outer boundary, the plot area and the legend boundary, in that
        // order.
        Assert.Equal(plot.Boundary, Host.Out<Rectangle3d>(bounds, 0).Single());
        Assert.Equal(plot.PlotAreaBoundary, Host.Out<Rectangle3d>(bounds, 1).Single());
        Assert.Equal(plot.Legend.Boundary, Host.Out<Rectangle3d>(bounds, 2).Single());

        Assert.Equal(Values.Length, Host.Out<Mesh>(shape, 0).Count);
        // Graphic outputs 0 and 2 match each shape's fill and weight in shape order.
        Assert.Equal(plot.Shapes.Select(s => s.Graphic.Fill.ToArgb()), Host.Out<Color>(graphic, 0).Select(c => c.ToArgb()));
        Assert.Equal(plot.Shapes.Select(s => s.Graphic.Weight), Host.Out<double>(graphic, 2));
        Assert.Equal("Bar Chart", Host.Out<string>(label, 1).Single());
        Assert.Equal(plot.TitleLabel.Frame.Origin, Host.Out<Plane>(label, 0).Single().Origin);
        Assert.Equal("Arial", Host.Out<string>(font, 0).Single());
        Assert.Equal(plot.TitleLabel.Font.Size, Host.Out<double>(font, 1).Single());
        Assert.Equal(2, Host.Out<int>(font, 3).Single());
    }

    [Theory]
    [InlineData(typeof(GH_Out_Svg), 1, 3, ".svg")]
    [InlineData(typeof(GH_File_Bitmap), 2, 4, ".png")]
    public void ExportSavesIntoTheDirectoryAndWarnsWhenItIsMissing(Type type, int dirInput, int activateInput, string extension)
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(Values);
        var export = (GH_Component)Activator.CreateInstance(type);
        host.Doc.AddObject(export, false);
        Host.Wire(bar, 0, export, 0);
        Host.Set(export, dirInput, dir);
        Host.Set(export, activateInput, true);
        host.Solve();
        // No file name is given, so the file is named after the chart title plus the exporter's
        // extension.
        Assert.True(File.Exists(Path.Combine(dir, "Bar Chart" + extension)));

        // A directory that was never created gives a warning and no file, so the first export
        // stays the only file.
        Host.Set(export, dirInput, Path.Combine(dir, "missing"));
        host.Solve();
        Assert.Contains("The specified directory does not exist", export.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
        Assert.Single(Directory.GetFiles(dir));
    }
}
