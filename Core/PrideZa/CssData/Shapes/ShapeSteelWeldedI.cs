using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Welded I: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelWeldedI(double FlangeWidth, double FlangeThickness, double WebHeight, double WebPlateThickness, Weld TopFlange, Weld BottomFlange) : ICssShape
{
	public static readonly Guid Id = new("{c0392657-6485-48d8-8119-bcf54687b78f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld];
	public static readonly string TypeName = "Welded I";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelWeldedI() : this(0, 0, 0, 0, Weld.None, Weld.None)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Iw{UnitsStringFormats.Length(WebHeight + 2 * FlangeThickness):F0}x{UnitsStringFormats.Length(FlangeWidth):F0}");
}
