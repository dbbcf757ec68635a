using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete ldegen: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteLDegen : ICssShape
{
	public static readonly Guid Id = new("{c5b4619c-8bd5-4d4c-82a8-cfd62aac110e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete ldegen";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
