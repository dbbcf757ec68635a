using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete ellipse: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteEllipse : ICssShape
{
	public static readonly Guid Id = new("{58699361-f055-4b1d-8da2-296fb1182864}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete ellipse";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
