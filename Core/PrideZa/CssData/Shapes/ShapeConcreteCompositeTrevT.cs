using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev T: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrevT : ICssShape
{
	public static readonly Guid Id = new("{95952344-e82c-4a4c-9563-5ce58b6b02d1}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev T";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
