/*
 * Named colour palettes, each a static property that builds a Gradient from an ordered array of
 * hex colour strings plus a display name. The properties are expression-bodied, so every read
 * allocates a fresh array and Gradient rather than returning a cached one. Sequential.Default is
 * the only stored palette, evaluated once when that struct's static fields initialize. The four
 * structs carry no instance state and act purely as groupings of related palettes. Diverging,
 * SequentialDual and Monochromatic also expose an Empty field that is simply the struct's default
 * value.
 */
namespace PlotPlus.Gradients;

public struct Diverging
{
    /// <summary>
    /// Default value of a fieldless struct, so it carries no data; palettes come only from the
    /// static properties.
    /// </summary>
    public static readonly Diverging Empty;

    /// <summary>
    /// Nine stops with the neutral #edf0f2 in the fifth slot, which the next seven palettes share;
    /// its cool half is repeated verbatim in BrownToBlue, so a colour change here does not carry
    /// over.
    /// </summary>
    public static Gradient RedToCyan => new(new[]
    {
        "#b23b34",
        "#df7452",
        "#efa462",
        "#f9d595",
        "#edf0f2",
        "#bbe1f5",
        "#7bb4d9",
        "#3e81ba",
        "#23578d"
    }, "Red To Cyan");

    /// <summary>
    /// Cool half matches BrownToPurple; the literals are copied, not shared.
    /// </summary>
    public static Gradient RedToBlue => new(new[]
    {
        "#b23b34",
        "#df7452",
        "#efa462",
        "#f9d595",
        "#edf0f2",
        "#cabeed",
        "#8f7add",
        "#6f57d6",
        "#483b98"
    }, "Red To Blue");

    /// <summary>
    /// Warm four stops are identical across RedToCyan, RedToBlue and RedToPurple.
    /// </summary>
    public static Gradient RedToPurple => new(new[]
    {
        "#b23b34",
        "#df7452",
        "#efa462",
        "#f9d595",
        "#edf0f2",
        "#dbc6f1",
        "#bd93e6",
        "#874fb4",
        "#562277"
    }, "Red To Purple");

    /// <summary>
    /// Warm half, the first four stops, is reused by BrownToBlue and BrownToPurple.
    /// </summary>
    public static Gradient BrownToCyan => new(new[]
    {
        "#764216",
        "#b96b23",
        "#efa759",
        "#f1ce9c",
        "#edf0f2",
        "#b6deed",
        "#75cbeb",
        "#239fc6",
        "#18738f"
    }, "Brown To Cyan");

    public static Gradient BrownToBlue => new(new[]
    {
        "#764216",
        "#b96b23",
        "#efa759",
        "#f1ce9c",
        "#edf0f2",
        "#bbe1f5",
        "#7bb4d9",
        "#3e81ba",
        "#23578d"
    }, "Brown To Blue");

    public static Gradient BrownToPurple => new(new[]
    {
        "#764216",
        "#b96b23",
        "#efa759",
        "#f1ce9c",
        "#edf0f2",
        "#cabeed",
        "#8f7add",
        "#6f57d6",
        "#483b98"
    }, "Brown To Purple");

    /// <summary>
    /// Green warm-side stops recur in GreenToMagenta; the purple side equals RedToPurple's.
    /// </summary>
    public static Gradient GreenToPurple => new(new[]
    {
        "#1e7c45",
        "#3fb45d",
        "#91e98f",
        "#c7f6b6",
        "#edf0f2",
        "#dbc6f1",
        "#bd93e6",
        "#874fb4",
        "#562277"
    }, "Green To Purple");

    public static Gradient GreenToMagenta => new(new[]
    {
        "#1e7c45",
        "#3fb45d",
        "#91e98f",
        "#c7f6b6",
        "#edf0f2",
        "#f6c0df",
        "#f07fc4",
        "#c54197",
        "#942a72"
    }, "Green To Magenta");

    /// <summary>
    /// Centre stop is #dedad2 rather than the shared #edf0f2, so its midpoint differs from the
    /// palettes above.
    /// </summary>
    public static Gradient PinkFoam => new(new[]
    {
        "#54bebe",
        "#76c8c8",
        "#98d1d1",
        "#badbdb",
        "#dedad2",
        "#e4bcad",
        "#df979e",
        "#d7658b",
        "#c80064"
    }, "Pink Foam");

    public static Gradient Spectral => new(new[]
    {
        "#d53e4f",
        "#f46d43",
        "#fdae61",
        "#fee08b",
        "#ffffbf",
        "#e6f598",
        "#abdda4",
        "#66c2a5",
        "#3288bd"
    }, "Spectral");

    /// <summary>
    /// From here on the diverging palettes have seven stops, so the middle index is 3 (7 / 2 in
    /// integer division) against 4 for the nine-stop ones.
    /// </summary>
    public static Gradient ArmyRose => new(new[]
    {
        "#798234",
        "#a3ad62",
        "#d0d3a2",
        "#fdfbe4",
        "#f0c6c3",
        "#df91a3",
        "#d46780"
    }, "Army Rose");

