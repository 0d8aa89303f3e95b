/*
 * Extends a component's standard layout with a 22-pixel strip along the bottom and paints a
 * horizontal colour gradient into it. Layout first grows the bounds from the base layout, then
 * stores the strip's inset rectangle. On the Objects channel, Render draws a black text capsule in
 * that rectangle and fills it with a linear brush whose stops come from the owner's gradient
 * ColorBlend, leaving a 2-pixel margin.
 */
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Rhino.Geometry;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PlotPlus.Components
{
    public class Attributes_Custom : GH_ComponentAttributes
    {
        public Attributes_Custom(GH_Component owner) : base(owner)
        {

        }

        protected override void Layout()
        {
            base.Layout();

            Rectangle componentRect = GH_Convert.ToRectangle(Bounds);
            // Example: a body 60 pixels tall becomes 82, and the strip takes the last 22.
            componentRect.Height += 22;

            Rectangle rectangle = componentRect;
            rectangle.Y = rectangle.Bottom - 22;
            rectangle.Height = 22;
            // Shrinking by 2 on every side leaves a button 4 pixels narrower than the component
            // and 18 pixels tall.
            rectangle.Inflate(-2, -2);

            Bounds = componentRect;
            ButtonBounds = rectangle;
        }

        private Rectangle ButtonBounds { get; set; }

        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
            base.Render(canvas, graphics, channel);
            

            var ui =  Owner as GH_Frmt_Gradient__Base;

            // Capsule and gradient are painted only on the Objects channel, after base.Render has
            // drawn the channel.
            if (channel != GH_CanvasChannel.Objects) return;

            var capsule = GH_Capsule.CreateTextCapsule
                (
                    ButtonBounds, 
                    ButtonBounds, 
                    GH_Palette.Black, 
                    "Gradient", 
                    2, 
                    0
                );
            
            capsule.Render(graphics, Selected, Owner.Locked, false);
            
            // Both endpoint colours are replaced once InterpolationColors is set. The gradient
            // runs left to right across the capsule's width.
            var brush = new LinearGradientBrush
                (
                    new PointF(capsule.Box.X, 0),
                    new PointF(capsule.Box.X + capsule.Box.Width, 0),
                    Color.Black,
                    Color.Black
                );

            brush.InterpolationColors = ui.gradient.ColorBlend;

            graphics.FillRectangle(brush, new Rectangle(capsule.Box.X + 2, capsule.Box.Y + 2, capsule.Box.Width - 4, capsule.Box.Height - 4));

            brush.Dispose();
            capsule.Dispose();
        }
    }
}
