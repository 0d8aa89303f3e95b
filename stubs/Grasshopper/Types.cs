// Stand-in for the host SDK (Grasshopper goo types and their conversions), written for this project
// from its callers. It is not the host's code.
using System;
using System.Drawing;
using System.Globalization;
using Rhino.Display;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    /// <summary>
    /// The host's IGH_Goo also has members such as TypeDescription, Duplicate and ScriptVariable.
    /// This stub leaves them out, so it covers only the members listed here.
    /// </summary>
    public interface IGH_Goo
    {
        string TypeName { get; }
        bool IsValid { get; }
        bool CastFrom(object source);
        bool CastTo<Q>(out Q target);
        string ToString();
    }

    /// <summary>
    /// The host's IGH_GeometricGoo also has transform, morph and geometry-duplication members. This
    /// stub keeps only the bounding box.
    /// </summary>
    public interface IGH_GeometricGoo : IGH_Goo
    {
        BoundingBox Boundingbox { get; }
    }

    /// <summary>Lets the stand-in read the value inside any goo.</summary>
    internal interface IGH_GooValue
    {
        object RawValue { get; }
    }

    /// <summary>The value conversions the goo types share (number to integer, text, and so on).</summary>
    internal static class GooConvert
    {
        internal static object Unwrap(object value)
        {
            while (value is IGH_GooValue goo) value = goo.RawValue;
            return value;
        }

        internal static bool TryConvert(object value, Type target, out object result)
        {
            result = null;
            value = Unwrap(value);
            if (value == null) return false;
            if (target.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            try
            {
                if (target == typeof(double))
                {
                    if (value is int i) result = (double)i;
                    else if (value is float f) result = (double)f;
                    else if (value is bool b) result = b ? 1.0 : 0.0;
                    else if (value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) result = d;
                }
                else if (target == typeof(int))
                {
                    if (value is double d) result = (int)Math.Round(d, MidpointRounding.AwayFromZero);
                    else if (value is float f) result = (int)Math.Round(f, MidpointRounding.AwayFromZero);
                    else if (value is bool b) result = b ? 1 : 0;
                    else if (value is string s)
                    {
                        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) result = i;
                        else if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double e)) result = (int)Math.Round(e, MidpointRounding.AwayFromZero);
                    }
                }
                else if (target == typeof(bool))
                {
                    if (value is int i) result = i != 0;
                    else if (value is double d) result = d != 0;
                    else if (value is string s)
                    {
                        string t = s.Trim().ToLowerInvariant();
                        if (t == "true" || t == "1" || t == "yes") result = true;
                        else if (t == "false" || t == "0" || t == "no") result = false;
                    }
                }
                else if (target == typeof(string))
                {
                    result = value.ToString();
                }
                else if (target == typeof(Color))
                {
                    if (value is string s) result = ColorTranslator.FromHtml(s.Trim());
                }
                else if (target == typeof(Interval))
                {
                    if (value is double d) result = new Interval(0, d);
                    else if (value is int i) result = new Interval(0, i);
                }
                else if (target.IsAssignableFrom(typeof(NurbsCurve)))
                {
                    if (value is Curve c) result = c.ToNurbsCurve();
                    else if (value is Rectangle3d r) result = r.ToNurbsCurve();
                    else if (value is Polyline p) result = p.ToNurbsCurve();
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result != null;
        }
    }

    public abstract class GH_Goo<T> : IGH_Goo, IGH_GooValue
    {
        protected T m_value;

        protected GH_Goo() { }

        protected GH_Goo(T value)
        {
            m_value = value;
        }

        public virtual T Value
        {
            get => m_value;
            set => m_value = value;
        }

        object IGH_GooValue.RawValue => m_value;

        public abstract string TypeName { get; }

        public virtual bool IsValid => m_value != null;

        public virtual bool CastFrom(object source)
        {
            if (!GooConvert.TryConvert(source, typeof(T), out object result)) return false;
            m_value = (T)result;
            return true;
        }

        /// <summary>
        /// This goo when it is a Q; else its value converted to Q; else, for a goo type Q, a new Q
        /// cast from this.
        /// </summary>
        public virtual bool CastTo<Q>(out Q target)
        {
            if (this is Q self)
            {
                target = self;
                return true;
            }
            if (GooConvert.TryConvert(m_value, typeof(Q), out object result))
            {
                target = (Q)result;
                return true;
            }
            if (typeof(IGH_Goo).IsAssignableFrom(typeof(Q)) && !typeof(Q).IsAbstract && !typeof(Q).IsInterface
                && typeof(Q).GetConstructor(Type.EmptyTypes) != null)
            {
                var goo = (IGH_Goo)Activator.CreateInstance(typeof(Q));
                if (goo.CastFrom(this))
                {
                    target = (Q)goo;
                    return true;
                }
            }
            target = default;
            return false;
        }

        public override string ToString() => m_value == null ? "Null" : m_value.ToString();
    }

    /// <summary>Wraps any object; CastTo gives the wrapped value when it is of the asked type.</summary>
    public class GH_ObjectWrapper : GH_Goo<object>
    {
        public GH_ObjectWrapper() { }

        public GH_ObjectWrapper(object value) : base(value is GH_ObjectWrapper w ? w.Value : value) { }

        public override string TypeName => m_value == null ? "Generic Data" : m_value.GetType().Name;

        public override bool CastFrom(object source)
        {
            m_value = source is GH_ObjectWrapper w ? w.Value : source;
            return true;
        }
    }

    public class GH_Number : GH_Goo<double>
    {
        public GH_Number() { }
        public GH_Number(double value) : base(value) { }
        public override string TypeName => "Number";
        public override string ToString() => m_value.ToString(CultureInfo.InvariantCulture);
    }

    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer() { }
        public GH_Integer(int value) : base(value) { }
        public override string TypeName => "Integer";
    }

    public class GH_Boolean : GH_Goo<bool>
    {
        public GH_Boolean() { }
        public GH_Boolean(bool value) : base(value) { }
        public override string TypeName => "Boolean";
        public override string ToString() => m_value ? "True" : "False";
    }

    public class GH_String : GH_Goo<string>
    {
        public GH_String() { }
        public GH_String(string value) : base(value) { }
        public override string TypeName => "Text";
    }

    public class GH_Colour : GH_Goo<Color>
    {
        public GH_Colour() { }
        public GH_Colour(Color value) : base(value) { }
        public override string TypeName => "Colour";
    }

    public class GH_Interval : GH_Goo<Interval>
    {
        public GH_Interval() { }
        public GH_Interval(Interval value) : base(value) { }
        public override string TypeName => "Domain";
    }

    public class GH_Rectangle : GH_Goo<Rectangle3d>
    {
        public GH_Rectangle() { }
        public GH_Rectangle(Rectangle3d value) : base(value) { }
        public override string TypeName => "Rectangle";
        public override bool IsValid => m_value.IsValid;
    }

    public class GH_Plane : GH_Goo<Plane>
    {
        public GH_Plane() { }
        public GH_Plane(Plane value) : base(value) { }
        public override string TypeName => "Plane";
    }

    public abstract class GH_GeometricGoo<T> : GH_Goo<T>, IGH_GeometricGoo where T : GeometryBase
    {
        protected GH_GeometricGoo() { }
        protected GH_GeometricGoo(T value) : base(value) { }

        public BoundingBox Boundingbox => m_value == null ? BoundingBox.Empty : m_value.GetBoundingBox(true);
    }

    public class GH_Curve : GH_GeometricGoo<Curve>
    {
        public GH_Curve() { }
        public GH_Curve(Curve value) : base(value) { }
        public override string TypeName => "Curve";
    }

    public class GH_Mesh : GH_GeometricGoo<Mesh>
    {
        public GH_Mesh() { }
        public GH_Mesh(Mesh value) : base(value) { }
        public override string TypeName => "Mesh";
    }

    public class GH_Material : GH_Goo<DisplayMaterial>
    {
        public GH_Material() { }
        public GH_Material(Color colour) : base(new DisplayMaterial(colour)) { }
        public override string TypeName => "Material";
    }
}
