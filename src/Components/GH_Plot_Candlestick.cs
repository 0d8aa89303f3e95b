/*
 * Grasshopper component that builds a candlestick chart Plot from two data sets, an optional
 * boundary and a Flip toggle. The dual base class registers the two data inputs, the boundary and
 * the output, and this class adds Flip as the fourth input. SolveInstance reads by index, turns
 * both lists into DataSets, and calls Plot.CreateCandlestickChart. It then outputs and previews
 * the plot.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Candlestick : GH_Plot__BaseDual {

        #region Constructor(s)
        public GH_Plot_Candlestick() : base(
            "Candlestick Chart",
            "Candlestick",
            "Create a Candlestick Chart",
            Constants.ShortName,
            Constants.PlotPanel
        ) { }
        #endregion

        #region Component Properties
        public override GH_Exposure Exposure => GH_Exposure.primary;
        #endregion

        #region GH Parameters
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            base.RegisterInputParams(pManager);

            pManager.AddBooleanParameter(
                "Flip", "F",
                "Flips the orientation of the chart",
                GH_ParamAccess.item, false
            );

            // This only targets Flip if the base class registered exactly three inputs before it.
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            base.RegisterOutputParams(pManager);
        }
        #endregion

        #region Component Solution
        protected override void SolveInstance(IGH_DataAccess DA) {

            // 1. Retrieve Variables
            DataSet ds = null; var ds_list = new List<IGH_Goo>(); if (!DA.GetDataList(0, ds_list)) return; if (!ds_list.TryGetDataSet(ref ds)) return;
            // The first DataSet goes to the factory as ds and the second as ls. If either is
            // missing or fails to convert, the solution returns with nothing output.
            DataSet ls = null; var ls_list = new List<IGH_Goo>(); if (!DA.GetDataList(1, ls_list)) return; if (!ls_list.TryGetDataSet(ref ls)) return;

            // The default is a 200 by 100 rectangle centred on the world origin, which is used
            // whenever GetData leaves bb as is.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(2, ref bb);
            var fl = false; DA.GetData(3, ref fl);

            // 2. Create Plot Curves
            var plot = Plot.CreateCandlestickChart(ds, ls, bb, fl);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Candlestick;
        /// <summary>
        /// Grasshopper identifies saved instances by this id, so changing it breaks existing
        /// definitions.
        /// </summary>
        public override Guid ComponentGuid => new Guid("d5b44bf5-9b09-4fb5-a3c8-a5a3e8c45e63");
        #endregion
    }
}
