/*
 * Takes a plot, copies it, and changes one axis's step count and step-label scale before passing
 * the copy on and previewing it. SolveInstance reads inputs by position, so the order used in
 * RegisterInputParams decides which index holds which value.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using PlotPlus.Components.Inputs;
using PlotPlus.Components.Formatting;
namespace PlotPlus.Components.Decorators
{
    public class GH_Deco_Axis : GH_Plot__Base
    {
        public GH_Deco_Axis() : base("Modify Axis", "Axis", "Modify the Axis steps, label scale by index", Constants.ShortName, Constants.DecoratorPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
            // This input has a default of 1, so an unconnected input still gives SolveInstance a
            // value. The named values added below give the two choices readable names on the
            // canvas.
            pManager.AddIntegerParameter("Axis Index", "A", $"The axis index to modify.{Environment.NewLine}(Typically 0 is the Y Axis and 1 is the X Axis)", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddIntegerParameter("Step Count", "C", "Step count along the first Axis", GH_ParamAccess.item, 10);
            pManager[2].Optional = true;
            pManager.AddNumberParameter("Scale", "S", "Axis Step Label scale", GH_ParamAccess.item);
            pManager[3].Optional = true;

            // Add Inputs
            Param_Integer pi = (Param_Integer)pManager[1];
            pi.AddNamedValue("X Axis", 0);
            pi.AddNamedValue("Y Axis", 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Plot plotIn = null;
            // Without a plot there is nothing to modify, so the solve ends with the output empty.
            if (!DA.GetData(0, ref plotIn)) return;

            // Prepare
            Plot plot = new Plot(plotIn);

            // Each local starts at a fallback that stays in place when its optional input supplies
            // nothing; for example, scale stays 1.0 when S is unconnected.
            int index = 0;
            DA.GetData(1, ref index);

            int count = 10;
            DA.GetData(2, ref count);

            double scale = 1.0;
            DA.GetData(3, ref scale);

            // A size of 0.0 is always passed, since no input feeds it.
            double size = 0.0;

            // The change is applied to the copy, so the plot coming from upstream keeps its own
            // axis settings.
            plot.UpdateAxis(index, count, scale, size);

            // Output
            DA.SetData(0, plot);
            PreviewPlot(plot);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Deco_Axis_01;
        public override Guid ComponentGuid => new Guid("6AA9D3B5-E6B7-4F4D-910D-AC9A70003D71");
    }
}
