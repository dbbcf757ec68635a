using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrev : ICssShape
{
	public static readonly Guid Id = new("{6e2b02bd-ff11-4b66-8393-d2548af6514b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
