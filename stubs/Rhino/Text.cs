// Stand-in for the host SDK (Rhino text geometry and text styles), written for this project from
// its callers. Text is measured with System.Drawing. It is not the host's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.DocObjects;

namespace Rhino.DocObjects
{
    public enum TextHorizontalAlignment
    {
        Left,
        Center,
        Right,
        Auto
    }

    public enum TextVerticalAlignment
    {
        Top,
        MiddleOfTop,
        BottomOfTop,
        Middle,
        MiddleOfBottom,
        Bottom,
        BottomOfBoundary
    }

    public enum TextOrientation
    {
        InPlane,
        InView
    }

    public class Font
    {
        public Font(string familyName)
        {
            FamilyName = familyName;
        }

        public string FamilyName { get; }

        public override string ToString() => FamilyName;
    }

    public class DimensionStyle
    {
        public Font Font { get; set; } = new Font("Arial");
        public TextOrientation TextOrientation { get; set; } = TextOrientation.InPlane;
        public TextHorizontalAlignment TextHorizontalAlignment { get; set; } = TextHorizontalAlignment.Left;
        public TextVerticalAlignment TextVerticalAlignment { get; set; } = TextVerticalAlignment.Top;
        public double TextHeight { get; set; } = 1.0;
        public double DimensionScale { get; set; } = 1.0;

        public DimensionStyle Duplicate() => (DimensionStyle)MemberwiseClone();
    }
}

namespace Rhino.Geometry
{
    /// <summary>Measures text with System.Drawing at a fixed size and scales to the wanted height.</summary>
    internal static class TextMeasure
    {
        private const float ReferenceEm = 100f;
        private static readonly object Gate = new object();

        /// <summary>Width and height of the text when its em height is `height`.</summary>
        internal static SizeF Measure(string text, double height)
        {
            if (string.IsNullOrEmpty(text) || height <= 0) return SizeF.Empty;
            SizeF size = SizeF.Empty;
            try
            {
                lock (Gate)
                {
                    using (var bitmap = new Bitmap(1, 1))
                    using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    using (var font = new System.Drawing.Font(FontFamily.GenericSansSerif, ReferenceEm, GraphicsUnit.Pixel))
                    {
                        size = graphics.MeasureString(text, font, int.MaxValue, StringFormat.GenericTypographic);
                    }
                }
            }
            catch (Exception)
            {
                size = SizeF.Empty;
            }
            if (size.Width <= 0 || size.Height <= 0)
            {
                // No usable font: a plain estimate of 0.6 em per character, one em per line.
                string[] lines = text.Split('\n');
                int longest = 0;
                foreach (string line in lines) longest = Math.Max(longest, line.Length);
                size = new SizeF(0.6f * ReferenceEm * longest, ReferenceEm * lines.Length);
            }
            double scale = height / ReferenceEm;
            return new SizeF((float)(size.Width * scale), (float)(size.Height * scale));
        }

        /// <summary>
        /// World box of the text rectangle laid on the plane: width along X, height along Y, shifted
        /// by the alignments (Left/Bottom put the plane origin at the lower left corner).
        /// </summary>
        internal static BoundingBox Box(string text, Plane plane, double height,
            TextHorizontalAlignment horizontal, TextVerticalAlignment vertical)
        {
            if (string.IsNullOrEmpty(text)) return BoundingBox.Empty;
            SizeF size = Measure(text, height);
            double w = size.Width, h = size.Height;
            double x0 = horizontal == TextHorizontalAlignment.Center ? -w / 2 : horizontal == TextHorizontalAlignment.Right ? -w : 0;
            double y0;
            switch (vertical)
            {
                case TextVerticalAlignment.Top:
                case TextVerticalAlignment.MiddleOfTop:
                case TextVerticalAlignment.BottomOfTop:
                    y0 = -h;
                    break;
                case TextVerticalAlignment.Middle:
                    y0 = -h / 2;
                    break;
                default:
                    y0 = 0;
                    break;
            }
            return new BoundingBox(new[]
            {
                plane.PointAt(x0, y0), plane.PointAt(x0 + w, y0),
                plane.PointAt(x0 + w, y0 + h), plane.PointAt(x0, y0 + h)
            });
        }
    }

