using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Rectangle: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteRectangle(double Width, double Height) : ICssShape
{
	public static readonly Guid Id = new("{51b7f95c-890b-43ea-bed7-d00efbee85db}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Rectangle";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteRectangle() : this(0, 0)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Rect{UnitsStringFormats.Length(Width):F0}x{UnitsStringFormats.Length(Height):F0}");
}
