using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev res I: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrevResI : ICssShape
{
	public static readonly Guid Id = new("{93a3036a-09ca-4c56-8cb8-a07311120e81}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev res I";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
