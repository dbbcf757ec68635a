using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete hollow: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteHollow : ICssShape
{
	public static readonly Guid Id = new("{5a6051c6-aa48-4898-9926-115d823c8e3e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete hollow";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
