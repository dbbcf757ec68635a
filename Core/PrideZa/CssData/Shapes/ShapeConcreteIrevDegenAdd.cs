using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete irev degen add: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteIrevDegenAdd : ICssShape
{
	public static readonly Guid Id = new("{ee4ae924-6271-45a8-bc2c-584bddb195ea}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete irev degen add";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
