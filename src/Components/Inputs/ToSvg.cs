/*
 * Turns a plot into one SVG string. It writes a white background first, then each drawing shape as
 * filled polygons for its mesh faces and a stroked polyline for its curve, then each label as
 * text, with a circle under dots. Because later elements paint over earlier ones, labels always
 * sit on top of shapes. Every coordinate goes through plot.ImagePoint at scale 1. Colours are
 * written as hex RGB with the alpha in a separate opacity attribute.
 */
using Rhino.DocObjects;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;

namespace PlotPlus.Components.Inputs
{
    /// <summary>
    /// Writes a plot as SVG text: the same shapes and labels as its bitmap, at one unit a pixel.
    /// </summary>
    public static class ToSvg
    {
        public static string ToSVG(Plot plot)
        {
            Rectangle3d boundary = plot.Boundary;
            StringBuilder svg = new StringBuilder();
            // Width, height and viewBox all equal the boundary size, so one SVG unit is one image
            // pixel at scale 1.
            svg.AppendLine($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{Number(boundary.Width)}\" height=\"{Number(boundary.Height)}\" viewBox=\"0 0 {Number(boundary.Width)} {Number(boundary.Height)}\">");
            svg.AppendLine("<rect width=\"100%\" height=\"100%\" fill=\"white\"/>");
            foreach (Shape shape in plot.DrawingShapes())
            {
                if (shape.Mesh != null)
                {
                    Mesh mesh = shape.Mesh;
                    // Each face becomes its own polygon, with four corners for a quad and three
                    // for a triangle.
                    for (int f = 0; f < mesh.Faces.Count; f++)
                    {
                        var face = mesh.Faces[f];
                        int[] corners = face.IsQuad ? new[] { face.A, face.B, face.C, face.D } : new[] { face.A, face.B, face.C };
                        // A face takes only the colour of its corner A, and falls back to the
                        // graphic's fill when the mesh has no colour for that vertex.
                        Color color = mesh.VertexColors.Count > face.A ? mesh.VertexColors[face.A] : shape.Graphic.Fill;
                        // Alpha becomes an opacity between 0 and 1, so 128 gives 0.502.
                        svg.AppendLine($"<polygon points=\"{Points(plot, corners.Select(o => (Point3d)mesh.Vertices[o]))}\" fill=\"{Hex(color)}\" fill-opacity=\"{Number(color.A / 255.0)}\"/>");
                    }
                }
                // A shape can yield both polygons and a polyline. The curve is skipped when there
                // is no stroke or the weight is zero or less.
                if (shape.Curve != null && shape.Graphic.HasStroke && shape.Graphic.Weight > 0)
                {
                    Color stroke = shape.Graphic.Stroke;
                    svg.AppendLine($"<polyline points=\"{Points(plot, Plot.CurvePoints(shape.Curve))}\" fill=\"none\" stroke=\"{Hex(stroke)}\" stroke-opacity=\"{Number(stroke.A / 255.0)}\" stroke-width=\"{Number(shape.Graphic.Weight)}\"/>");
                }
            }
            foreach (Label label in plot.DrawingLabels())
            {
                PointF p = plot.ImagePoint(label.Frame.Origin, 1);
                double size = label.Font.Size * label.Scale;
                // Dots are always centred; otherwise right alignment maps to "end", centre to
                // "middle" and anything else to "start".
                string anchor = label.IsDot || label.Horizontal == TextHorizontalAlignment.Center ? "middle" : label.Horizontal == TextHorizontalAlignment.Right ? "end" : "start";
                string baseline = label.IsDot || label.Vertical == TextVerticalAlignment.Middle ? "central" : label.Vertical == TextVerticalAlignment.Top ? "hanging" : "text-after-edge";
                if (label.IsDot) svg.AppendLine($"<circle cx=\"{Number(p.X)}\" cy=\"{Number(p.Y)}\" r=\"{Number(size)}\" fill=\"{Hex(label.Graphic.Fill)}\"/>");
                // Escaping the content keeps characters such as < and & from breaking the XML.
                svg.AppendLine($"<text x=\"{Number(p.X)}\" y=\"{Number(p.Y)}\" font-family=\"{label.Font.Family}\" font-size=\"{Number(size)}\" text-anchor=\"{anchor}\" dominant-baseline=\"{baseline}\" fill=\"{Hex(Plot.TextColor(label))}\">{SecurityElement.Escape(label.Content)}</text>");
            }
            svg.AppendLine("</svg>");
            return svg.ToString();
        }

        private static string Points(Plot plot, IEnumerable<Point3d> points)
        {
            return string.Join(" ", points.Select(o => plot.ImagePoint(o, 1)).Select(o => Number(o.X) + "," + Number(o.Y)));
        }

        private static string Number(double value)
        {
            // At most three decimals and a '.' separator in every culture, so 12.3456 gives
            // "12.346" and 2.0 gives "2".
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string Hex(Color color)
        {
            // Alpha is dropped here because callers write it as an opacity, so Color(255, 128, 0)
            // gives "#ff8000".
            return $"#{color.R:x2}{color.G:x2}{color.B:x2}";
        }
    }
}
