using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete ttbase: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTTBase : ICssShape
{
	public static readonly Guid Id = new("{18d3092c-f3c7-4a88-992f-25783aeacf1d}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete ttbase";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
