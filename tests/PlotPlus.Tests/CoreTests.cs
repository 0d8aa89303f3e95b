using System.Linq;
using PlotPlus.Components;
using Xunit;

namespace PlotPlus.Tests;

public class CoreTests
{
    [Fact]
    public void BarChartFromNumbers()
    {
        var host = new Host();
        var bar = host.Chart<GH_Plot_Bar>(new object[] { 3.0, 5.0, 2.0, 8.0, 6.0 });
        var plot = Host.Out<Plot>(bar).Single();
        Assert.Equal(5, plot.Shapes.Count);
        plot.ToBitmap(4).Save("/tmp/bar.png");
        System.IO.File.WriteAllText("/tmp/bar.svg", PlotPlus.Components.Inputs.ToSvg.ToSVG(plot));
    }
}
