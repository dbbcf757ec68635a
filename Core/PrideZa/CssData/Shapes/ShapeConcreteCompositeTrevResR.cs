using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev res R: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrevResR : ICssShape
{
	public static readonly Guid Id = new("{0afbde9f-c1e3-4a4f-93c8-ab64aee52c27}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev res R";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
