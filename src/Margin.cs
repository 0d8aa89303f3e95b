/*
 * Holds four margin values (left, right, top and bottom) with constructors for uniform, paired or
 * individual values and plain read-write properties. No value is range-checked.
 */
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.Special;
using Rhino;
using Rhino.Collections;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace PlotPlus
{
    public class Margin
    {
        /// <summary>
        /// Defaults are unequal: left is twice right, while top and bottom match.
        /// </summary>
        protected double left = 0.0667;

        protected double right = 0.0333;

        protected double top = 0.05;

        protected double bottom = 0.05;

        //defaults

        public Margin() : base() { }

        //copy constructor

        public Margin(Margin margin)
        {
            // Copies all four values. The class holds only doubles, so the copy is independent of
            // its source.
            this.left = margin.left;
            this.right = margin.right;
            this.top = margin.top;
            this.bottom = margin.bottom;
        }

        //overloads

        public Margin(double all) : base()
        {
            this.left = all;
            this.right = all;
            this.top = all;
            this.bottom = all;
        }

        /// <summary>
        /// Horizontal applies to left and right, and vertical to top and bottom. So Margin(0.1,
        /// 0.05) gives left = right = 0.1 and top = bottom = 0.05.
        /// </summary>
        public Margin(double horizontal, double vertical) : base()
        {
            this.left = horizontal;
            this.right = horizontal;
            this.top = vertical;
            this.bottom = vertical;
        }

        public Margin(double left, double right, double top, double bottom) : base()
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        //properties

        public double Left { get { return this.left; } set { this.left = value; } }

        public double Right { get { return this.right; } set { this.right = value; } }

        public double Top { get { return this.top; } set { this.top = value; } }

        public double Bottom { get { return this.bottom; } set { this.bottom = value; } }
    }
}
