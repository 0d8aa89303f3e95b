using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PlotPlus
{
    /// <summary>
    /// Helpers the plot classes call as extensions on colours, text, planes and rectangles.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the text colour that stays readable on this colour: white on dark colours and
        /// black on light ones.
        /// </summary>
        public static Color IsDark(this Color color)
        {
            double luminance = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255.0;
            return luminance < 0.5 ? Color.White : Color.Black;
        }

        public static Text3d ToRhinoText(this string text, double size)
        {
            return new Text3d(text, Plane.WorldXY, size);
        }

        public static Plane Set(this Plane plane, double x, double y, double z)
        {
            Plane result = new Plane(plane);
            result.Origin = new Point3d(x, y, z);
            return result;
        }

        /// <summary>
        /// A disc of triangles around the plane's origin.
        /// </summary>
        public static Mesh CreateCircularMesh(this Plane plane, double radius, Color color, int segments)
        {
            List<Point3d> points = new List<Point3d>();
            for (int i = 0; i < segments; i++)
            {
                double angle = 2 * Math.PI * i / segments;
                points.Add(plane.PointAt(radius * Math.Cos(angle), radius * Math.Sin(angle)));
            }
            return CreateFanMesh(plane.Origin, points, color);
        }

        /// <summary>
        /// A square of half-width radius around the plane's origin, split into segments triangles
        /// around its centre.
        /// </summary>
        public static Mesh CreateSquareMesh(this Plane plane, double radius, Color color, int segments)
        {
            List<Point3d> points = new List<Point3d>();
            for (int i = 0; i < segments; i++)
            {
                double t = 4.0 * i / segments;
                int side = (int)t;
                double s = (t - side) * 2 - 1;
                double[] u = { s, 1, -s, -1 };
                double[] v = { -1, s, 1, -s };
                points.Add(plane.PointAt(radius * u[side], radius * v[side]));
            }
            return CreateFanMesh(plane.Origin, points, color);
        }

        private static Mesh CreateFanMesh(Point3d center, List<Point3d> points, Color color)
        {
            Mesh mesh = new Mesh();
            mesh.Vertices.Add(center);
            foreach (Point3d point in points) mesh.Vertices.Add(point);
            for (int i = 0; i < points.Count; i++) mesh.Faces.AddFace(0, i + 1, (i + 1) % points.Count + 1);
            mesh.VertexColors.CreateMonotoneMesh(color);
            return mesh;
        }

        public static Rectangle3d Duplicate(this Rectangle3d rectangle)
        {
            return new Rectangle3d(new Plane(rectangle.Plane), rectangle.X, rectangle.Y);
        }

        public static double GetWidth(this Rectangle3d rectangle)
        {
            return rectangle.Width;
        }

        public static double GetHeight(this Rectangle3d rectangle)
        {
            return rectangle.Height;
        }

        /// <summary>
        /// The same area with its Y direction reversed, so the top edge becomes the bottom one;
        /// this turns a rectangle on the canvas, whose Y grows downward, right way up.
        /// </summary>
        public static Rectangle3d Flip(this Rectangle3d rectangle)
        {
            Plane plane = new Plane(rectangle.Corner(3), rectangle.Plane.XAxis, -rectangle.Plane.YAxis);
            return new Rectangle3d(plane, rectangle.Width, rectangle.Height);
        }
    }
}
