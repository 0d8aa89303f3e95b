// Stand-in for the host SDK (Grasshopper parameters), written for this project from its callers.
// It is not the host's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public interface IGH_Param : IGH_ActiveObject, IGH_PreviewObject
    {
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        GH_ParamKind Kind { get; }
        string TypeName { get; }
        GH_ParamWireDisplay WireDisplay { get; set; }
        IList<IGH_Param> Sources { get; }
        int SourceCount { get; }
        IList<IGH_Param> Recipients { get; }
        /// <summary>Wires source (an output or a floating parameter) into this parameter.</summary>
        void AddSource(IGH_Param source);
        IGH_Structure VolatileData { get; }
        /// <summary>Fills VolatileData from the sources, or from the persistent data when there are none.</summary>
        void CollectData();
        void ClearData();
        /// <summary>
        /// The values used when nothing is wired in (a registered default is one); each value
        /// becomes this parameter's goo. No values clears them.
        /// </summary>
        void SetPersistentData(params object[] values);
    }

    internal interface IGH_ParamInternal
    {
        GH_Component OwnerComponent { get; set; }
        /// <summary>Casts a value to this parameter's goo and appends it; reports a failed cast on reporter.</summary>
        bool AppendValue(object data, GH_Path path, GH_ActiveObject reporter);
        void EnsureBranch(GH_Path path);
        List<IGH_Param> Recipients { get; }
        void RemoveAllSources();
    }

    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param, IGH_ParamInternal where T : class, IGH_Goo
    {
        protected GH_Structure<T> m_data = new GH_Structure<T>();
        private readonly List<T> persistentData = new List<T>();
        private readonly List<IGH_Param> sources = new List<IGH_Param>();
        private readonly List<IGH_Param> recipients = new List<IGH_Param>();
        private GH_Component ownerComponent;

        protected GH_Param(GH_InstanceDescription tag) : this(tag, GH_ParamAccess.item) { }

        protected GH_Param(GH_InstanceDescription tag, GH_ParamAccess access) : base(tag)
        {
            Access = access;
        }

        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public bool Hidden { get; set; }
        public GH_ParamWireDisplay WireDisplay { get; set; } = GH_ParamWireDisplay.@default;

        public virtual GH_ParamKind Kind =>
            ownerComponent == null ? GH_ParamKind.floating
            : ownerComponent.Params.Input.Contains(this) ? GH_ParamKind.input
            : ownerComponent.Params.Output.Contains(this) ? GH_ParamKind.output
            : GH_ParamKind.unknown;

        public virtual string TypeName => InstantiateT()?.TypeName ?? typeof(T).Name;

        public IList<IGH_Param> Sources => sources.AsReadOnly();
        public int SourceCount => sources.Count;
        public IList<IGH_Param> Recipients => recipients.AsReadOnly();

        public IGH_Structure VolatileData => m_data;

        public override bool Locked
        {
            get => ownerComponent?.Locked ?? base.Locked;
            set => base.Locked = value;
        }

        GH_Component IGH_ParamInternal.OwnerComponent
        {
            get => ownerComponent;
            set => ownerComponent = value;
        }

        public override GH_Document OnPingDocument() => ownerComponent?.OnPingDocument() ?? base.OnPingDocument();

        public override void ExpireSolution(bool recompute)
        {
            if (ownerComponent != null) ownerComponent.ExpireSolution(recompute);
            else base.ExpireSolution(recompute);
        }

        /// <summary>Messages of a component's parameter also show on the component.</summary>
        public override void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            base.AddRuntimeMessage(level, text);
            ownerComponent?.AddRuntimeMessage(level, text);
        }

        public void AddSource(IGH_Param source)
        {
            if (source == null || source == this || sources.Contains(source)) return;
            sources.Add(source);
            (source as IGH_ParamInternal)?.Recipients.Add(this);
        }

        List<IGH_Param> IGH_ParamInternal.Recipients => recipients;

        void IGH_ParamInternal.RemoveAllSources()
        {
            foreach (IGH_Param source in sources) (source as IGH_ParamInternal)?.Recipients.Remove(this);
            sources.Clear();
        }

        /// <summary>
        /// Every parameter in this stub keeps persistent data, which CollectData uses when nothing
        /// is wired in; in Grasshopper, persistent data and SetPersistentData belong to
        /// GH_PersistentParam subclasses, not to every GH_Param.
        /// </summary>
        public void SetPersistentData(params object[] values)
        {
            persistentData.Clear();
            if (values == null) return;
            foreach (object value in values)
            {
                T goo = value == null ? null : Cast_Object(value);
                if (value != null && goo == null)
                    throw new InvalidCastException("Cannot turn " + value.GetType().Name + " into " + TypeName);
                persistentData.Add(goo);
            }
        }

        protected virtual T InstantiateT()
        {
            if (typeof(T).IsAbstract || typeof(T).IsInterface || typeof(T).GetConstructor(Type.EmptyTypes) == null) return null;
            return (T)Activator.CreateInstance(typeof(T));
        }

        /// <summary>The data itself when it is a T, else a new T cast from it; null when that fails.</summary>
        protected virtual T Cast_Object(object data)
        {
            if (data == null) return null;
            if (data is T same) return same;
            T goo = InstantiateT();
            if (goo != null && goo.CastFrom(data)) return goo;
            if (data is GH_ObjectWrapper wrapper && wrapper.Value != null && !(wrapper.Value is GH_ObjectWrapper))
                return Cast_Object(wrapper.Value);
            return null;
        }

        public void ClearData()
        {
            m_data.Clear();
            ClearRuntimeMessages();
            Phase = GH_SolutionPhase.Blank;
        }

        public void CollectData()
        {
            // An output's data is made by its component.
            if (Kind == GH_ParamKind.output) return;
            ClearData();
            Phase = GH_SolutionPhase.Collecting;
            if (SourceCount > 0) CollectVolatileData_FromSources();
            else m_data.AppendRange(persistentData, new GH_Path(0));
            OnVolatileDataCollected();
            Phase = GH_SolutionPhase.Collected;
        }

        /// <summary>Each source's items, cast to T, under the source's paths.</summary>
        protected virtual void CollectVolatileData_FromSources()
        {
            foreach (IGH_Param source in sources)
            {
                source.CollectData();
                IGH_Structure data = source.VolatileData;
                for (int b = 0; b < data.PathCount; b++)
                {
                    GH_Path path = data.Paths[b];
                    m_data.AppendRange(Enumerable.Empty<T>(), path);
                    foreach (IGH_Goo goo in data.get_Branch(b))
                    {
                        if (goo == null)
                        {
                            m_data.Append(null, path);
                            continue;
                        }
                        T cast = Cast_Object(goo);
                        if (cast == null)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Data conversion failed from " + goo.TypeName + " to " + TypeName);
                        else
                            m_data.Append(cast, path);
                    }
                }
            }
        }

        protected virtual void OnVolatileDataCollected() { }

        bool IGH_ParamInternal.AppendValue(object data, GH_Path path, GH_ActiveObject reporter)
        {
            if (data == null)
            {
                m_data.Append(null, path);
                return true;
            }
            T goo = Cast_Object(data);
            if (goo == null)
            {
                reporter.AddRuntimeMessage(GH_RuntimeMessageLevel.Error,
                    "Data conversion failed from " + data.GetType().Name + " to " + TypeName);
                m_data.Append(null, path);
                return false;
            }
            m_data.Append(goo, path);
            return true;
        }

        void IGH_ParamInternal.EnsureBranch(GH_Path path) => m_data.AppendRange(Enumerable.Empty<T>(), path);

        /// <summary>Floating parameters run their collection as their solution step.</summary>
        internal override void ComputeSolution()
        {
            if (Locked)
            {
                ClearData();
                return;
            }
            CollectData();
            Phase = GH_SolutionPhase.Computed;
        }

        public override void CreateAttributes()
        {
            m_attributes = new GH_Attributes<IGH_Param>(this);
        }

        /// <summary>Adds a "Wire Display" item with the three wire styles.</summary>
        public bool Menu_AppendWireDisplay(ToolStripDropDown menu)
        {
            var item = new ToolStripMenuItem("Wire Display") { Enabled = SourceCount > 0 };
            foreach (GH_ParamWireDisplay style in Enum.GetValues(typeof(GH_ParamWireDisplay)))
            {
                GH_ParamWireDisplay chosen = style;
                var sub = new ToolStripMenuItem(style.ToString()) { Checked = WireDisplay == style };
                sub.Click += (s, e) => WireDisplay = chosen;
                item.DropDownItems.Add(sub);
            }
            menu.Items.Add(item);
            return true;
        }

        /// <summary>Adds a "Disconnect" item that removes every incoming wire.</summary>
        public bool Menu_AppendDisconnectWires(ToolStripDropDown menu)
        {
            var item = new ToolStripMenuItem("Disconnect") { Enabled = SourceCount > 0 };
            item.Click += (s, e) =>
            {
                ((IGH_ParamInternal)this).RemoveAllSources();
                ExpireSolution(true);
            };
            menu.Items.Add(item);
            return true;
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_GenericObject : GH_Param<IGH_Goo>
    {
        public Param_GenericObject() : base(new GH_InstanceDescription("Data", "Data", "Any data", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("b6baedf0-d631-49c1-a897-c1b0e8b77f60");
        public override string TypeName => "Generic Data";

        /// <summary>double, int, string, bool, colour, interval, rectangle, plane, curve and mesh become their goo; other objects are wrapped.</summary>
        protected override IGH_Goo Cast_Object(object data) => GH_Convert.ToGoo(data);
    }

    public class Param_Geometry : GH_Param<IGH_GeometricGoo>
    {
        public Param_Geometry() : base(new GH_InstanceDescription("Geometry", "Geo", "Geometry", "Params", "Geometry")) { }
        public override Guid ComponentGuid => new Guid("15f548af-7a75-4d03-a932-b1985d44908c");
        public override string TypeName => "Geometry";
        protected override IGH_GeometricGoo Cast_Object(object data) => GH_Convert.ToGeometricGoo(data);
    }

    public class Param_Number : GH_Param<GH_Number>
    {
        public Param_Number() : base(new GH_InstanceDescription("Number", "Num", "Number", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("c97bba12-cd22-4c5b-81d0-d8b4b5973766");
    }

    public class Param_Integer : GH_Param<GH_Integer>
    {
        private readonly List<KeyValuePair<string, int>> namedValues = new List<KeyValuePair<string, int>>();

        public Param_Integer() : base(new GH_InstanceDescription("Integer", "Int", "Integer", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("244b4594-2021-440c-bcad-ef4783624eff");

        /// <summary>The named values, in the order they were added.</summary>
        public IList<KeyValuePair<string, int>> NamedValues => namedValues.AsReadOnly();

        public void AddNamedValue(string name, int value) => namedValues.Add(new KeyValuePair<string, int>(name, value));
    }

    public class Param_Boolean : GH_Param<GH_Boolean>
    {
        public Param_Boolean() : base(new GH_InstanceDescription("Boolean", "Bool", "Boolean", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("00680fcd-38ff-43aa-a989-93cf31373d93");
    }

    public class Param_String : GH_Param<GH_String>
    {
        public Param_String() : base(new GH_InstanceDescription("Text", "Txt", "Text", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("1b4a9380-5461-4bfc-af55-5b2ed729d9ee");
    }

    public class Param_Colour : GH_Param<GH_Colour>
    {
        public Param_Colour() : base(new GH_InstanceDescription("Colour", "Col", "Colour", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("346ac2dd-c11d-43ba-80ea-5c85e32a46a6");
    }

    public class Param_Interval : GH_Param<GH_Interval>
    {
        public Param_Interval() : base(new GH_InstanceDescription("Domain", "Dom", "Domain", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("ab5a964e-bef9-42b7-9252-eddd72ea128d");
    }

    public class Param_Rectangle : GH_Param<GH_Rectangle>
    {
        public Param_Rectangle() : base(new GH_InstanceDescription("Rectangle", "Rec", "Rectangle", "Params", "Geometry")) { }
        public override Guid ComponentGuid => new Guid("41edc81b-03ce-4ba4-8889-7ce4c24ca970");
    }

    public class Param_Plane : GH_Param<GH_Plane>
    {
        public Param_Plane() : base(new GH_InstanceDescription("Plane", "Pln", "Plane", "Params", "Geometry")) { }
        public override Guid ComponentGuid => new Guid("d9c52a0b-4c4a-4874-9bd6-038244f2ed88");
    }
}
