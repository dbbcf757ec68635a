using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite plate: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositePlate : ICssShape
{
	public static readonly Guid Id = new("{c0f378cb-538c-408e-a428-4af01a7dd7fb}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite plate";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
