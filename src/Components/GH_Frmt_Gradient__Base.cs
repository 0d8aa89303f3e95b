/*
 * Abstract base for Grasshopper components that format a plot with a colour gradient; it extends
 * GH_Prev__Base and draws with Attributes_Custom. It registers a required plot input and optional
 * gradient index, reverse flag and colour-by mode inputs, and outputs a plot and a gradient. A
 * derived class fills the palette list by calling SetGradients with a type, and UpdateMessage
 * shows the current gradient's name under the component. SolveInstance here does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace PlotPlus.Components
{
    public abstract class GH_Frmt_Gradient__Base : GH_Prev__Base
    {
        /// <summary>
        /// Candidate palettes; the list stays empty until SetGradients runs.
        /// </summary>
        protected List<Gradient> Grads = new List<Gradient>();

        public Gradient gradient = Gradients.Sequential.Default;
        public GH_Frmt_Gradient__Base()
          : base("GH_Deco_Gradient__Base", "Nickname", "Description", "Category", "Subcategory")
        {
        }

        public GH_Frmt_Gradient__Base(string Name, string NickName, string Description, string Category, string Subcategory)
          : base(Name, NickName, Description, Category, Subcategory)
        {

        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Resets before every solve, so a run that picks no gradient falls back to the
            // sequential default instead of keeping the previous run's choice.
            gradient = Gradients.Sequential.Default;

        }

        public override void CreateAttributes()
        {
            m_attributes = new Attributes_Custom(this);
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Input, GH_ParamAccess.item);
            pManager[0].Optional = true;

            pManager.AddIntegerParameter("Gradient", "G", "The gradient palette", GH_ParamAccess.item);
            pManager[1].Optional = true;

            pManager.AddBooleanParameter("Reverse", "R", "Reverse the gradient order", GH_ParamAccess.item);
            pManager[2].Optional = true;

            pManager.AddIntegerParameter("ColorBy", "C", "Color by Set or Value", GH_ParamAccess.item);
            pManager[3].Optional = true;
            // Cast to Param_Integer so the input can offer named values: 0 is by value, 1 is by
            // set, 2 is current.
            var colorBy = (Param_Integer)pManager[3];
            colorBy.AddNamedValue("By Value", 0);
            colorBy.AddNamedValue("By Set", 1);
            colorBy.AddNamedValue("Current", 2);


        }

        protected void SetGradients(Type type)
        {
            var list = new List<Gradient>();
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public;
            foreach (var member in type.GetProperties(flags))
            {
                // Each public static property of the given type is cast to Gradient, so the type
                // must expose only Gradient properties or the cast throws.
                var val = (Gradient)member.GetValue(this);
                list.Add(val);
            }
            // Sorting by Name fixes the list order, because reflection does not guarantee the
            // order in which it returns properties.
            Grads = list.OrderBy(o => o.Name).ToList();
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Plot.Name, Constants.Plot.NickName, Constants.Plot.Output, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Gradient.Name, Constants.Gradient.NickName, Constants.Gradient.Input, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        }
        protected void UpdateMessage()
        {
            Message = gradient.Name;
        }
        protected override System.Drawing.Bitmap Icon => default;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("36a78ce9-f86b-4492-b559-9db4e665f116"); }
        }
    }
}
