using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trev chamfer haunch D: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrevChamferHaunchD : ICssShape
{
	public static readonly Guid Id = new("{a117f9dc-b5b3-4579-b61a-1a0f78b9f841}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trev chamfer haunch D";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
