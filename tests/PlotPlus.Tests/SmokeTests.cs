/*
 * Finds every public, non-abstract document object type in the PlotPlus.Components namespaces,
 * sub-namespaces included by the prefix match, builds each through its parameterless constructor
 * and checks it has a 24 by 24 icon.
 */
using System;
using System.Linq;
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
        foreach (Type t in types)
        {
            var obj = (GH_DocumentObject)Activator.CreateInstance(t);
            Assert.True(obj.Icon_24x24 != null, t.Name + " has no icon");
        }
    }
}
