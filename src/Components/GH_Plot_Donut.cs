/*
 * Grasshopper component that turns one data set into a donut chart, or into a pie chart when the
 * inner offset is zero or negative. It uses the inherited single-set registration for the data at
 * index 0 and the boundary at index 1, and appends the inner offset as index 2. It outputs one
 * Plot and previews it.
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
    public class GH_Plot_Donut : GH_Plot__BaseSingle
    {
        // Constructor
        public GH_Plot_Donut() : base("Donut Chart", "Donut",
            "Create a Donut Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.5);
            // Index 2 is the parameter just added. This assumes the base registration added
            // exactly two inputs before it, matching the GetData(2) read in SolveInstance.
            pManager[2].Optional = true;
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
            // If the goo list cannot be turned into a DataSet, the solve stops with no output set.
            if (!goo.TryGetDataSet(out dataSet)) return;

            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            double inner = 0.5;
            DA.GetData(2, ref inner);

            // Initialize GH_Plot
            Plot chart = null;
            // A positive offset gives a donut, for example 0.5 through CreateDonutChart. An offset
            // of 0 or -0.2 falls through to CreatePieChart.
            if (inner > 0)
                chart = Plot.CreateDonutChart(dataSet, boundary, inner);
            else
                chart = Plot.CreatePieChart(dataSet, boundary);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Donut;
        public override Guid ComponentGuid => new Guid("{c83880ee-ea3d-47ff-8821-d3aeedda562a}");
    }
}
