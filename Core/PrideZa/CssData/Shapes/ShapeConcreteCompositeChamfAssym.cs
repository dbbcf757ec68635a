using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite chamf assym: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeChamfAssym : ICssShape
{
	public static readonly Guid Id = new("{279d1e0f-b219-4fb1-a9bd-92fadd4b37e1}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite chamf assym";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
