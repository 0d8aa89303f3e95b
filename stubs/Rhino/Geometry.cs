// Stand-in for the host SDK (Rhino.Geometry value types), written for this project from its callers
// and plain geometry maths. It is not the host's code.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Point3f
    {
        public Point3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d(Point3d point) : this(point.X, point.Y, point.Z) { }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Point3d Origin => new Point3d(0, 0, 0);

        public double DistanceTo(Point3d other) => (this - other).Length;

        public static implicit operator Point3d(Point3f point) => new Point3d(point.X, point.Y, point.Z);

        public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator +(Vector3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator -(Point3d a, Vector3d b) => new Point3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator -(Point3d a) => new Point3d(-a.X, -a.Y, -a.Z);
        public static Point3d operator *(Point3d a, double t) => new Point3d(a.X * t, a.Y * t, a.Z * t);
        public static Point3d operator *(double t, Point3d a) => new Point3d(a.X * t, a.Y * t, a.Z * t);
        public static Point3d operator /(Point3d a, double t) => new Point3d(a.X / t, a.Y / t, a.Z / t);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>Scales the vector to length 1; false (and unchanged) for a zero vector.</summary>
        public bool Unitize()
        {
            double length = Length;
            if (length <= 0 || double.IsNaN(length) || double.IsInfinity(length)) return false;
            X /= length;
            Y /= length;
            Z /= length;
            return true;
        }

        /// <summary>
        /// Signed angle from a to b measured counter-clockwise in the given plane (both vectors are
        /// projected into it), in 0 .. 2π.
        /// </summary>
        public static double VectorAngle(Vector3d a, Vector3d b, Plane plane)
        {
            double ax = Dot(a, plane.XAxis), ay = Dot(a, plane.YAxis);
            double bx = Dot(b, plane.XAxis), by = Dot(b, plane.YAxis);
            double angle = Math.Atan2(ax * by - ay * bx, ax * bx + ay * by);
            if (angle < 0) angle += 2 * Math.PI;
            if (angle >= 2 * Math.PI) angle -= 2 * Math.PI;
            return angle;
        }

        internal static double Dot(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        internal static Vector3d Cross(Vector3d a, Vector3d b) =>
            new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static Vector3d operator *(Vector3d a, double t) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static Vector3d operator *(double t, Vector3d a) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static Vector3d operator /(Vector3d a, double t) => new Vector3d(a.X / t, a.Y / t, a.Z / t);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Plane
    {
        /// <summary>
        /// Orthonormal frame: X is xDirection unitized, Z is X × yDirection unitized, Y is Z × X.
        /// </summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            Vector3d x = xDirection;
            x.Unitize();
            Vector3d z = Vector3d.Cross(x, yDirection);
            z.Unitize();
            Vector3d y = Vector3d.Cross(z, x);
            y.Unitize();
            Origin = origin;
            XAxis = x;
            YAxis = y;
            ZAxis = z;
        }

        public Plane(Plane other)
        {
            Origin = other.Origin;
            XAxis = other.XAxis;
            YAxis = other.YAxis;
            ZAxis = other.ZAxis;
        }

        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis { get; set; }

        public static Plane WorldXY => new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);

        public Point3d PointAt(double u, double v) => Origin + u * XAxis + v * YAxis;

        /// <summary>Coordinates of a world point in this plane's frame (x, y, z).</summary>
        internal Vector3d ToLocal(Point3d point)
        {
            Vector3d d = point - Origin;
            return new Vector3d(Vector3d.Dot(d, XAxis), Vector3d.Dot(d, YAxis), Vector3d.Dot(d, ZAxis));
        }

        internal bool IsValidFrame => XAxis.Length > 0.5 && YAxis.Length > 0.5;

        public override string ToString() => "O(" + Origin + ") X(" + XAxis + ") Y(" + YAxis + ")";
    }

    public struct Interval
    {
        public Interval(double t0, double t1)
        {
            T0 = t0;
            T1 = t1;
        }

        public double T0 { get; set; }
        public double T1 { get; set; }
        public double Min => Math.Min(T0, T1);
        public double Max => Math.Max(T0, T1);
        /// <summary>T1 - T0, so negative for a decreasing interval.</summary>
        public double Length => T1 - T0;
        public double Mid => (T0 + T1) / 2.0;

        public double ParameterAt(double normalizedParameter) => T0 + normalizedParameter * (T1 - T0);

        public double NormalizedParameterAt(double intervalParameter) =>
            T1 == T0 ? 0.0 : (intervalParameter - T0) / (T1 - T0);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0} To {1}", T0, T1);
    }

    public struct BoundingBox
    {
        private Point3d min;
        private Point3d max;
        /// <summary>
        /// Because of this flag, default(BoundingBox) is invalid here, unlike RhinoCommon, where a
        /// default box has min and max at the origin and counts as valid.
        /// </summary>
        private bool isSet;

        public BoundingBox(Point3d min, Point3d max)
        {
            this.min = min;
            this.max = max;
            isSet = true;
        }

        public BoundingBox(IEnumerable<Point3d> points)
        {
            min = Point3d.Origin;
            max = Point3d.Origin;
            isSet = false;
            if (points == null) return;
            foreach (Point3d p in points) Grow(p);
        }

        /// <summary>The invalid box; default(BoundingBox) is the same.</summary>
        public static BoundingBox Empty => new BoundingBox();

        public Point3d Min { get => min; set { min = value; isSet = true; } }
        public Point3d Max { get => max; set { max = value; isSet = true; } }

        public bool IsValid => isSet && min.X <= max.X && min.Y <= max.Y && min.Z <= max.Z;

        public Vector3d Diagonal => max - min;

        public Point3d Center => new Point3d((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);

        /// <summary>Grows this box to hold the other; an invalid side is ignored.</summary>
        public void Union(BoundingBox other)
        {
            if (!other.IsValid) return;
            if (!IsValid)
            {
                this = other;
                return;
            }
            Grow(other.min);
            Grow(other.max);
        }

        private void Grow(Point3d p)
        {
            if (!isSet)
            {
                min = p;
                max = p;
                isSet = true;
                return;
            }
            min = new Point3d(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
            max = new Point3d(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
        }

        public override string ToString() => IsValid ? min + " - " + max : "Invalid";
    }

    public struct Rectangle3d
    {
        public Rectangle3d(Plane plane, double width, double height)
            : this(plane, new Interval(0, width), new Interval(0, height)) { }

        public Rectangle3d(Plane plane, Interval x, Interval y)
        {
            Plane = plane;
            X = x;
            Y = y;
        }

        /// <summary>The two corners are projected into the plane; X runs from A to B, as does Y.</summary>
        public Rectangle3d(Plane plane, Point3d cornerA, Point3d cornerB)
        {
            Vector3d a = plane.ToLocal(cornerA);
            Vector3d b = plane.ToLocal(cornerB);
            Plane = plane;
            X = new Interval(a.X, b.X);
            Y = new Interval(a.Y, b.Y);
        }

        public Plane Plane { get; set; }
        public Interval X { get; set; }
        public Interval Y { get; set; }

        public double Width => Math.Abs(X.Length);
        public double Height => Math.Abs(Y.Length);

        public bool IsValid => Plane.IsValidFrame && !double.IsNaN(X.Length) && !double.IsNaN(Y.Length);

        /// <summary>0 = (x0, y0), 1 = (x1, y0), 2 = (x1, y1), 3 = (x0, y1) in plane coordinates.</summary>
        public Point3d Corner(int index)
        {
            switch (index)
            {
                case 0: return Plane.PointAt(X.T0, Y.T0);
                case 1: return Plane.PointAt(X.T1, Y.T0);
                case 2: return Plane.PointAt(X.T1, Y.T1);
                case 3: return Plane.PointAt(X.T0, Y.T1);
                default: throw new ArgumentOutOfRangeException(nameof(index));
            }
        }

        /// <summary>Point at normalized parameters (0..1 along the X and Y intervals).</summary>
        public Point3d PointAt(double x, double y) => Plane.PointAt(X.ParameterAt(x), Y.ParameterAt(y));

        public Point3d Center => PointAt(0.5, 0.5);

        public BoundingBox BoundingBox => new BoundingBox(new[] { Corner(0), Corner(1), Corner(2), Corner(3) });

        public Polyline ToPolyline() => new Polyline(new[] { Corner(0), Corner(1), Corner(2), Corner(3), Corner(0) });

        public NurbsCurve ToNurbsCurve() => ToPolyline().ToNurbsCurve();

        public override string ToString() => "R(" + Plane.Origin + ", " + Width.ToString(CultureInfo.InvariantCulture) + " x " + Height.ToString(CultureInfo.InvariantCulture) + ")";
    }

    public class Polyline : List<Point3d>
    {
        public Polyline() { }

        public Polyline(IEnumerable<Point3d> points) : base(points) { }

        public bool IsClosed => Count > 2 && this[0].DistanceTo(this[Count - 1]) <= 1e-12;

        public NurbsCurve ToNurbsCurve() => NurbsCurve.CreatePolyline(this);
    }
}
