using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite chamf: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeChamf : ICssShape
{
	public static readonly Guid Id = new("{8259d1d9-9b94-423b-a0d6-ceedabdefa19}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite chamf";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
