/*
 * Exposes a plot Shape's preview geometry, graphic and label. The single geometry output carries
 * either the shape's curve or its mesh.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Rhino.Geometry;
namespace PlotPlus.Components.Output
{
    public class GH_De_Shape : GH_Component
    {
        public GH_De_Shape() : base("Deconstruct Shape", "De Shape", "Deconstruct a Plot element Shape", Constants.ShortName, Constants.OutputPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Plot Shape", "S", "A Shape object from a Plot", GH_ParamAccess.item);
            pManager[0].Optional = false;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // A generic geometry parameter lets one output hold either a curve or a mesh.
            pManager.AddGeometryParameter("Geometry", "P", "The preview geometry associated with the Shape", GH_ParamAccess.item);
            pManager.AddGenericParameter("Graphic", "G", "The Graphic associated with the Shape", GH_ParamAccess.item);
            pManager.AddGenericParameter("Label", "L", "The Label object associated with the Shape (if applicable)", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Shape sIn = null;
            // The input is required, so a missing shape returns with no outputs set.
            if (!DA.GetData(0, ref sIn)) return;

            // Prepare
            Shape s = new Shape(sIn);

            // Outputs
            if (s.Curve != null) DA.SetData(0, s.Curve);
            // The mesh check runs after the curve check and writes to the same output 0, so when
            // both exist the mesh is the later value set. When neither exists, output 0 stays
            // empty.
            if (s.Mesh != null) DA.SetData(0, s.Mesh);
            DA.SetData(1, s.Graphic);
            // Label is set for every shape; the output description marks it as meaningful only for
            // shapes that carry one.
            DA.SetData(2, s.Label);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_De_Shape_01;
        public override Guid ComponentGuid => new Guid("4525ae89-1143-4c02-8b8c-2d6d971999c3");
    }

}
