/*
 * Defines Grasshopper components that each build one kind of Plot (line, stacked line, parallel
 * coordinates, parallel regions, pie, radar, radial bar, radial histogram, scatter, polar) and
 * send it to output 0. Every SolveInstance follows the same path: read the data, read the bounding
 * rectangle, read any chart options, call a static Plot factory, set the output, then call
 * PreviewPlot. Classes deriving from GH_Plot__BaseSingle convert a goo list into one DataSet.
 * Those deriving from CH_Plot__BaseMulti read a list of DataSets and pass a duplicated list to the
 * factory. GH_Plot_Scatter derives from GH_Plot__BaseDual and reads two data inputs.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using PlotPlus.Enums;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


using Grasshopper.Kernel.Parameters;

namespace PlotPlus.Components
{
    /// <summary>
    /// Single-series line chart, with an optional Flip input added after the inputs registered by
    /// the base class.
    /// </summary>
    public class GH_Plot_Line : GH_Plot__BaseSingle
    {
        public GH_Plot_Line() : base("Line Chart", "Line", "Create a Line Chart", Constants.ShortName, Constants.PlotPanel) { }

        /// <summary>
        /// Secondary exposure places this component beside the other single-series charts, apart
        /// from the quarternary multi-series ones.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The base call must run first, because the index 2 used below assumes the base has
            // already registered two inputs: data at 0 and the rectangle at 1.
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        /// <summary>
        /// Returns without setting the output if the data input holds nothing or the goo list
        /// cannot be turned into a DataSet, so the output stays empty for that iteration.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            // TryGetDataSet turns the raw goo list into one DataSet; when it fails, no plot is
            // built.
            if (!vals.TryGetDataSet(out values)) return;

            // When nothing arrives on input 1, this rectangle is kept: 200 wide by 100 tall,
            // centred on the world origin in the XY plane.
            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            bool flip = false;
            DA.GetData(2, ref flip);

            // The flip flag goes straight to the factory, which decides how the orientation
            // changes.
            Plot result = Plot.CreateLineChart(values, r, flip);

            DA.SetData(0, result);

            // PreviewPlot runs after SetData, so the plot reaches the downstream output and the
            // preview through the same object.
            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Line;

        /// <summary>
        /// This GUID identifies the component in saved Grasshopper files, so changing it breaks
        /// existing definitions that use it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("360B7652-22E9-4408-A590-0064488FBB9B");
    }

    /// <summary>
    /// Multi-series line chart that can overlay, stack or scale several DataSets, selected by an
    /// integer Type input.
    /// </summary>
    public class GH_Plot_Lines : CH_Plot__BaseMulti
    {
        public GH_Plot_Lines() : base("Stacked Line Chart", "Stacked Line", "Create a Stacked Line Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[2].Optional = true;

            // Type is registered fourth, after Flip, which is why its index is 3 and why the cast
            // below targets pManager[3].
            pManager.AddIntegerParameter("Type", "T", "Chart Content Layout Type", GH_ParamAccess.item, 0);
            pManager[3].Optional = true;

            // The cast holds because AddIntegerParameter creates an integer parameter, and the
            // named values give a dropdown in the right-click menu for 0, 1 and 2.
            Param_Integer pi = (Param_Integer) pManager[3];
            pi.AddNamedValue("Overlay", 0);
            pi.AddNamedValue("Stacked", 1);
            pi.AddNamedValue("Scaled", 2);
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> values = new List<DataSet>();
            // Unlike the single-series components, this reads DataSet objects directly and needs
            // no TryGetDataSet step.
            if (!DA.GetDataList(0, values)) return;

            // The factories receive the list returned by Duplicate, not the list filled by
            // GetDataList.
            List<DataSet> valuesDup = values.Duplicate();

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            bool flip = false;
            DA.GetData(2, ref flip);

            int type = 0;
            DA.GetData(3, ref type);

            // Any Type value other than 1 or 2 falls into the default branch. For example, 0, 5
            // and -1 all give an overlay line chart built by the list overload of CreateLineChart.
            Plot result = null;
            switch (type)
            {
                default:
                    result = Plot.CreateLineChart(valuesDup, r, flip);
                    break;
                case 1:
                    // The last argument separates Stacked (false, Type 1) from Scaled (true, Type
                    // 2) in the same stacked builder.
                    result = Plot.CreateLineStackChart(valuesDup, r, flip, false);
                    break;
                case 2:
                    result = Plot.CreateLineStackChart(valuesDup, r, flip, true);
                    break;
            }

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Lines;

        public override Guid ComponentGuid => new Guid("b21eb057-8531-4ac2-89ae-2a53bf39fb7c");

    }

    /// <summary>
    /// Parallel coordinates chart over several DataSets, with Flip and a Smooth toggle that picks
    /// the curve interpolation.
    /// </summary>
    public class GH_Plot_Parallel_Coords : CH_Plot__BaseMulti
    {
        public GH_Plot_Parallel_Coords() : base("Parallel Coordinates Chart", "Para Coords", "Create a Parallel Coordinates Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            // Smooth defaults to true, so unless the user sets it to false the chart draws Bezier
            // curves.
            pManager.AddBooleanParameter("Smooth", "S", "If true the interpolated curve will be smooth", GH_ParamAccess.item,true);
            pManager[3].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Reads the whole list of DataSets, and stops without output when the input is empty
            // or missing.
            List<DataSet> values = new List<DataSet>();
            if (!DA.GetDataList(0, values)) return;

            List<DataSet> valuesDup = values.Duplicate();

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            bool flip = false;
            DA.GetData(2, ref flip);

            bool smooth = true;
            DA.GetData(3, ref smooth);

            // Maps the boolean to the SmoothingMode enum: true gives Bezier, false keeps Polyline.
            var use = SmoothingMode.Polyline;
            if(smooth) use = SmoothingMode.Bezier;

            // The duplicated list, the rectangle, the flip flag and the chosen smoothing mode all
            // go to the parallel coordinates factory in one call.
            Plot result = Plot.CreateParallelCoordinates(valuesDup, r, flip, use);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Parallel_Coords;

        public override Guid ComponentGuid => new Guid("82437272-7114-48d9-8925-1bd90dcf136f");
    }

    /// <summary>
    /// Parallel regions chart. Its inputs and reading steps match the parallel coordinates
    /// component, but it calls a different factory and uses a different icon.
    /// </summary>
    public class GH_Plot_Parallel_Regions : CH_Plot__BaseMulti
    {
        public GH_Plot_Parallel_Regions() : base("Parallel Regions Chart", "Para Region", "Create a Parallel Region Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddBooleanParameter("Flip", "F", "Flips the orientation of the chart", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Smooth", "S", "If true the interpolated curve will be smooth", GH_ParamAccess.item, true);
            pManager[3].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> values = new List<DataSet>();
            if (!DA.GetDataList(0, values)) return;

            // As in the other multi-series components, the factory works on the duplicated list.
            List<DataSet> valuesDup = values.Duplicate();

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            bool flip = false;
            DA.GetData(2, ref flip);

            bool smooth = true;
            DA.GetData(3, ref smooth);

            // Same mapping as the parallel coordinates component: Smooth true gives Bezier, false
            // gives Polyline.
            var use = SmoothingMode.Polyline;
            if (smooth) use = SmoothingMode.Bezier;

            Plot result = Plot.CreateParallelRegions(valuesDup, r, flip, use);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Parallel_Ranges;

        public override Guid ComponentGuid => new Guid("4356cc28-17e9-413b-84d5-d9c34f1fb27f");
    }

    /// <summary>
    /// Pie chart over one DataSet. It adds no inputs beyond the data and rectangle that the base
    /// class registers.
    /// </summary>
    public class GH_Plot_Pie : GH_Plot__BaseSingle
    {
        public GH_Plot_Pie() : base("Pie Chart", "Pie", "Create a Pie Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Only the base inputs are registered here: data at index 0 and the rectangle at index
            // 1.
            base.RegisterInputParams(pManager);

        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The DataSet starts as null and is only filled by TryGetDataSet. A failed conversion
            // returns before the pie factory is reached.
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            // The pie factory takes just the data and the rectangle, because this component has no
            // orientation or layout options.
            Plot result = Plot.CreatePieChart(values, r);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Pie;

        public override Guid ComponentGuid => new Guid("d54cd0e0-5d20-41c3-b218-664ee6117cf9");

    }

    /// <summary>
    /// Radar chart over one DataSet, with only the data and rectangle inputs from the base class.
    /// </summary>
    public class GH_Plot_Radar : GH_Plot__BaseSingle
    {
        public GH_Plot_Radar() : base("Radar Chart", "Radar", "Create a Radar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            // Calls the single-DataSet overload of CreateRadarChart. GH_Plot_Radars uses the list
            // overload for its overlay case.
            Plot result = Plot.CreateRadarChart(values, r);

            DA.SetData(0, result);
            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Radar;

        public override Guid ComponentGuid => new Guid("f97afae5-6fe4-4145-817a-38454dca5593");
    }

    /// <summary>
    /// Multi-series radar chart. Its Type input chooses overlay, stacked or scaled layout, and it
    /// has no Flip input.
    /// </summary>
    public class GH_Plot_Radars : CH_Plot__BaseMulti
    {
        public GH_Plot_Radars() : base("Stacked Radar Chart", "Stacked Radar", "Create a Stacked Radar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            // With no Flip input, Type is the third input, so its index here is 2, unlike the line
            // components where it is 3.
            pManager.AddIntegerParameter("Type", "T", "Chart Content Layout Type", GH_ParamAccess.item, 0);
            pManager[2].Optional = true;

            // Adds Overlay 0, Stacked 1 and Scaled 2 as named values so the user can pick a layout
            // from the parameter menu.
            Param_Integer pi = (Param_Integer)pManager[2];
            pi.AddNamedValue("Overlay", 0);
            pi.AddNamedValue("Stacked", 1);
            pi.AddNamedValue("Scaled", 2);
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> values = new List<DataSet>();
            if (!DA.GetDataList(0, values)) return;

            List<DataSet> valuesDup = values.Duplicate();

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            int type = 0;
            // The layout integer is read from input 2 to match the registration above. Reading
            // index 3 would fail because no such input exists.
            DA.GetData(2, ref type);

            Plot result = null;

            // Values other than 1 or 2, including 0, reach the default branch and build an
            // overlaid radar chart from the list overload.
            switch (type)
            {
                default:
                    result = Plot.CreateRadarChart(valuesDup, r);
                    break;
                case 1:
                    // Type 1 calls the stacked builder with scaling off, and Type 2 calls it with
                    // scaling on.
                    result = Plot.CreateRadarStackChart(valuesDup, r, false);
                    break;
                case 2:
                    result = Plot.CreateRadarStackChart(valuesDup, r, true);
                    break;
            }

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Radars;

        public override Guid ComponentGuid => new Guid("1d5dd43f-2e3f-4472-a65c-471a049f0246");
    }


    /// <summary>
    /// Radial bar chart over one DataSet, with an Inner Offset input whose registered default is
    /// 0.25.
    /// </summary>
    public class GH_Plot_Bar_Radial : GH_Plot__BaseSingle
    {
        public GH_Plot_Bar_Radial() : base("Radial Bar Chart", "Radial Bar", "Create a Radial Bar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            // This number goes unchanged to CreateRadialBarChart. Its valid range is decided by
            // the factory, not checked here.
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item,0.25);
            pManager[2].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            // The local initial value matches the registered default of 0.25 and stays in place
            // only if GetData yields nothing.
            double inner = 0.25;
            DA.GetData(2, ref inner);

            Plot result = Plot.CreateRadialBarChart(values, r, inner);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Bar_Radial;

        public override Guid ComponentGuid => new Guid("f172529b-fd1c-47c8-a750-1199d6ca3b73");
    }

    /// <summary>
    /// Stacked radial bar chart over several DataSets, with an Inner Offset and a two-option Type
    /// input.
    /// </summary>
    public class GH_Plot_Bars_Radial : CH_Plot__BaseMulti
    {
        public GH_Plot_Bars_Radial() : base("Stacked Radial Bar Chart", "Stacked Rad Bar", "Create a Stacked Radial Bar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.25);
            pManager[2].Optional = true;

            pManager.AddIntegerParameter("Type", "T", "Chart Content Layout Type", GH_ParamAccess.item, 0);
            pManager[3].Optional = true;

            // Only two named values exist here: Stacked is 0 and Scaled is 1. There is no Overlay
            // option, unlike the line and radar components.
            Param_Integer pi = (Param_Integer)pManager[3];
            pi.AddNamedValue("Stacked", 0);
            pi.AddNamedValue("Scaled", 1);
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<DataSet> values = new List<DataSet>();
            if (!DA.GetDataList(0, values)) return;

            List<DataSet> valuesDup = values.Duplicate();

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            double inner = 0.25;
            DA.GetData(2, ref inner);

            int type = 0;
            DA.GetData(3, ref type);

            Plot result = null;

            // No switch is used: only Type 1 turns scaling on. Every other value, such as 0, 2 or
            // -3, gives the unscaled stacked chart.
            result = Plot.CreateRadialBarStackChart(valuesDup, r, inner, type == 1);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Bars_Radial_Stacked_Full;

        public override Guid ComponentGuid => new Guid("e4401f84-c9c0-4798-8897-dd547061d94c");
    }

    /// <summary>
    /// Radial histogram over one DataSet, with a bin count and an inner radius offset.
    /// </summary>
    public class GH_Plot_Histogram_Radial : GH_Plot__BaseSingle
    {
        public GH_Plot_Histogram_Radial() : base("Radial Histogram Chart", "Radial Histogram", "Create a Radial Histogram Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            // Divisions is registered at index 2 and Inner Offset at index 3, and SolveInstance
            // reads them in that order.
            pManager.AddIntegerParameter("Divisions", "D", "The bin divisions", GH_ParamAccess.item, 5);
            pManager[2].Optional = true;

            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.25);
            pManager[3].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            int divisions = 5;
            // The bin count goes unchanged to the factory. With the default of 5, the values are
            // grouped into five bins.
            DA.GetData(2, ref divisions);

            double inner = 0.25;
            DA.GetData(3, ref inner);

            // Arguments go in order: data, rectangle, divisions, then inner offset, matching how
            // the inputs are registered.
            Plot result = Plot.CreateRadialHistogramChart(values, r, divisions, inner);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Histogram_Radial;

        public override Guid ComponentGuid => new Guid("c094ff68-cbb4-4285-9eed-a8d50497b9bb");
    }

    /// <summary>
    /// Scatter plot from two DataSets, one giving x values and one giving y values, built on the
    /// dual-data base class.
    /// </summary>
    public class GH_Plot_Scatter : GH_Plot__BaseDual
    {
        public GH_Plot_Scatter() : base("Scatter Plot", "Scatter", "Create a Scatter Plot", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            // Only the nicknames of the first two base inputs are changed to Dx and Dy, so the
            // canvas labels match the two axes.
            pManager[0].NickName = "Dx";
            pManager[1].NickName = "Dy";

            // The base class registers three inputs (two data inputs and the rectangle at index
            // 2), so this Scale input lands at index 3.
            pManager.AddNumberParameter("Scale","S","Plot point scale",GH_ParamAccess.item,0.05);
            pManager[3].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            // Each data input must convert to a DataSet on its own. A failure on either one
            // returns before any plot is built.
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            DataSet values2 = null;
            List<IGH_Goo> vals2 = new List<IGH_Goo>();
            if (!DA.GetDataList(1, vals2)) return;
            if (!vals2.TryGetDataSet(out values2)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            // Because the second data input sits at index 1, the rectangle is read from index 2
            // here instead of 1.
            DA.GetData(2, ref r);


            double scale = 0.05;
            DA.GetData(3, ref scale);

            // The x DataSet comes first, then y, then the rectangle and the point scale, whose
            // registered default is 0.05.
            Plot result = Plot.CreateScatterChart(values, values2, r, scale);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Scatter;

        public override Guid ComponentGuid => new Guid("78677227-e3b6-4bf4-8ef5-1c12c44f66ee");
    }

    /// <summary>
    /// Polar chart over one DataSet, with an Inner Offset input registered at index 2.
    /// </summary>
    public class GH_Plot_Polar : GH_Plot__BaseSingle
    {
        public GH_Plot_Polar() : base("Polar Chart", "Polar", "Create a Polar Chart", Constants.ShortName, Constants.PlotPanel) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        override protected void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);
            pManager.AddNumberParameter("Inner Offset", "R", "Inner radius offset parameter", GH_ParamAccess.item, 0.05);
            pManager[2].Optional = true;
        }

        override protected void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet values = null;
            List<IGH_Goo> vals = new List<IGH_Goo>();
            if (!DA.GetDataList(0, vals)) return;
            if (!vals.TryGetDataSet(out values)) return;

            Rectangle3d r = new Rectangle3d(Plane.WorldXY, new Interval(-100, 100), new Interval(-50, 50));
            DA.GetData(1, ref r);

            // This local value stays only if GetData yields nothing. Otherwise the value from
            // input 2 replaces it.
            double inner = 0.5;
            DA.GetData(2, ref inner);

            // The polar factory receives the data, the rectangle and the inner offset, and the
            // resulting plot goes to output 0 and then to the preview.
            Plot result = Plot.CreatePolarChart(values, r, inner);

            DA.SetData(0, result);

            PreviewPlot(result);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Plot_Polar;

        /// <summary>
        /// Like every component here, the fixed GUID is what lets saved definitions find this polar
        /// component again.
        /// </summary>
        public override Guid ComponentGuid => new Guid("97f6cae4-1304-4231-a131-2da773759848");
    }
}
