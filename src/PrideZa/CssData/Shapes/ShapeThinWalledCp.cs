using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Represents a thin-walled C+ section with a second, angled lip.
/// </summary>
public sealed record ShapeThinWalledCp(double Width, double Height, double Thickness, double Radius, double Lip, double Lip2, double Lip2angle, bool MirrorZ) : ICssShape
{
    /// <summary>
    /// Required for serialization.
    /// </summary>
    public ShapeThinWalledCp() : this(0, 0, 0, 0, 0, 0, 0, false)
    {
    }

    /// <summary>
    /// Separate id from the plain C, although this record repeats its fields and adds Lip2 and
    /// Lip2angle.
    /// </summary>
    public static readonly Guid Id = new("{47C8D763-8060-4FA8-AB61-3F5D73224D87}");
    public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
    /// <summary>
    /// The default name is "CFC+" then Height x Width in whole display units. Lip2 and Lip2angle
    /// never appear in it.
    /// </summary>
    public static readonly string TypeName = "CF C+";

    /// <summary>
    /// Gets the default name.
    /// </summary>
    public string GetDefaultName(CssStringFormatter f) => f.Format($"CFC+{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
