/*
 * Splits a Gradient into its stop colours and stop parameters and emits them as two lists on
 * separate outputs.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using PlotPlus.Components.Inputs;
namespace PlotPlus.Components.Formatting
{
    public class GH_Frmt_Gradient_Deconstruct : GH_Component
    {
        public GH_Frmt_Gradient_Deconstruct() : base("Deconstruct Gradient", "DeGrad", "Deconstruct a Gradient into its colors and parameters", Constants.ShortName, Constants.FormatPanel) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Gradient.Name, Constants.Gradient.NickName, Constants.Gradient.Input, GH_ParamAccess.item);
            pManager[0].Optional = false;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter("Colors", "C", "The Gradient Stop Colors", GH_ParamAccess.list);
            pManager.AddNumberParameter("Parameters", "T", "The Gradient Stop Parameters", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            Gradient grad = PlotPlus.Gradients.Sequential.Default;
            // The preset assigned above only seeds the reference. When no gradient arrives the
            // method returns, so the preset is never output.
            if (!DA.GetData(0, ref grad)) return;

            // Outputs
            DA.SetDataList(0, grad.Colors);
            DA.SetDataList(1, grad.Parameters);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Form_Grad_Deconstruct;
        public override Guid ComponentGuid => new Guid("1f65dd98-f7aa-4f01-9b27-9ac8e110a266");
    }
}
