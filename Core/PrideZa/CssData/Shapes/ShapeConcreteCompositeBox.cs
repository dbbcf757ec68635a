using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite box: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeBox : ICssShape
{
	public static readonly Guid Id = new("{eeecda56-32e1-4645-a6a6-08d7696be38f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite box";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
