/*
 * Grasshopper component that builds a radial grid chart from a list of data sets. The inherited
 * multi-set inputs give the data list at index 0 and the boundary at index 1. This class appends
 * an inner offset at index 2, which defaults to 0.25 both in its registration and in the solve.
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
    public class GH_Plot_Grid_Radial : CH_Plot__BaseMulti
    {
        // Constructor
        public GH_Plot_Grid_Radial() : base("Radial Grid Chart", "Radial Grid",
            "Create a Radial Gridr Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.25);
            // Index 2 assumes the base registration added exactly two inputs before this one.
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
            // CreateRadialGridChart receives the list returned by Duplicate, not the list read
            // from the input.
            List<DataSet> cpyDataSets = dataSets.Duplicate();

            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            double inner = 0.25;
            // The offset is passed to CreateRadialGridChart as read, with no sign or zero check in
            // this method.
            DA.GetData(2, ref inner);

            // Initialize GH_Plot
            var chart = Plot.CreateRadialGridChart(cpyDataSets, boundary, inner);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Grid_Radial;
        public override Guid ComponentGuid => new Guid("{d3b83bc0-89fd-4771-83ca-4a624c55e048}");
    }
}
