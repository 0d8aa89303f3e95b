/*
 * Grasshopper component that builds a diverging line chart from two single data sets. The dual
 * base registers the two data inputs at indices 0 and 1 and the boundary at 2, so the flip flag
 * added here sits at index 3. Both goo lists must convert to a DataSet before
 * Plot.CreateDivergingLineChart is called. The result is output and previewed.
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
    public class GH_Plot_Line_Diverging : GH_Plot__BaseDual
    {
        // Constructor
        public GH_Plot_Line_Diverging() : base("Diverging Line Chart", "Diverging Line",
            "Create a Diverging Line Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            // Index 3 assumes the dual base registered exactly three inputs before this one.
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
            DataSet dataSet0 = null;
            List<IGH_Goo> goo0 = new List<IGH_Goo>();
            if (!DA.GetDataList(0, goo0)) return;
            // A failed first conversion returns early, so the second input is never read. A failed
            // second conversion also ends the solve with no output.
            if (!goo0.TryGetDataSet(out dataSet0)) return;

            DataSet dataSet1 = null;
            List<IGH_Goo> goo1 = new List<IGH_Goo>();
            if (!DA.GetDataList(1, goo1)) return;
            if (!goo1.TryGetDataSet(out dataSet1)) return;

            // Used when no boundary is connected: a 200 by 100 rectangle on the world XY plane,
            // centred on the origin.
            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(2, ref boundary);

            bool flip = false;
            DA.GetData(3, ref flip);

            // Initialize GH_Plot
            Plot chart = Plot.CreateDivergingLineChart(dataSet0, dataSet1, boundary, flip);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Line_Diverging;
        public override Guid ComponentGuid => new Guid("{b2a8d988-933d-4823-acfe-2bed3a039a7a}");
    }
}
