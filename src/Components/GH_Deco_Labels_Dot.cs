/*
 * Grasshopper component that takes a Plot and switches its labels on in text-dot form. It
 * optionally applies a label size, re-renders the plot, outputs it and previews it. A new Plot is
 * built from the input before any setting changes, so every change goes to that new instance.
 */
using Grasshopper;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace PlotPlus.Components
{
    public class GH_Deco_Labels_Dot : GH_Plot__Base
    {
        public GH_Deco_Labels_Dot()
          : base("Label Dot", "Label Dot", "Preview a Data Point as a Text Dot", Constants.ShortName, Constants.DecoratorPanel)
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
            // The size input is optional so the plot can keep the label size it already has.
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
            // Without a plot on input 0 the solve ends with no output and no preview.
            if (!DA.GetData(0, ref plot)) return;

            plot = new Plot(plot);
            plot.ShowLabels = true;
            plot.Labels.IsDot = true;

            // This 12 is never applied on its own: SetLabelSize runs only when input 1 delivers a
            // value.
            double labelSize = 12;
            if (DA.GetData(1, ref labelSize)) plot.Labels.SetLabelSize(labelSize);

            // RenderPlot runs after all label settings so that the output and the preview reflect
            // them.
            plot.RenderPlot();
            DA.SetData(0, plot);

            PreviewPlot(plot);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Deco_Label_Dot;
        public override Guid ComponentGuid => new Guid("4ee9efa1-0136-4df1-a1c8-261f8cf5535c");
    }
}
