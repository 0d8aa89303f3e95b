using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace PlotPlus.Tests;

/// <summary>
/// Joins components the way the host does: in a document, fed by persistent data or wires,
/// solved together.
/// </summary>
public class Host
{
    public GH_Document Doc { get; } = new GH_Document();

    public T Add<T>() where T : IGH_DocumentObject, new()
    {
        var obj = new T();
        Doc.AddObject(obj, false);
        return obj;
    }

    /// <summary>
    /// Feeds input i of the component with values (persistent data).
    /// </summary>
    public static void Set(GH_Component comp, int i, params object[] values) => comp.Params.Input[i].SetPersistentData(values);

    public static void Wire(GH_Component from, int output, GH_Component to, int input) => to.Params.Input[input].AddSource(from.Params.Output[output]);

    public void Solve() => Doc.NewSolution(false);

    public static List<T> Out<T>(GH_Component comp, int i = 0) =>
        comp.Params.Output[i].VolatileData.AllData(true).Select(g => g.CastTo(out T v) ? v : default).ToList();

    /// <summary>
    /// A Construct DataSet component fed with the values, ready to wire.
    /// </summary>
    public PlotPlus.Components.GH_Data_Set DataSet(params object[] values)
    {
        var set = Add<PlotPlus.Components.GH_Data_Set>();
        Set(set, 0, values);
        return set;
    }

    /// <summary>
    /// Wires one Construct DataSet per set into the same list input, as a list of data sets.
    /// </summary>
    public void WireSets(GH_Component to, int input, params object[][] sets)
    {
        foreach (var values in sets) Wire(DataSet(values), 0, to, input);
    }

    /// <summary>
    /// A chart component fed by Construct DataSet components, one per data input, solved.
    /// </summary>
    public T Chart<T>(params object[][] sets) where T : GH_Component, new()
    {
        var chart = Add<T>();
        for (int i = 0; i < sets.Length; i++) Wire(DataSet(sets[i]), 0, chart, i);
        Solve();
        return chart;
    }
}
