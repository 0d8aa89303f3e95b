/*
 * Builds a Gradient named "Unnamed" from a list of colours and, optionally, one parameter per
 * colour. With parameters, colours and values are paired by position; without them, the
 * colour-only constructor is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using PlotPlus.Components.Inputs;
namespace PlotPlus.Components.Formatting
{
    public class GH_Frmt_Gradient_Construct : GH_Component
    {
        public GH_Frmt_Gradient_Construct() : base("Constrcut Gradient", "Gradient", "Construct a Gradient from a list of colors and optional list of parameters", Constants.ShortName, Constants.FormatPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Colours use list access, so the whole list arrives in one solve. This input is
            // required, while the parameter list is optional.
            pManager.AddColourParameter("Colors", "C", "The Gradient Colors", GH_ParamAccess.list);
            pManager[0].Optional = false;
            pManager.AddNumberParameter("Parameters", "P", "The Gradient Parameters", GH_ParamAccess.list);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Gradient.Name, Constants.Gradient.NickName, Constants.Gradient.Input, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            List<Color> colors = new List<Color>();
            // An empty or unconnected colour input ends the solve with no gradient output.
            if (!DA.GetDataList(0, colors)) return;

            List<double> parameters = new List<double>();
            if (DA.GetDataList(1, parameters))
            {
                // The paired lists must match in length. With 3 colours and 2 parameters an
                // exception stops the solve; with 3 and 3, colour i is paired with parameter i.
                if (colors.Count != parameters.Count) throw new Exception("Parameters and Colors");
                DA.SetData(0, new Gradient(colors, parameters, "Unnamed"));
            }
            else
            {
                // Reached when the parameter input supplies nothing, so the stops are built from
                // the colours alone.
                DA.SetData(0, new Gradient(colors, "Unnamed"));
            }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Form_Grad_Add;
        public override Guid ComponentGuid => new Guid("4f13f441-309d-4ec0-b04b-56fe43e0922c");
    }
}
