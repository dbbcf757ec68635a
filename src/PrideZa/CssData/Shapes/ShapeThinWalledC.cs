using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Represents a thin-walled C section.
/// </summary>
public sealed record ShapeThinWalledC(double Width, double Height, double Thickness, double Radius, double Lip, bool MirrorZ) : ICssShape
{
    /// <summary>
    /// Required for serialization.
    /// </summary>
    public ShapeThinWalledC() : this(0, 0, 0, 0, 0, false)
    {
    }

    /// <summary>
    /// Fixed type id for the C shape, distinct from the C+, L and general shape ids.
    /// </summary>
    public static readonly Guid Id = new("{11C3DD3A-42EA-4534-9B60-CD4307174284}");
    public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
    /// <summary>
    /// Untranslated label. The default name gives Height then Width in whole display units: 200.4
    /// and 74.6 give "CFC200x75".
    /// </summary>
    public static readonly string TypeName = "CF C";

    /// <summary>
    /// Gets the default name.
    /// </summary>
    public string GetDefaultName(CssStringFormatter f) => f.Format($"CFC{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
