using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete rectangle with rect hole: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteRectangleWithRectHole : ICssShape
{
	public static readonly Guid Id = new("{dbf5db3e-ed4c-40b3-b14a-e8d5c0333413}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete rectangle with rect hole";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
