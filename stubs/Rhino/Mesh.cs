// Stand-in for the host SDK (Rhino.Geometry.Mesh), written for this project from its callers and
// plain mesh topology. It is not the host's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Rhino.Geometry
{
    /// <summary>A triangle repeats its third index: C == D.</summary>
    public struct MeshFace
    {
        public MeshFace(int a, int b, int c) : this(a, b, c, c) { }

        public MeshFace(int a, int b, int c, int d)
        {
            A = a;
            B = b;
            C = c;
            D = d;
        }

        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        public int D { get; set; }
        public bool IsQuad => C != D;
    }

    public class MeshVertexList
    {
        private readonly List<Point3f> vertices = new List<Point3f>();

        internal MeshVertexList() { }

        public int Count => vertices.Count;

        public Point3f this[int index]
        {
            get => vertices[index];
            set => vertices[index] = value;
        }

        public int Add(Point3d vertex) => Add(vertex.X, vertex.Y, vertex.Z);

        public int Add(double x, double y, double z)
        {
            vertices.Add(new Point3f((float)x, (float)y, (float)z));
            return vertices.Count - 1;
        }

        internal void CopyFrom(MeshVertexList other) => vertices.AddRange(other.vertices);
    }

    public class MeshFaceList
    {
        private readonly List<MeshFace> faces = new List<MeshFace>();

        internal MeshFaceList() { }

        public int Count => faces.Count;

        public MeshFace this[int index]
        {
            get => faces[index];
            set => faces[index] = value;
        }

        public int AddFace(int vertex1, int vertex2, int vertex3)
        {
            faces.Add(new MeshFace(vertex1, vertex2, vertex3));
            return faces.Count - 1;
        }

        public int AddFace(int vertex1, int vertex2, int vertex3, int vertex4)
        {
            faces.Add(new MeshFace(vertex1, vertex2, vertex3, vertex4));
            return faces.Count - 1;
        }

        internal void CopyFrom(MeshFaceList other) => faces.AddRange(other.faces);
    }

    public class MeshVertexColorList
    {
        private readonly Mesh mesh;
        private readonly List<Color> colors = new List<Color>();

        internal MeshVertexColorList(Mesh mesh)
        {
            this.mesh = mesh;
        }

        public int Count => colors.Count;

        public Color this[int index]
        {
            get => colors[index];
            set => colors[index] = value;
        }

        public int Add(Color color)
        {
            colors.Add(color);
            return colors.Count - 1;
        }

        /// <summary>Gives every vertex the same colour (replacing any colours there were).</summary>
        public bool CreateMonotoneMesh(Color baseColor)
        {
            colors.Clear();
            for (int i = 0; i < mesh.Vertices.Count; i++) colors.Add(baseColor);
            return true;
        }

        internal void CopyFrom(MeshVertexColorList other) => colors.AddRange(other.colors);
    }

    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList();
            VertexColors = new MeshVertexColorList(this);
        }

        public MeshVertexList Vertices { get; }
        public MeshFaceList Faces { get; }
        public MeshVertexColorList VertexColors { get; }

        public Mesh DuplicateMesh() => (Mesh)Duplicate();

        internal override GeometryBase DuplicateShallow()
        {
            var copy = new Mesh();
            copy.Vertices.CopyFrom(Vertices);
            copy.Faces.CopyFrom(Faces);
            copy.VertexColors.CopyFrom(VertexColors);
            return copy;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            var points = new List<Point3d>();
            for (int i = 0; i < Vertices.Count; i++) points.Add(Vertices[i]);
            return new BoundingBox(points);
        }

        /// <summary>
        /// Edges used by exactly one face, chained into loops. Vertices at the same position count
        /// as one (topology vertices). Each loop is a closed polyline whose first point repeats at
        /// its end, running the way the faces run. An edge chain that does not close is returned
        /// open. No naked edges give an empty array.
        /// </summary>
        public Polyline[] GetNakedEdges()
        {
            // Topology vertex per vertex: the first vertex at the same position.
            var topo = new int[Vertices.Count];
            var byPosition = new Dictionary<(float, float, float), int>();
            for (int i = 0; i < Vertices.Count; i++)
            {
                Point3f p = Vertices[i];
                var key = (p.X, p.Y, p.Z);
                if (!byPosition.TryGetValue(key, out int first)) byPosition[key] = first = i;
                topo[i] = first;
            }

            // Directed face edges, counted by their undirected form.
            var directed = new List<(int, int)>();
            var useCount = new Dictionary<(int, int), int>();
            for (int f = 0; f < Faces.Count; f++)
            {
                MeshFace face = Faces[f];
                int[] corners = face.IsQuad ? new[] { face.A, face.B, face.C, face.D } : new[] { face.A, face.B, face.C };
                for (int i = 0; i < corners.Length; i++)
                {
                    int a = topo[corners[i]], b = topo[corners[(i + 1) % corners.Length]];
                    if (a == b) continue;
                    directed.Add((a, b));
                    var key = (Math.Min(a, b), Math.Max(a, b));
                    useCount[key] = useCount.TryGetValue(key, out int n) ? n + 1 : 1;
                }
            }
            List<(int, int)> naked = directed.Where(e => useCount[(Math.Min(e.Item1, e.Item2), Math.Max(e.Item1, e.Item2))] == 1).ToList();

            // Chain: from each unused edge, follow the edge that starts where the last one ended.
            var used = new bool[naked.Count];
            var loops = new List<Polyline>();
            for (int s = 0; s < naked.Count; s++)
            {
                if (used[s]) continue;
                used[s] = true;
                var chain = new List<int> { naked[s].Item1, naked[s].Item2 };
                while (chain[chain.Count - 1] != chain[0])
                {
                    int end = chain[chain.Count - 1];
                    int next = -1;
                    for (int e = 0; e < naked.Count; e++)
                    {
                        if (!used[e] && naked[e].Item1 == end) { next = e; break; }
                    }
                    if (next < 0)
                    {
                        for (int e = 0; e < naked.Count; e++)
                        {
                            if (!used[e] && naked[e].Item2 == end) { next = e; break; }
                        }
                        if (next < 0) break;
                        used[next] = true;
                        chain.Add(naked[next].Item1);
                        continue;
                    }
                    used[next] = true;
                    chain.Add(naked[next].Item2);
                }
                loops.Add(new Polyline(chain.Select(i => (Point3d)Vertices[i])));
            }
            // An empty array comes back when no edge is naked, whereas RhinoCommon returns null in
            // that case.
            return loops.ToArray();
        }
    }
}
