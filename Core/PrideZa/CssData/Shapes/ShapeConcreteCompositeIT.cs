using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite it: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeIT : ICssShape
{
	public static readonly Guid Id = new("{472b8a2c-633b-44a3-a2ce-0f71420e4e4f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite it";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
