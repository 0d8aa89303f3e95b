/*
 * Grasshopper component that previews a Plot in the Rhino viewports using the Grids, Axes and
 * Labels toggles inherited from GH_Prev__Base. Each solve builds a new Plot from the input, copies
 * the three flags onto it and hands it to PreviewPlot. It has no outputs.
 */
using Grasshopper;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace PlotPlus.Components
{
    public class GH_Prev_Preview : GH_Prev__Base
    {
        public GH_Prev_Preview()
         : base(
             "Rhino Preview",
             "Prev Plot",
             "Preview a Plot in the Rhino Modeling Space",
              Constants.ShortName,
              Constants.PreviewPanel)
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter
                (
                Constants.Plot.Name,
                Constants.Plot.NickName,
                Constants.Plot.Input,
                GH_ParamAccess.item
                );

            // The plot input is required.
            pManager[0].Optional = false;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Plot plot = null;
            // When no plot arrives the solve returns early and nothing is previewed.
            if (!DA.GetData(0, ref plot)) return;

            plot = new Plot(plot);

            // The flags come from the context-menu toggles, so flipping one expires the solution
            // and reapplies it here.
            plot.ShowGrids = showGrid;
            plot.ShowAxes = showAxis;
            plot.ShowLabels = showLabel;

            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Prev_Preview;
        public override Guid ComponentGuid => new Guid("e67cb868-6c28-4ec7-bb42-2cdbc4e285a3");
    }
}
