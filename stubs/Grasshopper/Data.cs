// Stand-in for the host SDK (Grasshopper data trees), written for this project from its callers.
// It is not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IEquatable<GH_Path>
    {
        private readonly int[] indices;

        public GH_Path(params int[] indices)
        {
            this.indices = indices == null || indices.Length == 0 ? new[] { 0 } : (int[])indices.Clone();
        }

        public bool Equals(GH_Path other) => other != null && indices.SequenceEqual(other.indices);

        public override bool Equals(object obj) => Equals(obj as GH_Path);

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (int i in indices) hash = hash * 31 + i;
            return hash;
        }

        public override string ToString() => "{" + string.Join(";", indices) + "}";
    }

    public interface IGH_Structure
    {
        int PathCount { get; }
        int DataCount { get; }
        /// <summary>True when the structure holds no items.</summary>
        bool IsEmpty { get; }
        IList<GH_Path> Paths { get; }
        IList get_Branch(int index);
        IEnumerable<IGH_Goo> AllData(bool skipNulls);
        void Clear();
    }

    /// <summary>Branches of goo, each under a path, in the order they were first appended to.</summary>
    public class GH_Structure<T> : IGH_Structure where T : IGH_Goo
    {
        private readonly List<GH_Path> paths = new List<GH_Path>();
        private readonly List<List<T>> branches = new List<List<T>>();

        public GH_Structure() { }

        public int PathCount => paths.Count;

        public int DataCount => branches.Sum(b => b.Count);

        public bool IsEmpty => DataCount == 0;

        public IList<GH_Path> Paths => paths.AsReadOnly();

        public IList<List<T>> Branches => branches.AsReadOnly();

        private List<T> EnsureBranch(GH_Path path)
        {
            int index = paths.IndexOf(path);
            if (index >= 0) return branches[index];
            paths.Add(path);
            var branch = new List<T>();
            branches.Add(branch);
            return branch;
        }

        public void Append(T data, GH_Path path) => EnsureBranch(path).Add(data);

        public void AppendRange(IEnumerable<T> data, GH_Path path) => EnsureBranch(path).AddRange(data);

        public List<T> get_DataList(int index) => branches[index];

        public IList get_Branch(int index) => branches[index];

        public IEnumerable<T> AllData(bool skipNulls) =>
            branches.SelectMany(b => b).Where(item => !skipNulls || item != null).ToList();

        IEnumerable<IGH_Goo> IGH_Structure.AllData(bool skipNulls) => AllData(skipNulls).Cast<IGH_Goo>();

        public void Clear()
        {
            paths.Clear();
            branches.Clear();
        }

        public void TrimExcess()
        {
            foreach (List<T> branch in branches) branch.TrimExcess();
        }

        public override string ToString() => PathCount + " branches, " + DataCount + " items";
    }
}
