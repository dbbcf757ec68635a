using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite itassym: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeITAssym : ICssShape
{
	public static readonly Guid Id = new("{0ca31d8a-e847-4f03-ae56-1140f22e375a}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite itassym";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
