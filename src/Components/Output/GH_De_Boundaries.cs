/*
 * Reads a plot and outputs three rectangles, in this order: the whole plot boundary, the plot area
 * boundary and the legend boundary.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using PlotPlus.Components.Inputs;
namespace PlotPlus.Components.Output
{
    public class GH_De_Boundaries : GH_Component
    {
        public GH_De_Boundaries() : base("Plot Boundaries", "Plot Bnd", "Get the Plot Boundaries", Constants.ShortName, Constants.OutputPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // This is the only input and it has no default, so every output depends on a plot
            // being supplied.
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddRectangleParameter("Plot Boundary", "P", "The Plot Boundary Rectangle", GH_ParamAccess.item);
            pManager.AddRectangleParameter("Plot Area Boundary", "A", "The Plot Area Boundary Rectangle", GH_ParamAccess.item);
            pManager.AddRectangleParameter("Legend Boundary", "L", "The Plot Legend Rectangle", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Plot plotIn = null;
            // With no plot the solve returns and all three outputs stay empty.
            if (!DA.GetData(0, ref plotIn)) return;

            // Prepare
            Plot plot = new Plot(plotIn);

            // Outputs
            DA.SetData(0, plot.Boundary);
            // All values come from a new Plot built from the input. Nothing is modified, so the
            // rectangles describe the plot exactly as it arrives.
            DA.SetData(1, plot.PlotAreaBoundary);
            // The legend rectangle comes from the plot's Legend object rather than from the plot
            // itself.
            DA.SetData(2, plot.Legend.Boundary);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Out_Boundaries;
        public override Guid ComponentGuid => new Guid("5726fbe2-dfd3-4fcf-918d-6d6ce85182d6");
    }

}
