using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite igen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeIgen : ICssShape
{
	public static readonly Guid Id = new("{96a388c3-3bc1-46a9-80ea-d1b0db104c69}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite igen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
