/*
 * Wraps a label into a Rhino text entity plus fill, stroke and text colors. It holds its own copy
 * of the label, so later edits to the source do not alter the preview. The entity comes from
 * ToTextEntity with styling on, which reads the active document's current dimension style.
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
    public class PreviewText
    {
        protected TextEntity textEntity = null;

        protected Color fillColor = Color.White;

        protected Color strokeColor = Color.Black;

        protected Color textColor = Color.Black;

        protected Label label = null;

        //defaults

        public PreviewText() { }

        //copy constructor

        public PreviewText(PreviewText previewObject)
        {
            // Requires a source built from a Label. A default-constructed preview holds a null
            // entity and label, and copying it throws.
            this.textEntity = previewObject.textEntity.Duplicate() as TextEntity;
            this.fillColor = previewObject.fillColor;
            this.strokeColor = previewObject.strokeColor;
            this.textColor = previewObject.textColor;
            this.label = new Label(previewObject.label);
        }

        //Overloads
        public PreviewText(Label label)
        {
            this.textEntity = label.ToTextEntity();
            this.fillColor = label.Graphic.Fill;
            this.strokeColor = label.Graphic.Stroke;
            // The text color is the font color only when UseTextColor is set; otherwise it matches
            // the fill, so a red fill without the flag gives red text. IsDot is not considered
            // here, unlike in ToTextEntity.
            if (label.UseTextColor)
                this.textColor = label.Font.Color;
            else
                this.textColor = label.Graphic.Fill;
            this.label = new Label(label);
        }

        //properties

        public virtual TextEntity Value { get { return this.textEntity; } }

        public virtual Label Label { get { return this.label; } }

        public virtual Color FillColor { get { return this.fillColor; } }

        public virtual Color StrokeColor { get { return this.strokeColor; } }

        public virtual Color TextColor { get { return this.textColor; } }
    }
}
