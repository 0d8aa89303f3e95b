using System;
using Grasshopper.Kernel;

namespace PlotPlus.Components
{
    public class GH_Data_Domain : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Data_Domain class.
        /// </summary>
        public GH_Data_Domain()
          : base("Set Data Domain", "DataDom", "Override the Numeric Domain of a Data Set", Constants.ShortName, Constants.DataPanel)
        {

        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;


        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, Constants.DataSet.NickName, Constants.DataSet.Input, GH_ParamAccess.item);
            pManager[0].Optional = false;
            pManager.AddNumberParameter("Lower Bounds", "L", "Optional lower boundary for numeric data", GH_ParamAccess.item);
            // Both bounds are optional, so either end of the domain can be overridden alone.
            pManager[1].Optional = true;
            pManager.AddNumberParameter("Upper Bounds", "H", "Optional upper boundary for numeric data", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, Constants.DataSet.NickName, Constants.DataSet.Output, GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet ds = null;
            if (!DA.GetData(0, ref ds)) return;
            // The incoming set is copied before the bounds change, so the upstream component's set
            // and any other consumers of it keep their original domain.
            ds = new DataSet(ds);
            var low = 0.0;
            // A bound is applied only when that input actually supplies a value; otherwise the set
            // keeps the bound it already had. The zero that low starts with is never written.
            if (DA.GetData(1, ref low)) ds.SetLowerBounds(low);
            var high = 0.0;
            // The two bounds are set separately and nothing checks their order, so a lower bound
            // above the upper bound passes through as given.
            if(DA.GetData(2, ref high)) ds.SetUpperBounds(high);
            DA.SetData(0, ds);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plot_Plot_Data_Domain;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("f44c177c-e678-4260-afd9-de4baf20ba3c"); }
        }
    }
}
