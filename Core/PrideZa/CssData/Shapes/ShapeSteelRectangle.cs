using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Flat bar: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelRectangle(double Width, double Height) : ICssShape
{
	public static readonly Guid Id = new("{4dce0cb5-13b1-4c2d-b0f7-180f9621d095}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "Flat bar";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelRectangle() : this(0, 0)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"FL{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
