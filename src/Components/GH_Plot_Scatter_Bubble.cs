/*
 * Grasshopper component that builds a bubble plot from three data sets, an optional boundary and a
 * scalar domain. It registers all five inputs and the single Plot output itself. SolveInstance
 * reads them back by the same indices, converts each list to a DataSet, and passes everything to
 * Plot.CreateBubbleChart. It then outputs and previews the plot.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Scatter_Bubble : GH_Plot__Base {

        #region Constructor(s)
        public GH_Plot_Scatter_Bubble() : base(
            "Bubble Plot",
            "Bubble",
            "Create a Bubble Plot",
            Constants.ShortName,
            Constants.PlotPanel
        ) { }
        #endregion

        #region Component Properties
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        #endregion

        #region GH Parameters
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter(Constants.DataSet.Name, "Dx", Constants.DataSet.Input, GH_ParamAccess.list);
            // All three data inputs are marked optional, yet SolveInstance returns unless Dx, Dy
            // and Dz all supply lists that convert to DataSets.
            pManager[0].Optional = true;

            pManager.AddGenericParameter(Constants.DataSet.Name, "Dy", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[1].Optional = true;

            pManager.AddGenericParameter(Constants.DataSet.Name, "Dz", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[2].Optional = true;

            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            pManager[3].Optional = true;
            ((IGH_PreviewObject)pManager[3]).Hidden = true;

            // The domain defaults to the interval from 0.025 to 0.1. The same default is repeated
            // in SolveInstance, so both places must change together.
            pManager.AddIntervalParameter(
                "Domain", "D",
                "Scalar Domain", GH_ParamAccess.item, new Interval(0.025, 0.1)
            );

            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            // This is the only output, which SetData writes at index 0.
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }
        #endregion

        #region Component Solution
        protected override void SolveInstance(IGH_DataAccess DA) {

            // 1. Retrieve Variables
            DataSet dx = null; var dx_list = new List<IGH_Goo>(); if (!DA.GetDataList(0, dx_list)) return; if (!dx_list.TryGetDataSet(ref dx)) return;
            DataSet dy = null; var dy_list = new List<IGH_Goo>(); if (!DA.GetDataList(1, dy_list)) return; if (!dy_list.TryGetDataSet(ref dy)) return;
            // The three sets go to the factory in order Dx, Dy, Dz. Any one failing stops the
            // solution before output.
            DataSet dz = null; var dz_list = new List<IGH_Goo>(); if (!DA.GetDataList(2, dz_list)) return; if (!dz_list.TryGetDataSet(ref dz)) return;

            // The preset boundary is 200 by 100 on world XY, used when GetData does not replace
            // it.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(3, ref bb);
            // If no domain is connected and GetData leaves dm untouched, the 0.025 to 0.1 interval
            // is what CreateBubbleChart receives.
            var dm = new Interval(0.025, 0.1); DA.GetData(4, ref dm);

            // 2. Create Plot Chart
            var plot = Plot.CreateBubbleChart(dx, dy, dz, bb, dm);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Scatter_Bubble;
        /// <summary>
        /// Saved definitions find this component by this id, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("a81a5504-50e7-4bd1-85b6-053629006b0e");
        #endregion
    }
}
