using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trev degen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrevDegen : ICssShape
{
	public static readonly Guid Id = new("{59b367e2-80f7-4907-854c-4e524bd823fa}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trev degen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
