using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev res r1: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrevResR1 : ICssShape
{
	public static readonly Guid Id = new("{933e6c51-33c7-4dbc-ab63-78f0a0f8d1a2}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev res r1";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
