// Stand-in for the host SDK (Rhino geometry base, curves, user dictionary), written for this
// project from its callers and plain NURBS maths. It is not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.Collections
{
    /// <summary>Key/value store kept on geometry; keys are case-sensitive.</summary>
    public class ArchivableDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public ArchivableDictionary() { }

        internal ArchivableDictionary(ArchivableDictionary other)
        {
            foreach (var pair in other.items) items[pair.Key] = pair.Value;
        }

        public int Count => items.Count;

        public object this[string key] => items[key];

        public bool ContainsKey(string key) => items.ContainsKey(key);

        public bool TryGetValue(string key, out object value) => items.TryGetValue(key, out value);

        /// <summary>
        /// Only bool, int, double and string values can be stored in this stub. RhinoCommon's
        /// ArchivableDictionary has Set overloads for many more types, such as Guid and Point3d.
        /// </summary>
        public bool Set(string key, bool value) { items[key] = value; return true; }
        public bool Set(string key, int value) { items[key] = value; return true; }
        public bool Set(string key, double value) { items[key] = value; return true; }
        public bool Set(string key, string value) { items[key] = value; return true; }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Rhino.Geometry
{
    public abstract class GeometryBase
    {
        private Rhino.Collections.ArchivableDictionary userDictionary;

        public Rhino.Collections.ArchivableDictionary UserDictionary =>
            userDictionary ??= new Rhino.Collections.ArchivableDictionary();

        /// <summary>A deep copy, user dictionary included.</summary>
        public GeometryBase Duplicate()
        {
            GeometryBase copy = DuplicateShallow();
            if (userDictionary != null) copy.userDictionary = new Rhino.Collections.ArchivableDictionary(userDictionary);
            return copy;
        }

        public abstract BoundingBox GetBoundingBox(bool accurate);

        /// <summary>Copies the geometry; Duplicate adds the user dictionary.</summary>
        internal abstract GeometryBase DuplicateShallow();
    }

    public abstract class Curve : GeometryBase
    {
        public abstract Interval Domain { get; }

        public abstract Point3d PointAt(double t);

        public Point3d PointAtStart => PointAt(Domain.T0);

        public Point3d PointAtEnd => PointAt(Domain.T1);

        public bool IsClosed => PointAtStart.DistanceTo(PointAtEnd) <= 1e-12;

        public Curve DuplicateCurve() => (Curve)Duplicate();

        public abstract NurbsCurve ToNurbsCurve();

        /// <summary>
        /// With accurate set to true, RhinoCommon returns a tight box. This stub's NURBS box comes
        /// only from the 256 samples, so it can fall slightly inside the curve's true extent.
        /// </summary>
        public override BoundingBox GetBoundingBox(bool accurate)
        {
            // Sampling: exact for polylines (every knot is a sample point) and close for NURBS.
            var points = new List<Point3d>();
            const int samples = 256;
            for (int i = 0; i <= samples; i++) points.Add(PointAt(Domain.ParameterAt(i / (double)samples)));
            if (this is NurbsCurve nurbs && !accurate)
                points.AddRange(Enumerable.Range(0, nurbs.Points.Count).Select(i => nurbs.Points[i].Location));
            return new BoundingBox(points);
        }
    }

    /// <summary>Degree 1 curve through its points; parameter i is at point i.</summary>
    public class PolylineCurve : Curve
    {
        private readonly List<Point3d> points;

        public PolylineCurve(IEnumerable<Point3d> points)
        {
            this.points = new List<Point3d>(points);
        }

        public override Interval Domain => new Interval(0, Math.Max(0, points.Count - 1));

        public override Point3d PointAt(double t)
        {
            if (points.Count == 0) return Point3d.Origin;
            if (points.Count == 1) return points[0];
            t = Math.Max(0, Math.Min(points.Count - 1, t));
            int i = Math.Min((int)Math.Floor(t), points.Count - 2);
            double s = t - i;
            return points[i] + s * (points[i + 1] - points[i]);
        }

        public override NurbsCurve ToNurbsCurve() => NurbsCurve.CreatePolyline(points);

        internal override GeometryBase DuplicateShallow() => new PolylineCurve(points);
    }

    public struct ControlPoint
    {
        public ControlPoint(Point3d location, double weight)
        {
            Location = location;
            Weight = weight;
        }

        public Point3d Location { get; set; }
        public double Weight { get; set; }
    }

    public class NurbsCurvePointList
    {
        private readonly List<ControlPoint> points;

        internal NurbsCurvePointList(List<ControlPoint> points)
        {
            this.points = points;
        }

        public int Count => points.Count;

        /// <summary>
        /// This indexer is read-only and the list has no other members. RhinoCommon's
        /// NurbsCurvePointList also lets control points and weights be changed.
        /// </summary>
        public ControlPoint this[int index] => points[index];
    }

    /// <summary>Rational B-spline curve evaluated with de Boor's algorithm.</summary>
    public class NurbsCurve : Curve
    {
        private readonly int degree;
        private readonly List<ControlPoint> controlPoints;
        private readonly List<double> knots;

        private NurbsCurve(int degree, List<ControlPoint> controlPoints, List<double> knots)
        {
            this.degree = degree;
            this.controlPoints = controlPoints;
            this.knots = knots;
        }

        /// <summary>
        /// A clamped curve with uniform knots (spacing 1) through the given control points; the
        /// degree is lowered to count - 1 when there are too few points. Periodic curves are not
        /// made by this stand-in: the flag is ignored.
        /// </summary>
        public static NurbsCurve Create(bool periodic, int degree, IEnumerable<Point3d> points)
        {
            List<Point3d> list = points?.ToList() ?? new List<Point3d>();
            if (list.Count < 2 || degree < 1) return null;
            degree = Math.Min(degree, list.Count - 1);
            int spans = list.Count - degree;
            var knots = new List<double>();
            for (int i = 0; i < degree; i++) knots.Add(0);
            for (int i = 1; i < spans; i++) knots.Add(i);
            for (int i = 0; i < degree; i++) knots.Add(spans);
            return new NurbsCurve(degree, list.Select(p => new ControlPoint(p, 1)).ToList(), knots);
        }

        internal static NurbsCurve CreatePolyline(IEnumerable<Point3d> points)
        {
            List<Point3d> list = points.ToList();
            if (list.Count == 1) list.Add(list[0]);
            if (list.Count == 0) return null;
            var knots = Enumerable.Range(0, list.Count).Select(i => (double)i).ToList();
            return new NurbsCurve(1, list.Select(p => new ControlPoint(p, 1)).ToList(), knots);
        }

        public int Degree => degree;

        public NurbsCurvePointList Points => new NurbsCurvePointList(controlPoints);

        public override Interval Domain => new Interval(knots[degree - 1], knots[controlPoints.Count - 1]);

        public override Point3d PointAt(double t)
        {
            // Full (textbook) knot vector: repeat the end knots once more.
            var u = new List<double>(knots.Count + 2) { knots[0] };
            u.AddRange(knots);
            u.Add(knots[knots.Count - 1]);

            Interval domain = Domain;
            t = Math.Max(domain.T0, Math.Min(domain.T1, t));

            // Span k with u[k] <= t < u[k+1], degree <= k < n.
            int n = controlPoints.Count;
            int k = degree;
            while (k < n - 1 && t >= u[k + 1]) k++;

            // Homogeneous de Boor.
            var d = new double[degree + 1, 4];
            for (int j = 0; j <= degree; j++)
            {
                ControlPoint cp = controlPoints[j + k - degree];
                d[j, 0] = cp.Location.X * cp.Weight;
                d[j, 1] = cp.Location.Y * cp.Weight;
                d[j, 2] = cp.Location.Z * cp.Weight;
                d[j, 3] = cp.Weight;
            }
            for (int r = 1; r <= degree; r++)
            {
                for (int j = degree; j >= r; j--)
                {
                    int i = j + k - degree;
                    double denominator = u[i + degree - r + 1] - u[i];
                    double alpha = denominator == 0 ? 0 : (t - u[i]) / denominator;
                    for (int c = 0; c < 4; c++) d[j, c] = (1 - alpha) * d[j - 1, c] + alpha * d[j, c];
                }
            }
            double w = d[degree, 3] == 0 ? 1 : d[degree, 3];
            return new Point3d(d[degree, 0] / w, d[degree, 1] / w, d[degree, 2] / w);
        }

        public override NurbsCurve ToNurbsCurve() => (NurbsCurve)Duplicate();

        internal override GeometryBase DuplicateShallow() =>
            new NurbsCurve(degree, new List<ControlPoint>(controlPoints), new List<double>(knots));
    }
}
