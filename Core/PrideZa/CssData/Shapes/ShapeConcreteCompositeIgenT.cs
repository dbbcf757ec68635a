using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete composite igen T: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteCompositeIgenT : ICssShape
{
	public static readonly Guid Id = new("{778073da-1238-4891-8f58-2df872ce0793}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete composite igen T";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
