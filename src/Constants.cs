/*
 * Gathers the ribbon tab name and panel names as compile-time constants, and shared Descriptor
 * instances for the parameter kinds many components use. Each Descriptor carries a name, a
 * nickname and separate input and output descriptions. Its properties are get-only and set once in
 * the constructor, so the shared instances cannot be changed by their users.
 */
namespace PlotPlus
{
    /// <summary>
    /// Ribbon tab and panel names, and the names and descriptions shared by the component
    /// parameters.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Const values are copied into every caller when it is compiled, so callers must be
        /// rebuilt for a change to reach them.
        /// </summary>
        public const string ShortName = "PlotPlus";

        public const string DataPanel = "Data";

        public const string PlotPanel = "Plot";

        public const string FormatPanel = "Format";

        public const string DecoratorPanel = "Decorators";

        public const string OutputPanel = "Output";

        public const string PreviewPanel = "Preview";

        /// <summary>
        /// This is static readonly rather than const because Descriptor is a class; every component
        /// using it gets the same instance.
        /// </summary>
        public static readonly Descriptor Plot = new Descriptor("Plot", "P", "A Plot object", "The resulting Plot object");

        public static readonly Descriptor DataSet = new Descriptor("DataSet", "D", "A DataSet or a list of DataSets", "The resulting DataSet");

        /// <summary>
        /// The data parameter describes itself with the same text as an input and as an output.
        /// </summary>
        public static readonly Descriptor DataPoint = new Descriptor("Data", "D", "Numbers, text or DataPoints", "Numbers, text or DataPoints");

        public static readonly Descriptor Boundary = new Descriptor("Boundary", "B", "Optional rectangle bounding the Plot", "The Plot boundary");

        public static readonly Descriptor Gradient = new Descriptor("Gradient", "G", "A color Gradient", "The resulting Gradient");
    }

    /// <summary>
    /// Name, nickname and descriptions of one kind of parameter.
    /// </summary>
    public class Descriptor
    {
        /// <summary>
        /// Input and output texts are kept apart because the same kind of parameter is described
        /// differently depending on its side.
        /// </summary>
        public Descriptor(string name, string nickName, string input, string output)
        {
            this.Name = name;
            this.NickName = nickName;
            this.Input = input;
            this.Output = output;
        }

        //properties

        public string Name { get; }

        public string NickName { get; }

        public string Input { get; }

        public string Output { get; }

        /// <summary>
        /// This returns exactly the same string as Output.
        /// </summary>
        public string Outputs { get { return this.Output; } }
    }
}
