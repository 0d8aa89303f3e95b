/*
 * Declares two interfaces: a label-size and IsDot contract, and a title-label contract.
 */
using PlotPlus.Core.Labels;
using PlotPlus.Core.Titles;

namespace PlotPlus;

public interface ILabels
{
    bool IsDot { get; set; }
    void SetLabelSize(double size);
}

public interface ITitles
{
    Label TitleObject { get; }
    void SetTitlePlane();
    void UpdateTitle();
}
