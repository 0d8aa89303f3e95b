/*
 * Wraps a label into a text dot plus fill, stroke and text colors read from it. It keeps its own
 * copy of the label, so the preview stays as built after the source label changes. The dot itself
 * comes from ToTextDot, with its font height taken from the scaled size.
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
using System.Drawing;

namespace PlotPlus
{
    public class PreviewDot
    {
        protected TextDot textDot = null;

        protected Color fillColor = Color.White;

        protected Color strokeColor = Color.Black;

        protected Color textColor = Color.Black;

        protected Label label = null;

        //defaults

        public PreviewDot() { }

        //copy constructor

        public PreviewDot(PreviewDot previewObject)
        {
            // Requires a source built from a Label. A default-constructed preview holds a null dot
            // and label, and copying it throws.
            this.textDot = previewObject.textDot.Duplicate() as TextDot;
            this.fillColor = previewObject.fillColor;
            this.strokeColor = previewObject.strokeColor;
            this.textColor = previewObject.textColor;
            this.label = new Label(previewObject.label);
        }

        //Overloads
        public PreviewDot(Label label)
        {
            this.textDot = label.ToTextDot();
            this.fillColor = label.Graphic.Fill;
            this.strokeColor = label.Graphic.Stroke;
            // Unlike the text preview, the dot always takes the font color, whatever UseTextColor
            // says.
            this.textColor = label.Font.Color;
            this.label = new Label(label);
        }

        //properties

        public virtual TextDot Value { get { return this.textDot; } }

        public virtual Label Label { get { return this.label; } }

        public virtual Color FillColor { get { return this.fillColor; } }

        public virtual Color StrokeColor { get { return this.strokeColor; } }

        public virtual Color TextColor { get { return this.textColor; } }
    }
}
