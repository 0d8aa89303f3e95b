/*
 * Grasshopper component that builds a Gantt chart from one data set, with an option to flip its
 * orientation. The single-set base registers the data at index 0 and the boundary at index 1, and
 * this class adds the flip flag at index 2. All three values go to Plot.CreateGanttChart, and the
 * result is output and previewed.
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
    public class GH_Plot_Gantt : GH_Plot__BaseSingle
    {
        // Constructor
        public GH_Plot_Gantt() : base("Gantt Chart", "Gantt",
            "Create a Gantt Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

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
            DataSet dataSet = null;
            List<IGH_Goo> goo = new List<IGH_Goo>();
            if (!DA.GetDataList(0, goo)) return;
            // A goo list that does not convert to a DataSet ends the solve with no output.
            if (!goo.TryGetDataSet(out dataSet)) return;

            // Used when no boundary is connected: a 200 by 100 rectangle centred on the world
            // origin.
            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            bool flip = false;
            DA.GetData(2, ref flip);

            // Initialize GH_Plot
            Plot chart = Plot.CreateGanttChart(dataSet, boundary, flip);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Gantt;
        public override Guid ComponentGuid => new Guid("{7b73b8fa-2cb2-42e1-ad08-1757132384ff}");
    }
}
