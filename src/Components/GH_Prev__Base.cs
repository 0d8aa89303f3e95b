/*
 * Abstract base for the preview components that holds three show flags, for grids, axes and
 * labels. The context menu toggles the flags, each change recording an undo step and expiring the
 * solution, and Write and Read persist them. Subclasses read the flags in their own SolveInstance.
 * The default registration adds one required Plot input and no outputs, and the default
 * SolveInstance does nothing.
 */
using Grasshopper.Kernel;
using Rhino;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PlotPlus.Components
{ 
    public abstract class GH_Prev__Base : GH_Plot__Base
    {
        /// <summary>
        /// Public so that subclasses can copy them onto each Plot before previewing. All of them
        /// start as true.
        /// </summary>
        public bool showGrid = true;
        public bool showAxis = true;
        public bool showLabel = true;
        
        /// <summary>
        /// Passes fixed generic names. GH_Prev_Preview and GH_Prev_Viewport call the five-argument
        /// constructor instead.
        /// </summary>
        public GH_Prev__Base()
          : base("GH_Prev__Base", "Nickname", "Description", "Category", "Subcategory")
        { }

        public GH_Prev__Base(string Name, string NickName, string Description, string Category, string Subcategory)
          : base(Name, NickName, Description, Category, Subcategory)
        { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter
                (
                Constants.Plot.Name,
                Constants.Plot.NickName,
                Constants.Plot.Input,
                GH_ParamAccess.item
                );

            pManager[0].Optional = false;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager){ }

        protected override void SolveInstance(IGH_DataAccess DA){ }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("5b9f749c-d330-4615-8886-2b63613e21cb");

        #region UI Methods

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            // A separator sets the three checked toggles apart from the menu items before them.
            base.Menu_AppendSeparator(menu);
            
            Menu_AppendItem(menu, "Grids", GridClick, true, showGrid);
            Menu_AppendItem(menu, "Axes", AxisClick, true, showAxis);
            Menu_AppendItem(menu, "Labels", LabelClick, true, showLabel);
        }

    

        private void GridClick(object sender, EventArgs e)
        {
            // Undo is recorded before the flag flips so that undoing restores the previous state.
            // The solution then expires so that subclasses reapply the flag.
            base.RecordUndoEvent("Show Grid");
            this.showGrid = !this.showGrid;
            base.ExpireSolution(true);
        }

        private void AxisClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show Axes");
            this.showAxis = !this.showAxis;
            base.ExpireSolution(true);
        }

        private void LabelClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show Label");
            this.showLabel = !this.showLabel;
            base.ExpireSolution(true);
        }
        #endregion

        #region Write / Read

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // These three keys differ from the per-axis keys used by the canvas parameter, and
            // Read must use the same names.
            writer.SetBoolean("ShowGrid", showGrid);
            writer.SetBoolean("ShowAxis", showAxis);
            writer.SetBoolean("ShowLabel", showLabel);
            return base.Write(writer);
        }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Missing keys default to true, matching the fields' initial values.
            showGrid = !reader.ItemExists("ShowGrid") || reader.GetBoolean("ShowGrid");
            showAxis = !reader.ItemExists("ShowAxis") || reader.GetBoolean("ShowAxis");
            showLabel = !reader.ItemExists("ShowLabel") || reader.GetBoolean("ShowLabel");

            return base.Read(reader);
        }

        #endregion
    }
}
