// Stand-in for the host SDK, written for this project: the plug-in imports the Grasshopper.Special
// namespace but uses none of its types; this internal type only makes the namespace exist.
namespace Grasshopper.Special
{
    internal static class NamespaceAnchor { }
}
