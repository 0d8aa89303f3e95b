/*
 * Grasshopper component that takes a Plot and turns its labels on as 3D text rather than dots. It
 * optionally applies a label size, re-renders the plot, outputs it and previews it. A new Plot is
 * constructed from the input, and only that instance is changed.
 */
using Grasshopper;
using Grasshopper.Kernel;
using System;
using System.Drawing;


namespace PlotPlus.Components
{
    public class GH_Deco_Labels_Text : GH_Plot__Base
    {
        public GH_Deco_Labels_Text()
          : base
                (
                    "Label Text", 
                    "Label Txt", 
                    "Preview a Data Point as a Text 3D", 
                    Constants.ShortName,
                    Constants.DecoratorPanel
                )
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter
                (
                    Constants.Plot.Name,
                    Constants.Plot.NickName, 
                    Constants.Plot.Input, 
                    GH_ParamAccess.item
                );

            pManager.AddNumberParameter
                (
                    "Label Size", 
                    "S",
                    "Optional override on the label text size.", 
                    GH_ParamAccess.item
                );
            // The size input is optional so the plot can keep its existing label size.
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter
                (
                    Constants.Plot.Name, 
                    Constants.Plot.NickName, 
                    Constants.Plot.Output, 
                    GH_ParamAccess.item
                );
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Plot plot = null;
            // With no plot on input 0, nothing is output or previewed.
            if (!DA.GetData(0, ref plot)) return;

            plot = new Plot(plot);
            plot.ShowLabels = true;
            // Here the dot flag is set on the plot itself, and set to false, so the labels come
            // out as text.
            plot.IsDot = false;

            // The 12 only initialises the variable: the plot's label size changes only when input
            // 1 supplies a value.
            double labelSize = 12;
            if (DA.GetData(1, ref labelSize)) plot.Labels.SetLabelSize(labelSize);

            // Rendering happens after the label settings so the output plot carries them.
            plot.RenderPlot();
            DA.SetData(0, plot);

            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Deco_Label_Text;
        public override Guid ComponentGuid => new Guid("50e709e1-f0b4-4d34-bcb6-6496e711e894");
    }
}
