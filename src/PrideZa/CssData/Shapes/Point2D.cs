using CI.Geometry2D;
using PrideZa.CssData;
using PrideZa.CssData.Shapes;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// A point with x and y coordinates.
/// </summary>
public record Point2D(double X, double Y)
{
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor; this one gives the origin (0, 0).
    /// </summary>
    public Point2D() : this(0, 0) { }
}
