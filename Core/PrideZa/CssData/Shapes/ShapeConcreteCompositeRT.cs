using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite rt: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeRT : ICssShape
{
	public static readonly Guid Id = new("{0f41dfec-7626-4a9c-b181-63c062aef32f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite rt";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
