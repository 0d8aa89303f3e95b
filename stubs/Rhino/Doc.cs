// Stand-in for the host SDK (Rhino document, object attributes, views, display pipeline), written
// for this project from its callers. The pipeline only records what is drawn. It is not the host's
// code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        /// <summary>A document is always there; tests may put in a fresh one.</summary>
        public static RhinoDoc ActiveDoc { get; set; } = new RhinoDoc();

        public RhinoDoc()
        {
            Objects = new ObjectTable();
            DimStyles = new DimStyleTable();
            Views = new ViewTable();
        }

        public ObjectTable Objects { get; }
        public DimStyleTable DimStyles { get; }
        public ViewTable Views { get; }

        public ObjectAttributes CreateDefaultAttributes() => new ObjectAttributes();
    }
}

namespace Rhino.DocObjects
{
    public enum ObjectColorSource
    {
        ColorFromLayer,
        ColorFromObject,
        ColorFromMaterial,
        ColorFromParent
    }

    public enum ObjectPlotColorSource
    {
        PlotColorFromLayer,
        PlotColorFromObject,
        PlotColorFromDisplay,
        PlotColorFromParent
    }

    public class ObjectAttributes
    {
        public ObjectColorSource ColorSource { get; set; } = ObjectColorSource.ColorFromLayer;
        public ObjectPlotColorSource PlotColorSource { get; set; } = ObjectPlotColorSource.PlotColorFromLayer;
        public Color ObjectColor { get; set; } = Color.Black;
        public Color PlotColor { get; set; } = Color.Black;

        public ObjectAttributes Duplicate() => (ObjectAttributes)MemberwiseClone();
    }

    /// <summary>An object added to the document: its id, its geometry and a copy of its attributes.</summary>
    public class RhinoObject
    {
        internal RhinoObject(Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            Id = id;
            Geometry = geometry;
            Attributes = attributes;
        }

        public Guid Id { get; }
        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get; }
    }
}

namespace Rhino.DocObjects.Tables
{
    /// <summary>Keeps every added object in order; enumerate it (or use Count) to see what was baked.</summary>
    public class ObjectTable : IEnumerable<RhinoObject>
    {
        private readonly List<RhinoObject> objects = new List<RhinoObject>();

        internal ObjectTable() { }

        public int Count => objects.Count;

        public RhinoObject this[int index] => objects[index];

        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry == null) return Guid.Empty;
            var obj = new RhinoObject(Guid.NewGuid(), geometry.Duplicate(), (attributes ?? new ObjectAttributes()).Duplicate());
            objects.Add(obj);
            return obj.Id;
        }

        public Guid AddText(TextEntity text, ObjectAttributes attributes) => Add(text, attributes);

        public Guid AddTextDot(TextDot dot, ObjectAttributes attributes) => Add(dot, attributes);

        public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DimStyleTable
    {
        internal DimStyleTable() { }

        public DimensionStyle Current { get; set; } = new DimensionStyle();
    }

    /// <summary>Top, Front, Right and Perspective views; Perspective is active.</summary>
    public class ViewTable : IEnumerable<RhinoView>
    {
        private readonly List<RhinoView> views = new List<RhinoView>();

        internal ViewTable()
        {
            foreach (string name in new[] { "Top", "Front", "Right", "Perspective" }) views.Add(new RhinoView(name));
            ActiveView = views[3];
        }

        public RhinoView ActiveView { get; set; }

        public IEnumerator<RhinoView> GetEnumerator() => views.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Rhino.Display
{
    public enum DepthMode
    {
        Neutral,
        AlwaysInFront,
        AlwaysInBack
    }

    public class RhinoViewport
    {
        public RhinoViewport(string name)
        {
            Name = name;
        }

        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
    }

    public class RhinoView
    {
        public RhinoView(string name)
        {
            ActiveViewport = new RhinoViewport(name);
        }

        public RhinoViewport ActiveViewport { get; }
    }

    public class DisplayMaterial
    {
        public DisplayMaterial() { }

        public DisplayMaterial(Color diffuse)
        {
            Diffuse = diffuse;
        }

        public Color Diffuse { get; set; } = Color.White;
    }

    /// <summary>Holds the bitmap it was made from; Dispose leaves that bitmap alone.</summary>
    public class DisplayBitmap : IDisposable
    {
        public DisplayBitmap(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    /// <summary>One recorded Draw* call; members the call did not have stay at their defaults.</summary>
    public class DrawCall
    {
        /// <summary>The method name, e.g. "DrawCurve".</summary>
        public string Method { get; internal set; }
        /// <summary>The drawn object: Curve, Mesh, TextEntity, TextDot or DisplayBitmap.</summary>
        public object Item { get; internal set; }
        /// <summary>The colours in argument order (DrawDot: fill, text, border).</summary>
        public Color[] Colors { get; internal set; } = new Color[0];
        public int Thickness { get; internal set; }
        public DisplayMaterial Material { get; internal set; }
        public int X { get; internal set; }
        public int Y { get; internal set; }
        /// <summary>The pipeline's DepthMode when the call was made.</summary>
        public DepthMode DepthMode { get; internal set; }
    }

    /// <summary>Records each Draw* call in Calls, in order.</summary>
    public class DisplayPipeline
    {
        public List<DrawCall> Calls { get; } = new List<DrawCall>();

        public DepthMode DepthMode { get; set; } = DepthMode.Neutral;

        private void Record(string method, object item, DrawCall call)
        {
            call.Method = method;
            call.Item = item;
            call.DepthMode = DepthMode;
            Calls.Add(call);
        }

        public void DrawCurve(Curve curve, Color color, int thickness) =>
            Record("DrawCurve", curve, new DrawCall { Colors = new[] { color }, Thickness = thickness });

        public void DrawMeshShaded(Mesh mesh, DisplayMaterial material) =>
            Record("DrawMeshShaded", mesh, new DrawCall { Material = material });

        public void DrawMeshFalseColors(Mesh mesh) =>
            Record("DrawMeshFalseColors", mesh, new DrawCall());

        public void DrawText(TextEntity text, Color color) =>
            Record("DrawText", text, new DrawCall { Colors = new[] { color } });

        public void DrawDot(TextDot dot, Color fillColor, Color textColor, Color borderColor) =>
            Record("DrawDot", dot, new DrawCall { Colors = new[] { fillColor, textColor, borderColor } });

        public void DrawBitmap(DisplayBitmap bitmap, int left, int top) =>
            Record("DrawBitmap", bitmap, new DrawCall { X = left, Y = top });
    }
}
