using PlotPlus.Enums;
using Rhino.DocObjects;
using System.Drawing;

namespace PlotPlus
{
    /// <summary>
    /// Text family, size, colour and position of the text around its anchor point.
    /// </summary>
    public class Font
    {
        protected string family = "Arial";

        protected double size = 1.0;

        protected Color color = Color.Black;

        protected Position position = Position.MiddleCenter;

        //defaults

        public Font() { }

        //copy constructor

        public Font(Font font)
        {
            this.family = font.family;
            this.size = font.size;
            this.color = font.color;
            this.position = font.position;
        }

        //overloads

        public Font(double size, Position position)
        {
            this.size = size;
            this.position = position;
        }

        //properties

        public virtual string Family { get { return this.family; } set { this.family = value; } }

        public virtual double Size { get { return this.size; } set { this.size = value; } }

        public virtual Color Color { get { return this.color; } set { this.color = value; } }

        public virtual Position Position { get { return this.position; } set { this.position = value; } }

        /// <summary>
        /// The row of the position: Top, Middle or Bottom.
        /// </summary>
        public virtual TextVerticalAlignment RhinoVerticalAlignment
        {
            get { return new[] { TextVerticalAlignment.Top, TextVerticalAlignment.Middle, TextVerticalAlignment.Bottom }[(int)this.position / 3]; }
            set
            {
                int row = value == TextVerticalAlignment.Top ? 0 : value == TextVerticalAlignment.Middle ? 1 : 2;
                this.position = (Position)(row * 3 + (int)this.position % 3);
            }
        }

        /// <summary>
        /// The column of the position: Left, Center or Right.
        /// </summary>
        public virtual TextHorizontalAlignment RhinoHorizontalAlignment
        {
            get { return new[] { TextHorizontalAlignment.Left, TextHorizontalAlignment.Center, TextHorizontalAlignment.Right }[(int)this.position % 3]; }
            set
            {
                int column = value == TextHorizontalAlignment.Left ? 0 : value == TextHorizontalAlignment.Center ? 1 : 2;
                this.position = (Position)((int)this.position / 3 * 3 + column);
            }
        }

        public Rhino.DocObjects.Font ToRhinoFont()
        {
            return new Rhino.DocObjects.Font(this.family);
        }
    }

    /// <summary>
    /// Each property builds a new Font, so callers may change the one they get.
    /// </summary>
    public static class Fonts
    {
        public static Font Normal { get { return new Font(1.0, Position.MiddleCenter); } }

        public static Font Label { get { return new Font(1.0, Position.BottomCenter); } }

        public static Font Legend { get { return new Font(1.0, Position.MiddleLeft); } }

        public static Font Title { get { return new Font(1.0, Position.TopCenter); } }
    }
}
