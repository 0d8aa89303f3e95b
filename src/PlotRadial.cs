using PlotPlus.Enums;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace PlotPlus
{
    /// <summary>
    /// Radial charts, centred in the plot area.
    /// </summary>
    public partial class Plot
    {
        public static Plot CreatePieChart(DataSet dataSet, Rectangle3d boundary)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDonutChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateDonutChart(List<DataSet> dataSets, Rectangle3d boundary, double inner)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateCirclularChart(DataSet dataSet, Rectangle3d boundary)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadarChart(DataSet dataSet, Rectangle3d boundary)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadarChart(List<DataSet> dataSets, Rectangle3d boundary)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadarStackChart(List<DataSet> dataSets, Rectangle3d boundary, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadialBarChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadialBarStackChart(List<DataSet> dataSets, Rectangle3d boundary, double inner, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadialHistogramChart(DataSet dataSet, Rectangle3d boundary, int divisions, double inner)
        {
            throw new NotImplementedException();
        }

        public static Plot CreatePolarChart(DataSet dataSet, Rectangle3d boundary, double inner)
        {
            throw new NotImplementedException();
        }

        public static Plot CreatePolarStackChart(List<DataSet> dataSets, Rectangle3d boundary, double inner, bool scaled)
        {
            throw new NotImplementedException();
        }

        public static Plot CreateRadialGridChart(List<DataSet> dataSets, Rectangle3d boundary, double inner)
        {
            throw new NotImplementedException();
        }
    }
}
