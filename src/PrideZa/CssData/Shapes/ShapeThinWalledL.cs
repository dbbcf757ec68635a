using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Represents an L-shaped thin-walled section.
/// </summary>
public sealed record ShapeThinWalledL(double Width, double Height, double Thickness, double Radius, bool MirrorY, bool MirrorZ) : ICssShape
{
    /// <summary>
    /// Required for serialization.
    /// </summary>
    public ShapeThinWalledL() : this(0, 0, 0, 0, false, false)
    {
    }

    public static readonly Guid Id = new("{0DFEEC14-F8B5-428B-871A-BD6071890A68}");
    public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
    /// <summary>
    /// The default name ignores thickness and both mirror flags. It gives Height then Width in
    /// whole display units, so 90 and 60 give "CFL90x60".
    /// </summary>
    public static readonly string TypeName = "CF L";

    /// <summary>
    /// Gets the default name.
    /// </summary>
    public string GetDefaultName(CssStringFormatter f) => f.Format($"CFL{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
