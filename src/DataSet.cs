using Grasshopper.Kernel.Types;
using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlotPlus
{
    /// <summary>
    /// An ordered list of data points with the numeric bounds that charts scale them to.
    /// </summary>
    public class DataSet : Element
    {
        protected List<DataPoint> points = new List<DataPoint>();

        protected Interval bounds = new Interval(0, 1);

        //defaults

        public DataSet() : base() { }

        //copy constructor

        public DataSet(DataSet dataSet) : base(dataSet)
        {
            foreach (DataPoint point in dataSet.points) this.points.Add(new DataPoint(point));
            this.bounds = dataSet.bounds;
        }

        //overloads

        /// <summary>
        /// Bounds span the smallest to the largest value, range ends included.
        /// </summary>
        public DataSet(List<DataPoint> points) : base()
        {
            foreach (DataPoint point in points) this.points.Add(new DataPoint(point));
            List<double> values = new List<double>();
            foreach (DataPoint point in this.points)
            {
                if (point.DataType == DataTypes.Categorical) continue;
                values.Add(point.Value);
                if (point.DataType == DataTypes.Ranged) { values.Add(point.Domain.T0); values.Add(point.Domain.T1); }
            }
            if (values.Count > 0) this.bounds = new Interval(values.Min(), values.Max());
            if (this.bounds.Length == 0) this.bounds = new Interval(this.bounds.T0, this.bounds.T0 + 1);
        }

        //properties

        public virtual List<DataPoint> Points { get { return this.points; } }

        public virtual Interval Bounds { get { return this.bounds; } }

        public virtual List<double> Values { get { return this.points.Select(o => o.Value).ToList(); } }

        public virtual int Count { get { return this.points.Count; } }

        /// <summary>
        /// The value's position in the bounds, 0 at the lower and 1 at the upper bound.
        /// </summary>
        public double Normalize(double value)
        {
            return (value - this.bounds.T0) / this.bounds.Length;
        }

        /// <summary>
        /// Each point's label shows its value's text, unless it was set by hand.
        /// </summary>
        public void SetLabels()
        {
            foreach (DataPoint point in this.points)
            {
                if (!point.Label.IsOverwritten) point.Label.UpdateLabel(point.Text);
            }
        }

        /// <summary>
        /// A set with one point per unique value, in order of first appearance (or by count, most
        /// first, when sorted), named by the value and valued by its count.
        /// </summary>
        public DataSet ComputeCategoricalSummary(bool sorted)
        {
            var groups = this.points.GroupBy(o => o.Text).Select(o => new { Key = o.Key, Count = o.Count() }).ToList();
            if (sorted) groups = groups.OrderByDescending(o => o.Count).ToList();
            List<DataPoint> summary = new List<DataPoint>();
            foreach (var group in groups) summary.Add(new DataPoint(group.Count) { Name = group.Key });
            DataSet result = new DataSet(summary);
            result.Name = this.name;
            result.SetLabels();
            return result;
        }

        public void SetLowerBounds(double value)
        {
            this.bounds = new Interval(value, this.bounds.T1);
        }

        public void SetUpperBounds(double value)
        {
            this.bounds = new Interval(this.bounds.T0, value);
        }
    }

    /// <summary>
    /// Conversions from Grasshopper data to points and sets.
    /// </summary>
    public static class DataSetExtensions
    {
        /// <summary>
        /// Numbers, integers, text, intervals and wrapped data points all convert; anything else
        /// fails the whole list.
        /// </summary>
        public static bool TryGetDatapoints(this List<IGH_Goo> goo, out List<DataPoint> points)
        {
            points = new List<DataPoint>();
            foreach (IGH_Goo item in goo)
            {
                if (item is GH_Number number) points.Add(new DataPoint(number.Value));
                else if (item is GH_Integer integer) points.Add(new DataPoint(integer.Value));
                else if (item is GH_String text) points.Add(new DataPoint(text.Value));
                else if (item is GH_Interval interval) points.Add(new DataPoint(interval.Value));
                else if (item is GH_ObjectWrapper wrapper && wrapper.Value is DataPoint point) points.Add(new DataPoint(point));
                else return false;
            }
            return points.Count > 0;
        }

        /// <summary>
        /// A wrapped data set is copied; otherwise the items are turned into points of a new,
        /// labelled set.
        /// </summary>
        public static bool TryGetDataSet(this List<IGH_Goo> goo, out DataSet dataSet)
        {
            dataSet = null;
            foreach (IGH_Goo item in goo)
            {
                if (item is GH_ObjectWrapper wrapper && wrapper.Value is DataSet set)
                {
                    dataSet = new DataSet(set);
                    return true;
                }
            }
            if (!goo.TryGetDatapoints(out List<DataPoint> points)) return false;
            dataSet = new DataSet(points);
            dataSet.SetLabels();
            return true;
        }

        public static List<DataSet> Duplicate(this List<DataSet> dataSets)
        {
            return dataSets.Select(o => new DataSet(o)).ToList();
        }
    }

    /// <summary>
    /// The ref form of TryGetDataSet; C# keeps ref and out overloads in separate classes.
    /// </summary>
    public static class DataSetRefExtensions
    {
        public static bool TryGetDataSet(this List<IGH_Goo> goo, ref DataSet dataSet)
        {
            if (!goo.TryGetDataSet(out DataSet result)) return false;
            dataSet = result;
            return true;
        }
    }
}
