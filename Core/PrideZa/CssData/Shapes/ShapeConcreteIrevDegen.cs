using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete irev degen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteIrevDegen : ICssShape
{
	public static readonly Guid Id = new("{7659fc7e-eec9-47b7-89f4-7bbd0fd7112e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete irev degen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
