using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite lleft: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeLLeft : ICssShape
{
	public static readonly Guid Id = new("{c4b54a5d-a46f-4ab9-8045-d619715bb3fa}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite lleft";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
