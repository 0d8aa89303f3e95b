/*
 * Splits a plot into its drawable parts. Data point shapes, data labels, axis shapes, axis labels
 * and legend shapes are output as lists, and the title label as a single item. Values are read
 * straight from the incoming plot, since nothing is modified.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Rhino.Geometry;

using PlotPlus.Components.Inputs;
namespace PlotPlus.Components.Output
{
    public class GH_De_Plot : GH_Component
    {
        public GH_De_Plot() : base("Deconstruct Plot", "De Plot", "Deconstruct the Shapes from a Plot", Constants.ShortName, Constants.OutputPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Each list output matches a list property read in SolveInstance, so the output order
            // here must match the indices used there.
            pManager.AddGenericParameter("Plot", "G", "Graphed DataPoint Shapes", GH_ParamAccess.list);
            pManager.AddGenericParameter("Point Labels", "P", "Graphed DataPoint Labels", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "S", "Plot Axis Shapes", GH_ParamAccess.list);
            // Outputs 2 and 3 share the name "Axis" and differ only by nickname: S for shapes and
            // A for labels.
            pManager.AddGenericParameter("Axis", "A", "Plot Axis Labels", GH_ParamAccess.list);
            pManager.AddGenericParameter("Legend", "L", "Legend Shapes", GH_ParamAccess.list);
            // The title uses item access because the plot holds a single title label.
            pManager.AddGenericParameter("Title", "T", "Legend Title", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Plot plotIn = null;
            // Returns before any output is set when no plot is connected.
            if (!DA.GetData(0, ref plotIn)) return;

            // Outputs
            DA.SetDataList(0, plotIn.Shapes);
            DA.SetDataList(1, plotIn.DataLabels);
            DA.SetDataList(2, plotIn.AxisShapes);
            DA.SetDataList(3, plotIn.AxisLabels);
            // Legend shapes come from the plot's Legend object, not from the plot itself.
            DA.SetDataList(4, plotIn.Legend.Shapes);
            // The title is a single label, so it uses SetData on the item output rather than
            // SetDataList.
            DA.SetData(5, plotIn.TitleLabel);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Out_Curves;
        public override Guid ComponentGuid => new Guid("603567eb-3714-448d-8d5e-8870ef4e0c07");
    }

}
