using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite tt: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTT : ICssShape
{
	public static readonly Guid Id = new("{06b9722a-5291-45fb-a5af-16cedf095c5d}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite tt";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
