using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete trev chamfer haunch S: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTrevChamferHaunchS : ICssShape
{
	public static readonly Guid Id = new("{8ac71f26-1f23-4d05-8158-faa7aaa5ddfe}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete trev chamfer haunch S";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
