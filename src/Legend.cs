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
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// Lays coloured dot markers with names out in rows inside a rectangle.
    /// </summary>
    public class Legend : Element
    {
        /// <summary>
        /// Marker and text size as a fraction of the rectangle's longer side: a side of 200 gives a
        /// size of 1.5.
        /// </summary>
        protected double ratio = 0.0075;

        protected double gap = 1.0;

        private List<Shape> shapes = new List<Shape>();

        private Rectangle3d boundary = new Rectangle3d();

        //defaults

        public Legend() : base() { }

        //copy constructor

        public Legend(Legend legend) : base(legend) 
        {
            this.ratio = legend.ratio;
            this.gap = legend.gap;

            this.boundary = legend.boundary.Duplicate();
            foreach (Shape shape in legend.shapes) this.shapes.Add(new Shape(shape));
        }

        //overloads

        public Legend(Rectangle3d boundary) : base() { this.boundary = boundary.Duplicate(); }

        //properties

        public virtual double Gap { get { return this.gap; } set { this.gap = value; } }

        /// <summary>
        /// A legend is active once Update has produced at least one shape.
        /// </summary>
        public virtual bool Active { get { return this.shapes.Count > 0; } }

        public virtual List<Label> Labels { get { List<Label> result = new List<Label>(); foreach (Shape shape in this.shapes) result.Add(new Label(shape.Label)); return result; } }

        public virtual List<Shape> Shapes { get { List<Shape> result = new List<Shape>(); foreach (Shape shape in this.shapes) result.Add(new Shape(shape)); return result; } }

        public virtual Rectangle3d Boundary { get { return this.boundary.Duplicate(); } }

        /// <summary>
        /// Rebuilds the shapes from names and colours, which must be at least as long as names, and
        /// returns the legend height as a fraction of the rectangle's height.
        /// </summary>
        public double Update(Rectangle3d rectangle, List<string> names, List<Color> colors)
        {
            // Clear previous shapes
            this.shapes.Clear();

            int count = names.Count;

            // Compute size of the label and win in world units
            double size = Math.Max(rectangle.Width, rectangle.Height) * this.ratio;
            double width = rectangle.GetWidth();
            double height = rectangle.GetHeight();

            // Set initial gap and originX
            double wGap = size * 1.5 / width;
            // Layout values are normalised to the rectangle, so horizontal gaps are divided by the
            // width and vertical gaps by the height.
            double hGap = size * 3.0 / height;
            double originX = wGap / 2.0;
            // originY is advanced for each new row, but placement uses only the row number.
            double originY = size * 2.0 / height;

            // Prepare a list to record the grip points of the labels
            int row = 1;
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();

            // Compute point for each label
            for (int i = 0; i < count; i++)
            {
                // Compute the width of the label
                double wText = (names[i].ToRhinoText(size).BoundingBox.Diagonal.X + size * 4) / width;

                // If the text cannot fit into the current row
                if (i > 0 && originX + wText > 1.0)
                {
                    // Wrapping starts a new row; a single name wider than the whole row still
                    // occupies its own row.
                    originX = wGap / 2.0;
                    originY += hGap;
                    row++;
                }

                // Record the x- and y-axis values
                xValues.Add(originX);
                // The row number is stored, not a coordinate; it is turned into a position once
                // the total number of rows is known.
                yValues.Add(row);

                //Update originX for next
                originX += (names[i].ToRhinoText(size).BoundingBox.Diagonal.X + size * 3) / width;
            }

            // Update boundary
            this.boundary = new Rectangle3d(rectangle.Plane, rectangle.PointAt(0, 0), rectangle.PointAt(1, row * hGap * 0.5 + 0.05));

            // Create new legend lables and shapes
            for (int i = 0; i < count; i++)
            {
                // Compute the plane
                Plane frame = new Plane(this.boundary.PointAt(xValues[i], 1 - (yValues[i] - 0.5) / row), rectangle.Plane.XAxis, rectangle.Plane.YAxis);

                // Compute label and shape
                this.shapes.Add(Shape.CreateDotShape(names[i], frame, colors[i], size));
            }

            // Return height of the legend
            return row * hGap * 0.5 + 0.075;
        }
    }
}
