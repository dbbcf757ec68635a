using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete rectangle two way slab: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteRectangleTwoWaySlab : ICssShape
{
	public static readonly Guid Id = new("{367790dd-ee7a-4e71-90fd-d482eba78af9}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete rectangle two way slab";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
