using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace PlotPlus
{
    /// <summary>
    /// Diverging charts, two sides of a centre axis, and the arc diagram.
    /// </summary>
    public partial class Plot
    {
        public static Plot CreateDivergingBarChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDivergingLineChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDivergingAreaChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDivergingBarStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDivergingLineStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDivergingAreaStackChart(List<DataSet> dataSets0, List<DataSet> dataSets1, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateArcChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }
    }
}
