using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// A general steel cross-section: its components, characteristics and stress points.
/// </summary>
public sealed record ShapeSteelGcss(GeneralCrossSectionShapeData Data) : ICssShape
{
	public static readonly Guid Id = new Guid("{90a640a3-1c83-4178-8cba-3a50da59f2bc}");
	public static readonly string TypeName = "General";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelGcss() : this(new GeneralCrossSectionShapeData()) { }

	public string GetDefaultName(CssStringFormatter f) => "General";
}
