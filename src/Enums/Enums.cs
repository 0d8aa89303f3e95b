/*
 * Enumerations with no explicit values, so members number from zero in declaration order and
 * reordering them changes their stored integers.
 */
namespace PlotPlus.Enums;

public enum Alignment
{
    /// <summary>
    /// Being zero, None is what an unassigned Alignment field holds.
    /// </summary>
    None,
    Top,
    Middle,
    Bottom
}

public enum Position
{
    TopLeft,
    TopCenter,
    TopRight,
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}

public enum Justification
{
    None,
    Left,
    Center,
    Right,
    Justify
}

public enum DataTypes
{
    Categorical,
    Numerical,
    Ranged,
    Chronological
}

public enum SmoothingMode
{
    Polyline,
    Bezier,
    Quadratic
}

public enum FontStyle
{
    Regular,
    Bold,
    BoldItalic,
    Italic,
    Strikeout,
    Underline
}
