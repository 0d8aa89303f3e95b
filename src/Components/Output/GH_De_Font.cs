/*
 * Splits a font object from a plot element into its family, size, colour and justification
 * outputs. The input is optional, so with nothing connected the component returns before setting
 * any output.
 */
using System;
using System.Linq;
using System.Drawing;

using Grasshopper.Kernel;
using PlotPlus.Properties;

namespace PlotPlus.Components.Output
{
    public class GH_De_Font : GH_Component
    {
        public GH_De_Font() :
            base("Deconstruct Font", "De Font",
                "Deconstruct the Font from a Plot element", Constants.ShortName, Constants.OutputPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Font", "F", "A Font object", GH_ParamAccess.item);
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Family", "F", "The Font Family", GH_ParamAccess.item);
            pManager.AddNumberParameter("Size", "S", "The Font Size", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "The Font Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Justification", "J", "The Font Justification", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Font font = null;
            if (!DA.GetData(0, ref font)) return;
            // The outputs are read from a new Font built from the input rather than from the input
            // object itself.
            font = new Font(font);
            DA.SetData(0, font.Family);
            DA.SetData(1, font.Size);
            DA.SetData(2, font.Color);
            // Justification is output one based: a Position whose value is 0 is output as 1, and
            // value 3 as 4.
            int justification = (int)font.Position + 1;
            DA.SetData(3, justification);
        }

        protected override System.Drawing.Bitmap Icon => Resources.Plt_De_Font_01;
        public override Guid ComponentGuid => new Guid("3972125e-ab84-4f2d-8135-50dca221b676");
    }
}
