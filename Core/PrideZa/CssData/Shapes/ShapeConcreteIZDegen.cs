using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete izdegen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteIZDegen : ICssShape
{
	public static readonly Guid Id = new("{3bd32a3c-2f9f-4d52-a329-e68616cbe41f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete izdegen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
