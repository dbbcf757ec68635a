using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite rres t1: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeRResT1 : ICssShape
{
	public static readonly Guid Id = new("{42a51356-3ab2-48a1-aaa6-0b27a45c66b2}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite rres t1";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
