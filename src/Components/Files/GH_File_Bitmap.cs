/*
 * Renders an incoming plot to a bitmap at a chosen scale and sets that bitmap on the output before
 * any file handling. It writes the bitmap to disk as a PNG only when Activate is supplied and
 * true. The folder comes from the Directory input, else the folder of the saved Grasshopper
 * document, else a public documents folder. The file name comes from the Name input, else the
 * plot's title text.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Display;

using PlotPlus.Properties;
using System.IO;
using System.Drawing;

namespace PlotPlus.Components.Files
{
    public class GH_File_Bitmap : GH_Component
    {
        public GH_File_Bitmap() :
            base("Plot To Image", "Plot Bmp",
                "Render a Plot to a Bitmap Image", Constants.ShortName, Constants.OutputPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
            pManager.AddNumberParameter("Scale", "S", "Scaling factor for the image", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddTextParameter("Directory", "D", "The directory or folder where the file will be saved", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddTextParameter("File Name", "N", "The Image name", GH_ParamAccess.item);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Activate", "_A", "If true the file will be saved / overwritten", GH_ParamAccess.item);
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Bitmap", "B", "A rendered bitmap image of a Plot", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Plot plot = null;
            if (!DA.GetData(0, ref plot)) return;
            // Scale stays 1.0 when the input is left empty.
            double scale = 1.0;
            DA.GetData(1, ref scale);
            Bitmap bmp = plot.ToBitmap(scale);
            DA.SetData(0, bmp);

            string directory = @"C:\Users\Public\Documents\";
            if (DA.GetData(2, ref directory))
            {
                // A missing folder stops only the save; the bitmap has already been set on the
                // output.
                if (!Directory.Exists(directory))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "The specified directory does not exist");
                    return;
                }
                // A trailing separator is added so the GetDirectoryName call below keeps the
                // folder itself: D:\plots becomes D:\plots\, which then yields D:\plots.
                if (!directory.EndsWith("\\") && !directory.EndsWith("/")) directory += Path.DirectorySeparatorChar;
            }
            else
            {
                if (OnPingDocument().FilePath != null)
                {
                    directory = Path.GetDirectoryName(OnPingDocument().FilePath) + Path.DirectorySeparatorChar;
                }
            }
            // Strips the trailing separator; for a root such as C:\ GetDirectoryName returns null,
            // and the value is kept as it is.
            directory = Path.GetDirectoryName( directory) ?? directory;

            string fileName = plot.TitleContent;
            DA.GetData(3, ref fileName);
            // Any folder part and extension are dropped, so a name of Sales.csv with folder
            // D:\plots is saved as D:\plots\Sales.png.
            fileName = Path.GetFileNameWithoutExtension(fileName);

            string filePath = Path.Combine(directory, fileName + ".png"); // Use ".png" as the file extension
            bool activate = false;
            // An unwired Activate input never saves, and neither does a wired false.
            if (DA.GetData(4, ref activate))
            {
                if (activate)
                {
                    bmp.Save(filePath);
                }
            }
        }

        protected override System.Drawing.Bitmap Icon => Resources.Plt_Out_Image;
        public override Guid ComponentGuid => new Guid("65389bd0-e923-4d53-a62a-f5777f26e4ba");
    }
}
