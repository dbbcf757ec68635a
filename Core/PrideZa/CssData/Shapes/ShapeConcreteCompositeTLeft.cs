using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite tleft: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTLeft : ICssShape
{
	public static readonly Guid Id = new("{a7f2ac0a-9dd8-4649-9993-2e11ef4a60ff}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite tleft";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
