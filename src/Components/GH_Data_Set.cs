using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace PlotPlus.Components
{
    public class GH_Data_Set : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Data_Set class.
        /// </summary>
        public GH_Data_Set()
          : base("Construct DataSet", "DataSet", "Combine Numbers or text into a DataSet", Constants.ShortName, Constants.DataPanel)
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // List access lets one solve see the whole branch and turn it into a single data set.
            pManager.AddGenericParameter(Constants.DataPoint.Name, Constants.DataPoint.NickName, Constants.DataPoint.Outputs, GH_ParamAccess.list);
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
            var values = new List<IGH_Goo>();
            // An empty or unset input ends the solve with no output rather than an empty data set.
            if (!DA.GetDataList(0, values)) return;

            var points = new List<DataPoint>();
            // Conversion fails as a whole, and nothing is output unless every item becomes a data
            // point.
            if (!values.TryGetDatapoints(out points)) return;
            var dataSet = new DataSet(points);
            // Labels are assigned after construction, so the set is built from the points first
            // and then labelled.
            dataSet.SetLabels();
            DA.SetData(0, dataSet);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plot_Plot_Data_Set;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("e09ea05b-3b0b-4d1f-b831-ee300b914ab5"); }
        }
    }
}
