/*
 * Defines the shared parameter layout for plot components that compare two data set lists. It
 * registers required lists D0 and D1 at inputs 0 and 1, an optional hidden boundary rectangle at
 * input 2, and one plot output. Subclasses register these first and add their own inputs from
 * index 3. The class does no solving of its own.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Display;
using Rhino.Geometry;

namespace PlotPlus.Components
{
    public abstract class GH_Plot__BaseDual : GH_Plot__Base
    {
        public GH_Plot__BaseDual() : base("CH_Plot__BaseDual", "Nickname", "Description", "Category", "Subcategory") { }
        public GH_Plot__BaseDual(string Name, string NickName, string Description, string Category, string Subcategory) : base(Name, NickName, Description, Category, Subcategory) { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Both lists share the data set name and description, so only the nicknames D0 and D1
            // tell them apart on the canvas.
            pManager.AddGenericParameter(Constants.DataSet.Name, "D0", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[0].Optional = false;
            pManager.AddGenericParameter(Constants.DataSet.Name, "D1", Constants.DataSet.Input, GH_ParamAccess.list);
            pManager[1].Optional = false;
            pManager.AddRectangleParameter(Constants.Boundary.Name, Constants.Boundary.NickName, Constants.Boundary.Input, GH_ParamAccess.item);
            pManager[2].Optional = true;
            // Hiding the boundary only stops its own preview; a wired rectangle is still read.
            pManager[2].Hidden = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA){ }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("fbc55ccd-f518-4f61-b29f-6d874166fd8d");
    }
}
