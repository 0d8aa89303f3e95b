/*
 * Grasshopper component that builds a stacked histogram chart from one data set. It reuses the
 * histogram inputs: data at 0, boundary at 1, division count at 2 and flip at 3. It differs from
 * the plain histogram component only in calling Plot.CreateStackedHistogramChart and in its icon
 * and GUID.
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
    public class GH_Plot_Histograms : GH_Plot__BaseSingle
    {
        // Constructor
        public GH_Plot_Histograms() : base("Stacked Histogram Chart", "Stacked Histogram",
            "Create a Stacked Histogram Chart", Constants.ShortName, Constants.PlotPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddIntegerParameter("Divisions", "D", "The bin divisions", GH_ParamAccess.item, 3);
            // Index 2 is valid only because the base registers two inputs first. Adding the flag
            // next puts it at index 3, the index GetData reads in SolveInstance.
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
            // A goo list that fails to convert to a DataSet ends the solve with no output.
            if (!goo.TryGetDataSet(out dataSet)) return;

            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref boundary);

            // Gives 3 bins when nothing is connected; the count is passed on as read.
            int divisions = 3;
            DA.GetData(2, ref divisions);

            bool flip = false;
            DA.GetData(3, ref flip);

            // Initialize GH_Plot
            Plot chart = Plot.CreateStackedHistogramChart(dataSet, boundary, divisions, flip);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Histogram_Stacked;
        /// <summary>
        /// Grasshopper identifies the component type by this GUID in saved definitions, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{6643f18b-cbd6-45ee-b0b4-5deb7a3f42e3}");
    }
}
