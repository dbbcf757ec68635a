using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trapezoid: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrapezoid : ICssShape
{
	public static readonly Guid Id = new("{1107e6d0-2926-4fe0-bbfb-9603873620ca}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trapezoid";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
