/*
 * Grasshopper component that draws several data sets as one bar chart, with bars side by side,
 * stacked, or stacked and scaled. The multi base class registers the data-set list and boundary,
 * and this class appends Flip and an integer Type. SolveInstance reads the DataSets directly and
 * works on their Duplicate result. It then chooses the Plot factory from Type before outputting
 * and previewing.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Bars : CH_Plot__BaseMulti {

        #region Constructor(s)
        public GH_Plot_Bars() : base(
            "Stacked Bar Chart",
            "Stacked Bar",
            "Create a Stacked Bar Chart",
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

            // Flip at 2 and Type at 3 both depend on the base registering exactly two inputs
            // first.
            pManager[2].Optional = true;

            pManager.AddIntegerParameter(
                "Type", "T",
                "Chart Content Layout Type",
                GH_ParamAccess.item, 0
            );

            pManager[3].Optional = true;
            // The named values only build the input's menu. Any other integer still flows through
            // to the switch.
            var param_i = pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer;
            param_i.AddNamedValue("Adjacent", 0);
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
            // From here on, only this Duplicate result is passed to the chart factories.
            var dup_ds = ds.Duplicate();

            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(1, ref bb);
            var fl = false; DA.GetData(2, ref fl);

            var ct = 0; DA.GetData(3, ref ct);

            // 2. Create Plot Chart
            Plot plot = null;

            // Types 1 and 2 both use CreateBarStackChart, with the last argument true only for 2.
            // For example, 2 gives scaled stacks and 1 gives raw stacks. Every other value,
            // including 0, negatives and anything above 2, gives adjacent bars.
            switch (ct) {
                case 1:
                case 2: plot = Plot.CreateBarStackChart(dup_ds, bb, fl, ct == 2); break; // Stacked & Scaled
                default: plot = Plot.CreateBarChart(dup_ds, bb, fl); break; // Adjacent
            }

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Bars;
        /// <summary>
        /// Saved definitions find this component by this id, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("af34cad1-6a20-4b4c-bd9c-a0b05eef1cf5");
        #endregion
    }
}
