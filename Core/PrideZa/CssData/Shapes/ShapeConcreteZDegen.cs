using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete zdegen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteZDegen : ICssShape
{
	public static readonly Guid Id = new("{f77ab40a-3eff-408a-906b-969ac880b255}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete zdegen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
