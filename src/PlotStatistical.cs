using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace PlotPlus
{
    /// <summary>
    /// Stacked and statistical cartesian charts.
    /// </summary>
    public partial class Plot
    {
        public static Plot CreateLineStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateAreaStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateBarStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateScatterChart(DataSet dataSetX, DataSet dataSetY, Rectangle3d boundary, double scale)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateBubbleChart(DataSet dataSetX, DataSet dataSetY, DataSet dataSetZ, Rectangle3d boundary, Interval domain)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateStackedHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateCandlestickChart(DataSet dataSet0, DataSet dataSet1, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateGanttChart(DataSet dataSet, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateGridChart(List<DataSet> dataSets, Rectangle3d boundary, bool flip)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateParallelCoordinates(List<DataSet> dataSets, Rectangle3d boundary, bool flip, SmoothingMode smoothing)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateParallelRegions(List<DataSet> dataSets, Rectangle3d boundary, bool flip, SmoothingMode smoothing)
        {
            throw new NotImplementedException();
        }
    }
}
