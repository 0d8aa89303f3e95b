/*
 * Defines the parameter layout for plot components built from a single data set list. It registers
 * a required list at input 0, an optional hidden boundary rectangle at input 1, and one plot
 * output. The layout matches the multi data set base. Subclasses add inputs from index 2 and
 * supply the SolveInstance that builds and previews the plot.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace PlotPlus.Components
{
    public abstract class GH_Plot__BaseSingle : GH_Plot__Base
    {
        public GH_Plot__BaseSingle() : base("CH_Plot__Base", "Nickname", "Description", "Category", "Subcategory") { }
        public GH_Plot__BaseSingle(string Name, string NickName, string Description, string Category, string Subcategory) : base(Name, NickName, Description, Category, Subcategory) { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, Constants.DataSet.NickName, Constants.DataSet.Input, GH_ParamAccess.list);
            // Without data sets the component cannot solve, so this input stays required.
            pManager[0].Optional = false;
            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager[1].Hidden = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA){ }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("24340810-d564-42d3-b7ee-2b58a2f9bfa7");
    }
}
