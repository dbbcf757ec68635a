using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete tisection: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTISection : ICssShape
{
	public static readonly Guid Id = new("{b8cc003b-b3a5-410c-93df-50dca3907c9b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete tisection";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
