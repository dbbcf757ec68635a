using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Represents a thin-walled general section.
/// </summary>
public sealed record ShapeThinWalledGeneral(Polyline Centerline, double Thickness, double Radius) : ICssShape
{
    /// <summary>
    /// Required for serialization.
    /// </summary>
    public ShapeThinWalledGeneral() : this(new(new(), [new LineSegment(new(100, 0))]), 3, 5)
    {
    }

    public static readonly Guid Id = new("{6EC3DE7A-8B25-49DF-B804-09770A5BA4DC}");
    public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
    /// <summary>
    /// Comes from translated resources, unlike the other shapes' literal labels. The default name
    /// is always "CFGeneral", whatever the centreline, thickness or radius.
    /// </summary>
    public static readonly string TypeName = PrideZa.Translation.Resources.UserMprl_CFGen;

    /// <summary>
    /// Gets the default name.
    /// </summary>
    public string GetDefaultName(CssStringFormatter f) => "CFGeneral";
}
