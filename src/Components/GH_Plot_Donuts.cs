/*
 * Grasshopper component that builds a stacked donut chart from a list of data sets, using the list
 * overload of Plot.CreateDonutChart. The inherited multi-set registration supplies the data list
 * at index 0 and the boundary at index 1. This class adds the inner offset at index 2, registered
 * with a default of 0.25.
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
    public class GH_Plot_Donuts : CH_Plot__BaseMulti
    {
        // Constructor
        public GH_Plot_Donuts() : base("Stacked Donut Chart", "Donuts",
            "Create a Stacked Donut Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.25);
            // Index 2 assumes the base registration added exactly two inputs first; SolveInstance
            // reads the offset from that same index.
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
            List<DataSet> dataSets = new List<DataSet>();
            if (!DA.GetDataList(0, dataSets)) return;
            // The chart is built from the list returned by Duplicate, not from the list read from
            // the input.
            List<DataSet> cpyDataSets = dataSets.Duplicate();

            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            double inner = 0.5;
            // Unlike the single donut component, there is no zero check here: any offset,
            // including 0, goes to CreateDonutChart.
            DA.GetData(2, ref inner);

            // Initialize GH_Plot
            var chart = Plot.CreateDonutChart(cpyDataSets, boundary, inner);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Donuts;
        public override Guid ComponentGuid => new Guid("{015bc52e-5240-4bed-82d7-7ff01157bfe2}");
    }
}