    public class Text3d : IDisposable
    {
        public Text3d(string text, Plane plane, double height)
        {
            Text = text;
            TextPlane = plane;
            Height = height;
        }

        public string Text { get; set; }
        public Plane TextPlane { get; set; }
        public double Height { get; set; }
        public TextHorizontalAlignment HorizontalAlignment { get; set; } = TextHorizontalAlignment.Left;
        public TextVerticalAlignment VerticalAlignment { get; set; } = TextVerticalAlignment.Bottom;

        /// <summary>
        /// Measured with a sans-serif font whose em height is Height; width along the plane's X,
        /// height along its Y, placed by the alignments; invalid for empty text.
        /// </summary>
        public BoundingBox BoundingBox => TextMeasure.Box(Text, TextPlane, Height, HorizontalAlignment, VerticalAlignment);

        /// <summary>
        /// Empty here, while RhinoCommon's Text3d.Dispose releases the native object it wraps.
        /// </summary>
        public void Dispose() { }
    }

    public class TextEntity : GeometryBase
    {
        internal TextEntity() { }

        /// <summary>Text on a plane taking font, height, alignments, orientation and scale from the style.</summary>
        public static TextEntity Create(string text, Plane plane, DimensionStyle style, bool wrapped, double rectWidth, double rotationRadians)
        {
            style ??= new DimensionStyle();
            return new TextEntity
            {
                PlainText = text,
                Plane = plane,
                Font = style.Font,
                TextHeight = style.TextHeight,
                TextHorizontalAlignment = style.TextHorizontalAlignment,
                TextVerticalAlignment = style.TextVerticalAlignment,
                TextOrientation = style.TextOrientation,
                DimensionScale = style.DimensionScale,
                TextIsWrapped = wrapped,
                FormatWidth = rectWidth,
                TextRotationRadians = rotationRadians,
            };
        }

        public Plane Plane { get; set; } = Plane.WorldXY;
        public string PlainText { get; set; } = string.Empty;
        /// <summary>
        /// Text and PlainText are one string in this stub, while in RhinoCommon Text can carry
        /// rich-text formatting that PlainText leaves out.
        /// </summary>
        public string Text { get => PlainText; set => PlainText = value; }
        public Rhino.DocObjects.Font Font { get; set; } = new Rhino.DocObjects.Font("Arial");
        public double TextHeight { get; set; } = 1.0;
        public TextHorizontalAlignment TextHorizontalAlignment { get; set; }
        public TextVerticalAlignment TextVerticalAlignment { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public double DimensionScale { get; set; } = 1.0;
        public bool TextIsWrapped { get; set; }
        public double FormatWidth { get; set; }
        public double TextRotationRadians { get; set; }

        /// <summary>
        /// The box ignores Font, TextOrientation, TextRotationRadians, TextIsWrapped, FormatWidth
        /// and accurate, and measures a generic sans-serif face, whereas Rhino lays the text out
        /// with its own font, wrapping and rotation.
        /// </summary>
        public override BoundingBox GetBoundingBox(bool accurate) =>
            TextMeasure.Box(PlainText, Plane, TextHeight * DimensionScale, TextHorizontalAlignment, TextVerticalAlignment);

        internal override GeometryBase DuplicateShallow() => (TextEntity)MemberwiseClone();
    }

    public class TextDot : GeometryBase
    {
        public TextDot(string text, Point3d location)
        {
            Text = text;
            Point = location;
        }

        public string Text { get; set; }
        public Point3d Point { get; set; }
        public int FontHeight { get; set; } = 14;

        public override BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(Point, Point);

        internal override GeometryBase DuplicateShallow() => (TextDot)MemberwiseClone();
    }
}
