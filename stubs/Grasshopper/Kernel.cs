// Stand-in for the host SDK (Grasshopper document objects and components), written for this
// project from its callers. It is not the host's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item,
        list,
        tree
    }

    public enum GH_RuntimeMessageLevel
    {
        Remark,
        Warning,
        Error
    }

    public enum GH_SolutionPhase
    {
        Blank,
        Collecting,
        Collected,
        Computing,
        Computed,
        Failed
    }

    public enum GH_ParamKind
    {
        unknown,
        input,
        output,
        floating
    }

    public enum GH_ParamWireDisplay
    {
        @default,
        faint,
        hidden
    }

    /// <summary>The ribbon group an object is shown in.</summary>
    [Flags]
    public enum GH_Exposure
    {
        hidden = 0,
        primary = 2,
        secondary = 4,
        tertiary = 8,
        quarternary = 16,
        quinary = 32,
        senary = 64,
        septenary = 128,
        obscure = 65536
    }

    public class GH_InstanceDescription
    {
        public GH_InstanceDescription() { }

        public GH_InstanceDescription(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
    }

    public interface IGH_DocumentObject
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
        Guid ComponentGuid { get; }
        GH_Exposure Exposure { get; }
        IGH_Attributes Attributes { get; set; }
        void CreateAttributes();
        GH_Document OnPingDocument();
        void ExpireSolution(bool recompute);
        void AppendAdditionalMenuItems(ToolStripDropDown menu);
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    public interface IGH_ActiveObject : IGH_DocumentObject
    {
        bool Locked { get; set; }
        GH_SolutionPhase Phase { get; }
        void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text);
        IList<string> RuntimeMessages(GH_RuntimeMessageLevel level);
    }

    public interface IGH_PreviewObject
    {
        bool Hidden { get; set; }
    }

    public abstract class GH_DocumentObject : GH_InstanceDescription, IGH_DocumentObject
    {
        protected IGH_Attributes m_attributes;
        internal GH_Document document;

        protected GH_DocumentObject(GH_InstanceDescription tag)
            : base(tag.Name, tag.NickName, tag.Description, tag.Category, tag.SubCategory) { }

        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }

        public abstract Guid ComponentGuid { get; }

        public virtual GH_Exposure Exposure => GH_Exposure.primary;

        protected virtual Bitmap Icon => null;

        /// <summary>The icon as the host reads it.</summary>
        public Bitmap Icon_24x24 => Icon;

        /// <summary>Made by CreateAttributes on first use.</summary>
        public IGH_Attributes Attributes
        {
            get
            {
                if (m_attributes == null) CreateAttributes();
                return m_attributes;
            }
            set => m_attributes = value;
        }

        public abstract void CreateAttributes();

        public virtual GH_Document OnPingDocument() => document;

        /// <summary>With recompute true, runs a new solution of the document the object is in.</summary>
        public virtual void ExpireSolution(bool recompute)
        {
            GH_Document doc = OnPingDocument();
            if (recompute && doc != null) doc.NewSolution(false);
        }

        public void RecordUndoEvent(string undoName) { }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }

        /// <summary>Adds a real menu item (text, click handler, enabled, checked) to the menu.</summary>
        public ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click, bool enabled, bool @checked)
        {
            var item = new ToolStripMenuItem(text) { Enabled = enabled, Checked = @checked };
            if (click != null) item.Click += click;
            menu.Items.Add(item);
            return item;
        }

        public ToolStripSeparator Menu_AppendSeparator(ToolStripDropDown menu)
        {
            var separator = new ToolStripSeparator();
            menu.Items.Add(separator);
            return separator;
        }

        public virtual bool Write(GH_IWriter writer) => true;

        public virtual bool Read(GH_IReader reader) => true;

        public override string ToString() => Name;
    }

    public abstract class GH_ActiveObject : GH_DocumentObject, IGH_ActiveObject
    {
        private readonly Dictionary<GH_RuntimeMessageLevel, List<string>> messages = new Dictionary<GH_RuntimeMessageLevel, List<string>>();
        private bool locked;

        protected GH_ActiveObject(GH_InstanceDescription tag) : base(tag) { }

        protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }

        public virtual bool Locked
        {
            get => locked;
            set => locked = value;
        }

        public GH_SolutionPhase Phase { get; internal set; } = GH_SolutionPhase.Blank;

        public virtual void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            if (!messages.TryGetValue(level, out List<string> list)) messages[level] = list = new List<string>();
            list.Add(text);
        }

        /// <summary>The messages of that level since the last solution started.</summary>
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) =>
            messages.TryGetValue(level, out List<string> list) ? list.AsReadOnly() : new List<string>().AsReadOnly();

        internal void ClearRuntimeMessages() => messages.Clear();

        /// <summary>One step of a document solution for this object.</summary>
        internal abstract void ComputeSolution();
    }

    public class GH_ComponentParamServer
    {
        internal GH_ComponentParamServer() { }

        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : GH_ActiveObject, IGH_PreviewObject
    {
        /// <summary>Registers the inputs and outputs at once, so Params is ready after construction.</summary>
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            Params = new GH_ComponentParamServer();
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; }

        /// <summary>The text shown under the component.</summary>
        public string Message { get; set; }

        public bool Hidden { get; set; }

        public virtual bool IsBakeCapable => true;

        public virtual BoundingBox ClippingBox => BoundingBox.Empty;

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);

        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);

        protected abstract void SolveInstance(IGH_DataAccess DA);

        protected virtual void BeforeSolveInstance() { }

        public virtual void DrawViewportMeshes(IGH_PreviewArgs args) { }

        public virtual void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids) { }

        public override void CreateAttributes()
        {
            m_attributes = new GH_ComponentAttributes(this);
        }

        /// <summary>
        /// Collects the inputs, runs BeforeSolveInstance once and SolveInstance per iteration
        /// (the longest item-access input; 1 when there is none), and fills the outputs. A required
        /// input without data skips the iterations with a warning; an exception becomes an error.
        /// </summary>
        internal override void ComputeSolution()
        {
            ClearRuntimeMessages();
            foreach (IGH_Param output in Params.Output) output.ClearData();
            if (Locked)
            {
                foreach (IGH_Param input in Params.Input) input.ClearData();
                Phase = GH_SolutionPhase.Blank;
                return;
            }

            Phase = GH_SolutionPhase.Collecting;
            foreach (IGH_Param input in Params.Input) input.CollectData();

            Phase = GH_SolutionPhase.Computing;
            bool failed = false;
            try
            {
                BeforeSolveInstance();
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                failed = true;
            }

            List<IGH_Param> missing = Params.Input.Where(p => !p.Optional && p.VolatileData.IsEmpty).ToList();
            foreach (IGH_Param p in missing)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + p.NickName + " failed to collect data");

            if (!failed && missing.Count == 0)
            {
                int iterations = Math.Max(1, Params.Input
                    .Where(p => p.Access == GH_ParamAccess.item)
                    .Select(p => p.VolatileData.DataCount)
                    .DefaultIfEmpty(0).Max());
                for (int i = 0; i < iterations; i++)
                {
                    try
                    {
                        var access = new ComponentDataAccess(this, i);
                        SolveInstance(access);
                        access.Flush();
                    }
                    catch (Exception e)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                        failed = true;
                    }
                }
            }

            Phase = failed ? GH_SolutionPhase.Failed : GH_SolutionPhase.Computed;
            foreach (IGH_Param output in Params.Output) ((GH_ActiveObject)output).Phase = Phase;
        }

        private static int AddParam(List<IGH_Param> list, GH_Component owner, IGH_Param param,
            string name, string nickname, string description, GH_ParamAccess access, object defaultValue, bool hasDefault)
        {
            param.Name = name;
            param.NickName = nickname;
            param.Description = description;
            param.Access = access;
            ((IGH_ParamInternal)param).OwnerComponent = owner;
            if (hasDefault) param.SetPersistentData(defaultValue);
            list.Add(param);
            return list.Count - 1;
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component owner;

            internal GH_InputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public int ParamCount => owner.Params.Input.Count;

            public IGH_Param this[int index] => owner.Params.Input[index];

            private int Add(IGH_Param p, string n, string nn, string d, GH_ParamAccess a) =>
                AddParam(owner.Params.Input, owner, p, n, nn, d, a, null, false);

            private int Add(IGH_Param p, string n, string nn, string d, GH_ParamAccess a, object value) =>
                AddParam(owner.Params.Input, owner, p, n, nn, d, a, value, true);

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_GenericObject(), name, nickname, description, access);

            public int AddRectangleParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Rectangle(), name, nickname, description, access);

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Boolean(), name, nickname, description, access);

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) =>
                Add(new Param_Boolean(), name, nickname, description, access, @default);

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Integer(), name, nickname, description, access);

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) =>
                Add(new Param_Integer(), name, nickname, description, access, @default);

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Number(), name, nickname, description, access);

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) =>
                Add(new Param_Number(), name, nickname, description, access, @default);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_String(), name, nickname, description, access);

            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Colour(), name, nickname, description, access);

            public int AddIntervalParameter(string name, string nickname, string description, GH_ParamAccess access, Interval @default) =>
                Add(new Param_Interval(), name, nickname, description, access, @default);
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component owner;

            internal GH_OutputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public int ParamCount => owner.Params.Output.Count;

            public IGH_Param this[int index] => owner.Params.Output[index];

            private int Add(IGH_Param p, string n, string nn, string d, GH_ParamAccess a) =>
                AddParam(owner.Params.Output, owner, p, n, nn, d, a, null, false);

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_GenericObject(), name, nickname, description, access);

            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Geometry(), name, nickname, description, access);

            public int AddRectangleParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Rectangle(), name, nickname, description, access);

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Integer(), name, nickname, description, access);

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Number(), name, nickname, description, access);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_String(), name, nickname, description, access);

            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Colour(), name, nickname, description, access);

            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                Add(new Param_Plane(), name, nickname, description, access);
        }
    }

    public interface IGH_DataAccess
    {
        int Iteration { get; }
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int index, object data);
        bool SetDataList(int index, System.Collections.IEnumerable data);
    }

    /// <summary>
    /// Item inputs give item Iteration of their flattened data (the last one repeats); list
    /// inputs give all of it. SetData keeps the last value set in an iteration and appends it to
    /// branch {0}; SetDataList fills branch {Iteration}.
    /// </summary>
    internal class ComponentDataAccess : IGH_DataAccess
    {
        private readonly GH_Component component;

        internal ComponentDataAccess(GH_Component component, int iteration)
        {
            this.component = component;
            Iteration = iteration;
        }

        public int Iteration { get; }

        private List<IGH_Goo> Items(int index)
        {
            if (index < 0 || index >= component.Params.Input.Count) return new List<IGH_Goo>();
            return component.Params.Input[index].VolatileData.AllData(false).ToList();
        }

        private void ConversionFailed(IGH_Goo goo, Type target) =>
            component.AddRuntimeMessage(GH_RuntimeMessageLevel.Error,
                "Data conversion failed from " + goo.TypeName + " to " + target.Name);

        public bool GetData<T>(int index, ref T destination)
        {
            List<IGH_Goo> items = Items(index);
            if (items.Count == 0) return false;
            IGH_Goo goo = items[Math.Min(Iteration, items.Count - 1)];
            if (goo == null) return false;
            if (goo.CastTo(out T value))
            {
                destination = value;
                return true;
            }
            ConversionFailed(goo, typeof(T));
            return false;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            List<IGH_Goo> items = Items(index);
            if (items.Count == 0) return false;
            list.Clear();
            foreach (IGH_Goo goo in items)
            {
                if (goo == null)
                {
                    list.Add(default);
                    continue;
                }
                if (goo.CastTo(out T value)) list.Add(value);
                else ConversionFailed(goo, typeof(T));
            }
            return true;
        }

        private readonly SortedDictionary<int, object> items = new SortedDictionary<int, object>();

        public bool SetData(int index, object data)
        {
            if (index < 0 || index >= component.Params.Output.Count) return false;
            items[index] = data;
            return true;
        }

        internal void Flush()
        {
            foreach (var item in items)
                ((IGH_ParamInternal)component.Params.Output[item.Key]).AppendValue(item.Value, new GH_Path(0), component);
        }

        public bool SetDataList(int index, System.Collections.IEnumerable data)
        {
            if (index < 0 || index >= component.Params.Output.Count) return false;
            var output = (IGH_ParamInternal)component.Params.Output[index];
            var path = new GH_Path(Iteration);
            output.EnsureBranch(path);
            if (data == null) return true;
            bool ok = true;
            foreach (object item in data) ok &= output.AppendValue(item, path, component);
            return ok;
        }
    }

    public interface IGH_PreviewArgs
    {
        DisplayPipeline Display { get; }
        RhinoViewport Viewport { get; }
        DisplayMaterial ShadeMaterial { get; }
        DisplayMaterial ShadeMaterial_Selected { get; }
    }

    /// <summary>Preview arguments for calling DrawViewportMeshes by hand.</summary>
    public class GH_PreviewArgs : IGH_PreviewArgs
    {
        public GH_PreviewArgs(DisplayPipeline display, RhinoViewport viewport)
        {
            Display = display;
            Viewport = viewport;
        }

        public DisplayPipeline Display { get; }
        public RhinoViewport Viewport { get; }
        public DisplayMaterial ShadeMaterial { get; set; } = new DisplayMaterial(Color.FromArgb(150, 0, 0));
        public DisplayMaterial ShadeMaterial_Selected { get; set; } = new DisplayMaterial(Color.FromArgb(0, 150, 0));
    }

    public static class GH_Convert
    {
        /// <summary>Curves and meshes (or their goo) as geometric goo; null for anything else.</summary>
        public static IGH_GeometricGoo ToGeometricGoo(object data)
        {
            if (data is IGH_GeometricGoo goo) return goo;
            object value = GooConvert.Unwrap(data);
            if (value is Curve curve) return new GH_Curve(curve);
            if (value is Mesh mesh) return new GH_Mesh(mesh);
            return null;
        }

        /// <summary>The nearest whole-pixel rectangle.</summary>
        public static Rectangle ToRectangle(RectangleF rectangle) => Rectangle.Round(rectangle);

        /// <summary>How a generic parameter wraps a raw value.</summary>
        internal static IGH_Goo ToGoo(object data)
        {
            switch (data)
            {
                case null: return null;
                case IGH_Goo goo: return goo;
                case double d: return new GH_Number(d);
                case float f: return new GH_Number(f);
                case int i: return new GH_Integer(i);
                case string s: return new GH_String(s);
                case bool b: return new GH_Boolean(b);
                case Color c: return new GH_Colour(c);
                case Interval iv: return new GH_Interval(iv);
                case Rectangle3d r: return new GH_Rectangle(r);
                case Plane p: return new GH_Plane(p);
                case Curve crv: return new GH_Curve(crv);
                case Mesh m: return new GH_Mesh(m);
                default: return new GH_ObjectWrapper(data);
            }
        }
    }
}

namespace Grasshopper.Kernel.Components
{
    /// <summary>A geometry with its preview material; PushToRhinoDocument bakes it.</summary>
    public class GH_CustomPreviewItem
    {
        public IGH_GeometricGoo Geometry { get; set; }
        public GH_Material Material { get; set; }
        public DisplayMaterial Shader { get; set; }
        public Color Colour { get; set; }

        /// <summary>Adds a copy of the geometry to the document's object table; Guid.Empty when there is none.</summary>
        public Guid PushToRhinoDocument(RhinoDoc doc, ObjectAttributes att)
        {
            if (doc == null || !(GooConvert.Unwrap(Geometry) is GeometryBase geometry)) return Guid.Empty;
            return doc.Objects.Add(geometry, att);
        }
    }
}
