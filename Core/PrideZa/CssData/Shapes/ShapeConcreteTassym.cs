using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete tassym: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTassym : ICssShape
{
	public static readonly Guid Id = new("{e8667761-5534-4b6d-8f46-e7a6ebc3ff03}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete tassym";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
