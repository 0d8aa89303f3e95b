/*
 * Builds a stacked polar chart from a list of data sets and shows it in the viewport. Inputs 0 and
 * 1 come from the multi data set base, and this component adds an inner radius offset and a layout
 * type. All four values go to Plot.CreatePolarStackChart. The resulting plot is set on the output
 * and handed to PreviewPlot for drawing and baking.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using PlotPlus.Properties;

namespace PlotPlus.Components
{
    public class GH_Plot_Polars : CH_Plot__BaseMulti
    {

        public GH_Plot_Polars() : base("Stacked Polar Chart", "Polars", "Create a Stacked Polar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Must run first so the offset and type land at indices 2 and 3.
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.05);
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("Type", "T", "Chart Content Layout Type", GH_ParamAccess.item, 0);
            pManager[3].Optional = true;
            Param_Integer paramType = (Param_Integer)pManager[3];
            paramType.AddNamedValue("Stacked", 0);
            paramType.AddNamedValue("Scaled", 1);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> datasets = new List<DataSet>();
            if (!DA.GetDataList(0, datasets)) return;
            // The chart is built from the result of Duplicate rather than from the list read from
            // the input.
            List<DataSet> _datasets = datasets.Duplicate();
            //Get Boundary
            Rectangle3d boundary = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            // Without a boundary input the chart fills the 200 by 100 rectangle above, centred on
            // the origin in the world XY plane.
            DA.GetData(1, ref boundary);
            //Get Radius
            double radius = 0.05;
            DA.GetData(2, ref radius);
            //Get Type
            int type = 0;
            DA.GetData(3, ref type);

            // Only type 1 selects the scaled layout; 0 and any other integer give the stacked one.
            Plot plot = Plot.CreatePolarStackChart(_datasets, boundary, radius, type == 1);
            DA.SetData(0, plot);
            // Registers the plot's shapes and labels in the preview lists so the viewport and bake
            // include it.
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => Resources.Plt_Plot_Polars;
        public override Guid ComponentGuid => new Guid("e9b43f40-bef7-4197-9ec4-c7daa2069d36");
    }
}
