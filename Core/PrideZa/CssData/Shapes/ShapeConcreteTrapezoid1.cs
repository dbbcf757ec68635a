using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trapezoid1: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrapezoid1 : ICssShape
{
	public static readonly Guid Id = new("{7e7c0da2-bd78-468e-b6d4-a5ef3b304aef}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trapezoid1";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
