/*
 * Grasshopper component that builds a diverging bar chart Plot from two data sets, an optional
 * boundary and a Flip toggle. The dual base class registers the two data inputs, the boundary and
 * the output, and Flip is added as the fourth input. SolveInstance reads inputs by index, converts
 * both lists to DataSets, and calls Plot.CreateDivergingBarChart. It then outputs and previews the
 * plot.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Bar_Diverging : GH_Plot__BaseDual {

        #region Constructor(s)
        public GH_Plot_Bar_Diverging() : base(
            "Diverging Bar Chart",
            "Diverging Bar",
            "Create a Diverging Bar Chart",
            Constants.ShortName,
            Constants.PlotPanel
        ) { }
        #endregion

        #region Component Properties
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        #endregion

        #region GH Parameters
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            base.RegisterInputParams(pManager);

            pManager.AddBooleanParameter(
                "Flip", "F",
                "Flips the orientation of the chart",
                GH_ParamAccess.item, false
            );

            // Index 3 is Flip only while the base registers exactly three inputs ahead of it.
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
            // Both lists must arrive and convert into DataSets. A failure on either side returns
            // before any output is set.
            DataSet ls = null; var ls_list = new List<IGH_Goo>(); if (!DA.GetDataList(1, ls_list)) return; if (!ls_list.TryGetDataSet(ref ls)) return;

            // The preset 200 by 100 boundary spans -100 to 100 in x and -50 to 50 in y. It is kept
            // when GetData does not overwrite it.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(2, ref bb);
            var fl = false; DA.GetData(3, ref fl);

            // 2. Create Plot Curves
            var plot = Plot.CreateDivergingBarChart(ds, ls, bb, fl);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Bar_Diverging;
        /// <summary>
        /// Grasshopper keeps this id in saved definitions, so it must stay the same.
        /// </summary>
        public override Guid ComponentGuid => new Guid("0c96a832-3b9e-45d1-ae9f-26042c3479a7");
        #endregion
    }
}
