/*
 * Represents a colored geometric mark, held as a NURBS curve, a mesh or both, that carries an ID
 * and an attached label. It also provides factories for small marker shapes. The factories shift
 * the frame along its X axis, build a mesh there, take the mesh's outline as the curve, and place
 * a label further along the same axis. Copy constructors duplicate the geometry and the label. The
 * plain copy keeps the ID, while the graphic-replacing copy gets a new one.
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
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PlotPlus
{
    public class Shape : Element
    {
        protected NurbsCurve curve = null;

        protected Mesh mesh = null;

        private string id = Guid.NewGuid().ToString();

        protected Label label = new Label();

        protected bool hasLabel = false;

        //defaults

        protected Shape() { }

        //copy constructors

        public Shape(Shape shape) : base(shape) 
        {
            this.id = shape.id;
            this.label = new Label(shape.label);
            this.hasLabel = shape.hasLabel;
            if (shape.curve != null) this.curve = shape.curve.DuplicateCurve().ToNurbsCurve();
            if (shape.mesh != null) this.mesh = shape.mesh.DuplicateMesh();
        }

        /// <summary>
        /// The ID is not copied here, so this copy keeps the fresh GUID from the field initializer.
        /// The graphic taken from the base copy is then replaced by a copy of the one given.
        /// </summary>
        public Shape(Shape shape, Graphic graphic) : base(shape)
        {
            this.label = new Label(shape.label);
            this.hasLabel = shape.hasLabel;
            if (shape.curve != null) this.curve = shape.curve.DuplicateCurve().ToNurbsCurve();
            if (shape.mesh != null) this.mesh = shape.mesh.DuplicateMesh();
            this.graphic = new Graphic(graphic);
        }

        //overloads

        public Shape(NurbsCurve curve, Graphic graphic) 
        {
            if (curve != null) this.curve = curve.DuplicateCurve().ToNurbsCurve();
            this.graphic = new Graphic(graphic);
        }

        public Shape(Mesh mesh, Graphic graphic)
        {
            if (mesh != null) this.mesh = mesh.DuplicateMesh();
            // Paints every vertex with the fill color. The mesh argument must be non-null, because
            // the null check above guards only the duplication.
            this.mesh.VertexColors.CreateMonotoneMesh(graphic.Fill);
            this.graphic = new Graphic(graphic);
        }

        //properties

        public virtual string ID { get { return this.id; } }

        /// <summary>
        /// The getter returns the stored curve itself, so edits through it change the shape. The
        /// setter stores a NURBS copy and ignores null.
        /// </summary>
        public virtual NurbsCurve Curve { get { if (this.curve != null) return this.curve; else return null; } set { if (value != null) this.curve = value.DuplicateCurve().ToNurbsCurve(); } }


        public virtual Mesh Mesh { get { if (this.mesh != null) return this.mesh; else return null; } set { if (value != null) this.mesh = value.DuplicateMesh(); } }

        /// <summary>
        /// The setter stores the given label by reference, not as a copy.
        /// </summary>
        public virtual Label Label { get { return this.label; } set { this.label = value; } }

        public static Shape CreateDotShape(string content, Plane frame, Color color, double radius)
        {
            //Frame
            Plane f = new Plane(frame);
            // The axis is unitized, so every offset below equals the stated multiple of the radius
            // in model units.
            Vector3d xAxis = frame.XAxis;
            xAxis.Unitize();

            //Move original frame
            f.Origin += radius * xAxis;

            //Create Mesh
            Shape s = new Shape(f.CreateCircularMesh(radius * 0.75, color, 24), new Graphic(color, 1.00));
            // The outline comes from the new mesh's first naked edge, so the mesh must have at
            // least one naked edge.
            s.Curve = s.mesh.GetNakedEdges()[0].ToNurbsCurve();
            s.Label.Font = Fonts.Legend;
            // Content is set through the property, so the label is marked overwritten.
            s.Label.Content = content;

            //Set the size of the label
            s.label.Font.Size = radius;

            //Move the label
            Plane xFrame = new Plane(f);
            xAxis.Unitize();
            // The label origin ends 2.25 radii from the input origin along X. With radius 2, the
            // marker centre sits at 2 and the label at 4.5. Setting Frame also updates the label's
            // angle.
            xFrame.Origin += xAxis * (radius * 1.25);
            s.Label.Frame = xFrame;

            return s;
        }

        /// <summary>
        /// Follows the same placement steps as CreateDotShape and differs only in the mesh builder
        /// it calls.
        /// </summary>
        public static Shape CreateSquareShape(string content, Plane frame, Color color, double radius)
        {
            //Frame
            Plane f = new Plane(frame);
            Vector3d xAxis = frame.XAxis;
            xAxis.Unitize();

            //Move original frame
            f.Origin += radius * xAxis;

            //Create Mesh
            Shape s = new Shape(f.CreateSquareMesh(radius * 0.75, color, 24), new Graphic(color, 1.00));
            s.Curve = s.mesh.GetNakedEdges()[0].ToNurbsCurve();
            s.Label.Font = Fonts.Legend;
            s.Label.Content = content;

            //Set the size of the label
            s.label.Font.Size = radius;

            //Move the label
            Plane xFrame = new Plane(f);
            xAxis.Unitize();
            xFrame.Origin += xAxis * (radius * 1.25);
            s.Label.Frame = xFrame;

            return s;
        }
    }
}