    /// <summary>
    /// Its last four stops are identical to Geyser's; only the first three differ.
    /// </summary>
    public static Gradient Fall => new(new[]
    {
        "#3d5941",
        "#778868",
        "#b5b991",
        "#f6edbd",
        "#edbb8a",
        "#de8a5a",
        "#ca562c"
    }, "Fall");

    /// <summary>
    /// Shares the #f6edbd centre with Fall.
    /// </summary>
    public static Gradient Geyser => new(new[]
    {
        "#008080",
        "#70a494",
        "#b4c8a8",
        "#f6edbd",
        "#edbb8a",
        "#de8a5a",
        "#ca562c"
    }, "Geyser");

    /// <summary>
    /// Starts from the same #009392 as TealRose but differs after that.
    /// </summary>
    public static Gradient Temps => new(new[]
    {
        "#009392",
        "#39b185",
        "#9ccb86",
        "#e9e29c",
        "#eeb479",
        "#e88471",
        "#cf597e"
    }, "Temps");

    public static Gradient TealRose => new(new[]
    {
        "#009392",
        "#72aaa1",
        "#b1c7b3",
        "#f1eac8",
        "#e5b9ad",
        "#d98994",
        "#d0587e"
    }, "Teal Rose");

    public static Gradient Tropic => new(new[]
    {
        "#009b9e",
        "#42b7b9",
        "#a7d3d4",
        "#f1f1f1",
        "#e4c1d9",
        "#d691c1",
        "#c75dab"
    }, "Tropic");

    public static Gradient Earth => new(new[]
    {
        "#a16928",
        "#bd925a",
        "#d6bd8d",
        "#edeac2",
        "#b5c8b8",
        "#79a7ac",
        "#2887a1"
    }, "Earth");
}

/// <summary>
/// Groups palettes that run through two hues; the arrays hold 9 or 16 stops, so no fixed stop count
/// can be assumed across this struct.
/// </summary>
public struct SequentialDual
{
    /// <summary>
    /// Same fieldless default as Diverging.Empty.
    /// </summary>
    public static readonly SequentialDual Empty;

    public static Gradient BlueToYellow => new(new[]
    {
        "#115f9a",
        "#1984c5",
        "#22a7f0",
        "#48b5c4",
        "#76c68f",
        "#a6d75b",
        "#c9e52f",
        "#d0ee11",
        "#d0f400"
    }, "Blue To Yellow");

    public static Gradient GreyToRed => new(new[]
    {
        "#d7e1ee",
        "#cbd6e4",
        "#bfcbdb",
        "#b3bfd1",
        "#a4a2a8",
        "#df8879",
        "#c86558",
        "#b04238",
        "#991f17"
    }, "Grey To Red");

    /// <summary>
    /// Same property name and display name as Diverging.RedToCyan but a different, sixteen-stop
    /// array; the name string alone does not identify which palette a Gradient came from.
    /// </summary>
    public static Gradient RedToCyan => new(new[]
    {
        "#750e13",
        "#a2191f",
        "#da1e28",
        "#fa4d56",
        "#ff8389",
        "#ffb3b8",
        "#ffd7d9",
        "#fff1f1",
        "#e5f6ff",
        "#bae6ff",
        "#82cfff",
        "#33b1ff",
        "#1192e8",
        "#0072c3",
        "#00539a",
        "#003a6d"
    }, "Red To Cyan");

    /// <summary>
    /// Sixteen stops, eight per hue, with the pale ends meeting at the middle between indexes 7 and
    /// 8.
    /// </summary>
    public static Gradient PurpleToTeal => new(new[]
    {
        "#491d8b",
        "#6929c4",
        "#8a3ffc",
        "#a56eff",
        "#be95ff",
        "#d4bbff",
        "#e8daff",
        "#f6f2ff",
        "#d9fbfb",
        "#9ef0f0",
        "#3ddbd9",
        "#08bdba",
        "#009d9a",
        "#007d79",
        "#005d5d",
        "#004144"
    }, "Purple To Teal");

    /// <summary>
    /// From here on each palette returns to nine stops.
    /// </summary>
    public static Gradient BrownToRed => new(new[]
    {
        "#f9ddbe",
        "#fecfa6",
        "#f8b488",
        "#fea074",
        "#f7855e",
        "#ed6945",
        "#c4482e",
        "#9c2917",
        "#820d0d"
    }, "Brown To Red");

    public static Gradient MustardToRed => new(new[]
    {
        "#fff8c1",
        "#ffe69f",
        "#ffcc7e",
        "#ffab5e",
        "#fb823f",
        "#d9592a",
        "#b33518",
        "#8c160b",
        "#660306"
    }, "Mustard To Red");

    public static Gradient MustardToBrown => new(new[]
    {
        "#fff0c7",
        "#ffdf9e",
        "#fdc875",
        "#fbac4e",
        "#f78c28",
        "#d97319",
        "#b35a0e",
        "#8c4305",
        "#662e00"
    }, "Mustard To Brown");

