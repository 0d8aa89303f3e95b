/*
 * Splits a graphic object from a plot element into its fill colour, stroke colour and stroke
 * weight. The input is optional, so with nothing connected the component returns before setting
 * any output.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using PlotPlus.Properties;

namespace PlotPlus.Components.Output
{
    public class GH_De_Graphic : GH_Component
    {
        public GH_De_Graphic() :
            base("Deconstruct Graphic", "De Graphic",
                "Deconstruct the Graphic from a Plot element", Constants.ShortName, Constants.OutputPanel)
        { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Graphic", "G", "A Graphic object", GH_ParamAccess.item);
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter("Fill Color", "F", "The element fill color", GH_ParamAccess.item);
            pManager.AddColourParameter("Stroke Color", "S", "The element stroke color", GH_ParamAccess.item);
            pManager.AddNumberParameter("Stroke Weight", "W", "The element stroke weight", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Graphic graphic = null;
            if (!DA.GetData(0, ref graphic)) return;
            // The outputs come from a new Graphic built from the input, not from the input object
            // itself.
            graphic = new Graphic(graphic);
            DA.SetData(0, graphic.Fill);
            DA.SetData(1, graphic.Stroke);
            // Weight is output unchanged as a number, while the viewport preview truncates it to a
            // whole pixel count.
            DA.SetData(2, graphic.Weight);
        }

        protected override System.Drawing.Bitmap Icon => Resources.Plt_De_Graphic_01;
        public override Guid ComponentGuid => new Guid("4c0f6782-8aba-4c7e-8c96-e75e0386af77");
    }
}
