/*
 * Grasshopper component that builds a bar chart Plot from one data set, an optional boundary and a
 * Flip toggle. The single base class supplies the data and boundary inputs and the output, and
 * Flip is appended after them. SolveInstance reads inputs by index, converts the list to a
 * DataSet, calls Plot.CreateBarChart, then outputs and previews the plot.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Bar : GH_Plot__BaseSingle {

        #region Constructor(s)
        public GH_Plot_Bar() : base(
            "Bar Chart",
            "Bar",
            "Create a Bar Chart",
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

            // Index 2 reaches Flip only if the base registered exactly two inputs before it.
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
            // If no boundary arrives, the chart falls back to a 200 by 100 rectangle centred on
            // the world origin. GetData's result is ignored.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(1, ref bb);
            var fl = false; DA.GetData(2, ref fl);

            // 2. Create Plot Curves
            var plot = Plot.CreateBarChart(ds, bb, fl);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Bar;
        /// <summary>
        /// Saved definitions find the component by this id, so changing it breaks them.
        /// </summary>
        public override Guid ComponentGuid => new Guid("5da16298-54aa-4248-a3fc-d01a8f464e5f");
        #endregion
    }
}
