using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// A component of a general cross-section given by its region.
/// </summary>
public sealed record ShapeGeneralCrossSectionComponent(CI.Geometry2D.Region2D region) : ICssShape
{
	public static readonly Guid Id = new Guid("{14e84b10-2b56-4f0d-ba57-14b19ece4b82}");
	public static readonly string TypeName = "Region";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeGeneralCrossSectionComponent() : this(new CI.Geometry2D.Region2D()) { }

	public string GetDefaultName(CssStringFormatter f) => "Region";
}
