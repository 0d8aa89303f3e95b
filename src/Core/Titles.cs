/*
 * Holds the text, boundary and size of a plot title and the label that shows it. The owner sets
 * Boundary and Size, then calls SetTitlePlane to place the label, then UpdateTitle to push the
 * text and size into it. The copy constructor gives the copy its own label.
 */
using Rhino.Geometry;

namespace PlotPlus.Core.Titles
{
    /// <summary>
    /// The plot title: a label centred at the top of the plot boundary.
    /// </summary>
    public class Title : ITitles
    {
        protected Label label = new Label();

        protected string content = string.Empty;

        /// <summary>
        /// Rectangle3d is a struct, so assigning it, as the copy constructor does, copies the
        /// value.
        /// </summary>
        protected Rectangle3d boundary = new Rectangle3d(Plane.WorldXY, 1, 1);

        protected double size = 1.0;

        //defaults

        public Title() { this.label.Font = Fonts.Title; }

        //copy constructor

        public Title(Title title)
        {
            // The label is copied so that changing one title's label leaves the other's alone.
            this.label = new Label(title.label);
            this.content = title.content;
            this.boundary = title.boundary;
            this.size = title.size;
        }

        //overloads

        public Title(string content) : this() { this.content = content; }

        //properties

        public virtual Label TitleObject { get { return this.label; } }

        public virtual string Content { get { return this.content; } set { this.content = value; } }

        public virtual Rectangle3d Boundary { get { return this.boundary; } set { this.boundary = value; } }

        public virtual double Size { get { return this.size; } set { this.size = value; } }

        public void SetTitlePlane()
        {
            Plane plane = this.boundary.Plane;
            // PointAt(0.5, 1.0) is the middle of the top edge, so a boundary spanning -100..100 by
            // -50..50 puts the frame at (0, 50), keeping the boundary's axes.
            this.label.Frame = new Plane(this.boundary.PointAt(0.5, 1.0), plane.XAxis, plane.YAxis);
        }

        public void UpdateTitle()
        {
            // Content goes in first, and then the size overrides the font size whatever the label
            // had before.
            this.label.UpdateLabel(this.content);
            this.label.Font.Size = this.size;
            this.label.UseTextColor = true;
        }
    }
}
