using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite trev res i1: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeTrevResI1 : ICssShape
{
	public static readonly Guid Id = new("{63fc9d77-782f-447c-857a-a9c942df0e28}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite trev res i1";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
