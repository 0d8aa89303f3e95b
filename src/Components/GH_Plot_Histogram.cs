/*
 * Grasshopper component that bins one data set into a histogram chart. On top of the single-set
 * inputs, with data at 0 and boundary at 1, it adds a division count at index 2 and a flip flag at
 * index 3. All four values go to Plot.CreateHistogramChart, and the chart is output and previewed.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using Rectangle = Rhino.Geometry.Rectangle3d;

namespace PlotPlus.Components
{
    public class GH_Plot_Histogram : GH_Plot__BaseSingle
    {
        // Constructor
        public GH_Plot_Histogram() : base("Histogram Chart", "Histogram",
            "Create a Histogram Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddIntegerParameter("Divisions", "D", "The bin divisions", GH_ParamAccess.item, 3);
            // Indices 2 and 3 follow from the base adding two inputs first. The order of these two
            // calls fixes the indices that SolveInstance reads.
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
        }

        // Register Outputs
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        // Solve Instance
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet dataSet = null;
            List<IGH_Goo> goo = new List<IGH_Goo>();
            if (!DA.GetDataList(0, goo)) return;
            // If the goo list does not convert to a DataSet, the solve stops with no output set.
            if (!goo.TryGetDataSet(out dataSet)) return;

            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            // Gives 3 bins when nothing is connected; the count is passed on as read.
            int divisions = 3;
            DA.GetData(2, ref divisions);

            bool flip = false;
            DA.GetData(3, ref flip);

            // Initialize GH_Plot
            Plot chart = Plot.CreateHistogramChart(dataSet, boundary, divisions, flip);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Histogram;
        /// <summary>
        /// Grasshopper identifies the component type by this GUID in saved definitions, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{7bbdee1b-992f-4b25-a734-0a8bdeb0c8db}");
    }
}
