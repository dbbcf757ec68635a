using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trev assym: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrevAssym : ICssShape
{
	public static readonly Guid Id = new("{34f6d174-1803-44a2-8141-d5b227eabe1f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trev assym";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
