/*
 * Copies an incoming plot and sets whether its legend is grouped by value or by set. It then
 * rebuilds the legend and re-renders the plot before outputting and previewing it.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
namespace PlotPlus.Components.Decorators
{
    public class GH_Deco_Legend : GH_Plot__Base
    {
        public GH_Deco_Legend() : base("Legend", "Legend", "Adds a legend to the chart area", Constants.ShortName, Constants.DecoratorPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
            // No default value is registered. When the input is empty, SolveInstance falls back to
            // 1, the "By Set" choice.
            pManager.AddIntegerParameter("Type", "T", "Legend Type", GH_ParamAccess.item);
            pManager[1].Optional = true;
            Param_Integer pi = (Param_Integer)pManager[1];
            pi.AddNamedValue("By Value", 0);
            pi.AddNamedValue("By Set", 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Plot plotIn = null;
            if (!DA.GetData(0, ref plotIn)) return;

            // Prepare
            Plot plot = new Plot(plotIn);

            // Only 0 selects by-value grouping; 1 or any other integer sets LegendByValue to
            // false.
            int val = 1;
            DA.GetData(1, ref val);
            plot.LegendByValue = val == 0;

            // The flag is set first and the legend rebuilt next, so RenderPlot runs after the
            // legend has been updated with the new grouping.
            plot.UpdateLegend();
            plot.RenderPlot();

            // Outputs
            DA.SetData(0, plot);
            PreviewPlot(plot);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Deco_Legend;
        public override Guid ComponentGuid => new Guid("17a1d770-d209-4d93-84d4-86425bc9e732");
    }
}
