/*
 * Grasshopper component that builds a diverging stacked bar chart from two lists of data sets and
 * outputs it as one Plot. It registers its own inputs in the order D0, D1, boundary, flip and
 * type, and SolveInstance reads them back by the same indices 0 to 4. Each solve collects both
 * lists and keeps the defaults for any optional input left unset. It then passes everything to
 * Plot.CreateDivergingBarStackChart, sets the single output and previews the chart.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rectangle = Rhino.Geometry.Rectangle3d;

namespace PlotPlus.Components
{
    public class GH_Plot_Bars_Diverging : GH_Plot__Base
    {
        // Constructor
        public GH_Plot_Bars_Diverging() : base("Diverging Stacked Bar Chart", "Diverging Stacked Bar",
            "Create a Diverging Stacked Bar Chart", Constants.ShortName.ToString(), Constants.PlotPanel.ToString())
        { }

        /// <summary>
        /// Places the component in the fourth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        // Register Inputs
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, "D0", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[0].Optional = false;

            pManager.AddGenericParameter(Constants.DataSet.Name, "D1", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[1].Optional = false;

            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            // Hidden switches off the viewport preview of the boundary rectangle, so only the
            // chart is drawn.
            pManager[2].Optional = true; ((IGH_PreviewObject)pManager[2]).Hidden = true;

            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[3].Optional = true;

            pManager.AddIntegerParameter("Type", "T", "Chart Content Layout Type", GH_ParamAccess.item, 0);
            pManager[4].Optional = true;
            // The cast holds because AddIntegerParameter creates a Param_Integer, and the named
            // values label 0 and 1 as choices a user can pick.
            Param_Integer type = (Param_Integer)pManager[4];
            type.AddNamedValue("Stacked", 0);
            type.AddNamedValue("Scaled", 1);
        }

        // Register Outputs
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }

        // Solve Instance
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> dataSets0 = new List<DataSet>();
            if (!DA.GetDataList(0, dataSets0)) return;
            // The chart factory receives the list returned by Duplicate, not the list read from
            // the input.
            List<DataSet> cpyDataSets0 = dataSets0.Duplicate();

            List<DataSet> dataSets1 = new List<DataSet>();
            if (!DA.GetDataList(1, dataSets1)) return;
            List<DataSet> cpyDataSets1 = dataSets1.Duplicate();

            // Used when no boundary is connected: a 200 by 100 rectangle on the world XY plane,
            // centred on the origin.
            Rectangle boundary = new Rectangle(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(2, ref boundary);

            bool flip = false;
            DA.GetData(3, ref flip);

            // The type is reduced to a bool where it is passed on. Only 1 selects the scaled
            // layout, so 0, 2 or -1 all pass false.
            int type = 0;
            DA.GetData(4, ref type);
            
            // Initialize GH_Plot
            Plot chart = Plot.CreateDivergingBarStackChart(cpyDataSets0, cpyDataSets1, boundary,flip, type == 1);

            // Set Outputs
            DA.SetData(0, chart);

            // Preview Chart
            PreviewPlot(chart);
        }

        // Custom Properties
        protected override Bitmap Icon => Properties.Resources.Plt_Plot_Bars_Diverging;
        /// <summary>
        /// Grasshopper identifies the component type by this GUID in saved definitions, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{c4bfa449-9459-4174-99e1-fc2ca9b61b21}");
    }
}
