using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Welded asymmetric I: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelWeldedIAsym(double TopFlangeWidth, double TopFlangeThickness, double BottomFlangeWidth, double BottomFlangeThickness, double WebHeight, double WebPlateThickness, Weld TopFlange, Weld BottomFlange) : ICssShape
{
	public static readonly Guid Id = new("{525cf896-e658-41be-83f5-9d692a2b7696}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld];
	public static readonly string TypeName = "Welded asymmetric I";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelWeldedIAsym() : this(0, 0, 0, 0, 0, 0, Weld.None, Weld.None)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Iwn{UnitsStringFormats.Length(WebHeight + TopFlangeThickness + BottomFlangeThickness):F0}x({UnitsStringFormats.Length(TopFlangeWidth):F0}/{UnitsStringFormats.Length(BottomFlangeWidth):F0})");
}
