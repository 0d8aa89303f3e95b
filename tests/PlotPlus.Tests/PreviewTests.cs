/*
 * Tests that chart and decorator components draw into Rhino viewports, bake into a Rhino document,
 * change what they show through their context menus and keep those choices through a chunk write
 * and read. Each test builds its chart with Host, which wires one Construct DataSet per data input
 * and solves the document. Draw hands a component a pipeline that records every draw call, and
 * Count tallies the recorded calls by method name, so most checks compare call counts with the
 * plot's shape, axis and label counts.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using PlotPlus.Components;
using PlotPlus.Components.Decorators;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Xunit;

namespace PlotPlus.Tests;

public class PreviewTests
{
    /// <summary>
    /// Four values, so tests expect one bar, one bar outline and one value label per entry, counted
    /// as Values.Length.
    /// </summary>
    static readonly object[] Values = { 2.0, 4.0, 6.0, 10.0 };

    /// <summary>
    /// First throws if the active Rhino document has no view with this name, so the tests need the
    /// Top, Front, Right and Perspective views.
    /// </summary>
    static DisplayPipeline Draw(GH_Component comp, string view = "Perspective")
    {
        var pipeline = new DisplayPipeline();
        var viewport = RhinoDoc.ActiveDoc.Views.First(v => v.ActiveViewport.Name == view).ActiveViewport;
        comp.DrawViewportMeshes(new GH_PreviewArgs(pipeline, viewport));
        return pipeline;
    }

    static int Count(DisplayPipeline pipeline, string method) => pipeline.Calls.Count(c => c.Method == method);

    /// <summary>
    /// The menu is built by calling AppendAdditionalMenuItems through reflection; Single throws
    /// unless exactly one item has this caption, so a renamed or duplicated caption fails the test
    /// before any click.
    /// </summary>
    static void Click(IGH_DocumentObject obj, string text)
    {
        var menu = new ContextMenuStrip();
        obj.GetType().GetMethod("AppendAdditionalMenuItems").Invoke(obj, new object[] { menu });
        menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == text).PerformClick();
    }

    [Fact]
    public void ChartPreviewDrawsItsPlotInItsColoursOrTheSelectionColour()
    {
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(Values);
        // The bar chart's own plot output is the reference for colours and counts in the preview
        // checks below.
        var plot = Host.Out<Plot>(bar).Single();

        var drawn = Draw(bar);
        // Meshes must reach DrawMeshFalseColors in the same order as plot.Shapes, compared by
        // their first vertex colour.
        Assert.Equal(plot.Shapes.Select(s => s.Mesh.VertexColors[0]), drawn.Calls.Where(c => c.Method == "DrawMeshFalseColors").Select(c => ((Mesh)c.Item).VertexColors[0]));
        Assert.Equal(plot.AxisShapes.Count + Values.Length, Count(drawn, "DrawCurve"));
        Assert.Equal(plot.AxisLabels.Count + 1, Count(drawn, "DrawText"));

        // A selected chart switches its meshes to DrawMeshShaded, one per value, and draws every
        // curve in the selection green (0, 150, 0).
        bar.Attributes.Selected = true;
        var selected = Draw(bar);
        Assert.Equal(Values.Length, Count(selected, "DrawMeshShaded"));
        Assert.All(selected.Calls.Where(c => c.Method == "DrawCurve"), c => Assert.Equal(Color.FromArgb(0, 150, 0).ToArgb(), c.Colors[0].ToArgb()));

        // Hidden is reset before Locked is set, so each state is shown to draw nothing on its own.
        bar.Hidden = true;
        Assert.Empty(Draw(bar).Calls);
        bar.Hidden = false;
        bar.Locked = true;
        Assert.Empty(Draw(bar).Calls);
    }

    [Fact]
    public void ChartBakesEachObjectWithItsColour()
    {
        var host = new Host();
        var dots = host.Add<GH_Deco_Labels_Dot>();
        // The chart is solved inside Chart before the dots exist, so the document is solved again
        // to push its plot through the decorator.
        Host.Wire(host.Chart<GH_Plot_Bar>(Values), 0, dots, 0);
        host.Solve();
        var plot = Host.Out<Plot>(dots).Single();
        Assert.Equal(Values.Length, Count(Draw(dots), "DrawDot"));

        // A fresh document holds only what this bake adds, so counts by geometry type stay exact.
        RhinoDoc.ActiveDoc = new RhinoDoc();
        var ids = new System.Collections.Generic.List<System.Guid>();
        dots.BakeGeometry(RhinoDoc.ActiveDoc, null, ids);

        var objects = RhinoDoc.ActiveDoc.Objects.ToList();
        Assert.Equal(ids, objects.Select(o => o.Id));
        var meshes = objects.Where(o => o.Geometry is Mesh).ToList();
        // Each baked mesh carries its shape's fill as object colour, in shape order.
        Assert.Equal(plot.Shapes.Select(s => s.Graphic.Fill.ToArgb()), meshes.Select(o => o.Attributes.ObjectColor.ToArgb()));
        Assert.Equal(Values.Length, objects.Count(o => o.Geometry is TextDot));
        Assert.Equal(plot.AxisLabels.Count + 1, objects.Count(o => o.Geometry is TextEntity));
        Assert.Equal(plot.AxisShapes.Count + Values.Length, objects.Count(o => o.Geometry is Curve));

        var legend = host.Add<GH_Deco_Legend>();
        Host.Wire(dots, 0, legend, 0);
        host.Solve();
        RhinoDoc.ActiveDoc = new RhinoDoc();
        legend.BakeGeometry(RhinoDoc.ActiveDoc, null, ids);
        // The legend built from the decorated plot bakes the first set's default name as text.
        Assert.Contains("Data Set 0", RhinoDoc.ActiveDoc.Objects.Select(o => o.Geometry).OfType<TextEntity>().Select(t => t.PlainText));
    }

    [Fact]
    public void RhinoPreviewMenuTogglesWhatIsShownAndIsSaved()
    {
        var host = new Host();
        var preview = host.Add<GH_Prev_Preview>();
        preview.Params.Input[0].AddSource(host.Chart<GH_Plot_Bar>(Values).Params.Output[0]);
        host.Solve();
        // Baseline counts taken with every display option on, so each click below can only lower
        // them.
        var texts = Count(Draw(preview), "DrawText");
        var curves = Count(Draw(preview), "DrawCurve");

        Click(preview, "Labels");
        // Turning labels off drops exactly one text per value.
        Assert.Equal(texts - Values.Length, Count(Draw(preview), "DrawText"));
        Click(preview, "Grids");
        Assert.True(Count(Draw(preview), "DrawCurve") < curves);
        Click(preview, "Axes");
        // With axes off only one text is left.
        Assert.Equal(1, Count(Draw(preview), "DrawText"));

        var chunk = new GH_Chunk("Component");
        preview.Write(chunk);
        var read = new GH_Prev_Preview();
        read.Read(chunk);
        // A new component read from the written chunk has all three options off, so the toggles
        // are saved.
        Assert.False(read.showGrid || read.showAxis || read.showLabel);
    }

    [Theory]
    [InlineData("Top", new[] { "Top" })]
    [InlineData("All", new[] { "Top", "Front", "Right", "Perspective" })]
    [InlineData(null, new[] { "Perspective" })]
    public void ViewportDisplayDrawsTheBitmapAtTheBoundaryOnItsViews(string name, string[] views)
    {
        RhinoDoc.ActiveDoc = new RhinoDoc();
        var host = new Host();
        var display = host.Add<GH_Prev_Viewport>();
        display.Params.Input[0].AddSource(host.Chart<GH_Plot_Bar>(Values).Params.Output[0]);
        Host.Set(display, 1, new Rectangle3d(Plane.WorldXY, new Interval(10, 310), new Interval(-220, -20)));
        // With no name set, the input keeps its default and only Perspective draws, as the null
        // case expects.
        if (name != null) Host.Set(display, 2, name);
        host.Solve();

        foreach (var view in new[] { "Top", "Front", "Right", "Perspective" })
        {
            var calls = Draw(display, view).Calls.Where(c => c.Method == "DrawBitmap").ToList();
            Assert.Equal(views.Contains(view) ? 1 : 0, calls.Count);
            foreach (var call in calls)
            {
                var bitmap = ((DisplayBitmap)call.Item).Bitmap;
                // The 300 by 200 rectangle gives a 300 by 200 bitmap, placed at its minimum X (10)
                // and its negated maximum Y (-20 becomes 20).
                Assert.Equal((300, 200, 10, 20), (bitmap.Width, bitmap.Height, call.X, call.Y));
            }
        }
    }

    [Fact]
    public void CanvasDisplayDrawsThePlotWithItsMenuAndSavesIt()
    {
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(Values);
        var canvas = host.Add<GH_Prev_Canvas>();
        canvas.AddSource(bar.Params.Output[0]);
        host.Solve();
        // Rendering the whole document at 600 by 300 assumes the canvas component's bounds lie
        // inside that image, since Shows reads pixels from those bounds.
        var image = new GH_Canvas { Document = host.Doc }.RenderToBitmap(600, 300);

        // The fourth shape belongs to the largest value, 10, so its fill must appear within the
        // component's box.
        var tallest = Host.Out<Plot>(bar).Single().Shapes[3].Graphic.Fill.ToArgb();
        var box = canvas.Attributes.Bounds;
        bool Shows(Bitmap bmp, int argb) => Enumerable.Range((int)box.Left, (int)box.Width).Any(x => Enumerable.Range((int)box.Top, (int)box.Height).Any(y => bmp.GetPixel(x, y).ToArgb() == argb));
        Assert.True(Shows(image, tallest));

        // Both clicks clear their flags on the component at once; the canvas is rendered again
        // before the stored plot's own flags are checked.
        Click(canvas, "Labels");
        Click(canvas, "Grid Y");
        Assert.False(canvas.showLabel || canvas.showGridY);
        new GH_Canvas { Document = host.Doc }.RenderToBitmap(600, 300);
        Assert.False(canvas.plot.ShowLabels || canvas.plot.ShowGridsY);
        Assert.True(canvas.plot.ShowGridsX);

        var chunk = new GH_Chunk("Component");
        canvas.Write(chunk);
        var read = new GH_Prev_Canvas();
        read.Read(chunk);
        // Only the two options clicked off read back false; grid X and both axes stay on.
        Assert.Equal((false, false, true, true, true), (read.showLabel, read.showGridY, read.showGridX, read.showAxisX, read.showAxisY));
    }
}
