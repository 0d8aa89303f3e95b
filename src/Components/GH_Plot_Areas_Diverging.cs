/*
 * Grasshopper component that draws two lists of data sets as stacked areas diverging from a shared
 * baseline. Unlike the other chart components, it registers all five inputs itself: D0, D1,
 * boundary, Flip and Type. SolveInstance reads those inputs back by the same indices. Both lists
 * are run through Duplicate and passed with the boundary and flags to
 * Plot.CreateDivergingAreaStackChart, and the single Plot output is then set and previewed.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Areas_Diverging : GH_Plot__Base {

        #region Constructor(s)
        public GH_Plot_Areas_Diverging() : base(
            "Stacked Diverging Areas Chart",
            "Stacked Diverging Areas",
            "Create a Stacked Diverging Areas Chart",
            Constants.ShortName,
            Constants.PlotPanel
        ) { }
        #endregion

        #region Component Properties
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        #endregion

        #region GH Parameters
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter(Constants.DataSet.Name, "D0", Constants.DataSet.Input, GH_ParamAccess.list);
            // D0 and D1 are required, so Grasshopper will not solve the component until both have
            // data.
            pManager[0].Optional = false;

            pManager.AddGenericParameter(Constants.DataSet.Name, "D1", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[1].Optional = false;

            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            // Hiding the boundary input's preview keeps the rectangle from being drawn on top of
            // the chart.
            pManager[2].Optional = true;
            ((IGH_PreviewObject)pManager[2]).Hidden = true;

            pManager.AddBooleanParameter(
                "Flip", "F",
                "Flips the orientation of the chart",
                GH_ParamAccess.item, false
            );

            pManager[3].Optional = true;

            pManager.AddIntegerParameter(
                "Type", "T",
                "Chart Content Layout Type",
                GH_ParamAccess.item, 0
            );

            // Type defaults to 0, which is Stacked. Only 0 and 1 are named in the menu.
            pManager[4].Optional = true;
            var param_i = pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer;
            param_i.AddNamedValue("Stacked", 0);
            param_i.AddNamedValue("Scaled", 1);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            // This is the only output, which matches the SetData call at index 0.
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }
        #endregion

        #region Component Solution
        protected override void SolveInstance(IGH_DataAccess DA) {

            // 1. Retrieve Variables
            var d0 = new List<DataSet>(); if (!DA.GetDataList(0, d0)) return;
            // The first list is read as D0 and the second as D1, and only their Duplicate results
            // are used from here on.
            var dup_d0 = d0.Duplicate();
            var d1 = new List<DataSet>(); if (!DA.GetDataList(1, d1)) return;
            var dup_d1 = d1.Duplicate();

            // The preset 200 by 100 rectangle centred on the origin is used when GetData leaves bb
            // unchanged.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(2, ref bb);
            var fl = false; DA.GetData(3, ref fl);
            // Only a Type of exactly 1 turns scaling on. For example, 0, 2 or -3 all give the
            // plain stacked layout.
            var ct = 0; DA.GetData(4, ref ct);

            // 2. Create Plot Chart
            var plot = Plot.CreateDivergingAreaStackChart(dup_d0, dup_d1, bb, fl, ct == 1);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Areas_Diverging;
        /// <summary>
        /// Saved definitions rely on this id, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("ef87bb86-709a-43a6-9f67-5bc43e67e04f");
        #endregion
    }
}
