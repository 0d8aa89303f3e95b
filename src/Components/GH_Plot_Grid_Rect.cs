/*
 * Grasshopper component that builds a rectangular grid chart from a list of data sets, with an
 * optional flip. The multi-set base supplies the data list at index 0 and the boundary at index 1,
 * and the flip flag is appended at index 2. All three go to Plot.CreateGridChart, whose result is
 * output and previewed.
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
    public class GH_Plot_Grid_Rect : CH_Plot__BaseMulti
    {
        // Constructor
        public GH_Plot_Grid_Rect() : base("Rectangular Grid Chart", "Rect Grid",
            "Create a Rectangular Grid Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            // Index 2 relies on the base registering exactly two inputs before this flag.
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
            // CreateGridChart gets the list returned by Duplicate, not the list read from the
            // input.
            List<DataSet> cpyDataSets = dataSets.Duplicate();

            // Used when no boundary is connected: a 200 by 100 rectangle centred on the world
            // origin.
            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            bool flip = false;
            DA.GetData(2, ref flip);

            // Initialize GH_Plot
            var chart = Plot.CreateGridChart(cpyDataSets, boundary, flip);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Grid_Rect;
        public override Guid ComponentGuid => new Guid("{a265511a-dccb-4dad-b082-4964b32ae784}");
    }
}
