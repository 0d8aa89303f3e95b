/*
 * Takes a Label and outputs its frame plane, text, graphic and font on four separate outputs.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Rhino.Geometry;
namespace PlotPlus.Components.Output
{
    public class GH_De_Label : GH_Component
    {
        public GH_De_Label() : base("Deconstruct Label", "De Label", "Deconstruct the Label from a Plot element", Constants.ShortName, Constants.OutputPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The input is optional, so an unconnected component does not raise a missing-input
            // error; it simply returns from the solve.
            pManager.AddGenericParameter("Label", "L", "A Label object", GH_ParamAccess.item);
            pManager[0].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPlaneParameter("Location", "L", "The Label Frame", GH_ParamAccess.item);
            pManager.AddTextParameter("Text", "T", "The Label Text", GH_ParamAccess.item);
            pManager.AddGenericParameter("Graphic", "G", "The Label Graphic", GH_ParamAccess.item);
            pManager.AddGenericParameter("Font", "F", "The Label Font", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Label labelIn = null;
            // Returns with all four outputs empty when no label arrives. Otherwise, the properties
            // below are read from a new Label built from the input rather than from the input
            // itself.
            if (!DA.GetData(0, ref labelIn)) return;

            // Prepare
            Label label = new Label(labelIn);

            // Outputs
            DA.SetData(0, label.Frame);
            // Content is the label's text and goes to the text output, while Frame above supplies
            // the plane.
            DA.SetData(1, label.Content);
            DA.SetData(2, label.Graphic);
            // Graphic and font are passed on as generic objects, since outputs 2 and 3 are generic
            // parameters.
            DA.SetData(3, label.Font);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_De_Label_01;
        public override Guid ComponentGuid => new Guid("553318a6-5835-4a0f-b204-6364b19483bc");
    }

}
