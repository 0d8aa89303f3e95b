using System.Collections.Generic;

namespace PlotPlus
{
    /// <summary>
    /// One axis of a plot: its step count and label scale, and the line, grid lines and step
    /// labels the last layout gave it.
    /// </summary>
    public class Axis
    {
        protected int stepCount = 5;

        protected double scale = 1.0;

        protected double size = 0.0;

        protected Shape line = null;

        protected List<Shape> grids = new List<Shape>();

        protected List<Label> labels = new List<Label>();

        //defaults

        public Axis() { }

        //copy constructor

        public Axis(Axis axis)
        {
            this.stepCount = axis.stepCount;
            this.scale = axis.scale;
            this.size = axis.size;
        }

        //properties

        public virtual int StepCount { get { return this.stepCount; } set { this.stepCount = value; } }

        public virtual double Scale { get { return this.scale; } set { this.scale = value; } }

        /// <summary>
        /// Label size; 0 leaves it to the plot.
        /// </summary>
        public virtual double Size { get { return this.size; } set { this.size = value; } }

        public virtual Shape Line { get { return this.line; } set { this.line = value; } }

        public virtual List<Shape> Grids { get { return this.grids; } }

        public virtual List<Label> Labels { get { return this.labels; } }

        public void Clear()
        {
            this.line = null;
            this.grids.Clear();
            this.labels.Clear();
        }
    }
}
