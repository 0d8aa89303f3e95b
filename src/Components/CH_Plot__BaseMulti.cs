/*
 * Defines the shared parameter layout for plot components that take one list of data sets: a
 * required data set list at input 0, an optional hidden boundary rectangle at input 1, and a
 * single plot output. Subclasses call these registrations first and then add their own inputs from
 * index 2. They also supply the SolveInstance that builds the plot.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Display;
using Rhino.Geometry;

namespace PlotPlus.Components
{
    public abstract class CH_Plot__BaseMulti : GH_Plot__Base
    {
        public CH_Plot__BaseMulti() : base("CH_Plot__Base", "Nickname", "Description", "Category", "Subcategory") { }
        public CH_Plot__BaseMulti(string Name, string NickName, string Description, string Category, string Subcategory) : base(Name, NickName, Description, Category, Subcategory) { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, Constants.DataSet.NickName, Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[0].Optional = false;
            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            pManager[1].Optional = true;
            // Hidden only turns off the boundary parameter's own preview; the rectangle is still
            // read whenever it is wired.
            pManager[1].Hidden = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }

        /// <summary>
        /// Empty here, so a subclass that does not override it produces no plot and nothing to
        /// preview.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA){ }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("e46ad6df-f008-44e4-abc1-0c9acd0ddf1e");
    }
}
