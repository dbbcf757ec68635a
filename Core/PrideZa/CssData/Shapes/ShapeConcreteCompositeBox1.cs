using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite box1: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeBox1 : ICssShape
{
	public static readonly Guid Id = new("{6b44dc60-5165-4ac7-9e1d-5fca997f600e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite box1";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
