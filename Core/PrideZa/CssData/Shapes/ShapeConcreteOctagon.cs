using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete octagon: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteOctagon : ICssShape
{
	public static readonly Guid Id = new("{97ae1a99-8338-4318-9c68-b78b04952e42}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete octagon";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
