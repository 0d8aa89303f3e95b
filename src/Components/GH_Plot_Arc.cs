/*
 * Grasshopper component that builds an arc diagram Plot from two data sets, an optional boundary
 * rectangle and a Flip toggle. The dual base class registers the shared inputs and the plot
 * output, and this class appends Flip after them. SolveInstance reads inputs by position, so the
 * registration order and the read indices must stay in step. Each solution turns both lists into
 * DataSets, passes them to Plot.CreateArcChart, then outputs and previews the result.
 */
#region Using Directives
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
#endregion

namespace PlotPlus.Components {

    public class GH_Plot_Arc : GH_Plot__BaseDual {

        #region Constructor(s)
        public GH_Plot_Arc() : base(
            "Arc Diagram",
            "Arc",
            "Create a Arc Diagram",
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
                "Flips the orientation of the plot",
                GH_ParamAccess.item, false
            );

            // Index 3 only points at Flip if the base registered exactly three inputs, which are
            // the ones read at 0 to 2 below.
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
            // If either list is missing or fails to convert to a DataSet, the solution ends with
            // no output set.
            DataSet ls = null; var ls_list = new List<IGH_Goo>(); if (!DA.GetDataList(1, ls_list)) return; if (!ls_list.TryGetDataSet(ref ls)) return;

            // The preset boundary is 200 by 100, centred on the world origin. GetData's result is
            // ignored, so this value is used whenever the call leaves it untouched.
            var bb = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50)); DA.GetData(2, ref bb);
            var fl = false; DA.GetData(3, ref fl);

            // 2. Create Plot Curves
            var plot = Plot.CreateArcChart(ds, ls, bb, fl);

            // 3. Output Set
            DA.SetData(0, plot);

            // 4. Preview
            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => PlotPlus.Properties.Resources.Plt_Plot_Arcs;
        /// <summary>
        /// Grasshopper keeps this id in saved definitions, so changing it breaks existing
        /// instances.
        /// </summary>
        public override Guid ComponentGuid => new Guid("61757955-0266-460c-b7c5-7fd91e68c5ff");
        #endregion
    }
}
