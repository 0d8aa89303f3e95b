using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace PlotPlus.Components
{
    public class GH_Data_Categorical : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Data_Categorical class.
        /// </summary>
        public GH_Data_Categorical()
          : base("Compute Categorical Data", "Categorical", "Create a Dataset grouping unique values and returning their counts", Constants.ShortName, Constants.DataPanel)
        {

        }


        public override GH_Exposure Exposure => GH_Exposure.primary;



        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataPoint.Name, Constants.DataPoint.NickName, Constants.DataPoint.Outputs, GH_ParamAccess.list);
            // The data input is required, so the solver will not run while it is empty.
            pManager[0].Optional = false;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.DataSet.Name, Constants.DataSet.NickName, Constants.DataSet.Output, GH_ParamAccess.item);
            pManager[0].Optional = false;
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DataSet dset = null;
            var values = new List<IGH_Goo>();
            // GetDataList returns false when the input holds no data, so the output stays empty
            // instead of carrying a partial set.
            if (!DA.GetDataList(0, values)) return;
            if (!values.TryGetDataSet(out dset)) return;
            // The summary replaces the set with one entry per unique value and its count, so every
            // later call works on the grouped set, not the raw input.
            dset = dset.ComputeCategoricalSummary(false);
            // Counts are never negative, so the lower bound is pinned at zero to keep charts
            // anchored at the origin rather than at the smallest count.
            dset.SetLowerBounds(0);
            DA.SetData(0, dset);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plot_Plot_Data_Unique;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("5dde2763-cdf5-46f0-a64d-7bcdc2a77064"); }
        }
    }
}
