/*
 * Renders a plot to SVG text, outputs it, and on request writes it to a .svg file. The folder
 * comes from the Directory input, else the folder of the saved Grasshopper document, else a
 * built-in default. The file name comes from the File Name input, else the plot title. The file is
 * written only when Activate is connected and true, and File.WriteAllText overwrites any existing
 * file of that name.
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;

using PlotPlus.Components.Inputs;
using System.IO;

namespace PlotPlus.Components.Output
{
    public class GH_Out_Svg : GH_Component
    {
        public GH_Out_Svg() : base("Plot To Svg", "Plot Svg", "Render a Plot to a Svg Text", Constants.ShortName, Constants.OutputPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Directory", "D", "The directory or folder where the file will be saved", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddTextParameter("File Name", "N", "The Image name", GH_ParamAccess.item);
            pManager[2].Optional = true;
            // The nickname _A keeps the write trigger separate from the other inputs; because it
            // is optional, a component with no Activate input never touches disk.
            pManager.AddBooleanParameter("Activate", "_A", "If true the file will be saved / overwritten", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("SVG Text", "T", "The SVG string of the chart", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Plot plotIn = null;
            // The SVG is produced and output before any path checks, so the text is available even
            // when saving later stops.
            if (!DA.GetData(0, ref plotIn)) return;

            // Prepare
            string svg = ToSvg.ToSVG(plotIn);

            // Output
            DA.SetData(0, svg);

            // Save File
            // Prepare Outputs
            string dir = @"C:\Users\Public\Documents\";
            // A supplied folder that does not exist stops the solve with a warning before anything
            // is written; the SVG text has already been output.
            if (DA.GetData(1, ref dir))
            {
                if (!Directory.Exists(dir))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "The specified directory does not exist");
                    return;
                }
                // A trailing separator is appended so that GetDirectoryName below keeps the whole
                // folder. For example, "plots/out" becomes "plots/out/", and GetDirectoryName then
                // returns the out folder instead of "plots".
                if (!dir.EndsWith("\\") && !dir.EndsWith("/")) dir += Path.DirectorySeparatorChar;
            }
            else
            {
                // An unsaved document has no file path, so the default folder is kept.
                if (OnPingDocument().FilePath != null)
                {
                    dir = Path.GetDirectoryName(OnPingDocument().FilePath) + Path.DirectorySeparatorChar;
                }
            }
            // GetDirectoryName drops the trailing separator. The ?? keeps dir when the call
            // returns null, as it does for a root path.
            dir = Path.GetDirectoryName(dir) ?? dir;

            // The plot title is the fallback name and is replaced when the File Name input has
            // data.
            string fName = plotIn.TitleContent;
            DA.GetData(2, ref fName);
            // Any folder part and extension are stripped from the name, so "report.svg" becomes
            // "report" before ".svg" is added.
            fName = Path.GetFileNameWithoutExtension(fName);

            // Overwrite path
            var savePath = Path.Combine(dir, fName + ".svg");

            // Write to file
            bool activate = false;
            // Only a connected, true Activate writes the file; false or unconnected leaves the
            // disk untouched.
            if (DA.GetData(3, ref activate))
            {
                if (activate)
                {
                    System.IO.File.WriteAllText(savePath, svg);
                }
            }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Out_Svg_01;
        public override Guid ComponentGuid => new Guid("66c30231-aaf3-4c0f-9727-2a62afae5e2b");
    }

}
