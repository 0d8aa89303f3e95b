using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Xunit;

namespace PlotPlus.Tests;

public class SmokeTests
{
    [Fact]
    public void EveryCanvasObjectIsCreatedWithItsIcon()
    {
        var types = typeof(PlotPlus.Components.GH_Plot_Bar).Assembly.GetTypes()
            .Where(t => t.IsPublic && !t.IsAbstract && typeof(IGH_DocumentObject).IsAssignableFrom(t)
                && t.Namespace != null && t.Namespace.StartsWith("PlotPlus.Components"))
            .ToList();
        Assert.NotEmpty(types);
        foreach (var t in types)
        {
            var obj = Activator.CreateInstance(t);
            var icon = t.GetProperty("Icon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
            Assert.True(icon is Bitmap, t.Name + " has no icon");
        }
    }
}
