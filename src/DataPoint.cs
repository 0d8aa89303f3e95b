using PlotPlus.Enums;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Drawing;

namespace PlotPlus
{
    /// <summary>
    /// One value of a data set: a number, a text or a range, with the shape and label a chart
    /// gives it.
    /// </summary>
    public class DataPoint : Shape
    {
        protected double value = 0.0;

        protected Interval domain = new Interval(0, 0);

        protected DataTypes dataType = DataTypes.Numerical;

        //defaults

        public DataPoint() : base() { }

        //copy constructor

        public DataPoint(DataPoint point) : base(point)
        {
            this.value = point.value;
            this.domain = point.domain;
            this.dataType = point.dataType;
        }

        //overloads

        public DataPoint(double value) : base()
        {
            this.value = value;
        }

        /// <summary>
        /// Text is categorical: it names the point and has no value.
        /// </summary>
        public DataPoint(string text) : base()
        {
            this.name = text;
            this.dataType = DataTypes.Categorical;
        }

        /// <summary>
        /// A range spans its interval; its value is the upper end.
        /// </summary>
        public DataPoint(Interval domain) : base()
        {
            this.domain = domain;
            this.value = domain.T1;
            this.dataType = DataTypes.Ranged;
        }

        //properties

        public virtual double Value { get { return this.value; } set { this.value = value; } }

        public virtual Interval Domain { get { return this.domain; } }

        public virtual DataTypes DataType { get { return this.dataType; } }

        /// <summary>
        /// A plain Shape copy of this point's geometry, graphic and label.
        /// </summary>
        public virtual Shape Shape { get { return new Shape(this); } }

        /// <summary>
        /// The text of the value: the name of a categorical point, the interval of a range.
        /// </summary>
        public virtual string Text
        {
            get
            {
                if (this.dataType == DataTypes.Categorical) return this.name;
                if (this.dataType == DataTypes.Ranged) return this.domain.T0.ToString("0.##") + " To " + this.domain.T1.ToString("0.##");
                return this.value.ToString("0.##");
            }
        }

        public void SetShape(NurbsCurve curve, Mesh mesh, Color color, Plane labelFrame)
        {
            this.curve = curve;
            this.mesh = mesh;
            if (mesh != null) this.mesh.VertexColors.CreateMonotoneMesh(color);
            this.graphic = new Graphic(color, color);
            this.label.UpdateLabel(this.label.Content, labelFrame, color);
        }

        public void ClearShape()
        {
            this.curve = null;
            this.mesh = null;
        }
    }
}
