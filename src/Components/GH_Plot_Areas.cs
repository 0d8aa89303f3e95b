/*
 * Grasshopper component that draws several data sets as one area chart, either overlaid, stacked,
 * or stacked and scaled. The multi base class registers the data-set list and boundary, and this
 * class appends Flip and an integer Type. SolveInstance reads the list of DataSets directly,
 * builds from the result of Duplicate, and picks the Plot factory from Type.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Areas : CH_Plot__BaseMulti {

        #region Constructor(s)
        public GH_Plot_Areas() : base(
            "Stacked Area Chart",
            "Stacked Area",
            "Create a Stacked Area Chart",
            Constants.ShortName,
            Constants.PlotPanel
        ) { }
        #endregion

        #region Component Properties
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        #endregion

        #region GH Parameters
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            base.RegisterInputParams(pManager);

            pManager.AddBooleanParameter(
                "Flip", "F",
                "Flips the orientation of the chart",
                GH_ParamAccess.item, false
            );

            // Indices 2 and 3 assume the base registered exactly two inputs before them.
            pManager[2].Optional = true;

            pManager.AddIntegerParameter(
                "Type", "T",
                "Chart Content Layout Type",
                GH_ParamAccess.item, 0
            );

            pManager[3].Optional = true;
            // The named values give Type a menu of choices. Any other integer typed in still
            // reaches the switch below.
            var param_i = pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer;
            param_i.AddNamedValue("Overlay", 0);
            param_i.AddNamedValue("Stacked", 1);
            param_i.AddNamedValue("Scaled", 2);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            base.RegisterOutputParams(pManager);
        }
        #endregion

        #region Component Solution
        protected override void SolveInstance(IGH_DataAccess DA) {

            // 1. Retrieve Variables
            var ds = new List<DataSet>(); if (!DA.GetDataList(0, ds)) return;
            // The chart is built from this Duplicate result, not from the list read from the
            // input.
            var dup_ds = ds.Duplicate();

            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(1, ref bb);
            var fl = false; DA.GetData(2, ref fl);

            var ct = 0; DA.GetData(3, ref ct);

            // 2. Create Plot Chart
            Plot plot = null;

            // Values 1 and 2 share CreateAreaStackChart, and the last argument is true only for 2.
            // For example, Type 2 gives a scaled stack and Type 1 a plain stack. Every other
            // value, such as 0, -1 or 7, falls to the overlay chart.
            switch (ct) {
                case 1:
                case 2: plot = Plot.CreateAreaStackChart(dup_ds, bb, fl, ct == 2); break; // Stacked & Scaled
                default: plot = Plot.CreateAreaChart(dup_ds, bb, fl); break; // Overlay
            }

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Areas;
        /// <summary>
        /// Saved definitions find this component by this id, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("e9b38810-4312-4111-994e-232f1f1b4a42");
        #endregion
    }
}
