/*
 * Offers a set of dichromatic palette gradients chosen by index and optionally reversed, and can
 * apply the choice to an incoming plot. RegisterInputParams loads the palettes into Grads and
 * names each entry on input 1. SolveInstance reads that index, builds a Gradient from the entry
 * and emits it. When a plot is connected, it also outputs a recoloured copy of that plot.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using PlotPlus.Components.Inputs;
namespace PlotPlus.Components.Formatting
{
    public class GH_Frmt_Gradient_Dichromatic : GH_Frmt_Gradient__Base
    {
        public GH_Frmt_Gradient_Dichromatic() : base("Dichromatic Gradients", "Di Grad", "Dichromatic Gradient Palettes", Constants.ShortName, Constants.FormatPanel) { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            base.RegisterInputParams(pManager);

            // Add Gradients
            SetGradients(typeof(Gradients.SequentialDual));
            // The cast relies on input 1 being an integer parameter. Each palette gets a named
            // value equal to its position in Grads, so the chosen value is the index SolveInstance
            // uses.
            Param_Integer pi = (Param_Integer)Params.Input[1];
            int index = 0;
            foreach (Gradient item in Grads)
            {
                pi.AddNamedValue(item.Name, index);
                index++;
            }
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            base.RegisterOutputParams(pManager);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            int index = 0;
            // The palette index must be present and within the range of Grads; without it the
            // solve returns before any output is set.
            if (!DA.GetData(1, ref index)) return;

            bool reverse = false;
            DA.GetData(2, ref reverse);

            // Mode defaults to 2. A value of 0 calls OverrideColorByMode with true, 1 calls it
            // with false, and 2 or higher leaves the plot's colour mode as it is.
            int mode = 2;
            DA.GetData(3, ref mode);

            // Selection
            gradient = new Gradient(Grads[index]);
            if (reverse) gradient.Reverse();

            // Preview
            Plot plotIn = null;
            // The plot input is optional; when it is absent, only the gradient output is set. When
            // present, the mode and gradient are applied to a new Plot built from it.
            if (DA.GetData(0, ref plotIn))
            {
                plotIn = new Plot(plotIn);
                if (mode < 2) plotIn.OverrideColorByMode(mode == 0);
                plotIn.Gradient = gradient;
                DA.SetData(0, plotIn);
                PreviewPlot(plotIn);
            }

            // Output
            DA.SetData(1, gradient);
            // Runs last, after the gradient field has been assigned for this solve.
            UpdateMessage();
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Form_Grad_Dual;
        public override Guid ComponentGuid => new Guid("b9e76708-5f4d-4cac-8275-cdc6f57bbc51");
    }
}