    public static Gradient GreenToTeal => new(new[]
    {
        "#fbffdf",
        "#efffc3",
        "#ddf9aa",
        "#c8ef95",
        "#b0e284",
        "#7bc36e",
        "#58a263",
        "#448160",
        "#305f54"
    }, "Green To Teal");

    public static Gradient CyanToGreen => new(new[]
    {
        "#d9edfa",
        "#b7e1f2",
        "#98dae5",
        "#7dd3d6",
        "#66c2b9",
        "#51a793",
        "#3d8b6f",
        "#2b6c4c",
        "#1c4c2d"
    }, "Cyan To Green");

    public static Gradient GreenToBlue => new(new[]
    {
        "#f8f5d1",
        "#eef4b6",
        "#b3ebaf",
        "#7adcb6",
        "#58d2ce",
        "#33a9c4",
        "#1e6c91",
        "#1c4179",
        "#182f5b"
    }, "Green To Blue");

    public static Gradient TealToBlue => new(new[]
    {
        "#dcffe0",
        "#bffad1",
        "#91ddbf",
        "#74d4cc",
        "#58aac1",
        "#478ab5",
        "#34639c",
        "#283e79",
        "#262b5d"
    }, "Teal To Blue");

    public static Gradient PurpleToBlue => new(new[]
    {
        "#e1deff",
        "#c3c1f7",
        "#a3a5ee",
        "#7580dc",
        "#5170c9",
        "#3561a4",
        "#205382",
        "#0d415f",
        "#053142"
    }, "Purple To Blue");

    public static Gradient PinkToPurple => new(new[]
    {
        "#ffe1e0",
        "#ffbbbd",
        "#ff9da5",
        "#ff8494",
        "#f47089",
        "#d55a86",
        "#b3458f",
        "#8c337c",
        "#602266"
    }, "Pink To Purple");

    public static Gradient YellowToPurple => new(new[]
    {
        "#fefcc9",
        "#fce6aa",
        "#fac28c",
        "#f7926f",
        "#eb625f",
        "#d0446a",
        "#ad3779",
        "#892a7b",
        "#5a1e64"
    }, "Yellow To Purple");

    public static Gradient MagentaToRed => new(new[]
    {
        "#e4d2fa",
        "#ddb9ee",
        "#dc94e2",
        "#d970d0",
        "#cd549d",
        "#c22f6f",
        "#b31d49",
        "#931122",
        "#630000"
    }, "Magenta To Red");
}

/// <summary>
/// Multi-hue palettes running from light to dark; Default is the palette a new plot starts with.
/// </summary>
public struct Sequential
{
    /// <summary>
    /// Field, not property: Ocean is read once when Sequential's statics initialize and that same
    /// value is returned on every later read, whereas Ocean itself builds a new Gradient per call.
    /// The initializer only calls a property, so field order within the struct does not matter.
    /// </summary>
    public static readonly Gradient Default = Ocean;

    /// <summary>
    /// Six stops, as for every palette in this struct.
    /// </summary>
    public static Gradient Ocean => new(new[]
    {
        "#f7fbd9",
        "#c2e6b4",
        "#78c6a3",
        "#3a9ab2",
        "#2a6aa8",
        "#1d3f7a"
    }, "Ocean");

    public static Gradient Sunset => new(new[]
    {
        "#fff1b8",
        "#fdc776",
        "#f7934c",
        "#e0584a",
        "#a83255",
        "#5c1d4f"
    }, "Sunset");

    public static Gradient Forest => new(new[]
    {
        "#f4f9d0",
        "#c9e49a",
        "#8cc66a",
        "#4fa052",
        "#2a7240",
        "#124428"
    }, "Forest");

    public static Gradient Dusk => new(new[]
    {
        "#fde8f0",
        "#e8b3d6",
        "#bd82c8",
        "#8756b6",
        "#55388f",
        "#2b1f5c"
    }, "Dusk");
}

/// <summary>
/// Single-hue palettes from a pale tint to a dark shade.
/// </summary>
public struct Monochromatic
{
    /// <summary>
    /// Fieldless default like the other Empty members.
    /// </summary>
    public static readonly Monochromatic Empty;

    /// <summary>
    /// Five stops each; Grey is the only one with equal R, G and B in every stop.
    /// </summary>
    public static Gradient Blue => new(new[] { "#e6f0fa", "#9cc2e8", "#4d8fd1", "#1f5ea8", "#0d3366" }, "Blue");

    public static Gradient Green => new(new[] { "#e8f5e6", "#a5d99c", "#5cb450", "#2e8028", "#124d12" }, "Green");

    public static Gradient Red => new(new[] { "#fbe8e6", "#f0a59c", "#dd5a4d", "#a82a22", "#62110d" }, "Red");

    public static Gradient Grey => new(new[] { "#f2f2f2", "#c4c4c4", "#8f8f8f", "#595959", "#262626" }, "Grey");

    public static Gradient Purple => new(new[] { "#f1eaf8", "#c9b0e6", "#9a6fcf", "#6a3fa6", "#3b1d66" }, "Purple");
}
