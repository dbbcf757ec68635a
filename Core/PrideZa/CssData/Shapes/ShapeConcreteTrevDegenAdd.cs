using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trev degen add: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrevDegenAdd : ICssShape
{
	public static readonly Guid Id = new("{03095cc4-115e-47ae-b9c5-2efd2a0b66ff}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trev degen add";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
