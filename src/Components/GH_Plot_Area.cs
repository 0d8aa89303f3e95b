/*
 * Grasshopper component that builds an area chart Plot from one data set, an optional boundary and
 * a Flip toggle. The single base class registers the shared inputs and the output, and Flip is
 * appended after them. SolveInstance reads inputs by position, converts the list to a DataSet,
 * calls Plot.CreateAreaChart, then outputs and previews the plot.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Area : GH_Plot__BaseSingle {

        #region Constructor(s)
        public GH_Plot_Area() : base(
            "Area Chart",
            "Area",
            "Create a Area Chart",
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

            // Index 2 only reaches Flip if the base registered exactly two inputs, which are the
            // data list and boundary read at 0 and 1.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            base.RegisterOutputParams(pManager);
        }
        #endregion

        #region Component Solution
        protected override void SolveInstance(IGH_DataAccess DA) {

            // 1. Retrieve Variables
            DataSet ds = null; var ds_list = new List<IGH_Goo>(); if (!DA.GetDataList(0, ds_list)) return; if (!ds_list.TryGetDataSet(ref ds)) return;
            // This falls back to a 200 by 100 rectangle centred on the world origin when GetData
            // leaves it unchanged. The call's result is not checked.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(1, ref bb);
            var fl = false; DA.GetData(2, ref fl);

            // 2. Create Plot Curves
            var plot = Plot.CreateAreaChart(ds, bb, fl);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Area;
        /// <summary>
        /// Saved definitions find this component by this id, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("9cd6a78f-94ae-4c45-8899-ebf13fc93d90");
        #endregion
    }
}
