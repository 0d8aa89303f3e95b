/*
 * Defines the styling pieces of plot elements: a base element holding a name, a Graphic and a
 * font; colour gradients built from ordered stops; and ready-made Graphic presets. Element copies
 * any Graphic or Font it receives, so later changes to the caller's object do not reach it.
 * Gradient keeps stops with parameters in 0..1. It can return a colour for any t by finding the
 * pair of stops around t and easing between them with a cosine curve, or it can hand its stops to
 * GDI+ as a ColorBlend. Graphic has HasFill and HasStroke flags, and its setters switch them on.
 * Graphics builds a new Graphic on every read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

namespace PlotPlus
{
    public class Element // the foundation for all plotting elements
    {
        protected string name = string.Empty;
        /// <summary>
        /// Graphics.Outline returns a new black stroke of weight 1 for each element, so elements
        /// never share a default Graphic.
        /// </summary>
        protected Graphic graphic = Graphics.Outline;
        protected Font font = Fonts.Normal;

        protected Element() { }

        /// <summary>
        /// Copies the name and builds new Graphic and Font objects from the source element's, so
        /// changing one element's style leaves the other unchanged.
        /// </summary>
        public Element(Element element)
        {
            name = element.name;
            graphic = new Graphic (element.graphic);
            font = new Font (element.font);
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual Graphic Graphic
        {
            get { return graphic; }
            // The setter stores a copy, so editing the passed Graphic afterwards has no effect
            // here. The getter returns the stored instance, so edits made through it do apply.
            set { graphic = new Graphic (value); }
        }

        public virtual Font Font
        {
            get { return font; }
            set { font = new Font(value); }
        }
    }
}

namespace PlotPlus
{

    // gradients
    public class Gradient
    {
        private string name = "Unnamed";
        /// <summary>
        /// Evaluate expects these stops in ascending parameter order. The constructors keep the
        /// order the caller gives and never sort.
        /// </summary>
        protected List<GradientStop> stops = new List<GradientStop>();

        #region constructors
        public Gradient() { }

        /// <summary>
        /// Copies each stop one by one, so the two gradients can be edited independently.
        /// </summary>
        public Gradient(Gradient gradient)
        {
            foreach (GradientStop stop in gradient.stops) this.stops.Add(new GradientStop(stop));
            this.name = gradient.name;
        }

        public Gradient(List<Color> colors, string name = "Unnamed")
        {
            this.name = name;
            // Spaces stops evenly from 0 to 1, so three colors get 0, 0.5 and 1, and one color gets 0.
            for (int i = colors.Count, k = 0; k < i; k++) this.stops.Add(new GradientStop(colors[k], (double)(k) / Math.Max(1, i - 1)));
        }

        /// <summary>
        /// Parameters are reused cyclically: four colours with parameters {0, 1} get 0, 1, 0, 1. An
        /// empty parameters list makes the modulo throw DivideByZeroException.
        /// </summary>
        public Gradient(List<Color> colors, List<double> parameters, string name = "Unnamed")
        {
            this.name = name;
            for (int i = colors.Count, k = 0; k < i; k++) this.stops.Add(new GradientStop(colors[k], parameters[k % parameters.Count]));
        }

        public Gradient(Color[] colors, string name = "Unnamed")
        {
            this.name = name;
            for (int i = colors.Count(), k = 0; k < i; k++) this.stops.Add(new GradientStop(colors[k], (double)(k) / Math.Max(1, i - 1)));
        }

        /// <summary>
        /// Each string goes through ColorTranslator.FromHtml, so "#RRGGBB" values and HTML colour
        /// names work. The stops are spaced evenly, as in the other constructors.
        /// </summary>
        public Gradient(string[] hex, string name = "Unnamed")
        {
            this.name = name;
            for (int i = hex.Count(), k = 0; k < i; k++) this.stops.Add(new GradientStop(ColorTranslator.FromHtml(hex[k]), (double)(k) / Math.Max(1, i - 1)));
        }
        #endregion

        #region properties
        public string Name { get { return this.name; } }

        /// <summary>
        /// Builds a new list on each read, so changing the returned list does not change the stops.
        /// </summary>
        public List<double> Parameters
        {
            get
            {
                List<double> parameters = new List<double>();
                foreach (var stop in this.stops) parameters.Add(stop.Parameter);
                return parameters;
            }
        }

        public List<float> ParametersF
        {
            get
            {
                List<float> parameters = new List<float>();
                foreach (var stop in this.stops) parameters.Add((float)stop.Parameter);
                return parameters;
            }
        }

        public List<Color> Colors
        {
            get
            {
                List<Color> colors = new List<Color>();
                foreach (var stop in this.stops) colors.Add(stop.Color);
                return colors;
            }
        }

        /// <summary>
        /// GDI+ accepts a ColorBlend as LinearGradientBrush.InterpolationColors only if the
        /// positions start at 0 and end at 1. Evenly spaced gradients meet this rule.
        /// </summary>
        public ColorBlend ColorBlend
        {
            get
            {
                ColorBlend blend = new ColorBlend();
                blend.Positions = this.ParametersF.ToArray();
                blend.Colors = this.Colors.ToArray();
                return blend;
            }
        }
        #endregion

        /// <summary>
        /// Walks the stops from last to first and mirrors each parameter as 1 - p, so the result
        /// stays ascending. For example, stops at 0, 0.25 and 1 become 0, 0.75 and 1.
        /// </summary>
        public void Reverse()
        {
            List<GradientStop> reversed = new List<GradientStop>();
            for (int i = this.stops.Count, k = 0; k < i; k++)
            {
                reversed.Add(new GradientStop(this.stops[i-1-k].Color, 1.0-this.stops[i-1-k].Parameter));
            }
            this.stops = reversed;
        }

        /// <summary>
        /// The index wraps around: with 3 stops, index 4 returns the colour of stop 1. A negative
        /// index leaves a negative remainder, which is out of range.
        /// </summary>
        public Color GetColor(int index)
        {
            return stops[index % stops.Count].Color;
        }

        /// <summary>
        /// Clamps t to 0..1. stop1 ends up as the last stop at or below t, and stop2 as the first
        /// stop above t. Example: with stops 0 black, 0.5 white and 1 red, t = 0.25 gives t2 = 0.5,
        /// which the cosine ease keeps at 0.5, so each channel is 127. An empty gradient throws at
        /// stops[0].
        /// </summary>
        public Color Evaluate(double t)
        {
            t = Math.Max(0, Math.Min(1, t));

            GradientStop stop1 = this.stops[0];
            GradientStop stop2 = this.stops[this.stops.Count - 1];

            foreach (var stop in this.stops)
            {
                if (stop.Parameter <= t) stop1 = stop;
                if (stop.Parameter > t)
                {
                    stop2 = stop;
                    break;
                }
            }
            // Both stops are the same stop when t lies at or past the last stop, or below the
            // first stop. In that case the colour is returned without blending, which also avoids
            // dividing by zero.
            if (stop1.Parameter == stop2.Parameter) return stop1.Color;
            double d = stop2.Parameter - stop1.Parameter;
            double t2 = (t - stop1.Parameter) / d;

            return InterpolateColorCosine(stop1.Color, stop2.Color, t2);
        }

        /// <summary>
        /// Takes the blended colour and replaces its alpha. Color.FromArgb throws if alpha is
        /// outside 0..255.
        /// </summary>
        public Color Evaluate(double t, int alpha)
        {
            Color color = this.Evaluate(t);
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }

        /// <summary>
        /// Smoothstep curve: t = 0.25 becomes 0.15625, and the end points 0 and 1 stay fixed.
        /// </summary>
        Color InterpolateColorScurve(Color color1, Color color2, double t)
        {
            t = t * t * (3 - 2 * t); // S-shaped step interpolation
            return InterpolateColor(color1, color2, t);
        }

        /// <summary>
        /// Maps 0..1 onto 0..1 with a flat slope at both ends. For example, t = 0.25 becomes about
        /// 0.146.
        /// </summary>
        Color InterpolateColorCosine(Color color1, Color color2, double t)
        {
            t = (1 - Math.Cos(t * Math.PI)) / 2;
            return InterpolateColor(color1, color2, t);
        }

        /// <summary>
        /// Blends each channel, alpha included, in a straight line and truncates toward zero. With
        /// t in 0..1 every channel stays within 0..255.
        /// </summary>
        Color InterpolateColor(Color color1, Color color2, double t)
        {
            int r = (int)(color1.R + (color2.R - color1.R) * t);
            int g = (int)(color1.G + (color2.G - color1.G) * t);
            int b = (int)(color1.B + (color2.B - color1.B) * t);
            int a = (int)(color1.A + (color2.A - color1.A) * t);

            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Draws a horizontal gradient. Column x uses t = x / width, so the last column gets (width
        /// - 1) / width and never reaches exactly 1. Each column's colour is computed once and then
        /// written down every row.
        /// </summary>
        public Bitmap RenderToBitmap(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            List<Color> colors = new List<Color>();
            for (int x = 0; x < width; x++)
            {
                colors.Add(Evaluate(x / (double)width));
            }
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    bitmap.SetPixel(x, y, colors[x]);
                }
            }
            return bitmap;
        }

        public override string ToString()
        {
            return this.name + " Gradient";
        }
    }

    public class GradientStop
    {
        protected Color color = Color.Black;
        protected double parameter = 0.5;

        public GradientStop() { }
        public GradientStop(GradientStop gradientStop) {
            this.color = gradientStop.color;
            this.parameter = gradientStop.parameter;
        }
        public GradientStop(Color color, double Parameter)
        {
            this.color = color;
            parameter = Parameter;
        }

        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public virtual double Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
    }

    // graphics
    public class Graphic
    {

        #region fields
        protected double parameter = 1;
        protected Color fill = Color.Transparent;
        /// <summary>
        /// The Fill setter turns hasFill on. The Stroke, Weight and Pattern setters turn hasStroke
        /// on.
        /// </summary>
        protected bool hasFill = false;

        protected Color stroke = Color.Black;
        protected double weight = 1.0;
        protected List<double> pattern = new List<double>();
        protected bool hasStroke = false;
        #endregion

        #region constructors
        public Graphic() { }
        public Graphic(Graphic graphic)
        {
            this.parameter = graphic.parameter;
            this.fill = graphic.fill;
            this.hasFill = graphic.hasFill;
            this.weight = graphic.weight;
            this.stroke = graphic.stroke;
            this.pattern = new List<double>(graphic.pattern);
            this.hasStroke = graphic.hasStroke;
        }
        /// <summary>
        /// Fill, Stroke and Weight are set through their properties, and those setters turn
        /// hasStroke on. The last line turns it off again, so it must stay after them.
        /// </summary>
        public Graphic(Color color, double parameter = 1)
        {
            this.parameter = parameter;
            this.Fill = color;
            this.Stroke = Color.Transparent;
            this.Weight = 0;
            this.hasStroke = false;
        }
        public Graphic(double weight, Color stroke, double parameter = 1)
        {
            this.parameter = parameter;
            this.Stroke = stroke;
            this.Weight = weight;
            this.hasFill = false;
        }
        /// <summary>
        /// Weight keeps its default of 1, so this constructor gives a stroke of weight 1 around a
        /// fill.
        /// </summary>
        public Graphic(Color stroke, Color fillColor, double parameter = 1)
        {
            this.parameter = parameter;
            this.Stroke = stroke;
            this.Fill = fillColor;
        }
        /// <summary>
        /// The Pattern setter stores the caller's list itself. Only the copy constructor makes a
        /// new list.
        /// </summary>
        public Graphic(double weight, Color stroke, List<double> pattern, double parameter = 1)
        {
            this.parameter = parameter;
            this.Stroke = stroke;
            this.Weight = weight;
            this.Pattern = pattern;
            this.hasFill = false;
        }
        public Graphic(double weight, Color stroke, List<double> pattern, Color fillColor, double parameter = 1)
        {
            this.parameter = parameter;
            this.Stroke = stroke;
            this.Weight = weight;
            this.Pattern = pattern;
            this.Fill = fillColor;
        }
        #endregion

        /// <summary>
        /// Splits on commas and parses each piece with the invariant culture, skipping pieces that
        /// do not parse: "5, x,2" gives {5, 2}. It writes the field directly, so unlike the Pattern
        /// setter it leaves hasStroke unchanged.
        /// </summary>
        public void SetPattern(string pattern)
        {
            List<double> d = new List<double>();
            string[] nums = pattern.Split(',');
            foreach (var num in nums)
            {
                double t;
                if (double.TryParse(num, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out t)) d.Add(t);
            }
            this.pattern = d;
        }

        public virtual double Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        public virtual bool HasPattern
        {
            get { return this.Pattern.Count > 0; }
        }

        // singular
        public virtual Color Fill {
            get { return fill; }
            set {
                fill = value;
                hasFill = true;
            }
        }

        public virtual bool HasFill
        {
            get { return hasFill; }
        }

        public virtual Color Stroke
        {
            get { return stroke; }
            set {
                stroke = value;
                hasStroke = true;
            }
        }

        public virtual double Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                hasStroke = true;
            }
        }

        // plural
        public virtual List<double> Pattern
        {
            get { return pattern; }
            set
            {
                pattern = value;
                hasStroke = true;
            }
        }

        public virtual bool HasStroke
        {
            get { return hasStroke; }
        }

        #region methods
        /// <summary>
        /// Writes the fields directly so the flags can be set explicitly. The stroke colour matches
        /// the fill, but hasStroke is false and the weight is 0.
        /// </summary>
        public void SetSolid(Color color)
        {
            this.fill = color;
            this.hasFill = true;

            this.stroke = color;
            this.weight = 0;
            this.hasStroke = false;
        }

        /// <summary>
        /// Clears the fill and its flag, then turns on a stroke of weight 1 in the given colour.
        /// </summary>
        public void SetOutline(Color color)
        {
            this.fill = Color.Transparent;
            this.hasFill = false;

            this.stroke = color;
            this.weight = 1;
            this.hasStroke = true;
        }
        #endregion
    }

    /// <summary>
    /// Each property builds a new Graphic, so changing a returned preset never affects later reads.
    /// </summary>
    public static class Graphics
    {
        public static Graphic Outline { get { return new Graphic(1, Color.Black); } }

        public static Graphic Dotted { get { return new Graphic (1, Color.Black, new List<double>(){1,1}); } }

        public static Graphic Dashed { get { return new Graphic(1, Color.Black, new List<double>() { 5, 5 }); } }

        public static Graphic Solid { get { return new Graphic(Color.Black); } }
    }
}
