/*
 * Grasshopper component that builds a stacked gauges chart from one data set through
 * Plot.CreateCirclularChart. It adds no inputs of its own, because its registration overrides only
 * call the base. The solve therefore reads just the data at index 0 and the boundary at index 1.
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
    public class GH_Plot_Gauges : GH_Plot__BaseSingle
    {
        // Constructor
        public GH_Plot_Gauges() : base("Stacked Gauges Chart", "Stacked Gauges",
            "Create a Stacked Gauges Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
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
            // If the goo list does not convert to a DataSet, the solve returns before any output
            // is set.
            if (!goo.TryGetDataSet(out dataSet)) return;

            // Used when no boundary is connected: a 200 by 100 rectangle on the world XY plane,
            // centred on the origin.
            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            // Initialize GH_Plot
            Plot chart = Plot.CreateCirclularChart(dataSet, boundary);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Gauges;
        /// <summary>
        /// Grasshopper identifies the component type by this GUID in saved definitions, so it must
        /// stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{11cca6e6-24c5-49c4-81cd-95a5beceacfb}");
    }
}
