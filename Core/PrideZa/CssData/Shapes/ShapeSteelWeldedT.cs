using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Welded T: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelWeldedT(double FlangeWidth, double FlangeThickness, double WebHeight, double WebPlateThickness, bool MirrorY, Weld Flange) : ICssShape
{
	public static readonly Guid Id = new("{1a25079f-bc06-419d-af3e-d0ab64622b26}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld];
	public static readonly string TypeName = "Welded T";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelWeldedT() : this(0, 0, 0, 0, false, Weld.None)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Tw{UnitsStringFormats.Length(WebHeight + FlangeThickness):F0}x{UnitsStringFormats.Length(FlangeWidth):F0}");
}
