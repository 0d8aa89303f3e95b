// Stand-in for the host SDK (the Grasshopper document and its solution), written for this project
// from its callers. It is not the host's code.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Grasshopper.Kernel
{
    public class GH_Document
    {
        private readonly List<IGH_DocumentObject> objects = new List<IGH_DocumentObject>();
        private bool solving;

        /// <summary>The document's file; null while it is unsaved.</summary>
        public string FilePath { get; set; }

        public IList<IGH_DocumentObject> Objects => objects.AsReadOnly();

        /// <summary>
        /// Adds the object, makes its attributes and lays it out to the right of the last object.
        /// The update flag is accepted and not used.
        /// </summary>
        public bool AddObject(IGH_DocumentObject docObject, bool update)
        {
            if (docObject == null || objects.Contains(docObject)) return false;
            if (docObject is GH_DocumentObject owned) owned.document = this;
            float x = 20;
            if (objects.Count > 0)
            {
                RectangleF last = objects[objects.Count - 1].Attributes.Bounds;
                x = last.Right + 60;
            }
            objects.Add(docObject);
            docObject.Attributes.Pivot = new PointF(x, 20);
            docObject.Attributes.PerformLayout();
            return true;
        }

        /// <summary>
        /// Solves every object once, upstream objects first: a component collects its inputs and
        /// runs its SolveInstance iterations; a floating parameter collects from its sources. Calls
        /// made while a solution runs are ignored. The flag is accepted and not used (every
        /// object is always solved again).
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            if (solving) return;
            solving = true;
            try
            {
                foreach (GH_ActiveObject obj in SolutionOrder()) obj.ComputeSolution();
            }
            finally
            {
                solving = false;
            }
        }

        private List<GH_ActiveObject> SolutionOrder()
        {
            var order = new List<GH_ActiveObject>();
            var state = new Dictionary<IGH_DocumentObject, bool>();
            foreach (IGH_DocumentObject obj in objects) Visit(obj, state, order);
            return order;
        }

        private void Visit(IGH_DocumentObject obj, Dictionary<IGH_DocumentObject, bool> state, List<GH_ActiveObject> order)
        {
            if (state.ContainsKey(obj)) return;
            state[obj] = false;
            IEnumerable<IGH_Param> inputs =
                obj is GH_Component component ? component.Params.Input
                : obj is IGH_Param param ? new[] { param }
                : Enumerable.Empty<IGH_Param>();
            foreach (IGH_Param input in inputs)
            {
                foreach (IGH_Param source in input.Sources)
                {
                    IGH_DocumentObject upstream = (IGH_DocumentObject)((IGH_ParamInternal)source).OwnerComponent ?? source;
                    if (objects.Contains(upstream)) Visit(upstream, state, order);
                }
            }
            state[obj] = true;
            if (obj is GH_ActiveObject active) order.Add(active);
        }
    }
}
