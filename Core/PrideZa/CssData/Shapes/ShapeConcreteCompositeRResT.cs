using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite rres T: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeRResT : ICssShape
{
	public static readonly Guid Id = new("{ed30fbec-71be-4110-8bc3-d1f2e7871c82}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite rres T";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
