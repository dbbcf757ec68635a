using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Concrete tbase: a shape kind the shape ids name without its
/// dimensions (nothing builds one).
/// </summary>
public sealed record ShapeConcreteTBase : ICssShape
{
	public static readonly Guid Id = new("{aab3bb19-8a78-49b3-bcf0-745ea568c5f2}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Concrete tbase";

	public string GetDefaultName(CssStringFormatter f) => TypeName;
}
