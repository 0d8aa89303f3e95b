/*
 * Runs the PlotPlus components without the Grasshopper canvas UI and reports every failure it
 * finds. It first builds each public, concrete document-object type in the PlotPlus assembly that
 * has a parameterless constructor. It then wires a document in this order: numbers, data set, bar
 * chart, legend, then the Svg writer, image writer and canvas display. After solving the document
 * it collects runtime messages, renders the canvas to a PNG and checks that three files exist. The
 * exit code is 0 only if no step along the way cleared ok.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using PlotPlus.Components;
using PlotPlus.Components.Decorators;
using PlotPlus.Components.Files;
using PlotPlus.Components.Output;

namespace Example;

public static class Program
{
    public static int Main(string[] args)
    {
        // Exactly one argument is accepted, the output folder; anything else prints the usage and
        // exits with 1.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Example OUTPUT_DIRECTORY");
            return 1;
        }
        // The absolute path is what both writers receive as their folder, so a relative argument
        // is resolved against the current directory here, once.
        string dir = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(dir);
        // Failures clear this flag but do not stop the run, so every problem is printed before the
        // final exit code is chosen.
        bool ok = true;

        // The host's start: every canvas object is made with its parameterless constructor.
        var types = typeof(GH_Plot_Bar).Assembly.GetTypes()
            .Where(t => t.IsPublic && !t.IsAbstract && typeof(IGH_DocumentObject).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null);
        int made = 0;
        foreach (Type t in types)
        {
            // Activator wraps a throwing constructor in a TargetInvocationException, so
            // GetBaseException is needed to print the constructor's own message.
            try { Activator.CreateInstance(t); made++; }
            catch (Exception e) { Console.Error.WriteLine("cannot create " + t.FullName + ": " + e.GetBaseException().Message); ok = false; }
        }
        Console.WriteLine("created " + made + " canvas objects");

        // numbers -> Construct DataSet -> Bar Chart -> Legend -> Plot To Svg, Plot To Image, Canvas Display
        var doc = new GH_Document();
        var numbers = new Param_Number();
        numbers.SetPersistentData(3.0, 5.0, 2.0, 8.0, 4.0);
        var dataSet = new GH_Data_Set();
        var bar = new GH_Plot_Bar();
        var legend = new GH_Deco_Legend();
        var svg = new GH_Out_Svg();
        var image = new GH_File_Bitmap();
        var display = new GH_Prev_Canvas();
        foreach (IGH_DocumentObject o in new IGH_DocumentObject[] { numbers, dataSet, bar, legend, svg, image, display })
            doc.AddObject(o, false);

        // Input indices follow each component's registration order. The number parameter is a
        // source itself, while the components connect through their output parameters.
        dataSet.Params.Input[0].AddSource(numbers);
        bar.Params.Input[0].AddSource(dataSet.Params.Output[0]);
        legend.Params.Input[0].AddSource(bar.Params.Output[0]);
        // One legend output feeds all three consumers, so each receives the decorated plot.
        IGH_Param plot = legend.Params.Output[0];
        svg.Params.Input[0].AddSource(plot);
        svg.Params.Input[1].SetPersistentData(dir);
        svg.Params.Input[2].SetPersistentData("chart");
        svg.Params.Input[3].SetPersistentData(true);
        image.Params.Input[0].AddSource(plot);
        image.Params.Input[1].SetPersistentData(4.0);
        image.Params.Input[2].SetPersistentData(dir);
        image.Params.Input[3].SetPersistentData("chart");
        image.Params.Input[4].SetPersistentData(true);
        display.AddSource(plot);

        // Passing true expires every object so the whole chain computes; all checks below read the
        // state this solution left.
        doc.NewSolution(true);

        // Warnings are only printed, while any error marks the run as failed.
        foreach (IGH_ActiveObject o in doc.Objects.OfType<IGH_ActiveObject>())
        {
            foreach (string m in o.RuntimeMessages(GH_RuntimeMessageLevel.Warning)) Console.Error.WriteLine(o.Name + " warning: " + m);
            foreach (string m in o.RuntimeMessages(GH_RuntimeMessageLevel.Error)) { Console.Error.WriteLine(o.Name + " error: " + m); ok = false; }
        }
        if (display.plot == null) { Console.Error.WriteLine("Canvas Display got no plot"); ok = false; }

        var canvas = new GH_Canvas { Document = doc };
        // The bitmap size is the furthest right and bottom edge of any object plus 20, so a
        // rightmost edge at 480.6 gives a width of 500.
        int width = (int)doc.Objects.Max(o => o.Attributes.Bounds.Right) + 20;
        int height = (int)doc.Objects.Max(o => o.Attributes.Bounds.Bottom) + 20;
        using (var bitmap = canvas.RenderToBitmap(width, height))
            bitmap.Save(Path.Combine(dir, "canvas.png"), ImageFormat.Png);

        // Expected names come from the "chart" file name given to both writers plus their
        // extensions, and the canvas PNG saved just above.
        foreach (string name in new[] { "chart.svg", "chart.png", "canvas.png" })
        {
            string path = Path.Combine(dir, name);
            if (File.Exists(path)) Console.WriteLine("wrote " + path);
            else { Console.Error.WriteLine("missing " + path); ok = false; }
        }
        return ok ? 0 : 1;
    }
}
