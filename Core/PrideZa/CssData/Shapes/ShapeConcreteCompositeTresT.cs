using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite tres T: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTresT : ICssShape
{
	public static readonly Guid Id = new("{1c24a62a-7960-475d-a2ae-ebe106808164}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite tres T";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
